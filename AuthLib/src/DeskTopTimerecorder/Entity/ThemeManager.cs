/*
 * Supplies the image and colour set, a ThemeDTO, that the UI draws from, under a theme name held
 * by one shared ThemeManager. Setting CurrentThemeName clears the cached CurrentTheme and raises
 * CurrentThemeNameChanged. The next read of CurrentTheme resolves the name through GetTheme.
 * GetTheme looks in a private list and, for the two built-in names, builds the theme with
 * CreateCoolTheme or CreateNaturalTheme and keeps it there. ButtonColorSetFromKey then picks one
 * button's colour set from the current theme by a string key. Any other theme name resolves to
 * null, because nothing else fills that list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DeskTopTimerecorder.Entity.Dto;
using System.Windows.Forms;
using AuthLib.Properties;
using System.Drawing;

namespace DeskTopTimerecorder.Entity {
    /// <summary>
    /// Only one instance exists: the constructor is private and Instance hands out the same object,
    /// so the name, the theme cache and the event subscribers are shared by every caller.
    /// </summary>
    public class ThemeManager {
        public const string cSystemNaturalName = "__Natural__";
        public const string cSystemCoolName = "__Cool__";
        /// <summary>
        /// The default is an alias of the Cool name, so an unset CurrentThemeName reads as
        /// "__Cool__" and resolves to the Cool theme.
        /// </summary>
        public const string cSystemDefaultName = cSystemCoolName;

        #region singleton
        /// <summary>
        /// Created on the first read of Instance and never replaced afterwards.
        /// </summary>
        private static ThemeManager _instance;
        /// <summary>
        /// Seeds Names with the two built-in theme names, Natural first and then Cool; the themes
        /// themselves are not built until GetTheme asks for them.
        /// </summary>
        private ThemeManager() {
            Names.Add(cSystemNaturalName);
            Names.Add(cSystemCoolName);
        }

        /// <summary>
        /// Lazily creates the single manager on first access and returns that same object on every
        /// later read.
        /// </summary>
        public static ThemeManager Instance {
            get {
                if (_instance == null) { _instance = new ThemeManager(); }
                return _instance;
            }
        }

        #endregion

        /// <summary>
        /// Null until first assigned; the getter then reports cSystemDefaultName, while the setter
        /// compares against this raw field.
        /// </summary>
        private string _currentThemeName;
        private List<String> _Names = new List<string>();
        /// <summary>
        /// Returns the live list, not a copy, so callers can add or remove entries; adding a name
        /// here does not make GetTheme able to build that theme.
        /// </summary>
        public List<string> Names {
            get { return _Names; }
        }

        /// <summary>
        /// Cache of built themes, looked up by ThemeDTO.Name; only GetTheme adds to it, and it
        /// holds at most one entry per built-in name.
        /// </summary>
        private List<ThemeDTO> _items = new List<ThemeDTO>();

        /// <summary>
        /// Raised by the CurrentThemeName setter after the cached theme is cleared, so handlers
        /// that read CurrentTheme already see the new theme.
        /// </summary>
        public event EventHandler CurrentThemeNameChanged;

        public string CurrentThemeName {
            get { return _currentThemeName ?? cSystemDefaultName; }
            set {
                // The check compares the raw field. Assigning "__Cool__" while the field is still
                // null therefore counts as a change and raises the event, even though the reported
                // name stays the same. Assigning the same value twice raises the event only once.
                if (_currentThemeName != value) {
                    _currentThemeName = value;
                    // Drops the cached theme so the next CurrentTheme read resolves the new name;
                    // this also discards any theme placed through the CurrentTheme setter.
                    _currentTheme = null;

                    // Assigning null reverts to the default name and also raises this event when
                    // the field held a name.
                    if (CurrentThemeNameChanged != null) CurrentThemeNameChanged(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Lazily filled from CurrentThemeName; null means not yet resolved, or the name is
        /// unknown.
        /// </summary>
        private ThemeDTO _currentTheme;

        public ThemeDTO CurrentTheme {
            get {
                // For a name that GetTheme cannot resolve this stays null, so every read retries
                // the lookup and returns null.
                if (_currentTheme == null) { _currentTheme = GetTheme(CurrentThemeName); }
                return _currentTheme;
            }
            // Replaces the theme without changing CurrentThemeName or adding it to the cache. The
            // value holds until the name next changes, and assigning null makes the next read
            // resolve the name again.
            set { _currentTheme = value; }
        }

        /// <summary>
        /// Returns the cached theme whose Name equals inName, using ordinal, case-sensitive string
        /// comparison. A built-in theme is built and cached on its first request. Example: the
        /// first GetTheme("__Natural__") finds nothing, calls CreateNaturalTheme and adds the
        /// result; later calls return that same object.
        /// </summary>
        public ThemeDTO GetTheme(string inName) {
            // Linear search of the cache; FirstOrDefault yields null when no theme carries this
            // name.
            var xTheme = _items.FirstOrDefault(X => X.Name == inName);
            if (xTheme == null) {
                switch (inName) {
                    case cSystemCoolName:
                        xTheme = CreateCoolTheme();
                        _items.Add(xTheme);
                        break;
                    case cSystemNaturalName:
                        xTheme = CreateNaturalTheme();
                        _items.Add(xTheme);
                        break;
                    // Any other name, including null, falls through here, and the method returns
                    // null without caching anything.
                    default:
                        break;
                }
            }
            return xTheme;
        }

        /// <summary>
        /// Maps a key string, spelled the same as the ThemeDTO property it names, to that button's
        /// colour set in the current theme; an unknown key returns null. It reads through Instance
        /// rather than this, which is the same object because the constructor is private. A known
        /// key needs CurrentTheme to be non-null; otherwise the property read throws
        /// NullReferenceException.
        /// </summary>
        public ThemeDTO.ButtonColorSet ButtonColorSetFromKey(string inKey) {
            ThemeDTO.ButtonColorSet xButtonColorSet = null;
            // Fourteen keys are recognised, one per button property set by the theme builders;
            // matching is exact and case-sensitive.
            switch (inKey) {
                case "AttendantButton":
                    xButtonColorSet = Instance.CurrentTheme.AttendantButton;
                    break;
                case "LeaveButton":
                    xButtonColorSet = Instance.CurrentTheme.LeaveButton;
                    break;
                case "RecordButton":
                    xButtonColorSet = Instance.CurrentTheme.RecordButton;
                    break;
                case "SmallButton":
                    xButtonColorSet = Instance.CurrentTheme.SmallButton;
                    break;
                case "RegisterButton":
                    xButtonColorSet = Instance.CurrentTheme.RegisterButton;
                    break;
                case "AdminButton":
                    xButtonColorSet = Instance.CurrentTheme.AdminButton;
                    break;
                case "SaveCSVButton":
                    xButtonColorSet = Instance.CurrentTheme.SaveCSVButton;
                    break;
                case "DateButton":
                    xButtonColorSet = Instance.CurrentTheme.DateButton;
                    break;
                case "SelectedDateButton":
                    xButtonColorSet = Instance.CurrentTheme.SelectedDateButton;
                    break;
                case "HeaderHomeButton":
                    xButtonColorSet = Instance.CurrentTheme.HeaderHomeButton;
                    break;
                case "RecordHomeButton":
                    xButtonColorSet = Instance.CurrentTheme.RecordHomeButton;
                    break;
                case "SmallAuthButton":
                    xButtonColorSet = Instance.CurrentTheme.SmallAuthButton;
                    break;
                case "ConfirmYesButton":
                    xButtonColorSet = Instance.CurrentTheme.ConfirmYesButton;
                    break;
                case "ConfirmNoButton":
                    xButtonColorSet = Instance.CurrentTheme.ConfirmNoButton;
                    break;
                // Unmatched keys, including null, leave the result null.
                default:
                    break;
            }
            return xButtonColorSet;
        }

        /// <summary>
        /// Builds a fresh Cool ThemeDTO each time it is called; GetTheme calls it once per manager
        /// and caches the result. It writes straight into AdminButton.Normal and the other nested
        /// state objects. It therefore relies on the ThemeDTO constructor creating every button
        /// colour set with its Normal, Pressed and Over entries.
        /// </summary>
        private ThemeDTO CreateCoolTheme() {
            var xThemeDTO = new ThemeDTO();

            // The Name must equal cSystemCoolName, because GetTheme finds cached themes by this
            // field; a different value would make each lookup build and add another copy.
            xThemeDTO.Name = cSystemCoolName;
            // Each button gets three images: the "_normal" resource goes to Normal, "_click" to
            // Pressed and "_over" to Over. The same pattern repeats for every button below.
            xThemeDTO.AdminButton.Normal.BackgroundImage = Resources.Cool_Admin_normal;
            xThemeDTO.AdminButton.Pressed.BackgroundImage = Resources.Cool_Admin_click;
            xThemeDTO.AdminButton.Over.BackgroundImage = Resources.Cool_Admin_over;

            xThemeDTO.AttendantButton.Normal.BackgroundImage = Resources.Cool_Attendant_normal;
            xThemeDTO.AttendantButton.Pressed.BackgroundImage = Resources.Cool_Attendant_click;
            xThemeDTO.AttendantButton.Over.BackgroundImage = Resources.Cool_Attendant_over;

            xThemeDTO.LeaveButton.Normal.BackgroundImage = Resources.Cool_Leave_normal;
            xThemeDTO.LeaveButton.Pressed.BackgroundImage = Resources.Cool_Leave_click;
            xThemeDTO.LeaveButton.Over.BackgroundImage = Resources.Cool_Leave_over;

            xThemeDTO.RecordButton.Normal.BackgroundImage = Resources.Cool_Record_normal;
            xThemeDTO.RecordButton.Pressed.BackgroundImage = Resources.Cool_Record_click;
            xThemeDTO.RecordButton.Over.BackgroundImage = Resources.Cool_Record_over;

            xThemeDTO.SmallButton.Normal.BackgroundImage = Resources.Cool_Small_normal;
            xThemeDTO.SmallButton.Pressed.BackgroundImage = Resources.Cool_Small_click;
            xThemeDTO.SmallButton.Over.BackgroundImage = Resources.Cool_Small_over;

            xThemeDTO.SmallAuthButton.Normal.BackgroundImage = Resources.Cool_SmallAuth_normal;
            xThemeDTO.SmallAuthButton.Pressed.BackgroundImage = Resources.Cool_SmallAuth_click;
            xThemeDTO.SmallAuthButton.Over.BackgroundImage = Resources.Cool_SmallAuth_over;

            xThemeDTO.RegisterButton.Normal.BackgroundImage = Resources.Cool_Register_normal;
            xThemeDTO.RegisterButton.Pressed.BackgroundImage = Resources.Cool_Register_click;
            xThemeDTO.RegisterButton.Over.BackgroundImage = Resources.Cool_Register_over;

            xThemeDTO.SaveCSVButton.Normal.BackgroundImage = Resources.Cool_SaveCSV_normal;
            xThemeDTO.SaveCSVButton.Pressed.BackgroundImage = Resources.Cool_SaveCSV_click;
            xThemeDTO.SaveCSVButton.Over.BackgroundImage = Resources.Cool_SaveCSV_over;

            xThemeDTO.DateButton.Normal.BackgroundImage = Resources.Cool_Date_normal;
            xThemeDTO.DateButton.Pressed.BackgroundImage = Resources.Cool_Date_click;
            xThemeDTO.DateButton.Over.BackgroundImage = Resources.Cool_Date_over;

            xThemeDTO.SelectedDateButton.Normal.BackgroundImage = Resources.Cool_SelectedDate_normal;
            xThemeDTO.SelectedDateButton.Pressed.BackgroundImage = Resources.Cool_SelectedDate_click;
            xThemeDTO.SelectedDateButton.Over.BackgroundImage = Resources.Cool_SelectedDate_over;

            xThemeDTO.HeaderHomeButton.Normal.BackgroundImage = Resources.Cool_HomeHeader_normal;
            xThemeDTO.HeaderHomeButton.Pressed.BackgroundImage = Resources.Cool_HomeHeader_click;
            xThemeDTO.HeaderHomeButton.Over.BackgroundImage = Resources.Cool_HomeHeader_over;

            xThemeDTO.RecordHomeButton.Normal.BackgroundImage = Resources.Cool_HomeRecord_normal;
            xThemeDTO.RecordHomeButton.Pressed.BackgroundImage = Resources.Cool_HomeRecord_click;
            xThemeDTO.RecordHomeButton.Over.BackgroundImage = Resources.Cool_HomeRecord_over;

            xThemeDTO.ConfirmYesButton.Normal.BackgroundImage = Resources.Cool_ConfirmYes_normal;
            xThemeDTO.ConfirmYesButton.Pressed.BackgroundImage = Resources.Cool_ConfirmYes_click;
            xThemeDTO.ConfirmYesButton.Over.BackgroundImage = Resources.Cool_ConfirmYes_over;

            xThemeDTO.ConfirmNoButton.Normal.BackgroundImage = Resources.Cool_ConfirmNo_normal;
            xThemeDTO.ConfirmNoButton.Pressed.BackgroundImage = Resources.Cool_ConfirmNo_click;
            xThemeDTO.ConfirmNoButton.Over.BackgroundImage = Resources.Cool_ConfirmNo_over;

            // Two images outside the button sets, stored on the ThemeDTO itself rather than in a
            // ButtonColorSet.
            xThemeDTO.DeviceImageFinger = Resources.Cool_Device_finger;
            xThemeDTO.DeviceImageCard = Resources.Cool_Device_card;

            // Text colours are set per state. SelectedDateButton receives images above but no text
            // colour here, so it keeps whatever ThemeDTO gives it by default.
            xThemeDTO.AttendantButton.Normal.TextColor = Color.White;
            xThemeDTO.AttendantButton.Over.TextColor = Color.White;
            xThemeDTO.AttendantButton.Pressed.TextColor = Color.White;

            xThemeDTO.LeaveButton.Normal.TextColor = Color.White;
            xThemeDTO.LeaveButton.Over.TextColor = Color.White;
            xThemeDTO.LeaveButton.Pressed.TextColor = Color.White;

            xThemeDTO.RecordButton.Normal.TextColor = Color.White;
            xThemeDTO.RecordButton.Over.TextColor = Color.White;
            xThemeDTO.RecordButton.Pressed.TextColor = Color.White;

            // ColorTranslator.FromHtml parses each "#rrggbb" string into a Color while the theme
            // is built. A string it cannot parse throws at that point, when the theme is first
            // requested.
            xThemeDTO.SmallButton.Normal.TextColor = ColorTranslator.FromHtml("#e3e5e8");
            xThemeDTO.SmallButton.Over.TextColor = ColorTranslator.FromHtml("#e3e5e8");
            xThemeDTO.SmallButton.Pressed.TextColor = ColorTranslator.FromHtml("#e3e5e8");

            xThemeDTO.SmallAuthButton.Normal.TextColor = ColorTranslator.FromHtml("#2e3038");
            xThemeDTO.SmallAuthButton.Over.TextColor = ColorTranslator.FromHtml("#2e3038");
            xThemeDTO.SmallAuthButton.Pressed.TextColor = ColorTranslator.FromHtml("#2e3038");

            xThemeDTO.AdminButton.Normal.TextColor = Color.Black;
            // Several buttons switch text colour between Normal and the Over/Pressed states, as
            // Admin does here with Black, then White.
            xThemeDTO.AdminButton.Over.TextColor = Color.White;
            xThemeDTO.AdminButton.Pressed.TextColor = Color.White;

            xThemeDTO.RegisterButton.Normal.TextColor = Color.White;
            xThemeDTO.RegisterButton.Over.TextColor = Color.White;
            xThemeDTO.RegisterButton.Pressed.TextColor = Color.White;

            xThemeDTO.SaveCSVButton.Normal.TextColor = Color.White;
            xThemeDTO.SaveCSVButton.Over.TextColor = Color.Black;
            xThemeDTO.SaveCSVButton.Pressed.TextColor = Color.Black;

            xThemeDTO.DateButton.Normal.TextColor = Color.White;
            xThemeDTO.DateButton.Over.TextColor = ColorTranslator.FromHtml("#2e3038");
            xThemeDTO.DateButton.Pressed.TextColor = ColorTranslator.FromHtml("#2e3038");

            xThemeDTO.HeaderHomeButton.Normal.TextColor = ColorTranslator.FromHtml("#757b80");
            xThemeDTO.HeaderHomeButton.Over.TextColor = Color.Black;
            xThemeDTO.HeaderHomeButton.Pressed.TextColor = Color.Black;

            xThemeDTO.RecordHomeButton.Normal.TextColor = ColorTranslator.FromHtml("#adadad");
            xThemeDTO.RecordHomeButton.Over.TextColor = ColorTranslator.FromHtml("#adadad");
            xThemeDTO.RecordHomeButton.Pressed.TextColor = ColorTranslator.FromHtml("#adadad");

            xThemeDTO.ConfirmYesButton.Normal.TextColor = Color.Black;
            xThemeDTO.ConfirmYesButton.Over.TextColor = Color.White;
            xThemeDTO.ConfirmYesButton.Pressed.TextColor = Color.White;

            xThemeDTO.ConfirmNoButton.Normal.TextColor = Color.Black;
            xThemeDTO.ConfirmNoButton.Over.TextColor = Color.White;
            xThemeDTO.ConfirmNoButton.Pressed.TextColor = Color.White;

            // Colours for areas beyond the buttons: the home screen, control text, the message
            // panel, system and admin message text, and the status bar.
            xThemeDTO.HomeBackColor = ColorTranslator.FromHtml("#2e3038");
            xThemeDTO.HomeTitleColor = ColorTranslator.FromHtml("#bebec0");
            xThemeDTO.HomeMessageColor = ColorTranslator.FromHtml("#57bbcd");

            xThemeDTO.ControlTextColor = Color.White;
            xThemeDTO.MessageBackColor = ColorTranslator.FromHtml("#464a52");

            xThemeDTO.MessageTextColor = ColorTranslator.FromHtml("#c8c8cb");
            xThemeDTO.MessageHrColor = ColorTranslator.FromHtml("#6a6e74");

            xThemeDTO.SystemMessageTitleColor = ColorTranslator.FromHtml("#ededef");
            xThemeDTO.SystemMessageTimeColor = ColorTranslator.FromHtml("#ededef");
            xThemeDTO.SystemMessageLinkHoverColor = ColorTranslator.FromHtml("#ff3300");
            xThemeDTO.SystemMessageLinkActiveColor = ColorTranslator.FromHtml("#ff9900");
            xThemeDTO.SystemMessageLinkVisitedColor = ColorTranslator.FromHtml("#ff9900");
            xThemeDTO.SystemMessageLinkColor = ColorTranslator.FromHtml("#ff9900");

            xThemeDTO.AdminMessageNewCountColor = ColorTranslator.FromHtml("#f292b6");
            xThemeDTO.AdminMessageNewCountBackColor = ColorTranslator.FromHtml("#464a52");
            xThemeDTO.AdminMessageNewTextColor = ColorTranslator.FromHtml("#f292b6");
            xThemeDTO.AdminMessageTextColor = ColorTranslator.FromHtml("#dedede");

            // The Cool status bar takes the back and text colours that the Natural theme uses for
            // its message panel, and the Natural status bar reuses Cool's message colours.
            xThemeDTO.StatusBackColor = ColorTranslator.FromHtml("#d5d5d3");
            xThemeDTO.StatusTextColor = ColorTranslator.FromHtml("#2e3038");

            return xThemeDTO;
        }


        /// <summary>
        /// Builds the Natural ThemeDTO with the same structure and the same preconditions as
        /// CreateCoolTheme, using the Natural_ resources and its own colours. Each call starts from
        /// a new ThemeDTO, so a member set in only one builder keeps the ThemeDTO default in the
        /// other theme.
        /// </summary>
        private ThemeDTO CreateNaturalTheme() {
            var xThemeDTO = new ThemeDTO();

            // Must match cSystemNaturalName for the GetTheme cache lookup to find it.
            xThemeDTO.Name = cSystemNaturalName;
            xThemeDTO.AdminButton.Normal.BackgroundImage = Resources.Natural_Admin_normal;
            xThemeDTO.AdminButton.Pressed.BackgroundImage = Resources.Natural_Admin_click;
            xThemeDTO.AdminButton.Over.BackgroundImage = Resources.Natural_Admin_over;

            xThemeDTO.AttendantButton.Normal.BackgroundImage = Resources.Natural_Attendant_normal;
            xThemeDTO.AttendantButton.Pressed.BackgroundImage = Resources.Natural_Attendant_click;
            xThemeDTO.AttendantButton.Over.BackgroundImage = Resources.Natural_Attendant_over;

            xThemeDTO.LeaveButton.Normal.BackgroundImage = Resources.Natural_Leave_normal;
            xThemeDTO.LeaveButton.Pressed.BackgroundImage = Resources.Natural_Leave_click;
            xThemeDTO.LeaveButton.Over.BackgroundImage = Resources.Natural_Leave_over;

            xThemeDTO.RecordButton.Normal.BackgroundImage = Resources.Natural_Record_normal;
            xThemeDTO.RecordButton.Pressed.BackgroundImage = Resources.Natural_Record_click;
            xThemeDTO.RecordButton.Over.BackgroundImage = Resources.Natural_Record_over;

            xThemeDTO.SmallButton.Normal.BackgroundImage = Resources.Natural_Small_normal;
            xThemeDTO.SmallButton.Pressed.BackgroundImage = Resources.Natural_Small_click;
            xThemeDTO.SmallButton.Over.BackgroundImage = Resources.Natural_Small_over;

            xThemeDTO.SmallAuthButton.Normal.BackgroundImage = Resources.Natural_SmallAuth_normal;
            xThemeDTO.SmallAuthButton.Pressed.BackgroundImage = Resources.Natural_SmallAuth_click;
            xThemeDTO.SmallAuthButton.Over.BackgroundImage = Resources.Natural_SmallAuth_over;

            xThemeDTO.RegisterButton.Normal.BackgroundImage = Resources.Natural_Register_normal;
            xThemeDTO.RegisterButton.Pressed.BackgroundImage = Resources.Natural_Register_click;
            xThemeDTO.RegisterButton.Over.BackgroundImage = Resources.Natural_Register_over;

            xThemeDTO.SaveCSVButton.Normal.BackgroundImage = Resources.Natural_SaveCSV_normal;
            xThemeDTO.SaveCSVButton.Pressed.BackgroundImage = Resources.Natural_SaveCSV_click;
            xThemeDTO.SaveCSVButton.Over.BackgroundImage = Resources.Natural_SaveCSV_over;

            xThemeDTO.DateButton.Normal.BackgroundImage = Resources.Natural_Date_normal;
            xThemeDTO.DateButton.Pressed.BackgroundImage = Resources.Natural_Date_click;
            xThemeDTO.DateButton.Over.BackgroundImage = Resources.Natural_Date_over;

            xThemeDTO.SelectedDateButton.Normal.BackgroundImage = Resources.Natural_SelectedDate_normal;
            xThemeDTO.SelectedDateButton.Pressed.BackgroundImage = Resources.Natural_SelectedDate_click;
            xThemeDTO.SelectedDateButton.Over.BackgroundImage = Resources.Natural_SelectedDate_over;

            xThemeDTO.HeaderHomeButton.Normal.BackgroundImage = Resources.Natural_HomeHeader_normal;
            xThemeDTO.HeaderHomeButton.Pressed.BackgroundImage = Resources.Natural_HomeHeader_click;
            xThemeDTO.HeaderHomeButton.Over.BackgroundImage = Resources.Natural_HomeHeader_over;

            xThemeDTO.RecordHomeButton.Normal.BackgroundImage = Resources.Natural_HomeRecord_normal;
            xThemeDTO.RecordHomeButton.Pressed.BackgroundImage = Resources.Natural_HomeRecord_click;
            xThemeDTO.RecordHomeButton.Over.BackgroundImage = Resources.Natural_HomeRecord_over;

            xThemeDTO.ConfirmYesButton.Normal.BackgroundImage = Resources.Natural_ConfirmYes_normal;
            xThemeDTO.ConfirmYesButton.Pressed.BackgroundImage = Resources.Natural_ConfirmYes_click;
            xThemeDTO.ConfirmYesButton.Over.BackgroundImage = Resources.Natural_ConfirmYes_over;

            xThemeDTO.ConfirmNoButton.Normal.BackgroundImage = Resources.Natural_ConfirmNo_normal;
            xThemeDTO.ConfirmNoButton.Pressed.BackgroundImage = Resources.Natural_ConfirmNo_click;
            xThemeDTO.ConfirmNoButton.Over.BackgroundImage = Resources.Natural_ConfirmNo_over;

            xThemeDTO.DeviceImageFinger = Resources.Natural_Device_finger;
            xThemeDTO.DeviceImageCard = Resources.Natural_Device_card;

            // Unlike Cool, most Natural buttons use Black text in Normal and White on Over and
            // Pressed; SelectedDateButton again gets no text colour.
            xThemeDTO.AttendantButton.Normal.TextColor = Color.Black;
            xThemeDTO.AttendantButton.Over.TextColor = Color.White;
            xThemeDTO.AttendantButton.Pressed.TextColor = Color.White;

            xThemeDTO.LeaveButton.Normal.TextColor = Color.Black;
            xThemeDTO.LeaveButton.Over.TextColor = Color.White;
            xThemeDTO.LeaveButton.Pressed.TextColor = Color.White;

            xThemeDTO.RecordButton.Normal.TextColor = Color.White;
            xThemeDTO.RecordButton.Over.TextColor = Color.Black;
            xThemeDTO.RecordButton.Pressed.TextColor = Color.Black;

            xThemeDTO.SmallButton.Normal.TextColor = Color.Black;
            xThemeDTO.SmallButton.Over.TextColor = Color.White;
            xThemeDTO.SmallButton.Pressed.TextColor = Color.White;

            xThemeDTO.SmallAuthButton.Normal.TextColor = Color.Black;
            xThemeDTO.SmallAuthButton.Over.TextColor = Color.White;
            xThemeDTO.SmallAuthButton.Pressed.TextColor = Color.White;


            xThemeDTO.AdminButton.Normal.TextColor = Color.Black;
            xThemeDTO.AdminButton.Over.TextColor = Color.White;
            xThemeDTO.AdminButton.Pressed.TextColor = Color.White;

            xThemeDTO.RegisterButton.Normal.TextColor = Color.Black;
            xThemeDTO.RegisterButton.Over.TextColor = Color.White;
            xThemeDTO.RegisterButton.Pressed.TextColor = Color.White;

            xThemeDTO.SaveCSVButton.Normal.TextColor = Color.White;
            xThemeDTO.SaveCSVButton.Over.TextColor = Color.Black;
            xThemeDTO.SaveCSVButton.Pressed.TextColor = Color.Black;


            // DateButton is the only button in either theme whose Over and Pressed text colours
            // differ, with White on Over and Black on Pressed.
            xThemeDTO.DateButton.Normal.TextColor = Color.Black;
            xThemeDTO.DateButton.Over.TextColor = Color.White;
            xThemeDTO.DateButton.Pressed.TextColor = Color.Black;

            xThemeDTO.HeaderHomeButton.Normal.TextColor = Color.Black;
            xThemeDTO.HeaderHomeButton.Over.TextColor = Color.Black;
            xThemeDTO.HeaderHomeButton.Pressed.TextColor = Color.Black;

            xThemeDTO.RecordHomeButton.Normal.TextColor = Color.Black;
            xThemeDTO.RecordHomeButton.Over.TextColor = Color.Black;
            xThemeDTO.RecordHomeButton.Pressed.TextColor = Color.Black;


            xThemeDTO.ConfirmYesButton.Normal.TextColor = Color.Black;
            xThemeDTO.ConfirmYesButton.Over.TextColor = Color.White;
            xThemeDTO.ConfirmYesButton.Pressed.TextColor = Color.White;

            xThemeDTO.ConfirmNoButton.Normal.TextColor = Color.Black;
            xThemeDTO.ConfirmNoButton.Over.TextColor = Color.White;
            xThemeDTO.ConfirmNoButton.Pressed.TextColor = Color.White;

            // Non-button colours for the Natural theme, covering the same members in the same
            // order as the Cool builder.
            xThemeDTO.HomeBackColor = ColorTranslator.FromHtml("#f7f6f2");
            xThemeDTO.HomeTitleColor = ColorTranslator.FromHtml("#2e3038");
            xThemeDTO.HomeMessageColor = ColorTranslator.FromHtml("#35a16b");

            xThemeDTO.ControlTextColor = ColorTranslator.FromHtml("#2e3038");
            xThemeDTO.MessageBackColor = ColorTranslator.FromHtml("#d5d5d3");

            xThemeDTO.MessageTextColor = ColorTranslator.FromHtml("#2e3038");
            xThemeDTO.MessageHrColor = ColorTranslator.FromHtml("#e9e9e8");

            xThemeDTO.SystemMessageTitleColor = ColorTranslator.FromHtml("#2e3038");
            xThemeDTO.SystemMessageTimeColor = ColorTranslator.FromHtml("#2e3038");
            // The link colours swap roles against Cool. Here the hover colour is the one Cool uses
            // for links, and the other three link states use Cool's hover colour.
            xThemeDTO.SystemMessageLinkHoverColor = ColorTranslator.FromHtml("#ff9900");
            xThemeDTO.SystemMessageLinkActiveColor = ColorTranslator.FromHtml("#ff3300");
            xThemeDTO.SystemMessageLinkVisitedColor = ColorTranslator.FromHtml("#ff3300");
            xThemeDTO.SystemMessageLinkColor = ColorTranslator.FromHtml("#ff3300");

            xThemeDTO.AdminMessageNewCountColor = ColorTranslator.FromHtml("#ff3300");
            xThemeDTO.AdminMessageNewCountBackColor = ColorTranslator.FromHtml("#66ccff");
            xThemeDTO.AdminMessageNewTextColor = ColorTranslator.FromHtml("#ff3300");
            xThemeDTO.AdminMessageTextColor = ColorTranslator.FromHtml("#2e3038");


            xThemeDTO.StatusBackColor = ColorTranslator.FromHtml("#464a52");
            xThemeDTO.StatusTextColor = ColorTranslator.FromHtml("#c8c8cb");

            return xThemeDTO;
        }
    }
}
