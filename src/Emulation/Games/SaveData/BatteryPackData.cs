/*
 * Declares a save-data type that has only a parameterless constructor and no state.
 */
namespace Drarevan.Emulation.Games.SaveData
{
    public class BatteryPackData
    {
        public BatteryPackData()
        {
        }
    }
}
