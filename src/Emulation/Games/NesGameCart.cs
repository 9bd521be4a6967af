using System;
using System.Collections.Generic;
using Drarevan.Emulation.Cartridge;

namespace Drarevan.Emulation.Games
{
    /// <summary>
    /// Describes one cartridge entry. Only CartName is exposed, and the fields can only be set from
    /// inside this class.
    /// </summary>
    public class NesGameCart
    {
        private readonly int _CartId;
        private String _CartName;
        private DateTime? _ReleaseDate;
        private IList<CartridgeFileInfo> _CartFiles; 

        #region Properties

        /// <summary>
        /// The primary or recognized name of the cartridge (allows users to specify their own nomenclature)
        /// </summary>
        public String CartName
        {
            get
            {
                return _CartName;
            }
        }

        #endregion

        public NesGameCart()
        {

        }
    }
}
