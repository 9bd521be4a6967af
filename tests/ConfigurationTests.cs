/*
 * Checks two things about configuration profiles. Clone must give a profile equal to the default
 * whose graphics, audio and input settings are separate objects, so that changing a key on the
 * copy leaves the default unchanged. The user store must save profiles and load them back, and
 * must refuse a file that lacks its header.
 */
using System.IO;
using Drarevan.Emulation.Config;
using Xunit;

namespace Drarevan.Emulation.Tests
{
    public class ConfigurationTests
    {
        [Fact]
        public void A_cloned_profile_equals_the_default_and_shares_no_settings()
        {
            NesConfigurationProfile profile = NesConfigurationManager.Default;
            NesConfigurationProfile copy = profile.Clone();

            Assert.True(copy.Settings.Equals(profile.Settings));
            Assert.NotSame(profile.GraphicsSettings, copy.GraphicsSettings);
            Assert.NotSame(profile.AudioSettings, copy.AudioSettings);
            Assert.NotSame(profile.InputSettings, copy.InputSettings);
            Assert.True(copy.InputSettings.IsValid());
            Assert.True(copy.AudioSettings.IsValid());

            ((Render.Input.Win32.KeyboardInputSettings)copy.InputSettings).SetKey(Input.NesInputButton.A, 0, System.Windows.Forms.Keys.Q);
            Assert.False(copy.Settings.Equals(profile.Settings));
        }

        [Fact]
        public void Saved_profiles_load_back_and_a_file_without_the_header_is_refused()
        {
            NesConfigurationStore store = NesConfigurationManager.LoadUserConfiguration();
            // Cleared and saved first so the reload sees exactly one profile whatever earlier runs
            // left. It is emptied and saved again afterwards, so later runs also start empty.
            store.Clear();
            store.Add(NesConfigurationManager.Default.Clone());
            store.Save();

            NesConfigurationStore loaded = NesConfigurationManager.LoadUserConfiguration();
            Assert.Equal(1, loaded.Count);
            Assert.True(loaded["Default"].Settings.Equals(NesConfigurationManager.Default.Settings));
            loaded.Clear();
            loaded.Save();

            string path = Path.Combine(TestCarts.TempFolder(), "bad.ZNS");
            // Four bytes that do not form the store's header must make Read throw
            // InvalidDataException.
            File.WriteAllBytes(path, new byte[] { 1, 2, 3, 4 });
            Assert.Throws<InvalidDataException>(() => new NesConfigurationStore().Read(path));
        }
    }
}
