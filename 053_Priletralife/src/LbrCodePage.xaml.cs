/*
 * Loads a catalog of service entries from an XML resource embedded in the assembly and keeps it in
 * one static array, which every page instance and the static lookup GetLeistung share. Both the
 * constructor and GetLeistung fill the array on first use, so callers need no setup call.
 * XmlElementToLeistung maps each Leistung element from its attributes and uses reflection to turn
 * enum member names into values. The page passes the array to its view model, and in modal use the
 * confirm command returns the selected grid row. The load and save overrides do nothing except
 * return true.
 */
using DevExpress.Xpf.Grid.Native;
using Priletra.life.Enumerations;
using Priletra.life.Resources;
using Priletra.life.Types;
using Raldero.Types.Enums;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;

namespace Priletra.life
{
    /// <summary>
    /// Interaction logic for LbrCodePage.xaml
    /// </summary>
    public partial class LbrCodePage : BasePage
    {
        public static RoutedCommand ConfirmCommand = new RoutedCommand();

        private readonly LbrCodePageViewModel ViewModel;
        private static IEnumerable<LbrLeistung> XmLDaten;

        /// <summary>
        /// Turns a comma-separated list of LbrArten member names into their Display2Attribute
        /// names, one per line. A null or blank value is read as the name "No", so LbrArten needs a
        /// field of that name carrying the attribute. A name that is not a field of LbrArten makes
        /// GetField return null, and the lookup throws.
        /// </summary>
        public static Raldero.Components.Converters.OneWayValueConverter LbrArtConverter = new Raldero.Components.Converters.OneWayValueConverter(
            (value, parameter) =>
                (string.IsNullOrWhiteSpace(value?.ToString()) ? "No" : value.ToString())
                .Split(',')
                .Select(x => ((Raldero.Types.Attributes.Display2Attribute)typeof(LbrArten).GetField(x.Trim()).GetCustomAttributes(typeof(Raldero.Types.Attributes.Display2Attribute), false)[0]).Name)
                .Aggregate(
                new StringBuilder(),
                (sb, s) =>
                {
                    // Line breaks go only between entries, so the result has no leading empty
                    // line.
                    if (sb.Length > 0)
                    {
                        sb.AppendLine();
                    }
                    sb.Append(s);
                    return sb;
                },
                sb => sb.ToString()));

        public LbrCodePage()
        {
            // The data has to exist before the view model is built, because the view model
            // receives it in its constructor.
            if (!XmlDataInitialized())
            {
                InitializeXmlDataProvider();
            }
            ViewModel = new LbrCodePageViewModel(XmLDaten);
            DataContext = ViewModel;
            InitializeComponent();
            Loaded += AusbildungenPage_Loaded;
        }

        /// <summary>
        /// Both overloads return Global whatever arguments they get.
        /// </summary>
        public static Raldero.Types.Enums.PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
        {
            return Raldero.Types.Enums.PageRightZuständigkeitart.Global;
        }

        public override Raldero.Types.Enums.PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
        {
            return Raldero.Types.Enums.PageRightZuständigkeitart.Global;
        }

        private void CommandBinding_OnExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // ModalReturnValue is set only in modal use, so a non-modal page ignores the command.
            if (IsModal)
            {
                ModalReturnValue = GetReturnValue();
            }
        }

        private void ConfirmCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Confirm is enabled only in modal use with a row selected, which keeps GetReturnValue
            // from returning null here.
            e.CanExecute = IsModal && DataListGrid.SelectedItem is LbrLeistung;
        }

        private static LbrLeistung XmlElementToLeistung(XmlElement Element)
        {
            // Attributes are read by indexer without a null check, so an element without one of
            // these attributes throws instead of producing a partial entry.
            var leistung = new LbrLeistung
            {
                Kapitel = Element.Attributes["Kapitel"].Value,
                Bezeichnung = Element.Attributes["Bezeichnung"].Value,
                Leistungsform = Element.Attributes["Leistungsform"].Value,
                Hinweise = Element.Attributes["Hinweise"].Value,
                Beispiel = Element.Attributes["Beispiel"].Value,
                Ziel = Element.Attributes["Ziel"].Value,
                Ort = Element.Attributes["Ort"].Value,
                Berufsgruppe = Element.Attributes["Berufsgruppe"].Value,
            };
            // A blank Fachkompetenz is stored as null, not as an empty string.
            leistung.Fachkompetenz = string.IsNullOrWhiteSpace(Element.Attributes["Fachkompetenz"].Value) ? null : Element.Attributes["Fachkompetenz"].Value;

            leistung.Zusatzausbildung = Element.Attributes["Zusatzausbildung"].Value;
            leistung.Code = Element.Attributes["Code"].Value;
            // The attribute has to match an LbrDauerEnum field name exactly, because it is looked
            // up by reflection and not parsed.
            leistung.MinDauer = (LbrDauerEnum)typeof(LbrDauerEnum).GetField(Element.Attributes["MinDauer"].Value).GetValue(null);
            // CodeZ is optional. A missing attribute, or any text other than exactly "True", gives
            // false.
            leistung.AllowCodeZ = (Element.Attributes["CodeZ"]?.Value ?? "False") == "True";
            var gruppen = Element.Attributes["Art"].Value.Split(',').Select(x => (LbrArten)typeof(LbrArten).GetField(x.Trim()).GetValue(null)).ToArray();
            // Only kinds ordered below LbrTrkKonstellation3 go into Gruppen. The full list is
            // still used on the next line.
            leistung.Gruppen = gruppen.Where(x => x < LbrArten.LbrTrkKonstellation3).ToArray();
            // Other groups are allowed when no kind was kept, or when the full list has
            // LbrPflAtwSgbXi.
            leistung.AllowOtherGroups = !leistung.Gruppen.Any() || gruppen.Contains(LbrArten.LbrPflAtwSgbXi);
            return leistung;
        }

        public override object GetReturnValue()
        {
            return (LbrLeistung)DataListGrid.SelectedItem;
        }

        public static LbrLeistung GetLeistung(string Code)
        {
            // A blank code returns null without loading the catalog.
            if (string.IsNullOrWhiteSpace(Code))
            {
                return null;
            }

            if (!XmlDataInitialized())
            {
                InitializeXmlDataProvider();
            }

            // Codes are compared case-insensitively through ToLower. The first match wins, and
            // null comes back when none matches.
            return XmLDaten.FirstOrDefault(x => x.Code.ToLower() == Code.ToLower());
        }

        public static bool XmlDataInitialized()
        {
            return XmLDaten != null;
        }

        private static void InitializeXmlDataProvider()
        {
            XmlDocument doc = new XmlDocument();
            // The resource name has to match the embedded file exactly. The stream stays open
            // until the method returns.
            using var stream = typeof(Priletra.life.Resources.Resources).Assembly.GetManifestResourceStream("Priletra.life.Resources.LBR.LBR_Leistungen.xml");
            doc.Load(stream);


            XmlDataProvider xdProv = new XmlDataProvider
            {
                IsAsynchronous = false,
                Document = doc,
            };
            // The provider loads synchronously, so the document is ready before the elements are
            // read below.
            xdProv.InitialLoad();
            // An existing array is never replaced, so every instance keeps seeing the same
            // entries.
            if (XmLDaten == null)
            {
                // Entries are sorted by CodeA and then by CodeNr and copied into an array, so
                // later lookups do not run the query again.
                XmLDaten = xdProv.Document.GetElementsByTagName("Leistung").OfType<XmlElement>().Select(XmlElementToLeistung).OrderBy(x=>x.CodeA).ThenBy( x=>x.CodeNr).ToArray();
            }
        }

        protected override void ActivateActionMenu()
        {

        }

        protected override object LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close)
        {
            return true;
        }

        protected override bool LoadDataAsyncBegin(object Argument)
        {
            return true;
        }

        protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled)
        {
            return true;
        }

        protected override bool SaveData(bool Cancel, bool Closing = false)
        {
            return true;
        }

        /// <summary>
        /// Focus moves to the search box as soon as the page is shown.
        /// </summary>
        private void AusbildungenPage_Loaded(object sender, RoutedEventArgs e)
        {
            SearchTextEditor.Focus();
        }
    }
}
