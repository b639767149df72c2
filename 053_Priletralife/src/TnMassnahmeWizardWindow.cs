/*
 * Declares a status enum nested in the TnMassnahme wizard window, and a WPF value converter. Each
 * enum member carries a one-letter short name, a display name, a description, and an icon with a
 * brush key for showing the status. The converter is one shared instance. It turns an
 * AuftraegeTypen into its Kuerzel, optionally followed by the binding parameter, and it does not
 * convert back.
 */
using DevExpress.Mvvm;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Scheduling;
using Microsoft.EntityFrameworkCore;
using Ql.CodeGenerator;
using Raldero.Components.Dialogs;
using Raldero.Components.UI.ListeControls;
using Raldero.Components.UI.Providers;
using Raldero.Components.Windows;
using Priletra.life.data.EntityClasses;
using Priletra.life.emawUi;
using Priletra.life.Infrastructure;
using Priletra.life.Resources;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Data;

namespace Priletra.life
{
    public partial class TnMassnahmeWizardWindow : ThemedWindow
    {
        /// <summary>
        /// The declared order fixes the underlying integer values, from Wartet = 0 to Fehler = 9,
        /// so reordering members changes the numbers of existing values.
        /// </summary>
        public enum emawtvstatus
        {
            [System.ComponentModel.DataAnnotations.Display(ShortName = "W", Name = "Wartet")]
            [System.ComponentModel.Description("Wartet")]
            [Raldero.Types.Attributes.EnumIcon("symbol-question-mark", IconBrushRessourceKey = nameof(Raldero.Types.Attributes.EnumIconAttribute.QlYellowDark))]
            Wartet,
            /// <summary>
            /// Here the description is longer than the display name and names the status as the
            /// reason.
            /// </summary>
            [System.ComponentModel.DataAnnotations.Display(ShortName = "I", Name = "Wird ignoriert")]
            [System.ComponentModel.Description("Wird aufgrund des Status ignoriert")]
            [Raldero.Types.Attributes.EnumIcon("symbol-question-mark", IconBrushRessourceKey = nameof(Raldero.Types.Attributes.EnumIconAttribute.QlGrayMedium))]
            Ignoriert,
            [System.ComponentModel.DataAnnotations.Display(ShortName = "P", Name = "Prüfung läuft")]
            [System.ComponentModel.Description("Prüfung läuft")]
            [Raldero.Types.Attributes.EnumIcon("symbol-update", IconBrushRessourceKey = nameof(Raldero.Types.Attributes.EnumIconAttribute.QlYellowDark))]
            WirdGeprüft,
            /// <summary>
            /// The short name is V rather than K; the one-letter short names of all ten members are
            /// distinct.
            /// </summary>
            [System.ComponentModel.DataAnnotations.Display(ShortName = "V", Name = "Fehlende Berechtigung")]
            [System.ComponentModel.Description("Fehlende Berechtigung")]
            [Raldero.Types.Attributes.EnumIcon("UserShieldIcon", IconBrushRessourceKey = nameof(Raldero.Types.Attributes.EnumIconAttribute.QlRedDark))]
            KeineBerechtigung,
            /// <summary>
            /// WirdGeprüft, WirdErstellt and SendeAW share the symbol-update icon and differ only
            /// by brush key: yellow, blue and green.
            /// </summary>
            [System.ComponentModel.DataAnnotations.Display(ShortName = "L", Name = "Wird erstellt")]
            [System.ComponentModel.Description("Wird erstellt")]
            [Raldero.Types.Attributes.EnumIcon("symbol-update", IconBrushRessourceKey = nameof(Raldero.Types.Attributes.EnumIconAttribute.QlBlueDark))]
            WirdErstellt,
            [System.ComponentModel.DataAnnotations.Display(ShortName = "A", Name = "Anwesenheiten")]
            [System.ComponentModel.Description("Anwesenheiten")]
            [Raldero.Types.Attributes.EnumIcon("symbol-update", IconBrushRessourceKey = nameof(Raldero.Types.Attributes.EnumIconAttribute.QlGreenDark))]
            SendeAW,
            [System.ComponentModel.DataAnnotations.Display(ShortName = "F", Name = "Fertig")]
            [System.ComponentModel.Description("Fertig")]
            [Raldero.Types.Attributes.EnumIcon("symbol-ok", IconBrushRessourceKey = nameof(Raldero.Types.Attributes.EnumIconAttribute.QlGreenDark))]
            Fertig,
            /// <summary>
            /// Abgebrochen, Änderungzurückgesetzt and Fehler share the symbol-cancel icon; only
            /// Fehler uses the red brush.
            /// </summary>
            [System.ComponentModel.DataAnnotations.Display(ShortName = "C", Name = "Abgebrochen")]
            [System.ComponentModel.Description("Abgebrochen")]
            [Raldero.Types.Attributes.EnumIcon("symbol-cancel", IconBrushRessourceKey = nameof(Raldero.Types.Attributes.EnumIconAttribute.QlYellowDark))]
            Abgebrochen,
            [System.ComponentModel.DataAnnotations.Display(ShortName = "R", Name = "Änderung zurückgesetzt")]
            [System.ComponentModel.Description("Änderung zurückgesetzt")]
            [Raldero.Types.Attributes.EnumIcon("symbol-cancel", IconBrushRessourceKey = nameof(Raldero.Types.Attributes.EnumIconAttribute.QlYellowDark))]
            Änderungzurückgesetzt,
            [System.ComponentModel.DataAnnotations.Display(ShortName = "E", Name = "Fehler")]
            [System.ComponentModel.Description("Fehler")]
            [Raldero.Types.Attributes.EnumIcon("symbol-cancel", IconBrushRessourceKey = nameof(Raldero.Types.Attributes.EnumIconAttribute.QlRedDark))]
            Fehler
        }
    }

    /// <summary>
    /// Konverter zur Ausgabe des Massnahmekuerzels, optional ergänzt um den übergebenen Parameter
    /// </summary>
    [ValueConversion(typeof(string), typeof(string))]
    public class MassnahmekuerzelConverter : System.Windows.Data.IValueConverter
    {
        /// <summary>
        /// Backing field for the shared instance; the private constructor leaves Instance as the
        /// only way to get a converter.
        /// </summary>
        static private MassnahmekuerzelConverter _Instance;
        private MassnahmekuerzelConverter()
        {
        }
        public static MassnahmekuerzelConverter Instance
        {
            get
            {
                // Created on first access, after which the same object is returned each time.
                return _Instance ?? (_Instance = new MassnahmekuerzelConverter());
            }
        }
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string returnstr = null;
            // Only a value whose runtime type is exactly AuftraegeTypen is converted; null, other
            // types and derived types yield null.
            if (value != null && value.GetType() == typeof(AuftraegeTypen))
            {
                returnstr = ((AuftraegeTypen)value).Kuerzel;
                if (parameter != null)
                {
                    // The parameter is appended without a separator: a Kuerzel of "AB" with
                    // parameter "-2" gives "AB-2".
                    returnstr = returnstr + parameter.ToString();
                }
            }
            return returnstr;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Always null, so bindings using this converter work in one direction only.
            return null;
        }
    }

}
