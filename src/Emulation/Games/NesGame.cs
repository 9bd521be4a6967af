using System;
using System.Collections.Generic;
using Drarevan.Emulation.Cartridge;

namespace Drarevan.Emulation.Games
{
    public class NesGame
    {
        #region Fields
        private readonly int _GameId;
        private string _GameName;
        private IList<NesGameCart> _Carts;
        #endregion

        #region Properties
        public String[] OtherTitles
        {
            get 
            {
                List<String> list = new List<string>();

                String og = null;

                // Lists the distinct cart names that differ from the game name, in first-seen
                // order.
                for(int i = 0; i < _Carts.Count; i++)
                {
                    og = _Carts[i].CartName;

                    if(og == _GameName)
                        continue;

                    if(!list.Contains(og))
                        list.Add(_Carts[i].CartName);
                }

                return list.ToArray(); 
            }
        }
        #endregion
    }
}
