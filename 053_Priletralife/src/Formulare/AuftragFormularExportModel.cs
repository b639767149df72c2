namespace Priletra.life.Formulare
{
    using Priletra.life.Content.Library.Templates;
    using Priletra.life.Content.Library.Vorlagenverwaltung.TemplateDocs;
    using Priletra.life.data.EntityClasses;

    /// <summary>
    /// Damit die Tokenizer-Abfragen hier mit nutzbar sind, müssen folgende 4 Eigenschaften im ViewModel immer sowohl für die
    /// Vorschau als auch das eigentliche Exportmodell vorhanden sein.
    /// </summary>
    public class AuftragFormularExportModel :
        ExportModelBase<AuftragFormularExportRowModel, AuftragFormularExportHeaderModel>
    {
        /// <summary>
        /// Gets Prefix für alle Tokens für dieses Formularmodell.
        /// </summary>
        public static string TokenPräfix => "Form";

        /// <summary>
        /// The tokenizer reference type must be set before the IDs, because the TokenizerIDs setter
        /// depends on the type already being known.
        /// </summary>
        public AuftragFormularExportModel(Raldero.Tokens.ReferenceType tokenizerReferenceType, IEnumerable<int> TokenizerIds)
        {
            // Wichtig: Aufrufreihenfolge!
            // Zuerst Typ festlegen, denn TokenizerIds-Setter verlässt sich hierauf
            TokenizerReferenceType = tokenizerReferenceType;
            TokenizerIDs = TokenizerIds;
        }
    }
}
