/*
 * Builds the navigation set a report data provider uses when printing a form template, choosing
 * which related entity collections to include from the template's document type. The set starts
 * from a root named "Daten" and receives one of three fixed groups of navigation names, or none
 * for document types not listed.
 */
namespace Priletra.life.Formulare {
    public partial class FormularVorlagenPage : BasePage, System.Windows.Markup.IComponentConnector {
        /// <summary>
        /// The result depends only on Formularvorlage.DokumentID, and Daten is not read or assigned
        /// here.
        /// </summary>
        private Raldero.Reporting.DataProviders.EntityDataProvider.EntityDataProvider.NavigationProperties GetPrintNavigation(
            Priletra.life.data.EntityClasses.Formularvorlagen Formularvorlage, ref object Daten) {
            Raldero.Reporting.DataProviders.EntityDataProvider.EntityDataProvider.NavigationProperties navigationProperties = new Raldero.Reporting.DataProviders.EntityDataProvider.EntityDataProvider.NavigationProperties("Daten", "", (string)null);
            // DokumentID is cast straight to FormularEnum, so any number that matches none of the
            // case labels falls to the default branch.
            switch ((Raldero.Types.Enums.FormularEnum)Formularvorlage.DokumentID) {
                case Raldero.Types.Enums.FormularEnum.Erstgespräch:
                case Raldero.Types.Enums.FormularEnum.Beratungsergebnisbogen:
                case Raldero.Types.Enums.FormularEnum.Protokollnotizen_Beratungsgespräch:
                case Raldero.Types.Enums.FormularEnum.Gesprächsvorbereitungshilfekarte:
                case Raldero.Types.Enums.FormularEnum.Protokoll_Vermittlungsgespräch:
                case Raldero.Types.Enums.FormularEnum.Potenzialbogen:
                    // These six conversation-type forms share one flat list of six navigations,
                    // each added directly to the root.
                    navigationProperties.Add("UmsetzungSozPäd");
                    navigationProperties.Add("UmsetzungUnterichte");
                    navigationProperties.Add("Erstgespräche");
                    navigationProperties.Add("Gesprächsnotizen");
                    navigationProperties.Add("Vermittlungsvorschläge");
                    navigationProperties.Add("Aufgaben");
                    break;
                case Raldero.Types.Enums.FormularEnum.EGV_Entwurf:
                case Raldero.Types.Enums.FormularEnum.Abschlussprotokoll_Erstgespräch:
                case Raldero.Types.Enums.FormularEnum.EGV_SBS:
                case Raldero.Types.Enums.FormularEnum.Abschlussprotokoll_Eingangsstatusanalyse_SBS:
                    // This group repeats the same six navigations, then adds Arbeitgeberkontakte
                    // and a chained Analyse path.
                    navigationProperties.Add("UmsetzungSozPäd");
                    navigationProperties.Add("UmsetzungUnterichte");
                    navigationProperties.Add("Erstgespräche");
                    navigationProperties.Add("Gesprächsnotizen");
                    navigationProperties.Add("Vermittlungsvorschläge");
                    navigationProperties.Add("Aufgaben");
                    navigationProperties.Add("Arbeitgeberkontakte");
                    // Each chained Add is called on the object returned by the previous call, so
                    // Antworten, Indikator and Bereich are added through that chain rather than
                    // directly on the root.
                    navigationProperties.Add("Analyse", "Analyse", "Analyse", false).Add("SozialanalyseTnProfileAntworten", "Antworten", null, false).Add("Indikator")
                        .Add("Bereich");
                    break;
                case Raldero.Types.Enums.FormularEnum.AgentFragebogen:
                case Raldero.Types.Enums.FormularEnum.Arbeitgeberkurzvorstellung:
                case Raldero.Types.Enums.FormularEnum.Unternehmensprofil:
                case Raldero.Types.Enums.FormularEnum.Arbeitgeberfragenkatalog2:
                case Raldero.Types.Enums.FormularEnum.SBS_Meldung:
                    // The employer-related forms get a single navigation, added through the
                    // four-argument overload with an alternative name.
                    navigationProperties.Add("Vermittlungsvorschläge", "MassnahmeteileArbeitgeber", (string)null, false);
                    break;
                // Unlisted document types return the root with nothing added.
                default:
                    break;
            }
            return navigationProperties;
        }
    }
}
