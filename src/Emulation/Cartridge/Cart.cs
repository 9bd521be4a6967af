namespace Drarevan.Emulation.Cartridge
{
    using System;
    using System.IO;

    /// <summary>
    /// Represents an instance of a cartridge imported into the emulation framework.
    /// </summary>
    public class Cart
    {
        private CartridgeFileInfo _CartInfo;
        private FileStream _CartStream;

        /// <param name="cartInfo">
        /// The cartridge</param>
        internal Cart(CartridgeFileInfo cartInfo)
            : this(cartInfo, null)
        { }

        /// <summary>
        /// Requires the ROM file to exist; the stream may be null and can be opened later with
        /// OpenCart.
        /// </summary>
        internal Cart(CartridgeFileInfo cartInfo, FileStream stream)
        {
            if (cartInfo == null)
            {
                throw new ArgumentNullException("cartInfo",
                    "The cart info cannot be null !");
            }

            if (!cartInfo.RomExits)
            {
                throw new ArgumentException("The file does not exist !",
                    "cartInfo");
            }

            _CartStream = stream;
            _CartInfo = cartInfo;
        }

        internal void OpenCart()
        {
            // Read-only with shared read, so other readers can open the same dump.
            _CartStream = new FileStream(_CartInfo.FullPath, FileMode.Open, FileAccess.Read, FileShare.Read);
        }

        internal void CloseCart()
        {
            // The field is cleared with the stream, so IsOpen reports false after CloseCart.
            if (_CartStream != null)
                _CartStream.Close();
            _CartStream = null;
        }

        /// <summary>
        /// Gets a reference to the cartridge info.
        /// </summary>
        public CartridgeFileInfo FileInfo
        {
            get { return _CartInfo; }
        }

        public bool IsOpen
        {
            get { return _CartStream != null; }
        }

        internal Stream CartridgeStream
        {
            get { return _CartStream; }
        }
    }
}
