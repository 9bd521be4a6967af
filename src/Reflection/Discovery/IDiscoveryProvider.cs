/*
 * An internal class with only an empty public constructor.
 */
namespace Drarevan.Reflection.Discovery
{ 
    internal class IDiscoveryProvider
    {
        #region Initialization
        public IDiscoveryProvider()
        {
        }
        #endregion

    }
}
