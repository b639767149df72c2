/*
 * Builds one entry of a menu of BAMF actions for data binding, covering its captions, icon,
 * colours, visibility flags, command and an optional course section (AuftraegeStufen). Each public
 * constructor chains to the private one for the shared values and then sets either IsDone or
 * Abschnitt. Most display properties are computed on read from Action, IsDone and Abschnitt. The
 * brush properties and IsIconDynamic pick out the same seven Kursabschnitt and Lid actions, and
 * ActionChanged raises notifications for several of the properties derived from Action.
 */
using System;
using System.ComponentModel;

using Priletra.life.data.EntityClasses;

using Raldero.Components.Commands;
using Raldero.Components.Extensions;
using Raldero.Components.UI;
using Raldero.Types.Enums;

namespace Priletra.life {
    public class BamfMenuItemViewModel : ViewModelBase {
        private String _ActionLinkName;
        /// <summary>
        /// Default icon key, returned by IconKey for every action except KursplanUpdate until a
        /// different key is assigned.
        /// </summary>
        private String _IconKey = "user-group-man-women-greyed-mail";

        /// <summary>
        /// Resolved from the application's resources once per instance, when the item is
        /// constructed; the light brushes fill dynamic icons.
        /// </summary>
        private readonly System.Windows.Media.Brush GreenBrush = Priletra.life.App.GetBrush("QlGreenLight", true);
        private readonly System.Windows.Media.Brush BlueBrush = Priletra.life.App.GetBrush("QlBlueLight", true);
        private readonly System.Windows.Media.Brush RedBrush = Priletra.life.App.GetBrush("QlRedLight", true);
        private readonly System.Windows.Media.Brush OrangeBrush = Priletra.life.App.GetBrush("QlYellowLight", true);

        /// <summary>
        /// Dark counterparts of the light brushes, used for icon borders and, through
        /// CaptionForeground, for the caption text.
        /// </summary>
        private readonly System.Windows.Media.Brush GreenBrushDark = Priletra.life.App.GetBrush("QlGreenDark", true);
        private readonly System.Windows.Media.Brush BlueBrushDark = Priletra.life.App.GetBrush("QlBlueDark", true);
        private readonly System.Windows.Media.Brush RedBrushDark = Priletra.life.App.GetBrush("QlRedDark", true);
        private readonly System.Windows.Media.Brush OrangeBrushDark = Priletra.life.App.GetBrush("QlYellowDark", true);

        // Für Sprachtest etc.
        private BamfMenuItemViewModel(BamfActionTypes Action, String ContentCaption, String Caption, String ViewName, String DynamicIconContent = null) {
            // Both public constructors run these assignments first, so every item has its action,
            // captions, view name and icon content before the extra field is set.
            this.Caption = Caption;
            this.Action = Action;
            this.ViewName = ViewName;
            this.DynamicIconContent = DynamicIconContent;
            this.ContentCaption = ContentCaption;
        }

        // Für Kurspannung etc.
        public BamfMenuItemViewModel(BamfActionTypes Action, String ContentCaption, Boolean IsDone, String Caption, String ViewName, String DynamicIconContent = null)
            : this(Action, ContentCaption, Caption, ViewName, DynamicIconContent) {

            // IsDone only changes colours for LidNew, switching its icon between green and red.
            this.IsDone = IsDone;
        }

        // Für Kursabschnitte
        public BamfMenuItemViewModel(BamfActionTypes Action, String ContentCaption, AuftraegeStufen Abschnitt, String Caption, String ViewName, String DynamicIconContent)
            : this(Action, ContentCaption, Caption, ViewName, DynamicIconContent) {

            // A non-null section switches Identifier to the section's ID, shows
            // AbschnittVisibility and lets AbschnittStatus be written.
            this.Abschnitt = Abschnitt;
        }

        public String IconKey {
            // KursplanUpdate ignores the stored key; assigning IconKey still raises the
            // notification, but the getter keeps returning the fixed key for that action.
            get { return Action == BamfActionTypes.KursplanUpdate ? "planning-user-group-update" : _IconKey; }
            set {
                _IconKey = value;
                Changed("IconKey");
            }
        }

        /// <summary>
        /// Ist Icon generisch mit DynamicIconContent gefüllt
        /// </summary>
        public Boolean IsIconDynamic {
            get {
                // These are the same seven actions for which the two brush properties return
                // non-null brushes.
                switch (Action) {
                    case BamfActionTypes.KursabschnittNew:
                    case BamfActionTypes.KursabschnittUpdate:
                    case BamfActionTypes.KursabschnittFuture:
                    case BamfActionTypes.KursabschnittCompleted:
                    case BamfActionTypes.LidNew:
                    case BamfActionTypes.LidUpdate:
                    case BamfActionTypes.LidTn:
                        return true;
                    default:
                        return false;
                }
            }
        }

        public String Identifier {
            get {
                // For example, an item with a section of ID 5 yields "Abschnitt5", and an item
                // without a section and with Action LidNew yields "LidNew".
                if (Abschnitt == null)
                    return Action.ToString();
                else
                    return $"Abschnitt{Abschnitt.ID}";
            }
        }

        public System.Windows.Media.Brush DynamicIconBackgroundBrush {
            get {
                // Any action not listed here returns null, which makes CaptionForeground fall back
                // to the theme colour.
                switch (Action) {
                    case BamfActionTypes.KursabschnittNew:
                        return OrangeBrush;
                    case BamfActionTypes.KursabschnittUpdate:
                        return GreenBrush;
                    case BamfActionTypes.KursabschnittFuture:
                        return BlueBrush;
                    case BamfActionTypes.KursabschnittCompleted:
                        return GreenBrush;
                    case BamfActionTypes.LidNew:
                        return IsDone ? GreenBrush : RedBrush;
                    case BamfActionTypes.LidUpdate:
                        return BlueBrush;
                    case BamfActionTypes.LidTn:
                        return OrangeBrush;
                    default:
                        return null;
                }
            }
        }

        public System.Windows.Media.Brush DynamicIconBorderBrush {
            get {
                switch (Action) {
                    case BamfActionTypes.KursabschnittNew:
                        return OrangeBrushDark;
                    case BamfActionTypes.KursabschnittUpdate:
                        return GreenBrushDark;
                    case BamfActionTypes.KursabschnittFuture:
                        return BlueBrushDark;
                    case BamfActionTypes.KursabschnittCompleted:
                        return GreenBrushDark;
                    case BamfActionTypes.LidNew:
                        return IsDone ? GreenBrushDark : RedBrushDark;
                    case BamfActionTypes.LidUpdate:
                        return BlueBrushDark;
                    case BamfActionTypes.LidTn:
                        return OrangeBrushDark;
                    default:
                        return null;
                }
            }
        }

        public System.Windows.Media.Brush CaptionForeground {
            // Dynamic actions get their dark border colour as the caption colour, and all others
            // use the theme foreground.
            get { return DynamicIconBorderBrush ?? Priletra.life.App.GetBrush("Theme.Foreground", true); }
        }

        public Double DynamicIconOpacity {
            get {
                // Only future and completed sections are drawn half transparent; every other
                // action, whether it is listed or not, is fully opaque.
                switch (Action) {
                    case BamfActionTypes.KursplanNew:
                    case BamfActionTypes.KursplanUpdate:
                    case BamfActionTypes.KursabschnittNew:
                    case BamfActionTypes.KursabschnittUpdate:
                        return 1;
                    case BamfActionTypes.KursabschnittFuture:
                    case BamfActionTypes.KursabschnittCompleted:
                        return 0.5;
                    default:
                        return 1;
                }
            }
        }

        public String DynamicIconContent {
            get { return GetValue<String>(); }
            set { SetValue<String>(value); }
        }

        /// <summary>
        /// Kursabschnitt
        /// </summary>
        public AuftraegeStufen Abschnitt { get; set; }

        public AuftraegeStufen VorherigerAbschnitt { get; set; }
        public AuftraegeStufen FolgenderAbschnitt { get; set; }

        public BamfZulassungsstatus? AbschnittStatus {
            // The entity stores the status as a nullable Int32 and this property casts it to the
            // enum; the result is null when there is no section or no status.
            get { return (BamfZulassungsstatus?)Abschnitt?.BamfZulassungsstatus; }
            set {
                // The setter needs Abschnitt to be non-null because it writes straight into the
                // section entity.
                Abschnitt.BamfZulassungsstatus = (Int32?)value;
                Changed("AbschnittStatus");
            }
        }

        public System.Windows.Visibility AbschnittVisibility {
            get {
                return (Abschnitt != null).ToVisibility();
            }
        }

        public String Caption {
            get { return GetValue<String>(); }
            set { SetValue<String>(value); }
        }

        public String ContentCaption {
            get { return GetValue<String>(); }
            set { SetValue<String>(value); }
        }

        public BamfActionTypes Action {
            get { return GetValue<BamfActionTypes>(); }
            set { SetValue<BamfActionTypes>(value, ActionChanged); }
        }

        /// <summary>
        /// Raises notifications for Action and for the caption, border brush and IsIconDynamic
        /// values that are derived from it.
        /// </summary>
        private void ActionChanged() {
            Changed("Action");
            Changed("ActionCaptionVisibility");
            Changed("ActionCaption");
            Changed("DynamicIconBorderBrush");
            Changed("IsIconDynamic");
        }

        public System.Windows.Visibility ActionCaptionVisibility {
            // Hidden when the action's display description is the "{NONE}" marker, because
            // ActionCaption then returns null.
            get { return (ActionCaption != null).ToVisibility(); }
        }

        public String ActionCaption {
            get {
                // The caption comes from the display attribute on the enum value, and the "{NONE}"
                // marker is turned into null.
                var result = Priletra.life.Enumerations.EnumFunctions.GetEnumDisplayAttribute(Action).Description;
                return (result == "{NONE}" ? null : result);
            }
        }

        public String ActionLinkName {
            get {
                return _ActionLinkName;
            }
        }

        public RelayCommand ActionCommand {
            get { return GetValue<RelayCommand>(); }
            set { SetValue<RelayCommand>(value); }
        }

        public System.Windows.Visibility ActionCommandVisibility {
            get {
                // The command button becomes visible only after a RelayCommand has been assigned.
                return (ActionCommand != null).ToVisibility();
            }
        }

        public Boolean IsDone {
            get { return GetValue<Boolean>(); }
            set { SetValue<Boolean>(value); }
        }

        /// <summary>
        /// View für NavigationPage
        /// </summary>
        public String ViewName { get; set; }

        /// <summary>
        /// Returns false to turn off the base class's change tracking for these menu items.
        /// </summary>
        protected override Boolean ChangeTrackingEnabled {
            get { return false; }
        }
    }

}
