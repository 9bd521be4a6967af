namespace Drarevan.Emulation.Render.Audio.DxSound
{
    /// <summary>
    /// The DirectSound audio device.
    /// </summary>
    public class DxSoundRender : SoundDevice
    {
        public DxSoundRender(DxSoundSettings settings)
            : base(settings)
        {
        }

        /// <summary>
        /// The sound controller generates no samples yet (it keeps one register), so there is
        /// nothing to play.
        /// </summary>
        public override void RenderAudio()
        {
        }
    }
}
