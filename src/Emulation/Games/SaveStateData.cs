/*
 * An empty class whose only member is a parameterless constructor.
 */
namespace Drarevan.Emulation.Games
{
    public class SaveStateData
    {
        #region Initialization
        public SaveStateData()
        {
        }
        #endregion
    }
}
