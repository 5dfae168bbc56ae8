/*
 * Draws a custom Windows Forms button as a shadow, border and fill rectangle or a stretched
 * background image, with one or two lines of auto-sized text and an optional icon tinted to the
 * text colour. Colours come from a ThemeManager lookup when UseTheme is on and ThemeKey is set,
 * and otherwise from the ColorProps groups ColorNormal and ColorPressed, whose nested change
 * events are wired to repaint the control. Mouse handlers track whether the pointer is inside and
 * pressed, and in Toggle mode each release flips Down, which keeps the pressed look. Each property
 * setter repaints and raises its own changed event only when the value actually changes. Painting
 * rebuilds its geometry in PaintInfo, picks a colour set for the current state, and sizes text
 * through a small static font-size cache.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DeskTopTimerecorder.UX2014;
using System.Collections.Generic;
using System.Linq;
using System.Drawing.Design;
using System.Drawing.Text;
using DeskTopTimerecorder.Entity;
using static DeskTopTimerecorder.Entity.Dto.ThemeDTO;

namespace DeskTopTimerecorder.UX2014
{
    /// <summary>
    /// BoxButtonDesigner hides several inherited properties and events from the designer, and Click
    /// is the event the designer treats as the default one.
    /// </summary>
    [Designer(typeof(BoxButtonDesigner))]
    [DefaultEvent("Click")]
    public class BoxButton : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Defaults in pixels for the shadow offset and border width. The same constants feed the
        /// DefaultValue attributes below, so the designer serialises only values that differ from
        /// them.
        /// </summary>
        const int DefDropShadowSize = 5;
        const int DefBorderSize = 3;
        /// <summary>
        /// A percentage, not pixels: TextRect removes this share of the content height from both
        /// the top and the bottom of the text area.
        /// </summary>
        const int DefTextPaddingSize = 5;
        const ContentAlignment DefTextAlign = ContentAlignment.MiddleCenter;
        const ContentAlignment DefImageAlign = ContentAlignment.MiddleLeft;
        /// <summary>
        /// Null, so a new button shows no icon and ImageRect returns an empty rectangle until Image
        /// is set.
        /// </summary>
        const Image DefImage = null;
        /// <summary>
        /// Visual state derived from the pointer. The _Status property computes it from
        /// IsMouseInArea and IsPressed instead of storing it.
        /// </summary>
        enum MouseStatus
        {
            Normal,
            Pressed,
            Hover
        }
        /// <summary>
        /// One colour set for a button state. The converter lets the property grid expand it so
        /// each colour is edited in place, and each edit raises the matching event that BoxButton
        /// listens to.
        /// </summary>
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public class ColorProps
        {
            override public int GetHashCode() { return base.GetHashCode(); }
            /// <summary>
            /// Two sets are equal when their border, contents, shadow and text colours match.
            /// BackgroundImage is left out, so sets that differ only in image compare equal. Any
            /// other argument type falls back to reference equality.
            /// </summary>
            override public bool Equals(Object inValue)
            {
                if (!(inValue is ColorProps))
                    return base.Equals(inValue);
                ColorProps lColor = inValue as ColorProps;
                return _BorderColor.Equals(lColor._BorderColor)
                    && _ContentsColor.Equals(lColor._ContentsColor)
                    && _DropShadowColor.Equals(lColor._DropShadowColor)
                    && _TextColor.Equals(lColor._TextColor);
            }
            Color _DropShadowColor = Color.Gray;
            public event EventHandler DropShadowColorChanged = null;
            [DefaultValue(typeof(Color), "Gray")]
            [Browsable(true)]
            public Color DropShadowColor
            {
                get { return _DropShadowColor; }
                // Like every setter in this class, it raises its event only on a real change, so
                // assigning the same colour causes no repaint.
                set
                {
                    if (_DropShadowColor != value)
                    {
                        _DropShadowColor = value;
                        FireDropShadowColorChanged();
                    }
                }
            }
            void FireDropShadowColorChanged()
            {
                if (null != DropShadowColorChanged)
                    DropShadowColorChanged(this, EventArgs.Empty);
            }
            Color _BorderColor = Color.Black;
            public event EventHandler BorderColorChanged = null;
            [DefaultValue(typeof(Color), "Black")]
            [Browsable(true)]
            public Color BorderColor
            {
                get { return _BorderColor; }
                set
                {
                    if (_BorderColor != value)
                    {
                        _BorderColor = value;
                        FireBorderColorChanged();
                    }
                }
            }
            void FireBorderColorChanged()
            {
                if (null != BorderColorChanged)
                    BorderColorChanged(this, EventArgs.Empty);
            }
            Color _ContentsColor = Color.White;
            public event EventHandler ContentsColorChanged = null;
            [DefaultValue(typeof(Color), "White")]
            [Browsable(true)]
            public Color ContentsColor
            {
                get { return _ContentsColor; }
                set
                {
                    if (_ContentsColor != value)
                    {
                        _ContentsColor = value;
                        FireContentsColorChanged();
                    }
                }
            }
            void FireContentsColorChanged()
            {
                if (null != ContentsColorChanged)
                    ContentsColorChanged(this, EventArgs.Empty);
            }

            Color _TextColor = Color.Black;
            public event EventHandler TextColorChanged = null;
            [DefaultValue(typeof(Color), "Black")]
            [Browsable(true)]
            public Color TextColor
            {
                get { return _TextColor; }
                set
                {
                    if (_TextColor != value)
                    {
                        _TextColor = value;
                        FireTextColorChanged();
                    }
                }
            }
            void FireTextColorChanged()
            {
                if (null != TextColorChanged)
                    TextColorChanged(this, EventArgs.Empty);
            }

            /// <summary>
            /// When this is set, the paint handler draws the image over the whole client area
            /// instead of filling the shadow, border and contents rectangles. In that case only
            /// TextColor is still used.
            /// </summary>
            Image _BackgroundImage = null;
            public event EventHandler BackgroundImageChanged = null;
            [DefaultValue(typeof(Image))]
            [Browsable(true)]
            public Image BackgroundImage
            {
                get { return _BackgroundImage; }
                set
                {
                    if (_BackgroundImage != value)
                    {
                        _BackgroundImage = value;
                        FireBackgroundImageChanged();
                    }
                }
            }
            void FireBackgroundImageChanged()
            {
                if (null != BackgroundImageChanged)
                    BackgroundImageChanged(this, EventArgs.Empty);
            }
        }
        /// <summary>
        /// Owned instance whose five change events are routed to OnColorNormalChanged, so editing a
        /// nested colour repaints the control and raises ColorNormalChanged.
        /// </summary>
        ColorProps _ColorNormal = new ColorProps();
        public event EventHandler ColorNormalChanged = null;
        /// <summary>
        /// Subscribes to the nested events of both default colour sets. A set assigned later is
        /// rewired by the ColorNormal or ColorPressed setter.
        /// </summary>
        public BoxButton()
        {
            InitializeComponent();
            AddColorPropsEvent(ColorNormal, OnColorNormalChanged);
            AddColorPropsEvent(ColorPressed, OnColorPressedChanged);

        }
        void OnColorNormalChanged(Object sender, EventArgs e)
        {
            Invalidate();
            FireColorNormalChanged();
        }
        void OnColorPressedChanged(Object sender, EventArgs e)
        {
            Invalidate();
            FireColorPressedChanged();
        }

        [Browsable(true)]
        public ColorProps ColorNormal
        {
            get
            {
                return _ColorNormal;
            }
            set
            {
                // The old set is unsubscribed before the swap, so later edits to it no longer
                // repaint this button, and then the new set is subscribed. Because Equals ignores
                // BackgroundImage, assigning a set that differs only in its image does nothing.
                if (!_ColorNormal.Equals(value))
                {
                    RemoveColorPropsEvent(_ColorNormal, OnColorNormalChanged);
                    _ColorNormal = value;
                    AddColorPropsEvent(ColorNormal, OnColorNormalChanged);
                    Invalidate();
                    FireColorNormalChanged();
                }
            }
        }

        /// <summary>
        /// Must mirror AddColorPropsEvent event for event, or a replaced set would keep calling
        /// into this control.
        /// </summary>
        private void RemoveColorPropsEvent(ColorProps inProps, System.EventHandler inHandler)
        {
            inProps.BorderColorChanged -= inHandler;
            inProps.ContentsColorChanged -= inHandler;
            inProps.DropShadowColorChanged -= inHandler;
            inProps.TextColorChanged -= inHandler;
            inProps.BackgroundImageChanged -= inHandler;
        }
        private void AddColorPropsEvent(ColorProps inProps, System.EventHandler inHandler)
        {
            inProps.BorderColorChanged += inHandler;
            inProps.ContentsColorChanged += inHandler;
            inProps.DropShadowColorChanged += inHandler;
            inProps.TextColorChanged += inHandler;
            inProps.BackgroundImageChanged += inHandler;
        }

        void FireColorNormalChanged()
        {
            if (null != ColorNormalChanged)
                ColorNormalChanged(this, EventArgs.Empty);
        }

        ColorProps _ColorPressed = new ColorProps();
        public event EventHandler ColorPressedChanged = null;
        [Browsable(true)]
        public ColorProps ColorPressed
        {
            get
            {
                return _ColorPressed;
            }
            set
            {
                // Same swap as ColorNormal: detach from the old set, attach to the new one, then
                // repaint and notify.
                if (!_ColorPressed.Equals(value))
                {
                    RemoveColorPropsEvent(_ColorPressed, OnColorPressedChanged);
                    _ColorPressed = value;
                    AddColorPropsEvent(ColorPressed, OnColorPressedChanged);
                    Invalidate();
                    FireColorPressedChanged();
                }
            }
        }
        void FireColorPressedChanged()
        {
            if (null != ColorPressedChanged)
                ColorPressedChanged(this, EventArgs.Empty);
        }
        /// <summary>
        /// Latched pressed look. While true, the paint handler uses the pressed colours and offset
        /// even with the pointer outside; MouseUp flips it only in Toggle mode.
        /// </summary>
        bool _Down = false;
        public event EventHandler DownChanged = null;
        [Browsable(true)]
        [DefaultValue(false)]
        public bool Down
        {
            get { return _Down; }
            set
            {
                if (_Down != value)
                {
                    _Down = value;
                    Invalidate();
                    FireDownChanged();
                }
            }
        }
        void FireDownChanged()
        {
            if (null != DownChanged)
                DownChanged(this, EventArgs.Empty);
        }
        bool _Toggle = false;
        public event EventHandler ToggleChanged = null;
        [Browsable(true)]
        [DefaultValue(false)]
        public bool Toggle
        {
            get { return _Toggle; }
            set
            {
                // Turning Toggle off also clears Down, after ToggleChanged has fired, so a latched
                // button does not stay drawn pressed. That assignment raises DownChanged in turn.
                if (_Toggle != value)
                {
                    _Toggle = value;
                    Invalidate();
                    FireToggleChanged();
                    if (!_Toggle)
                        Down = false;
                }
            }
        }
        void FireToggleChanged()
        {
            if (null != ToggleChanged)
                ToggleChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// When false, ThemeKey is ignored, and both the shadow size and the colours come from this
        /// control's own properties.
        /// </summary>
        bool _UseTheme = true;
        public event EventHandler UseThemeChanged = null;
        [Browsable(true)]
        [DefaultValue(true)]
        public bool UseTheme
        {
            get { return _UseTheme; }
            set
            {
                if (_UseTheme != value)
                {
                    _UseTheme = value;
                    Invalidate();
                    FireUseThemeChanged();
                }
            }
        }
        void FireUseThemeChanged()
        {
            if (null != UseThemeChanged)
                UseThemeChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Names a colour set in ThemeManager, and an empty value means no theme lookup. Two
        /// specific key values also suppress the drop shadow in GetDropShadowSizeForPaint.
        /// </summary>
        string _ThemeKey = "";
        public event EventHandler ThemeKeyChanged = null;
        [Browsable(true)]
        [DefaultValue("")]
        public string ThemeKey
        {
            get { return _ThemeKey; }
            set
            {
                if (_ThemeKey != value)
                {
                    _ThemeKey = value;
                    Invalidate();
                    FireThemeKeyChanged();
                }
            }
        }
        void FireThemeKeyChanged()
        {
            if (null != ThemeKeyChanged)
                ThemeKeyChanged(this, EventArgs.Empty);
        }

        //マウスの状態
        MouseStatus _Status
        {
            // Pressed requires the pointer to still be inside, so dragging out while holding the
            // button gives Normal. Down is checked separately by the paint handler.
            get
            {
                if (_IsMouseInArea)
                {
                    if (_IsPressed)
                        return MouseStatus.Pressed;
                    else
                        return MouseStatus.Hover;
                }
                else
                    return MouseStatus.Normal;
            }
        }
        //マウスがボタンの領域内にあるかどうか
        bool _IsMouseInArea = false;
        /// <summary>
        /// Repaints only on change, because MouseMove assigns this flag on every pointer move.
        /// </summary>
        bool IsMouseInArea
        {
            get { return _IsMouseInArea; }
            set
            {
                if (_IsMouseInArea != value)
                {
                    _IsMouseInArea = value;
                    this.Invalidate();
                }
            }
        }
        //ボタンが押されているかどうか
        bool _IsPressed = false;
        bool IsPressed
        {
            get { return _IsPressed; }
            set
            {
                if (_IsPressed != value)
                {
                    _IsPressed = value;
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Text keeps its own backing field and raises the TextChanged event declared below, which
        /// hides the base event. The paint handler reads only this field.
        /// </summary>
        string _Text = string.Empty;
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        public override string Text
        {
            get
            {
                return _Text;
            }
            set
            {
                if (_Text != value)
                {
                    _Text = value;
                    Invalidate();
                    FireTextChanged();
                }
            }
        }
        /// <summary>
        /// Declared with new so that handlers attached through this control receive the
        /// notifications raised by the Text setter above.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Always)]
        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        public new event EventHandler TextChanged = null;
        void FireTextChanged()
        {
            if (null != TextChanged)
                TextChanged(this, EventArgs.Empty);
        }

        int _DropShadowSize = DefDropShadowSize;
        public event EventHandler DropShadowSizeChanged = null;
        [DefaultValue(DefDropShadowSize)]
        [Browsable(true)]
        public int DropShadowSize
        {
            get { return _DropShadowSize; }
            set
            {
                if (_DropShadowSize != value)
                {
                    _DropShadowSize = value;
                    Invalidate();
                    FireDropShadowSizeChanged();
                }
            }
        }
        void FireDropShadowSizeChanged()
        {
            if (null != DropShadowSizeChanged)
                DropShadowSizeChanged(this, EventArgs.Empty);
        }
        int _BorderSize = DefBorderSize;
        public event EventHandler BorderSizeChanged = null;
        [DefaultValue(DefBorderSize)]
        [Browsable(true)]
        public int BorderSize
        {
            get { return _BorderSize; }
            set
            {
                if (_BorderSize != value)
                {
                    _BorderSize = value;
                    Invalidate();
                    FireBorderSizeChanged();
                }
            }
        }
        void FireBorderSizeChanged()
        {
            if (null != BorderSizeChanged)
                BorderSizeChanged(this, EventArgs.Empty);
        }
        int _TextPaddingSize = DefTextPaddingSize;
        public event EventHandler TextPaddingSizeChanged = null;
        [DefaultValue(DefTextPaddingSize)]
        [Browsable(true)]
        public int TextPaddingSize
        {
            get { return _TextPaddingSize; }
            set
            {
                if (_TextPaddingSize != value)
                {
                    _TextPaddingSize = value;
                    Invalidate();
                    FireTextPaddingSizeChanged();
                }
            }
        }
        void FireTextPaddingSizeChanged()
        {
            if (null != TextPaddingSizeChanged)
                TextPaddingSizeChanged(this, EventArgs.Empty);
        }

        ContentAlignment _TextAlign = DefTextAlign;
        public event EventHandler TextAlignChanged = null;
        [DefaultValue(DefTextAlign)]
        [Browsable(true)]
        public ContentAlignment TextAlign
        {
            get { return _TextAlign; }
            set
            {
                if (_TextAlign != value)
                {
                    _TextAlign = value;
                    Invalidate();
                    FireTextAlignChanged();
                }
            }
        }
        void FireTextAlignChanged()
        {
            if (null != TextAlignChanged)
                TextAlignChanged(this, EventArgs.Empty);
        }
        /// <summary>
        /// Padding changes the DisplayRectangle that all paint geometry is measured from, so the
        /// control must repaint.
        /// </summary>
        protected override void OnPaddingChanged(EventArgs e)
        {
            Invalidate();
            base.OnPaddingChanged(e);
        }


        ContentAlignment _ImageAlign = DefImageAlign;
        public event EventHandler ImageAlignChanged = null;
        [DefaultValue(typeof(ContentAlignment), "MiddleLeft")]
        [Browsable(true)]
        public ContentAlignment ImageAlign
        {
            get { return _ImageAlign; }
            set
            {
                if (_ImageAlign != value)
                {
                    _ImageAlign = value;
                    Invalidate();
                    FireImageAlignChanged();
                }
            }
        }
        void FireImageAlignChanged()
        {
            if (null != ImageAlignChanged)
                ImageAlignChanged(this, EventArgs.Empty);
        }

        Image _Image = DefImage;
        /// <summary>
        /// Tinted copies of Image keyed by colour, built by GetColoredImage. This control owns them
        /// and disposes them when Image changes or the control is disposed.
        /// </summary>
        Dictionary<Color, Image> _ColoredImage = new Dictionary<Color, Image>();
        public event EventHandler ImageChanged = null;
        [DefaultValue(typeof(Image), null)]
        [Browsable(true)]
        public Image Image
        {
            get { return _Image; }
            set
            {
                if (_Image != value)
                {
                    _Image = value;
                    // Tinted copies belong to the old image and are disposed so they get rebuilt
                    // from the new one.
                    foreach (var lColoredImage in _ColoredImage.Values)
                        lColoredImage.Dispose();
                    _ColoredImage.Clear();
                    Invalidate();
                    FireImageChanged();
                }
            }
        }
        void FireImageChanged()
        {
            if (null != ImageChanged)
                ImageChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Per-paint geometry derived from the display rectangle, the shadow and border sizes, and
        /// ContentOffset. The pressed state sets ContentOffset to the shadow size so the face
        /// slides onto its shadow. The default field values are overwritten on every paint.
        /// </summary>
        class PaintInfo
        {
            public int ContentOffset = 0;
            public int DropShadowSize = 6;
            public int BorderSize = 3;
            public int TextPaddingSize = 0;
            public Size ImageSize = Size.Empty;
            /// <summary>
            /// The border rectangle shrunk by BorderSize on every side. With a 184×92 display
            /// rectangle at the origin, shadow 5, border 3 and offset 0, the border is (0,0,179,87)
            /// and the content is (3,3,173,81).
            /// </summary>
            public RectangleF[] ContentRects(Rectangle inDisplayRectangle)
            {
                return new RectangleF[] { 
                    RectangleF.Inflate( new RectangleF(
                        inDisplayRectangle.Left + ContentOffset, 
                        inDisplayRectangle.Top + ContentOffset,
                        inDisplayRectangle.Width - DropShadowSize,                       
                        inDisplayRectangle.Height - DropShadowSize),
                        -BorderSize, 
                        -BorderSize
                    )};
            }
            /// <summary>
            /// Same size as the shadow rectangle but placed at ContentOffset. When pressed with
            /// offset 5, it sits exactly on the shadow at (5,5,179,87) and hides it.
            /// </summary>
            public RectangleF[] BorderRects(Rectangle inDisplayRectangle)
            {
                return new RectangleF[] { 
                    new RectangleF(
                        inDisplayRectangle.Left + ContentOffset, 
                        inDisplayRectangle.Top + ContentOffset,
                        inDisplayRectangle.Width - DropShadowSize,                       
                        inDisplayRectangle.Height - DropShadowSize)};

            }
            /// <summary>
            /// Always offset by the shadow size, whatever ContentOffset is, so in the unpressed
            /// state it shows as a strip along the right and bottom edges.
            /// </summary>
            public RectangleF[] ShadowRects(Rectangle inDisplayRectangle)
            {
                return new RectangleF[] { 
                    new RectangleF(
                        inDisplayRectangle.Left + DropShadowSize, 
                        inDisplayRectangle.Top + DropShadowSize,
                        inDisplayRectangle.Width - DropShadowSize,                       
                        inDisplayRectangle.Height - DropShadowSize)};
            }
            /// <summary>
            /// Takes 8 px off each side horizontally and TextPaddingSize percent of the content
            /// height off the top and bottom. A 173×81 content area with padding 5 gives 157×72.9.
            /// </summary>
            internal RectangleF TextRect(Rectangle inDisplayRectangle)
            {
                RectangleF lTextRect = ContentRects(inDisplayRectangle).First();
                float Width = 8;
                float Height = lTextRect.Height * TextPaddingSize / 100;
                lTextRect.Inflate(-Width, -Height);
                return lTextRect;
            }
            /// <summary>
            /// Keeps the image's natural size if it fits strictly inside the content rectangle.
            /// Otherwise it scales to the width and then, if still too tall, to the height, keeping
            /// the aspect ratio. The result stays at the content's left edge, centred vertically.
            /// Example: a 200×100 image in 173×81 first scales to height 86.5, which is too tall,
            /// so it ends at 162×81.
            /// </summary>
            internal RectangleF ImageRect(Rectangle inDisplayRectangle)
            {
                if (ImageSize.IsEmpty)
                    return RectangleF.Empty;
                RectangleF lImageRect = ContentRects(inDisplayRectangle).First();
                var lSize = SizeF.Empty;
                if (!ImageSize.IsEmpty)
                {
                    if (ImageSize.Width < lImageRect.Width && ImageSize.Height < lImageRect.Height)
                        lSize = ImageSize;
                    else
                    {
                        lSize.Height = ImageSize.Height * lImageRect.Width / ImageSize.Width;
                        if (lSize.Height > lImageRect.Height)
                        {
                            lSize.Height = lImageRect.Height;
                            lSize.Width = ImageSize.Width * lImageRect.Height / ImageSize.Height;
                        }
                        else
                            lSize.Width = lImageRect.Width;
                    }
                }
                lImageRect.Width = lSize.Width;
                lImageRect.Y += (lImageRect.Height - lSize.Height) / 2;
                lImageRect.Height = lSize.Height;
                return lImageRect;
            }
        }
        /// <summary>
        /// Static, so shared by every BoxButton. It maps a key of font family, style, rectangle
        /// size, icon ratio and text to a fitted pixel size, and _FitFontCacheList records
        /// insertion order for eviction.
        /// </summary>
        static Dictionary<string, float> _FitFontCache = new Dictionary<string, float>();
        static List<string> _FitFontCacheList = new List<string>();

        /// <summary>
        /// Computes geometry, picks the colours for the state, fills the frame, then draws the
        /// fitted text and the tinted icon. Everything is recomputed on each paint, so property
        /// changes take effect at the next repaint.
        /// </summary>
        void BoxButton_Paint(object sender, PaintEventArgs e)
        {
            var lRect = DisplayRectangle;
            var lPaintInfo = new PaintInfo();
            lPaintInfo.DropShadowSize = GetDropShadowSizeForPaint();
            lPaintInfo.BorderSize = BorderSize;
            lPaintInfo.TextPaddingSize = TextPaddingSize;
            lPaintInfo.ContentOffset = 0;
            if (Image != null)
                lPaintInfo.ImageSize = Image.Size;
            ColorProps lProps = null;
            // Hover is tested first, so a latched Down button under the pointer is drawn with
            // hover colours and no offset. Only the pressed-or-Down branch slides the face by the
            // shadow size.
            if (_Status == MouseStatus.Hover)
            {
                lProps = GetColorOverForPaint();
            }
            else if (_Status == MouseStatus.Pressed || _Down)
            {
                lProps = GetColorPressedForPaint();
                lPaintInfo.ContentOffset = lPaintInfo.DropShadowSize;
            }
            else
            {
                lProps = GetColorNormalForPaint();
            }

            e.Graphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;//textboxなどと同じにする
            // Fill order matters: shadow first, then the border over it, then the contents inside
            // the border. A background image is instead stretched over ClientRectangle, ignoring
            // the display rectangle.
            if (lProps.BackgroundImage == null)
            {
                using (Brush pBrush = new SolidBrush(lProps.ContentsColor))
                using (Brush shadowBrush = new SolidBrush(lProps.DropShadowColor))
                using (Brush borderBrush = new SolidBrush(lProps.BorderColor))
                {
                    e.Graphics.FillRectangles(shadowBrush, lPaintInfo.ShadowRects(lRect));
                    e.Graphics.FillRectangles(borderBrush, lPaintInfo.BorderRects(lRect));
                    e.Graphics.FillRectangles(pBrush, lPaintInfo.ContentRects(lRect));
                }
            }
            else
                e.Graphics.DrawImage(lProps.BackgroundImage, ClientRectangle);
            using (Brush pBrush = new SolidBrush(lProps.TextColor))
            {
                RectangleF lImageRect = lPaintInfo.ImageRect(lRect);
                SizeF lStrSize = SizeF.Empty;
                // ContentAlignment values are single bits (1, 2, 4, 16, 32, 64, 256, 512, 1024),
                // so log2 gives 0–2, 4–6 or 8–10. n/4 is the row and n%4 is the column, each
                // matching StringAlignment Near, Center or Far. MiddleCenter is 32, so n=5, which
                // gives Center and Center.
                int n = (int)Math.Log((int)TextAlign, 2);
                StringAlignment lLineAlian = (StringAlignment)(n / 4);
                StringAlignment lAlian = (StringAlignment)(n % 4);
                RectangleF lTextRect = lPaintInfo.TextRect(lRect);

                // Text drawing is skipped when Text is empty or the text rectangle has collapsed
                // to empty; the icon is still drawn afterwards.
                if (!lTextRect.IsEmpty && !string.IsNullOrEmpty(_Text))
                {
                    string lText = _Text;
                    Font lFont = Font;
                    // The text is split on newline. The first line is fitted and drawn large, a
                    // second line is drawn at half size at the bottom of the same rectangle, and
                    // any further lines are not drawn.
                    string[] lStrings = lText.Split('\n');
                    lText = lStrings[0];

                    var lSlateRect = lTextRect;

                    if (lStrings.Length > 1)//2段表示の場合、半分の高さを使う
                        lSlateRect.Height /= 2;

                    // Width-to-height ratio of the icon, which CreateFitFont uses to reserve icon
                    // width equal to ratio × text height. It is 0 when there is no icon.
                    float lImageRatio = lImageRect.IsEmpty ? 0 : lImageRect.Width / lImageRect.Height;

                    using (var lNewFont = CreateFitFont(e.Graphics, lFont, lSlateRect, lText, lImageRatio))
                    {
                        // Metrics are taken from the base font's family in the fitted font's
                        // style. Their ratio is the share of the line height that lies above the
                        // baseline.
                        float lLineSpacing = lFont.FontFamily.GetLineSpacing(lNewFont.Style);//line distance
                        float lCellAscent = lFont.FontFamily.GetCellAscent(lNewFont.Style);
                        float lAscentRatio = lCellAscent / lLineSpacing;//ascent のprop

                        // This height shifts the text rectangle down by half the part of the line
                        // height that is not ascent. With height 20 and ratio 0.8, the shift is 2
                        // px.
                        float lHeight = lNewFont.GetHeight(e.Graphics);

                        //縦位置決め
                        lTextRect.Offset(0, lHeight * (1 - lAscentRatio) / 2);

                        StringFormat lStrFormat = new StringFormat();
                        lStrFormat.LineAlignment = lLineAlian;
                        // NoWrap keeps the measurement to a single line, as in CreateFitFont,
                        // which measures without a layout width.
                        lStrFormat.FormatFlags = StringFormatFlags.NoWrap;
                        lStrSize = e.Graphics.MeasureString(lText, lNewFont, lTextRect.Size, lStrFormat);

                        if (!lImageRect.IsEmpty && Image != null)
                        {
                            // The icon is made as tall as the ascent part of the measured text and
                            // scaled to keep its ratio, so it matches the ascent rather than the
                            // full line height.
                            float lFittedImageHeight = lStrSize.Height * lAscentRatio;
                            lImageRect.Width = lFittedImageHeight * lImageRect.Width / lImageRect.Height;
                            lImageRect.Height = lFittedImageHeight;

                            // Only the left column of ImageAlign is checked, and any other value
                            // puts the icon after the text. The vertical part of ImageAlign is
                            // unused because the icon is centred on the text rectangle.
                            bool lImageAlignLeft = (ImageAlign == ContentAlignment.BottomLeft ||
                                ImageAlign == ContentAlignment.MiddleLeft ||
                                ImageAlign == ContentAlignment.TopLeft);

                            // Text and icon are laid out as one block. Center shifts the text
                            // rectangle by half the unused width, Far by all of it, and Near not
                            // at all; the StringFormat keeps near alignment because the position
                            // is set by hand. Example: width 157, text 80 and icon 20, centred,
                            // gives a 28.5 px shift.
                            if (lAlian == StringAlignment.Center)
                            {
                                float lL = (lTextRect.Width - (lImageRect.Width + lStrSize.Width)) / 2;
                                lTextRect.X += lL;
                            }
                            else if (lAlian == StringAlignment.Near)
                            {
                            }
                            else if (lAlian == StringAlignment.Far)
                            {
                                float lL = lTextRect.Width - (lImageRect.Width + lStrSize.Width);
                                lTextRect.X += lL;
                            }

                            // For a left icon, the text moves right by the icon's width and the
                            // icon fills the gap before it. Otherwise the icon starts where the
                            // measured text ends.
                            if (lImageAlignLeft)
                            {
                                lTextRect.X += lImageRect.Width;
                                lImageRect.X = lTextRect.X - lImageRect.Width;
                            }
                            else
                            {
                                lImageRect.X = lTextRect.X + lStrSize.Width;
                            }
                            lImageRect.Y = lTextRect.Y + (lTextRect.Height - lImageRect.Height) / 2;
                        }
                        else
                            lStrFormat.Alignment = lAlian;
                        e.Graphics.DrawString(lText, lNewFont, pBrush, lTextRect, lStrFormat);

                        if (lStrings.Length > 1)
                        {
                            // The second line uses half the fitted size in points, aligned to the
                            // bottom of the same rectangle. It keeps the horizontal format set
                            // above and is not fitted to width.
                            using (Font lSmallFont = new Font(lNewFont.FontFamily, lNewFont.SizeInPoints / 2))
                            {
                                lStrFormat.LineAlignment = StringAlignment.Far;
                                e.Graphics.DrawString(lStrings[1], lSmallFont, pBrush, lTextRect, lStrFormat);
                            }
                        }
                        lStrFormat.Dispose();
                    }
                }
                // Drawn even when there is no text, at the position ImageRect gave, tinted to the
                // state's text colour.
                if (!lImageRect.IsEmpty && Image != null)
                {
                    e.Graphics.DrawImage(GetColoredImage(lProps.TextColor), Rectangle.Round(lImageRect));
                }
            }
        }

        /// <summary>
        /// Returns a cached copy of Image in which every pixel takes the given colour while keeping
        /// its original alpha, so the image acts as a mask. The copy is built pixel by pixel once
        /// per colour, and the cache owns it.
        /// </summary>
        private Image GetColoredImage(Color color)
        {
            Image lColoredImage = null;
            if (!_ColoredImage.TryGetValue(color, out lColoredImage))
            {
                var colored = new Bitmap(Image);
                for (int y = 0; y < Image.Height; ++y)
                {
                    for (int x = 0; x < Image.Width; ++x)
                    {
                        var orgAlpha = colored.GetPixel(x, y);
                        colored.SetPixel(x, y, Color.FromArgb(orgAlpha.A, color));
                    }
                }
                lColoredImage = colored;
                _ColoredImage.Add(color, colored);
            }
            return lColoredImage;
        }

        /// <summary>
        /// These two theme keys draw with no shadow. That also removes the pressed offset, because
        /// ContentOffset is set from this value.
        /// </summary>
        private int GetDropShadowSizeForPaint()
        {
            if (_UseTheme && (_ThemeKey == "RecordHomeButton" || _ThemeKey == "HeaderHomeButton"))
            {
                return 0;
            }

            return DropShadowSize;
        }

        /// <summary>
        /// ペイント用の通常時の色指定情報を取得する。
        /// </summary>
        /// <returns>
        /// ペイント用の通常時の色指定情報。
        /// </returns>
        private ColorProps GetColorNormalForPaint()
        {
            var lProps = GetColorPropsFromTheme(MouseStatus.Normal);

            if (lProps == null)
            {
                lProps = ColorNormal;
            }

            return lProps;
        }

        /// <summary>
        /// Returns null when theming is off, the key is empty or ThemeManager has no set for it, so
        /// callers fall back to the control's own properties. A new ColorProps is built on every
        /// call, so no change handlers are attached to it.
        /// </summary>
        private ColorProps GetColorPropsFromTheme(MouseStatus inState)
        {
            if (!_UseTheme || string.IsNullOrEmpty(_ThemeKey))
            {
                return null;
            }

            var lColorSet = ThemeManager.Instance.ButtonColorSetFromKey(_ThemeKey);
            ColorProps lProps = null;

            if (lColorSet != null)
            {
                if (inState == MouseStatus.Normal)
                {
                    lProps = GetColorPropsFromButtonColor(lColorSet.Normal);
                }
                else if (inState == MouseStatus.Hover)
                {
                    lProps = GetColorPropsFromButtonColor(lColorSet.Over);
                }
                else if (inState == MouseStatus.Pressed)
                {
                    lProps = GetColorPropsFromButtonColor(lColorSet.Pressed);
                }
            }
            return lProps;
        }

        /// <summary>
        /// ボタンの色情報データを色情報プロパティへ変換する。
        /// </summary>
        /// <param name="buttonColor">
        /// ボタンの色情報データ
        /// </param>
        /// <returns>
        /// 色情報プロパティ
        /// </returns>
        private static ColorProps GetColorPropsFromButtonColor(ButtonColor buttonColor)
        {
            ColorProps lProps = new ColorProps();
            lProps.TextColor = buttonColor.TextColor;
            lProps.DropShadowColor = buttonColor.DropShadowColor;
            lProps.BackgroundImage = buttonColor.BackgroundImage;
            lProps.BorderColor = buttonColor.BorderColor;
            lProps.ContentsColor = buttonColor.ContentsColor;
            return lProps;
        }

        /// <summary>
        /// ペイント用の押下時の色指定情報を取得する。
        /// </summary>
        /// <returns>
        /// ペイント用の押下時の色指定情報。
        /// </returns>
        private ColorProps GetColorPressedForPaint()
        {
            var lProps = GetColorPropsFromTheme(MouseStatus.Pressed);

            if (lProps == null)
            {
                lProps = ColorPressed;
            }

            return lProps;
        }

        /// <summary>
        /// ペイント用のマウスオーバー時の色指定情報を取得する。
        /// </summary>
        /// <returns>
        /// ペイント用のマウスオーバー時の色指定情報。
        /// </returns>
        private ColorProps GetColorOverForPaint()
        {
            // Without a theme, hover uses ColorPressed, because the control has no separate hover
            // colour set.
            var lProps = GetColorPropsFromTheme(MouseStatus.Hover);

            if (lProps == null)
            {
                lProps = ColorPressed;
            }

            return lProps;
        }

        /// <summary>
        /// Keeps at most 10 entries by dropping the oldest inserted key. Lookups do not refresh an
        /// entry's position.
        /// </summary>
        static private void AddFitFontCache(String key, float candidate)
        {
            _FitFontCache.Add(key, candidate);
            _FitFontCacheList.Add(key);
            if (_FitFontCacheList.Count > 10)
            {
                _FitFontCache.Remove(_FitFontCacheList[0]);
                _FitFontCacheList.RemoveAt(0);
            }
        }
        /// <summary>
        /// Bisects a pixel font size between 1 and three times the rectangle height until the text,
        /// plus room for the icon, fills the rectangle to within 1 px without overflowing, or until
        /// the interval is under 0.1. The result is a new Font that the caller disposes. Results
        /// are cached by family name, style, rectangle size, icon ratio and text.
        /// </summary>
        private Font CreateFitFont(Graphics grp, Font baseFont, RectangleF contentsRect, string text, float imageRatio)
        {
            // The key includes the text itself, so each distinct label gets its own entry. A cache
            // hit skips the search and returns a fresh Font that the caller disposes.
            var lKey = string.Format("{0}/{1}/{2}/{3}/{4}", baseFont.FontFamily.Name, baseFont.Style, contentsRect.Size, imageRatio, text);
            float lFontSize;
            if (_FitFontCache.TryGetValue(lKey, out lFontSize))
                return new Font(baseFont.FontFamily, lFontSize, baseFont.Style, GraphicsUnit.Pixel, baseFont.GdiCharSet, baseFont.GdiVerticalFont);
            float smaller = 1.0F;
            // The upper bound is three times the rectangle height in pixels. For a 36 px tall
            // rectangle, the first candidate is (1+108)/2 = 54.5.
            float larger = contentsRect.Height * 3;
            float candidate = (smaller + larger) / 2;
            while (larger - smaller > 0.1)
            {
                candidate = (smaller + larger) / 2;
                using (Font newFont = new Font(baseFont.FontFamily, candidate, baseFont.Style, GraphicsUnit.Pixel, baseFont.GdiCharSet, baseFont.GdiVerticalFont))
                {
                    SizeF strSize = grp.MeasureString(text, newFont);

                    // Reserves room for the icon as imageRatio × measured text height.
                    strSize.Width += imageRatio * strSize.Height;

                    float diffW = strSize.Width - contentsRect.Width;
                    float diffH = strSize.Height - contentsRect.Height;

                    // Any overflow lowers the upper bound. Otherwise the dimension closer to its
                    // limit must be within 1 px for the size to be accepted; equal differences
                    // fall through and raise the lower bound.
                    if (diffW > 0 || diffH > 0)
                    {
                        larger = candidate;
                    }
                    else if ((diffW > diffH && diffW >= -1) || (diffH > diffW && diffH >= -1))
                    {
                        AddFitFontCache(lKey, candidate);
                        // Cloned because newFont is disposed when the using block ends.
                        return newFont.Clone() as Font;
                    }
                    else
                    {
                        smaller = candidate;
                    }
                }
            }
            // When the interval closes without an accepted size, the last midpoint tried is cached
            // and used, whichever side of the limit it fell on.
            AddFitFontCache(lKey, candidate);
            return new Font(baseFont.FontFamily, candidate, baseFont.Style, GraphicsUnit.Pixel, baseFont.GdiCharSet, baseFont.GdiVerticalFont);
        }

        void BoxButton_MouseEnter(object sender, EventArgs e)
        {
            IsMouseInArea = true;
        }

        void BoxButton_MouseLeave(object sender, EventArgs e)
        {
            IsMouseInArea = false;
        }

        /// <summary>
        /// Clears the pressed flag on every release and, in Toggle mode, flips Down even if the
        /// pointer has left the control.
        /// </summary>
        void BoxButton_MouseUp(object sender, MouseEventArgs e)
        {
            IsPressed = false;
            if (Toggle)
                Down = !Down;
        }

        void BoxButton_MouseDown(object sender, MouseEventArgs e)
        {
            IsPressed = true;
        }

        /// <summary>
        /// Recomputes the in-area flag from the pointer position, so dragging outside while pressed
        /// drops the look to Normal.
        /// </summary>
        void BoxButton_MouseMove(object sender, MouseEventArgs e)
        {
            IsMouseInArea = ClientRectangle.Contains(e.Location);
        }
        /// <summary>
        /// Raises Click through OnClick without changing IsPressed or Down, so a Toggle button is
        /// not flipped.
        /// </summary>
        internal void PerformClick()
        {
            OnClick(EventArgs.Empty);
        }

        /// <summary>
        /// Disposes the tinted copies this control created. The Image assigned by the caller is not
        /// disposed here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing)
            {
                foreach (var lColoredImage in _ColoredImage.Values)
                    lColoredImage.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Removes the listed inherited events and properties from what the designer shows for
        /// BoxButton.
        /// </summary>
        internal class BoxButtonDesigner : System.Windows.Forms.Design.ControlDesigner
        {
            protected override void PostFilterEvents(System.Collections.IDictionary Events)
            {
                System.String[] lRemoveNames = new System.String[]{
                    "AutoSizeChanged",
                    "AutoValidateChanged",
                    "CausesValidationChanged",
                    "ImeModeChanged",
                    "Validated",
                    "Validating",

                };
                foreach (System.String lN in lRemoveNames)
                    Events.Remove(lN);
            }
            protected override void PostFilterProperties(System.Collections.IDictionary Properties)
            {
                System.String[] lRemoveNames = new System.String[]{
                    "ImeMode",
                    "AutoScroll",
                    "AutoScrollMargin",
                    "AutoScrollMinSize",
                    "AutoScrollPosition",
                    "AutoSize",
                    "AutoSizeMode",
                    "AutoValidate",
                    "BorderStyle",
                    "CausesValidation",
                    "AccessibleDescription",
                    "AccessibleName",
                    "AccessibleRole",

                };
                foreach (System.String lN in lRemoveNames)
                    Properties.Remove(lN);
            }
        }
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // BoxButton
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.DoubleBuffered = true;
            this.Name = "BoxButton";
            this.Size = new System.Drawing.Size(184, 92);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.BoxButton_Paint);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.BoxButton_MouseDown);
            this.MouseEnter += new System.EventHandler(this.BoxButton_MouseEnter);
            this.MouseLeave += new System.EventHandler(this.BoxButton_MouseLeave);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.BoxButton_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.BoxButton_MouseUp);
            this.ResumeLayout(false);

        }
    }
}
