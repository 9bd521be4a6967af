/*
 * Abstract attribute base that adds nothing beyond a protected constructor.
 */
using System;

namespace Drarevan.Reflection.Discovery
{
    public abstract class DiscoveryAttribute : Attribute
    {
        protected DiscoveryAttribute()
        {
        }
    }
}
