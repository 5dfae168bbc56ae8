/*
 * Holds the protocol used for updates, HTTPS by default, and raises ProtocolChanged and then
 * Changed whenever the value actually changes.
 */
using System;

namespace DeskTopTimerecorder.Entity
{
    public class UpdateSetting
    {
        public enum UpdateProtocol
        {
            SFTP = 0,
            HTTPS = 1
        }

        private UpdateSetting.UpdateProtocol _protocol = UpdateSetting.UpdateProtocol.HTTPS;
        /// <summary>
        /// Both events are raised synchronously on the setter's thread, before the setter returns.
        /// </summary>
        public event EventHandler ProtocolChanged = null;
        public event EventHandler Changed = null;
        private void FireProtocolChanged()
        {
            // Changed follows ProtocolChanged, whether or not ProtocolChanged has a subscriber.
            if (this.ProtocolChanged != null)
            {
                this.ProtocolChanged(this, EventArgs.Empty);
            }
            this.FireChanged();
        }
        private void FireChanged()
        {
            if (this.Changed != null)
            {
                this.Changed(this, EventArgs.Empty);
            }
        }
        public UpdateSetting.UpdateProtocol Protocol
        {
            get
            {
                return this._protocol;
            }
            set
            {
                // Assigning the value it already holds raises nothing.
                if (this._protocol != value)
                {
                    this._protocol = value;
                    this.FireProtocolChanged();
                }
            }
        }

        /// <summary>
        /// Goes through the Protocol setter, so this instance's events fire only when the source's
        /// protocol differs; a null source throws.
        /// </summary>
        public void CopyFrom(UpdateSetting inSource)
        {
            this.Protocol = inSource.Protocol;
        }
    }
}
