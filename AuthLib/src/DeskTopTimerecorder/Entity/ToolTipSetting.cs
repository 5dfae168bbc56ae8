/*
 * Holds one boolean flag, true by default, and raises EnabledChanged and then the general Changed
 * event whenever an assignment actually changes it.
 */
using System;

namespace DeskTopTimerecorder.Entity {
    public class ToolTipSetting {
        public event EventHandler Changed;

        private bool _enabled = true;

        public bool Enabled {
            get { return _enabled; }
            set {
                if (_enabled != value) {
                    _enabled = value;
                    FireEnabledChanged();
                }
            }
        }

        private void FireChanged() {
            if (Changed != null) Changed(this, EventArgs.Empty);
        }

        public event EventHandler EnabledChanged;
        #region Event FireXXX()

        /// <summary>
        /// Changed follows EnabledChanged, so Changed subscribers run after the specific handlers.
        /// </summary>
        private void FireEnabledChanged() {
            if (EnabledChanged != null) EnabledChanged(this, EventArgs.Empty);
            FireChanged();
        }

        #endregion
    }
}
