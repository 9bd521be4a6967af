/*
 * A game entry holding an id, a name and its carts; OtherTitles lists the cart names that differ
 * from the game's own name.
 */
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

                String cartName = null;

                for(int i = 0; i < _Carts.Count; i++)
                {
                    cartName = _Carts[i].CartName;

                    // Names are compared with ordinal, case-sensitive equality. For example, game
                    // "Alpha" with carts "Alpha", "Beta", "Beta" and "Gamma" gives "Beta" then
                    // "Gamma", in first-seen order.
                    if(cartName == _GameName)
                        continue;

                    if(!list.Contains(cartName))
                        list.Add(_Carts[i].CartName);
                }

                return list.ToArray(); 
            }
        }
        #endregion
    }
}
