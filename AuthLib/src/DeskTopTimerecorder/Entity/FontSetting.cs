/*
 * Holds a font and an on/off flag and raises events only when one of them actually changes; each
 * specific event is followed by the general Changed event. XML serialization skips the Font itself
 * and stores it as converter text through FontString instead.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Xml.Serialization;
using DeskTopTimerecorder.Log;

namespace DeskTopTimerecorder.Entity
{
	public class FontSetting
	{
		private Font							_font = new Font(SystemFonts.DefaultFont, FontStyle.Regular);
		private bool							_enabled = false;

		public event EventHandler				Changed;
		public event EventHandler				EnabledChanged;
		public event EventHandler				FontChanged;

		public bool Enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled != value)
				{
					_enabled = value;

					FireEnabledChanged();
				}
			}
		}
		[XmlIgnore()]
		public Font Font
		{
			get { return _font; }
			set
			{
				// Compared with Equals, so assigning an equal font raises no events.
				if (!_font.Equals(value))
				{
					_font = value;

					FireFontChanged();
				}
			}
		}
		private void FireChanged()
		{
			if (Changed != null)
				Changed(this, EventArgs.Empty);
		}
		private void FireEnabledChanged()
		{
			if (EnabledChanged != null)
				EnabledChanged(this, EventArgs.Empty);

			// Changed runs after the specific event's handlers, so Changed listeners see them
			// already done.
			FireChanged();
		}
		private void FireFontChanged()
		{
			if (FontChanged != null)
				FontChanged(this, EventArgs.Empty);

			FireChanged();
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public string FontString
		{
			get { return TypeDescriptor.GetConverter(typeof(Font)).ConvertToString(_font); }
			set
			{
				// The text is parsed inside ErrorLogger.IgnoreError; assigning through Font keeps
				// the change events firing.
				ErrorLogger.IgnoreError(
					() =>
					{
						Font = (Font)TypeDescriptor.GetConverter(typeof(Font)).ConvertFromString(value);
					});
			}
		}
	}
}
