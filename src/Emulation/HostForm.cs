/*
 * A Windows Forms window that holds one machine host reference. The manager sets it through the
 * internal setter right after creating the form, and callers read the same field through NesHost.
 */
using System.Windows.Forms;
using Drarevan.Emulation.Render;
using System.ComponentModel;

namespace Drarevan.Emulation
{
    public class HostForm : Form
    {
        /// <summary>
        /// Stays null until InternalHost is assigned; both properties read and write this one
        /// field.
        /// </summary>
        private IMachineHost _Host;

        public HostForm()
            : base()
        {

        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IMachineHost NesHost
        {
            get
            {
                return _Host;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal IMachineHost InternalHost
        {
            get
            {
                return _Host;
            }
            set
            {
                _Host = value;
            }
        }
    }
}
