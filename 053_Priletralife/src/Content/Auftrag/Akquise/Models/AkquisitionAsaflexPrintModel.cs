/*
 * Extends the acquisition print model with the AsA flex fields. The constructor copies each field
 * from the acquisition's enhanced properties into read-only properties, and the base constructor
 * fills the common fields first.
 */
using Priletra.life.Content.SdKontakt.Models.Printing.ValueTypes;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Types;
using Raldero.Types.Enums;
using Priletra.life.Printing.PrintModels;

namespace Priletra.life.Content.Auftrag.Akquise.Models
{
    /// <summary>
    /// All added values are read-only and are fixed at construction.
    /// </summary>
    public class AkquisitionAsaflexPrintModel : AkquisitionPrintModel
    {
        public AkquisitionAsaflexPrintModel(Priletra.life.data.EntityClasses.Akquise dbItem, AusbBetriebModel ausbBetrieb, KontakteAnsprechpartner ausbBetriebAp, KontakteAnsprechpartner debitorAp) : base(dbItem, ausbBetrieb, ausbBetriebAp, debitorAp)
        {
            // Expects EnhancedProps to be set, because every field below is read from it.
            var ep = dbItem.EnhancedProps;

            // The highest school leaving certificate comes from the field named Schulabschluss.
            HöchsterSchulabschluss = ep.Schulabschluss;
            Ausbildungsdauer = ep.Ausbildungsdauer;
            // Only the IDs of the training company and its contact are kept here. The resolved
            // company and contact reach the base through the constructor parameters.
            AusbBetriebId = ep.AusbBetriebId;
            AusbBetriebApId = ep.AusbBetriebApId;
            // Each support kind has the same three values, copied in the same pattern: whether it
            // is needed, its hours and its remarks.
            SufErforderlich = ep.SufErforderlich;
            SufStd = ep.SufStd;
            SufBemerkung = ep.SufBemerkungen;
            SozPädBetreuung = ep.SozPädBetreuungErforderlich;
            SozPädBetreuungStd = ep.SozPädBetreuungStd;
            SozPädBetreuungBemerkung = ep.SozPädBetreuungBemerkungen;
            Ausbildungsbegleitung = ep.AusbBegleitungErforderlich;
            AusbildungsbegleitungStd = ep.AusbBegleitungStd;
            AusbildungsbegleitungBemerkung = ep.AusbBegleitungBemerkungen;
            AngeboteAusbildungsbetrieb = ep.AngebAusbBetrieb;
            AngeboteAusbildungsbetriebStd = ep.AngebAusbBetriebStd;
            AngeboteAusbildungsbetriebBemerkung = ep.AngebAusbBetriebBemerkungen;
            EinwilligungDatenübermittlung = ep.EinwilligungDatenübermittlung;
        }

        /// <summary>
        /// Null booleans and hours are passed on as they are, so the report sees "not stated"
        /// rather than false or zero.
        /// </summary>
        public string HöchsterSchulabschluss { get; }
        public string Ausbildungsdauer { get; }
        public int? AusbBetriebId { get; }
        public int? AusbBetriebApId { get; }
        public bool? SufErforderlich { get; }
        public double? SufStd { get; }
        public string SufBemerkung { get; }
        public bool? SozPädBetreuung { get; }
        public double? SozPädBetreuungStd { get; }
        public string SozPädBetreuungBemerkung { get; }
        public bool? Ausbildungsbegleitung { get; }
        public double? AusbildungsbegleitungStd { get; }
        public string AusbildungsbegleitungBemerkung { get; }
        public bool? AngeboteAusbildungsbetrieb { get; }
        public double? AngeboteAusbildungsbetriebStd { get; }
        public string AngeboteAusbildungsbetriebBemerkung { get; }
        public bool? EinwilligungDatenübermittlung { get; }
    }
}

namespace Priletra.life.Content.Auftrag.Akquise.Models
{
    /// <summary>The report data of the AsA flex acquisition list: its entries, the navigation root "Einträge".</summary>
    public class AkquisitionAsaflexPrintModels(AkquisitionAsaflexPrintModel[] Einträge)
    {
        /// <summary>
        /// The primary constructor parameter is stored once as a read-only array.
        /// </summary>
        public AkquisitionAsaflexPrintModel[] Einträge { get; } = Einträge;
    }
}
