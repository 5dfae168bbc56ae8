using System;
using System.Drawing;
using System.Windows.Forms;

namespace DeskTopTimerecorder.Entity
{
    /// <summary>
    /// One instance holds the whole remembered placement, so a Changed handler can save all three
    /// values together whenever any one of them moves.
    /// </summary>
    public class WindowSettings
    {
        bool _enabled;

        FormWindowState _windowState;
        Rectangle _bounds;

        /// <summary>
        /// Changed is fired whenever any value is changed
        /// </summary>
        /// <remarks>
        /// Use this instead of an event for each single value if you want
        /// to save the entire thing on any change instead of each value
        /// changing individually.
        /// </remarks>
        public event EventHandler Changed;

        /// <summary>
        /// Occurs when Enabled has changed
        /// </summary>
        public event EventHandler EnabledChanged;

        /// <summary>
        /// Occurs when WindowState has changed
        /// </summary>
        public event EventHandler WindowStateChanged;

        /// <summary>
        /// Occurs when Bounds has changed
        /// </summary>
        public event EventHandler BoundsChanged;

        /// <summary>
        /// Gets/sets whether to enable the remembered size
        /// </summary>
        public bool Enabled
        {
            get
            {
                return _enabled;
            }
            set
            {
                // Setting the same value raises nothing, so a handler that writes back the current
                // value does not start another round of events.
                if (_enabled == value)
                {
                    return;
                }
                // The field is stored before any event is raised, so handlers reading the property
                // already see the new value.
                _enabled = value;
                this.FireEnabledChanged();
            }
        }

        /// <summary>
        /// Gets/sets the window state
        /// </summary>
        public FormWindowState WindowState
        {
            get
            {
                return _windowState;
            }
            set
            {
                if (_windowState == value)
                {
                    return;
                }
                _windowState = value;
                this.FireWindowStateChanged();
            }
        }

        /// <summary>
        /// Gets/sets the window location and size
        /// </summary>
        public Rectangle Bounds
        {
            get
            {
                return _bounds;
            }
            set
            {
                // Rectangle equality compares X, Y, Width and Height, so a move alone or a resize
                // alone each counts as a change.
                if (_bounds == value)
                {
                    return;
                }
                _bounds = value;
                this.FireBoundsChanged();
            }
        }

        private void FireChanged()
        {
            // With no subscribers the delegate is null, and raising it then would throw.
            if (this.Changed != null)
            {
                this.Changed(this, EventArgs.Empty);
            }
        }

        private void FireEnabledChanged()
        {
            if (this.EnabledChanged != null)
            {
                this.EnabledChanged(this, EventArgs.Empty);
            }
            // The specific event always runs before Changed, so per-value handlers finish before
            // the whole set is saved.
            this.FireChanged();
        }

        private void FireWindowStateChanged()
        {
            if (this.WindowStateChanged != null)
            {
                this.WindowStateChanged(this, EventArgs.Empty);
            }
            this.FireChanged();
        }

        private void FireBoundsChanged()
        {
            if (this.BoundsChanged != null)
            {
                this.BoundsChanged(this, EventArgs.Empty);
            }
            this.FireChanged();
        }
    }
}
