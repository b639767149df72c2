/*
 * Popup editor for a flag combination of RechnungenSchnittstellenArt that edits a working copy and
 * writes it to EditValue only when OK is clicked. When EditValue changes or the popup opens, the
 * stored value is passed through InvoiceManager.UpgradeInterfaceType and pushed into
 * InternalEditValue. Each later change to InternalEditValue is read as a command: a flag to set,
 * or its complement to clear. CalculateValue folds that command into lastInternalValue and writes
 * the merged result back. OK commits lastInternalValue, Cancel resets it to EditValue, and the
 * Validate event checks EditValue with ValidateValue, whose German messages become the editor's
 * error.
 */
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Helpers;
using Priletra.life.Controls;
using Priletra.life.Managers;
using Raldero.Types.Enums;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life.Controls
{
    /// <summary>
    /// Interaction logic for InvoiceInterfaceSettingsEdit.xaml
    /// </summary>
    public partial class InvoiceInterfaceSettingsEdit : PopupBaseEdit
    {
        #region Fields

        /// <summary>
        /// Working value of the popup, two-way by default and starting at Rg_None. Every change
        /// runs OnInternalEditValueChanged, so writing this property is what triggers the flag
        /// merge.
        /// </summary>
        public static readonly DependencyProperty InternalEditValueProperty =
            DependencyProperty.Register(nameof(InternalEditValue), typeof(RechnungenSchnittstellenArt), typeof(InvoiceInterfaceSettingsEdit), new FrameworkPropertyMetadata(RechnungenSchnittstellenArt.Rg_None, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnInternalEditValueChanged));
        /// <summary>
        /// Buttons found in the popup when it last opened; they are kept so their Click handlers
        /// can be removed if the popup later supplies different instances.
        /// </summary>
        private Button OkButton;
        private Button CancelButton;
        /// <summary>
        /// Accumulated flag set being edited. CalculateValue changes it, OkButtonClick commits it
        /// to EditValue and CancelButtonClick resets it to EditValue. It is also the comparison
        /// value that stops the change callback from merging the same value twice.
        /// </summary>
        private RechnungenSchnittstellenArt lastInternalValue;

        #endregion Fields

        #region Constructors

        public InvoiceInterfaceSettingsEdit()
        {
            InitializeComponent();
            // Only validation and popup opening are hooked here; the OK and Cancel handlers are
            // attached in ThisPopupOpened, where the buttons are looked up.
            Validate += ValidateEditValue;
            PopupOpened += ThisPopupOpened;
        }

        #endregion Constructors

        #region Properties

        public RechnungenSchnittstellenArt InternalEditValue
        {
            get { return (RechnungenSchnittstellenArt)GetValue(InternalEditValueProperty); }
            set { SetValue(InternalEditValueProperty, value); }
        }

        #endregion Properties

        #region Methodse

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            // Only EditValue changes are mirrored. A null EditValue counts as Rg_None, and any
            // other value must be a boxed RechnungenSchnittstellenArt or the cast throws.
            if (e.Property.Name.Equals("EditValue"))
            {
                var val = EditValue != null ? (RechnungenSchnittstellenArt)EditValue : RechnungenSchnittstellenArt.Rg_None;
                // val goes by ref, so the working value starts from whatever UpgradeInterfaceType
                // leaves in it rather than from the raw stored value.
                InvoiceManager.Instance.UpgradeInterfaceType(ref val);
                // Setting the property runs OnInternalEditValueChanged, which merges only when the
                // new value differs from lastInternalValue.
                InternalEditValue = val;
            }
        }

        private void ThisPopupOpened(object sender, RoutedEventArgs e)
        {
            var senderAsThis = (InvoiceInterfaceSettingsEdit)sender;
            // The popup's button may be a different instance on a later opening. The old handler
            // is removed first, so one click never runs OkButtonClick twice or through a stale
            // button.
            if ((OkButton == null) || PopupBaseEditHelper.GetOkButton(senderAsThis) != (OkButton))
            {
                if (OkButton != null)
                {
                    OkButton.Click -= OkButtonClick;
                }
                OkButton = PopupBaseEditHelper.GetOkButton(senderAsThis);
                OkButton.Click += OkButtonClick;
            }
            if ((CancelButton == null) || PopupBaseEditHelper.GetCancelButton(senderAsThis) != (CancelButton))
            {
                if (CancelButton != null)
                {
                    CancelButton.Click -= CancelButtonClick;
                }
                CancelButton = PopupBaseEditHelper.GetCancelButton(senderAsThis);
                CancelButton.Click += CancelButtonClick;
            }
            // This is the same resync as in OnPropertyChanged, so each opening starts from the
            // committed value even when EditValue has not changed since the last opening.
            var val = EditValue != null ? (RechnungenSchnittstellenArt)EditValue : RechnungenSchnittstellenArt.Rg_None;
            InvoiceManager.Instance.UpgradeInterfaceType(ref val);
            InternalEditValue = val;
        }

        private void CancelButtonClick(object sender, RoutedEventArgs e)
        {
            // Discards the edits so the next merge starts from the committed value. Unlike the
            // resync on open, this value is not passed through UpgradeInterfaceType.
            lastInternalValue = EditValue != null ? (RechnungenSchnittstellenArt)EditValue : RechnungenSchnittstellenArt.Rg_None;
            ClosePopup(PopupCloseMode.Cancel);
        }

        private void OkButtonClick(object sender, RoutedEventArgs e)
        {
            object val = (object)EditValue;
            // A stored Rg_Unsupported is replaced by Rg_None and the edits are dropped. Otherwise
            // the merged lastInternalValue becomes the new EditValue, which in turn runs
            // OnPropertyChanged.
            EditValue = (val is RechnungenSchnittstellenArt unvalid && unvalid == RechnungenSchnittstellenArt.Rg_Unsupported) ? RechnungenSchnittstellenArt.Rg_None : lastInternalValue;
            ClosePopup(PopupCloseMode.Normal);
        }

        private static void OnInternalEditValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            InvoiceInterfaceSettingsEdit s = (InvoiceInterfaceSettingsEdit)d;
            // Values equal to the working value are skipped. Without this, the SetValue
            // at the end of CalculateValue would re-enter this handler and toggle the same flag
            // again.
            if (((RechnungenSchnittstellenArt)e.NewValue) != s.lastInternalValue)
            {
                s.CalculateValue((RechnungenSchnittstellenArt)e.NewValue);
            }
        }

        private void CalculateValue(RechnungenSchnittstellenArt value)
        {
            // Each incoming value acts as a command against lastInternalValue, not as a
            // replacement. A family value (Rg_Zugferd, Rg_Xrechnung) turns that family on and the
            // other off, and its Unset value turns the family off. Version, Pdf and syntax values
            // set their flag, while their bitwise complements, which the code takes to be
            // negative, clear it.
            switch (value)
            {
                case RechnungenSchnittstellenArt.Rg_Zugferd:
                {
                    EnableDisableZugferd(false, ref lastInternalValue);
                    break;
                }
                case RechnungenSchnittstellenArt.Rg_Xrechnung:
                {
                    EnableDisableXRechnung(false, ref lastInternalValue);
                    break;
                }
                case RechnungenSchnittstellenArt.Rg_ZugferdUnset:
                {
                    EnableDisableZugferd(true, ref lastInternalValue);
                    break;
                }
                case RechnungenSchnittstellenArt.Rg_XrechnungUnset:
                {
                    EnableDisableXRechnung(true, ref lastInternalValue);
                    break;
                }
                // Example: with lastInternalValue = Rg_Zugferd | Rg_ZugpferdV3, value =
                // ~Rg_ZugpferdV3 gives Rg_Zugferd, and a following Rg_ZugpferdV2 gives Rg_Zugferd
                // | Rg_ZugpferdV2.
                case RechnungenSchnittstellenArt.Rg_XRechnungV1:
                case RechnungenSchnittstellenArt.Rg_XRechnungV2:
                case RechnungenSchnittstellenArt.Rg_XRechnungV3:
                case RechnungenSchnittstellenArt.Rg_ZugpferdV1:
                case RechnungenSchnittstellenArt.Rg_ZugpferdV2:
                case RechnungenSchnittstellenArt.Rg_ZugpferdV3:
                case RechnungenSchnittstellenArt.Rg_Pdf:
                case ~RechnungenSchnittstellenArt.Rg_XRechnungV1:
                case ~RechnungenSchnittstellenArt.Rg_XRechnungV2:
                case ~RechnungenSchnittstellenArt.Rg_XRechnungV3:
                case ~RechnungenSchnittstellenArt.Rg_ZugpferdV1:
                case ~RechnungenSchnittstellenArt.Rg_ZugpferdV2:
                case ~RechnungenSchnittstellenArt.Rg_ZugpferdV3:
                case ~RechnungenSchnittstellenArt.Rg_Pdf:
                {
                    SwitchFlag(value, ref lastInternalValue);
                    break;
                }
                // Rg_Nr and Rg_Ubl are kept exclusive: turning one on turns the other off, and
                // turning one off turns the other on.
                case RechnungenSchnittstellenArt.Rg_Nr:
                case ~RechnungenSchnittstellenArt.Rg_Nr:
                {
                    SwitchTwoFlags(value, RechnungenSchnittstellenArt.Rg_Ubl, ref lastInternalValue);
                    break;
                }
                case RechnungenSchnittstellenArt.Rg_Ubl:
                case ~RechnungenSchnittstellenArt.Rg_Ubl:
                {
                    SwitchTwoFlags(value, RechnungenSchnittstellenArt.Rg_Nr, ref lastInternalValue);
                    break;
                }
                default:
                {
                    // Any other non-negative value, such as a whole combination, replaces the
                    // working value outright, while other negative values leave it unchanged.
                    if (value >= 0)
                    {
                        lastInternalValue = value;
                    }
                    break;
                }
            }

            // Publishes the merged value to the working property; the callback then sees it equal
            // to lastInternalValue and does nothing.
            SetValue(InternalEditValueProperty, lastInternalValue);
        }

        /// <summary>
        /// value &lt; 0 marks a complement such as ~Rg_Pdf. ANDing with it clears that one flag and
        /// keeps all other bits, while a non-negative value is ORed in.
        /// </summary>
        private void SwitchFlag(RechnungenSchnittstellenArt value, ref RechnungenSchnittstellenArt internvalue)
        {
            if (value < 0)
            {
                internvalue &= value;
            }
            else
            {
                internvalue |= value;
            }
        }

        /// <summary>
        /// Example: with value = ~Rg_Ubl and inverseValue = Rg_Nr on Rg_Xrechnung | Rg_Ubl, the AND
        /// clears Rg_Ubl and the OR adds Rg_Nr, giving Rg_Xrechnung | Rg_Nr. A non-negative value
        /// first clears inverseValue and then sets value.
        /// </summary>
        private void SwitchTwoFlags(RechnungenSchnittstellenArt value, RechnungenSchnittstellenArt inverseValue, ref RechnungenSchnittstellenArt internvalue)
        {
            if (value < 0)
            {
                internvalue &= value;
                internvalue |= inverseValue;
            }
            else
            {
                internvalue &= ~inverseValue;
                internvalue |= value;
            }
        }

        /// <summary>
        /// Turning XRechnung on first strips the ZUGFeRD flags, including Pdf and both syntax
        /// flags, so the two families are not left set together, which ValidateValue would reject.
        /// </summary>
        private void EnableDisableXRechnung(bool disable, ref RechnungenSchnittstellenArt internvalue)
        {
            if (disable)
            {
                DisableXR(ref internvalue);
            }
            else
            {
                DisableZF(ref internvalue);
                EnableXR(ref internvalue);
            }
        }

        /// <summary>
        /// Mirror of EnableDisableXRechnung: turning ZUGFeRD on first strips the XRechnung flags
        /// and both syntax flags.
        /// </summary>
        private void EnableDisableZugferd(bool disable, ref RechnungenSchnittstellenArt internvalue)
        {
            if (disable)
            {
                DisableZF(ref internvalue);
            }
            else
            {
                DisableXR(ref internvalue);
                EnableZF(ref internvalue);
            }
        }

        /// <summary>
        /// Turning XRechnung on selects UBL syntax. Because DisableZF has just cleared Rg_Nr, the
        /// result meets ValidateValue's rule of exactly one syntax.
        /// </summary>
        private static void EnableXR(ref RechnungenSchnittstellenArt internvalue)
        {
            internvalue |= RechnungenSchnittstellenArt.Rg_Ubl;
            internvalue |= RechnungenSchnittstellenArt.Rg_Xrechnung;

            // The version default only applies when no version is present. Rg_XRechnungV1 is added
            // unless Rg_ZugpferdV1 or an XRechnung version is already set.
            if (!internvalue.HasFlag(RechnungenSchnittstellenArt.Rg_ZugpferdV1) && !internvalue.HasFlag(RechnungenSchnittstellenArt.Rg_XRechnungV1) && !internvalue.HasFlag(RechnungenSchnittstellenArt.Rg_XRechnungV2) && !internvalue.HasFlag(RechnungenSchnittstellenArt.Rg_XRechnungV3))
            {
                internvalue |= RechnungenSchnittstellenArt.Rg_XRechnungV1;
            }
        }

        /// <summary>
        /// Turning ZUGFeRD on sets UBL syntax and Pdf, and adds Rg_ZugpferdV3 only when no ZUGFeRD
        /// version is set. Example: a value holding Rg_ZugpferdV1 keeps V1, while one with no
        /// ZUGFeRD version gains V3.
        /// </summary>
        private static void EnableZF(ref RechnungenSchnittstellenArt internvalue)
        {
            internvalue |= RechnungenSchnittstellenArt.Rg_Zugferd;
            internvalue |= RechnungenSchnittstellenArt.Rg_Ubl;
            internvalue |= RechnungenSchnittstellenArt.Rg_Pdf;

            if (!internvalue.HasFlag(RechnungenSchnittstellenArt.Rg_ZugpferdV1) && !internvalue.HasFlag(RechnungenSchnittstellenArt.Rg_ZugpferdV2) && !internvalue.HasFlag(RechnungenSchnittstellenArt.Rg_ZugpferdV3))
            {
                internvalue |= RechnungenSchnittstellenArt.Rg_ZugpferdV3;
            }
        }

        /// <summary>
        /// Clears the XRechnung flag, its V1 and V2 flags and both syntax flags; every other bit,
        /// ZUGFeRD ones included, is kept.
        /// </summary>
        private static void DisableXR(ref RechnungenSchnittstellenArt internvalue)
        {
            internvalue &= ~RechnungenSchnittstellenArt.Rg_Xrechnung;
            internvalue &= ~RechnungenSchnittstellenArt.Rg_XRechnungV2;
            internvalue &= ~RechnungenSchnittstellenArt.Rg_XRechnungV1;
            internvalue &= ~RechnungenSchnittstellenArt.Rg_Ubl;
            internvalue &= ~RechnungenSchnittstellenArt.Rg_Nr;
        }

        /// <summary>
        /// Clears the ZUGFeRD flag, its three version flags, Pdf and both syntax flags; XRechnung
        /// bits are kept.
        /// </summary>
        private static void DisableZF(ref RechnungenSchnittstellenArt internvalue)
        {
            internvalue &= ~RechnungenSchnittstellenArt.Rg_ZugpferdV1;
            internvalue &= ~RechnungenSchnittstellenArt.Rg_ZugpferdV2;
            internvalue &= ~RechnungenSchnittstellenArt.Rg_ZugpferdV3;
            internvalue &= ~RechnungenSchnittstellenArt.Rg_Ubl;
            internvalue &= ~RechnungenSchnittstellenArt.Rg_Nr;
            internvalue &= ~RechnungenSchnittstellenArt.Rg_Zugferd;
            internvalue &= ~RechnungenSchnittstellenArt.Rg_Pdf;
        }

        private void ValidateEditValue(object sender, ValidationEventArgs e)
        {
            // Null or Rg_Unsupported is not reported as an error: EditValue is reset to Rg_None
            // and validation of this value stops here.
            if (e.Value == null || (e.Value is RechnungenSchnittstellenArt art && art == RechnungenSchnittstellenArt.Rg_Unsupported))
            {
                EditValue = RechnungenSchnittstellenArt.Rg_None;
                return;
            }
            var result = ValidateValue(e.Value);
            if (!result.isValid)
            {
                // The German message from ValidateValue becomes the editor's error text.
                e.SetError(result.errorMessage);
            }
        }

        /// <summary>
        /// Returns a flag and a German message instead of throwing for bad combinations, and throws
        /// only when the argument is null or not a RechnungenSchnittstellenArt. The first failing
        /// rule wins, in this order: version without family, syntax without family, both families,
        /// missing or several versions of the chosen family, both syntaxes, no syntax.
        /// </summary>
        public (bool isValid, string errorMessage) ValidateValue(object valueToValidate)
        {
            ArgumentNullException.ThrowIfNull(valueToValidate, nameof(valueToValidate));

            if (valueToValidate is not RechnungenSchnittstellenArt)
            {
                throw new Exception($"{valueToValidate} ist kein Objekt vom Typ RechnungenSchnittstellenArt");
            }
            var localeValue = (RechnungenSchnittstellenArt)valueToValidate;

            // Check if neither Zugferd nor Xrechnung is selected
            bool hasCommon = localeValue.HasFlag(RechnungenSchnittstellenArt.Rg_Zugferd) || localeValue.HasFlag(RechnungenSchnittstellenArt.Rg_Xrechnung);

            // Check if CII or UBL is selected without Zugferd or Xrechnung
            bool hasSpecific = localeValue.HasFlag(RechnungenSchnittstellenArt.Rg_Ubl) || localeValue.HasFlag(RechnungenSchnittstellenArt.Rg_Nr);

            // hasCommon, hasSpecific and InterfaceSpecified come from the value as passed in,
            // while the checks below the upgrade use the upgraded form.
            bool InterfaceSpecified = InvoiceManager.AllEinvoiceVersions.Any(version => localeValue.HasFlag(version));
            InvoiceManager.Instance.UpgradeInterfaceType(ref localeValue);

            // Example: Rg_XRechnungV2 alone fails here because neither family flag is set.
            if (InterfaceSpecified && !hasCommon)
            {
                return (false, "Es wurde eine Version ausgewählt, ohne ZUGFeRD oder XRechnung auszuwählen.");
            }
            if (hasSpecific && !hasCommon)
            {
                return (false, "CII und UBL können nur ausgewählt werden, wenn ZUGFeRD oder XRechnung ausgewählt ist.");
            }

            // Check if Zugferd and Xrechnung are both selected
            if (hasCommon)
            {
                if (localeValue.HasFlag(RechnungenSchnittstellenArt.Rg_Zugferd) && localeValue.HasFlag(RechnungenSchnittstellenArt.Rg_Xrechnung))
                {
                    return (false, "Es kann nur ZUGFeRD oder XRechnung aktiviert sein, nicht beides.");
                }

                // Check if no Zugferd or Xrechnung version is selected
                if (localeValue.HasFlag(RechnungenSchnittstellenArt.Rg_Zugferd))
                {
                    if (!InvoiceManager.ZugpferdVersions.Any(x => localeValue.HasFlag(x)))
                    {
                        return (false, "Es wurde keine gültige ZUGFeRD-Version ausgewählt.");
                    }
                    // Versions are separate flags, so several can be set at once; counting catches
                    // a combination such as Rg_ZugpferdV1 | Rg_ZugpferdV3.
                    if (InvoiceManager.ZugpferdVersions.Count(x => localeValue.HasFlag(x)) > 1)
                    {
                        return (false, "Es wurde mehr als eine ZUGFeRD-Version ausgewählt.");
                    }
                }
                else if (localeValue.HasFlag(RechnungenSchnittstellenArt.Rg_Xrechnung))
                {
                    if (!InvoiceManager.XRechnungVersions.Any(x => localeValue.HasFlag(x)))
                    {
                        return (false, "Es wurde keine gültige XRechnung-Version ausgewählt.");
                    }
                    if (InvoiceManager.XRechnungVersions.Count(x => localeValue.HasFlag(x)) > 1)
                    {
                        return (false, "Es wurde mehr als eine XRechnung-Version ausgewählt.");
                    }
                }

                // Check if both CII and UBL are selected
                if (localeValue.HasFlag(RechnungenSchnittstellenArt.Rg_Nr) && localeValue.HasFlag(RechnungenSchnittstellenArt.Rg_Ubl))
                {
                    return (false, "Es kann nur CII oder UBL ausgewählt werden, nicht beides.");
                }

                // Check if neither CII nor UBL is selected
                if (!localeValue.HasFlag(RechnungenSchnittstellenArt.Rg_Nr) && !localeValue.HasFlag(RechnungenSchnittstellenArt.Rg_Ubl))
                {
                    return (false, "Es wurde weder CII noch UBL ausgewählt.");
                }
            }

            // Otherwise, the value is valid
            return (true, "Validation erfolgreich abgeschlossen.");
        }

        #endregion Methodse
    }
}
