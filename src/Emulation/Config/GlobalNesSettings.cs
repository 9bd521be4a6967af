/*
 * Serializable settings class holding one private field for a default configuration profile.
 */
using System;

namespace Drarevan.Emulation.Config
{
     [Serializable]
    public class GlobalNesSettings
    {
        NesConfigurationProfile _DefaultProfile;
    }
}
