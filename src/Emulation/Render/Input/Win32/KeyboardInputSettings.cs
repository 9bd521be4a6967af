/*
 * A serializable keyboard map from NES controller buttons to Windows Forms key codes. It keeps
 * eight slots per player in a 32-entry array, where 0 means no key.
 */
using System;
using Drarevan.Emulation.Input;
using System.Windows.Forms;

namespace Drarevan.Emulation.Render.Input.Win32
{
    [Serializable]
    public class KeyboardInputSettings : ControllerSettings
    {
        #region Fields
        private int[] _NesInputKeys = new int[32];
        #endregion

        #region Methods
        public KeyboardInputSettings(RenderDeviceItem deviceId) 
            : base(deviceId)
        {
        }

        public void SetKey(NesInputButton button, byte player, Keys key)
        {
            // For example, button value 3 for player 2 gives 3 - 1 + 16 = 18. Button values 1 to 8
            // and players 0 to 3 keep the slot in range; other values fall into another player's
            // slots or throw IndexOutOfRangeException.
            int id = (byte)(button) - 1 + (player * 8);

            _NesInputKeys[id] = (int)key;
        }
        #endregion

        #region ControllerSettings Members

        public override ControllerSettings Clone()
        {
            return base.Clone();
        }

        /// <summary>
        /// Valid when each of player one's eight buttons has a key.
        /// </summary>
        public override bool IsValid()
        {
            // Only slots 0 to 7 are searched, so the keys of the other players do not affect the
            // result.
            return Array.IndexOf(_NesInputKeys, 0, 0, 8) < 0;
        }

        /// <summary>
        /// Equal when both use the same device and the same key map.
        /// </summary>
        public override bool Equals(ControllerSettings other)
        {
            KeyboardInputSettings settings = other as KeyboardInputSettings;
            if (settings == null || settings.DeviceName != DeviceName || !object.Equals(settings.DeviceId, DeviceId))
                return false;

            for (int i = 0; i < _NesInputKeys.Length; i++)
            {
                if (_NesInputKeys[i] != settings._NesInputKeys[i])
                    return false;
            }

            return true;
        }

        public override ControllerDeviceManager CreateDevice()
        {
            return new GlobalKeyboardInput(this);
        }

        /// <summary>
        /// Builds a new capabilities object on every get.
        /// </summary>
        public override ControllerDeviceCapabilities Capabilities
        {
            get { return new KeyboardInputCapabilities(); }
        }

        #endregion

        #region Properties
        public int[] NesInputKeys
        {
            // Returns a copy, so callers can change the map only through SetKey.
            get { return _NesInputKeys.Clone() as int[]; }
        }
        #endregion
        
    }
}
