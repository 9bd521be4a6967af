/*
 * Abstract base for one cartridge dump format: a subclass probes a file stream for cartridge info,
 * loads a Cart from it, and writes a cart out through OnWrite. The public Write runs the argument
 * checks before handing off to OnWrite. Two static helpers hash a stream and compare two files
 * byte for byte.
 */
namespace Drarevan.Emulation.Cartridge
{
    using System;
    using System.IO;
    using System.Security.Cryptography;

    public abstract class CartDumpReaderWriter
    {
        public abstract bool TryGetInfo(FileStream stream, out CartridgeFileInfo cartInfo);

        protected abstract void OnWrite(Cart cart, Stream stream);

        public abstract Cart Load(FileStream stream);

        protected CartDumpReaderWriter(string formatName)
        { }

        public void Write(Cart cart, Stream stream)
        {
            if (cart == null)
                throw new ArgumentNullException("cart", "The cart cannot be null !");

            if (stream == null)
                throw new ArgumentNullException("stream", "The stream cannot be null");

            // This is a reference comparison, so it refuses to write into the very stream the cart
            // is being read from.
            if (cart.CartridgeStream == stream)
                throw new ArgumentException("Cannot read and write to the same stream !");

            if (!stream.CanWrite)
                throw new ArgumentException("Cannot write to the output stream !");

            OnWrite(cart, stream);
        }

        /// <summary>
        /// Hashes from the stream's current position to its end; the 16-byte MD5 digest exactly
        /// fills the Guid byte-array constructor.
        /// </summary>
        public static Guid CreateMD5(FileStream stream)
        {
            var hashAlg = MD5.Create();

            return new Guid(hashAlg.ComputeHash(stream));
        }

        public static bool FileBinaryCompare(string file1, string file2)
        {
            // Identical path strings count as equal without either file being opened.
            if (file1 == file2)
                return true;

            int firstByte, secondByte;
            var fs1 = new FileStream(file1, FileMode.Open, FileAccess.Read, FileShare.Read);
            var fs2 = new FileStream(file2, FileMode.Open, FileAccess.Read, FileShare.Read);


            if (fs1.Length != fs2.Length)
            {
                fs1.Close();
                fs2.Close();
                return false;
            }

            // The loop stops at the first differing byte or when both streams return -1 at end;
            // lengths already match, so the result is true only when every byte matched.
            do
            {
                firstByte = fs1.ReadByte();
                secondByte = fs2.ReadByte();
            }
            while (firstByte == secondByte && firstByte != -1);

            fs1.Close();
            fs2.Close();
            return ((firstByte - secondByte) == 0);
        }
    }
}
