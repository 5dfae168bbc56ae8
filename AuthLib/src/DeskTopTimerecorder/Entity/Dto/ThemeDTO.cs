/*
 * Describes a UI theme: named color sets for each kind of button, plain colors for the home
 * screen, message and status areas, and two device images. ButtonColorSet groups the Normal, Over
 * and Pressed states of one button. Each state is a ButtonColor with text, border, contents and
 * drop-shadow colors plus an optional background image. Every member is a public field with a
 * default: each color starts black, white or gray, and each name and image starts null.
 */
using System;
using System.Drawing;

namespace DeskTopTimerecorder.Entity.Dto
{
    /// <summary>
    /// テーマデータ転送オブジェクト
    /// </summary>
    public class ThemeDTO
    {
        /// <summary>
        /// colorset
        /// </summary>
        public class ButtonColorSet
        {
            /// <summary>
            /// Normal
            /// </summary>
            public ButtonColor Normal = new ButtonColor();

            /// <summary>
            /// Over
            /// </summary>
            public ButtonColor Over = new ButtonColor();

            /// <summary>
            /// Pressed
            /// </summary>
            public ButtonColor Pressed = new ButtonColor();
        }

        /// <summary>
        /// color
        /// </summary>
        public class ButtonColor
        {
            /// <summary>
            /// Name
            /// </summary>
            public string Name;

            /// <summary>
            /// TextColor
            /// </summary>
            public Color TextColor = Color.Black;

            /// <summary>
            /// BorderColor
            /// </summary>
            public Color BorderColor = Color.Black;

            /// <summary>
            /// ContentsColor
            /// </summary>
            public Color ContentsColor = Color.White;

            /// <summary>
            /// DropShadowColor
            /// </summary>
            public Color DropShadowColor = Color.Gray;

            /// <summary>
            /// BackgroundImage
            /// </summary>
            public Image BackgroundImage;
        }

        /// <summary>
        /// Name starts null, and nothing in this class sets it.
        /// </summary>
        public String Name;

        /// <summary>
        /// Each button color set field starts with its own instance, so editing one button's colors
        /// leaves the others alone unless two fields are later given the same object.
        /// </summary>
        public ButtonColorSet AttendantButton = new ButtonColorSet();

        public ButtonColorSet LeaveButton = new ButtonColorSet();

        public ButtonColorSet RecordButton = new ButtonColorSet();

        public ButtonColorSet SmallButton = new ButtonColorSet();

        public ButtonColorSet SmallAuthButton = new ButtonColorSet();

        public ButtonColorSet RegisterButton = new ButtonColorSet();

        public ButtonColorSet AdminButton = new ButtonColorSet();

        public ButtonColorSet SaveCSVButton = new ButtonColorSet();

        public ButtonColorSet DateButton = new ButtonColorSet();

        public ButtonColorSet SelectedDateButton = new ButtonColorSet();

        public ButtonColorSet HeaderHomeButton = new ButtonColorSet();

        public ButtonColorSet RecordHomeButton = new ButtonColorSet();

        /// <summary>
        /// Of the plain colors, only HomeBackColor, MessageBackColor and StatusBackColor start
        /// white. All the rest start black, including AdminMessageNewCountBackColor.
        /// </summary>
        public Color HomeBackColor = Color.White;

        public Color HomeTitleColor = Color.Black;

        public Color HomeMessageColor = Color.Black;

        public Color ControlTextColor = Color.Black;

        public Color MessageBackColor = Color.White;

        public Color MessageTextColor = Color.Black;

        public Color MessageHrColor = Color.Black;

        public Color SystemMessageTitleColor = Color.Black;

        public Color SystemMessageTimeColor = Color.Black;

        public Color SystemMessageLinkHoverColor = Color.Black;

        public Color SystemMessageLinkActiveColor = Color.Black;

        public Color SystemMessageLinkVisitedColor = Color.Black;

        public Color SystemMessageLinkColor = Color.Black;


        public Color AdminMessageNewCountColor = Color.Black;

        public Color AdminMessageNewCountBackColor = Color.Black;

        public Color AdminMessageNewTextColor = Color.Black;

        public Color AdminMessageTextColor = Color.Black;

        public Color StatusBackColor = Color.White;

        public Color StatusTextColor = Color.Black;

        /// <summary>
        /// The confirm buttons get their own color sets, separate from the button fields above.
        /// </summary>
        public ButtonColorSet ConfirmYesButton = new ButtonColorSet();

        public ButtonColorSet ConfirmNoButton = new ButtonColorSet();

        /// <summary>
        /// Both device images start null and stay null until assigned, so code that draws them must
        /// allow for null.
        /// </summary>
        public Image DeviceImageFinger;

        public Image DeviceImageCard;
    }
}
