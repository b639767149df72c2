/*
 * Turns an acquisition and its related contacts into a read-only print model. The constructor
 * copies the plain fields, wraps the name, communication and address values in their print models,
 * and fills optional parts only when their source is present. AkquisitionPrintModels bundles the
 * entries for a list report.
 */
using AdressenTypePrintModel = Priletra.life.Content.SdKontakt.Models.Printing.ValueTypes.AdressenTypePrintModel;
using Priletra.life.Content.SdKontakt.Models.Printing.ValueTypes;
using Priletra.emaw.Core;
using Priletra.life.data.EnhancedProperties;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Types;
using Raldero.Types.Enums;
using PriletraToDo;
using System;
using System.Linq;
using System.Windows;
using Priletra.life.Printing.PrintModels;


namespace Priletra.life.Content.Auftrag.Akquise.Models
{
    /// <summary>
    /// Every value is read-only and is set in the constructor.
    /// </summary>
    public class AkquisitionPrintModel
    {
        /// <summary>
        /// The training company, its contact and the debtor contact come from the caller. The
        /// remaining values are read from the acquisition.
        /// </summary>
        public AkquisitionPrintModel(Priletra.life.data.EntityClasses.Akquise dbItem, AusbBetriebModel ausbBetrieb, Priletra.life.data.EntityClasses.KontakteAnsprechpartner ausbBetriebAp, Priletra.life.data.EntityClasses.KontakteAnsprechpartner debitorAp)
        {
            Aufnahmedatum = dbItem.Aufnahmezeit;
            Antragsdatum = dbItem.Antragsdatum;
            // The stored number is cast to the enum without checking its range.
            Status = (FörderungStatusEnum)dbItem.Status;

            // The name, communication and address values are wrapped whether or not they are set.
            Name = new NameTypePrintModel(dbItem.TnName);
            Kommunikation = new KommunikationTypePrintModel(dbItem.TnKommunikation);
            Anschrift = new AdressenTypePrintModel(dbItem.TnAnschrift);

            Ausbildungsberuf = dbItem.Ausbildungsberuf;
            Ausbildungsbetrieb = dbItem.Ausbildungsbetrieb;

            // When no company, contact or debtor is given, the matching property stays null.
            if (ausbBetrieb != null)
                AusbBetrieb = new AusbBetriebPrintModel(ausbBetrieb);

            if (ausbBetriebAp != null)
                AusbBetriebAp = new NameTypePrintModel(ausbBetriebAp.Name);

            Bemerkungen = dbItem.Bemerkungen;

            // The payer is the contact behind the acquisition's debtor link.
            if (dbItem.Debitor != null)
                Bedarfsträger = new KontaktNamePrintModel(dbItem.Debitor.Debitor);
            if (debitorAp != null)
                BedarfsträgerAp = new NameTypePrintModel(debitorAp.Name);

            // Only reference numbers not flagged deleted are kept. With no loaded list the
            // property stays null rather than becoming empty.
            if (dbItem.Referenznummern != null)
                Referenznummern = dbItem.Referenznummern.Where(x => !x.TechDaten.Geloescht).Select(x => new ReferenznummerPrintModel(x)).ToArray();

            Id = dbItem.ID;
            Maßnahmeziel = dbItem.Massnahmeziel;

            // The birth date comes from the enhanced properties, which must be set.
            var ep = dbItem.EnhancedProps;
            Geburtsdatum = ep.Geburtsdatum;
        }

        public DateTime? Aufnahmedatum { get; }
        public DateTime? Antragsdatum { get; }
        public FörderungStatusEnum Status { get; }
        public NameTypePrintModel Name { get; }
        public DateTime? Geburtsdatum { get; }
        public KommunikationTypePrintModel Kommunikation { get; }
        public AdressenTypePrintModel Anschrift { get; }
        public string Ausbildungsberuf { get; }
        public string Ausbildungsbetrieb { get; }
        public AusbBetriebPrintModel AusbBetrieb { get; }
        public NameTypePrintModel AusbBetriebAp { get; }
        public string Bemerkungen { get; }
        public KontaktNamePrintModel Bedarfsträger { get; }
        public NameTypePrintModel BedarfsträgerAp { get; }
        public int Id { get; }
        public string Maßnahmeziel { get; }
        public ReferenznummerPrintModel[] Referenznummern { get; }
    }
}

namespace Priletra.life.Content.Auftrag.Akquise.Models
{
    /// <summary>The report data of the acquisition list: its entries, the navigation root "Einträge".</summary>
    public class AkquisitionPrintModels(AkquisitionPrintModel[] Einträge)
    {
        /// <summary>
        /// The primary constructor parameter is stored once as a read-only array.
        /// </summary>
        public AkquisitionPrintModel[] Einträge { get; } = Einträge;
    }
}
