/*
 * An internal SearchBase subclass with only an empty parameterless constructor.
 */
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;


namespace Drarevan.Reflection.Discovery
{ 
    internal class ActivationSearch : SearchBase
    {
        public ActivationSearch()
        {

        }
    }
}
