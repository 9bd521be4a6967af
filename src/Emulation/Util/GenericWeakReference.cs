namespace Drarevan.Emulation.Util
{
    /// <summary>
    /// A weak reference to an object of a given class; it holds the configuration store's place.
    /// </summary>
    public class GenericWeakReference<TObj>
        where TObj : class
    {
    }
}
