/*
 * Lists five configuration areas: emulation, video, audio, input and network.
 */
namespace Drarevan.Emulation.Config
{
    public enum NesConfigurationCategory
    {
        Emulation,
        Video,
        Audio,
        Input,
        Network,
    }
}
