/*
 * Keyboard input taken from the application's Windows message loop. Registered as a message
 * filter, it matches key down and key up messages against the configured key table and turns each
 * hit into a button press or release for controller device 0.
 */
namespace Drarevan.Emulation.Render.Input.Win32
{
    using System;
    using System.Windows.Forms;

    using Drarevan.Emulation.Input;

    public class GlobalKeyboardInput : ControllerDeviceManager, IMessageFilter
    {
        private bool _IsAttached;
        private int[] _NesInputKeys;
        private int[] _HotKeys;

        public GlobalKeyboardInput(KeyboardInputSettings settings)
            : base(settings)
        {
            _NesInputKeys = settings.NesInputKeys;
        }

        #region IMessageFilter Members

        bool IMessageFilter.PreFilterMessage(ref Message m)
        {
            // 0x100 and 0x101 are the Win32 key down and key up messages; anything else passes
            // through untouched.
            if (m.Msg != 0x100 && m.Msg != 0x101)
                return false;

            var key = (int)m.WParam;

            // The first matching table entry wins; its index modulo 8 plus one gives the button
            // value, so entries 0 and 8 both map to button value 1, always on device 0.
            for (int i = 0; i < _NesInputKeys.Length; ++i)
            {
                if (_NesInputKeys[i] == key)
                {
                    if (m.Msg == 0x100)
                        NesKeyPressed(0, (NesInputButton)((i % 8) + 1));
                    else
                        NesKeyReleased(0, (NesInputButton)((i % 8) + 1));

                    // Returning true consumes the message so it is not dispatched further.
                    return true;
                }
            }

            return false;
        }
        #endregion

        protected override void OnRecreateDevice()
        {
            // Removing any earlier registration first keeps the filter from being added twice when
            // the device is recreated.
            ReleaseHook();

            try
            {
                Application.AddMessageFilter(this);
                _IsAttached = true;
            }
            catch (Exception ex)
            { Console.WriteLine(ex); }
        }

        private void ReleaseHook()
        {
            if (_IsAttached)
            {
                try
                {
                    Application.RemoveMessageFilter(this);
                }
                catch (Exception ex) { Console.WriteLine(ex); }
            }
        }

        protected override void OnDispose()
        {
            ReleaseHook();
        }
    }
}
