/*
 * Internal class whose only member is an empty public constructor.
 */
using Drarevan.Emulation.Config;

namespace Drarevan.Emulation.Games
{
    class QuickSaveList
    {
        public QuickSaveList()
        {
        }
    }
}
