/*
 * Turns cartridge dump files into Cart objects, and writes carts back out through a
 * CartDumpReaderWriter. Readers sit in a static array and are tried in array order, each first
 * checking the file with TryGetInfo. LoadCart then asks the matching reader to Load the cart,
 * while TryGetCartInfo returns only the file information. ScanFiles and ScanDirectory run
 * TryGetCartInfo over many files to collect the ones that are recognised. The Convert overloads
 * all lead to one that writes and, by default, flushes and closes the stream.
 */
using System;
using Drarevan.Emulation.Memory;
using System.IO;

namespace Drarevan.Emulation.Cartridge
{
    public static class DumpManager
    {
        /// <summary>
        /// Only an iNes reader is registered, so a file it does not recognise makes LoadCart throw
        /// UnsupportedCartridgeFormatException and makes TryGetCartInfo return false.
        /// </summary>
        private static CartDumpReaderWriter[] _DumpReader =
        {
            new iNesCartDumpReader(),
        };


        public static void Convert(Cart cart, CartDumpReaderWriter cartWriter, string fileName)
        {
            // FileMode.CreateNew throws an IOException if the file already exists, so this never
            // overwrites a dump; Convert closes the new stream once the write returns.
            Convert(cart, cartWriter, new FileStream(fileName, FileMode.CreateNew, FileAccess.Write));
        }

        public static void Convert(Cart cart, CartDumpReaderWriter cartWriter, Stream stream)
        {
            // Hands the stream over to be flushed and closed after writing.
            Convert(cart, cartWriter, stream, true);
        }

        public static void Convert(Cart cart, CartDumpReaderWriter cartWriter, Stream stream, bool closeStream)
        {
            cartWriter.Write(cart, stream);

            // With closeStream false the stream is left open and unflushed, for callers that go on
            // writing to it.
            if(closeStream)
            {
                stream.Flush();
                stream.Close();
            }
        }

        public static Cart LoadCart(String fileName)
        {
            if(fileName == null)
                throw new ArgumentNullException("fileName", "The file name argument cannot be null !");

            if(fileName == String.Empty)
                throw new ArgumentException("The file name argument cannot be null !", "fileName");

            FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read);

            Cart result = null;

            for(int i = 0; i < _DumpReader.Length; i++)
            {
                CartridgeFileInfo cartInfo;
                
                // A reader that recognises the file but whose Load gives null lets the next reader
                // try.
                if(_DumpReader[i].TryGetInfo(stream, out cartInfo))
                {
                    result = _DumpReader[i].Load(stream);

                    if(result != null)
                        break;
                }
            }

            // The cart opens its file again when it is read, so the stream is closed here.
            stream.Close();

            if(result == null)
                throw new UnsupportedCartridgeFormatException(fileName);

            return result;
        }

        public static bool TryGetCartInfo(String fileName, out CartridgeFileInfo cartInfo)
        {
            if(fileName == null)
                throw new ArgumentNullException("fileName", "The file name argument cannot be null !");

            if(fileName == String.Empty)
                throw new ArgumentException("The file name argument cannot be null !", "fileName");

            // Keeps cartInfo null when no reader matches, or when a reader throws before assigning
            // it.
            cartInfo = null;

            // Opening happens outside the try, so a missing or locked file throws to the caller
            // instead of returning false.
            FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read);

            try
            {
                for(int i = 0; i < _DumpReader.Length; i++)
                {
                    // The first reader that recognises the file wins, and cartInfo keeps that
                    // reader's result.
                    if(_DumpReader[i].TryGetInfo(stream, out cartInfo))
                    {
                        return true;
                    }
                }
            }
            catch(Exception e)
            {
                // An exception from any reader is written to the console and ends the search with
                // false, even if a later reader might have matched.
                Console.WriteLine(e);
            }
            finally
            {
                stream.Close();
            }

            return false;
        }

        public static CartridgeFileInfoCollection ScanDirectory(String directory, CartFoundHandler cartFoundHandler)
        {
            // Directory.GetFiles returns only the files directly in the directory, so files in
            // subdirectories are not scanned.
            return ScanFiles(Directory.GetFiles(directory), cartFoundHandler);
        }

        /// <summary>
        /// Files that no reader recognizes are left out of the result, and the handler, when given,
        /// is called once for each cart found. The capacity only reserves room for every file; it
        /// does not promise that many entries.
        /// </summary>
        public static CartridgeFileInfoCollection ScanFiles(String[] files, CartFoundHandler cartFoundHandler)
        {
            CartridgeFileInfoCollection result = new CartridgeFileInfoCollection(files.Length);

            CartridgeFileInfo cartInfo;

            for(int i = 0; i < files.Length; i++)
            {
                // A file that cannot be opened still throws here, which stops the whole scan.
                if(TryGetCartInfo(files[i], out cartInfo))
                {
                    result.Add(cartInfo);

                    if(cartFoundHandler != null)
                        cartFoundHandler(cartInfo);
                }

            }

            return result;
        }
    }
}
