/*
 * Holds one flat row of a participant list export, with every value stored as text for writing
 * straight into cells. A row is built either from the two IDs alone or from a TeilnehmerAnschrift.
 * From that model it copies names, address, formatted dates, the display name of the status and
 * the reference numbers.
 */
using static Priletra.life.TeilnehmerPage;

namespace Priletra.life.Content.Library.Templates
{
    public class TnListeExportRowModel
    : IExportRowModel
    {
        /// <summary>
        /// IDs are kept as strings like every other column; a missing ID stays null, not an empty
        /// string.
        /// </summary>
        public string TnID { get; set; }

        public string TnvID { get; set; }

        public string BAKundenNr { get; set; }
        public string AbhAz { get; set; }
        public string Aktenzeichen { get; set; }
        public string BamfAz { get; set; }
        public string BamfAzEV { get; set; }
        public string BamfAzWV { get; set; }
        public string BvaAz { get; set; }
        public string DebitorNr { get; set; }
        public string KreditorNr { get; set; }
        public string KundenNr { get; set; }
        public string Personalnummer { get; set; }
        public string TgsAz { get; set; }


        public string AktufenveRixbschnitt { get; set; }
        public string Anrede { get; set; }
        public string Ort { get; set; }
        public string Plz { get; set; }
        public string Straße { get; set; }
        public string Auftrag { get; set; }
        public string Geburtsdatum { get; set; }
        public string Geschlecht { get; set; }
        public string Kostenträger { get; set; }
        public string Nachname { get; set; }
        public string Vorname { get; set; }
        public string Status { get; set; }
        public string Zeitraum { get; set; }
        public string ZeitraumVon { get; set; }
        public string ZeitraumBis { get; set; }


        public TnListeExportRowModel()
        : base()
        {
        }
        /// <summary>
        /// Sets only the two ID columns; all other columns stay null.
        /// </summary>
        public TnListeExportRowModel(int? TnId, int? TnvId)
        :this()
        {
            TnID = TnId?.ToString();
            TnvID = TnvId?.ToString();
        }

        /// <summary>
        /// TnModel itself is dereferenced without a check, while a missing address or period only
        /// turns the matching columns to null.
        /// </summary>
        public TnListeExportRowModel(TeilnehmerAnschrift TnModel)
        : this()
        {
            AktufenveRixbschnitt = TnModel.AktAbschnittBezeichnung;
            Anrede = TnModel.Anrede;
            Ort = TnModel.Anschrift?.Ort;
            Plz = TnModel.Anschrift?.Plz;
            Straße = TnModel.Anschrift?.Strasse;
            Auftrag = TnModel.Auftrag;
            // ToShortDateString uses the current culture, so the same date can come out as
            // "05.03.1990" under German settings and in another form under other settings.
            Geburtsdatum = TnModel.Geburtsdatum?.ToShortDateString();
            Geschlecht = TnModel.GeschlechtChar?.ToString();
            Kostenträger = TnModel.Kostenträger;
            Nachname = TnModel.Nachname;
            Vorname = TnModel.Vorname;
            // The stored status number is cast to Teilnahmestatus and its DisplayAttribute name is
            // used; a null status gives a null column.
            Status = TnModel.Status is not null ? Raldero.Infrastructure.EnumHelper.GetAttribute<System.ComponentModel.DataAnnotations.DisplayAttribute>((Raldero.Types.Enums.Teilnahmestatus)TnModel.Status).Name : null;
            // The period is written both as one text and as separate start and end columns; a
            // missing start or end leaves only that column null.
            Zeitraum = TnModel.Zeitraum?.ToString();
            ZeitraumVon = TnModel.Zeitraum?.Von?.ToShortDateString();
            ZeitraumBis = TnModel.Zeitraum?.Bis?.ToShortDateString();

            // ID is always present on the model, while TvID is nullable and can leave TnvID null.
            TnID = TnModel.ID.ToString();
            TnvID = TnModel.TvID?.ToString();
            // The reference numbers come from the model's indexer, keyed by the
            // RefNrArten value cast to int.
            BAKundenNr = TnModel[(int)Raldero.Types.Enums.RefNrArten.BAKundenNr];
            AbhAz = TnModel[(int)Raldero.Types.Enums.RefNrArten.AbhAz];
            Aktenzeichen = TnModel[(int)Raldero.Types.Enums.RefNrArten.Aktenzeichen];
            BamfAz = TnModel[(int)Raldero.Types.Enums.RefNrArten.BamfAz];
            BamfAzEV = TnModel[(int)Raldero.Types.Enums.RefNrArten.BamfAzEV];
            BamfAzWV = TnModel[(int)Raldero.Types.Enums.RefNrArten.BamfAzWV];
            BvaAz = TnModel[(int)Raldero.Types.Enums.RefNrArten.BvaAz];
            DebitorNr = TnModel[(int)Raldero.Types.Enums.RefNrArten.DebitorNr];
            KreditorNr = TnModel[(int)Raldero.Types.Enums.RefNrArten.KreditorNr];
            KundenNr = TnModel[(int)Raldero.Types.Enums.RefNrArten.KundenNr];
            Personalnummer = TnModel[(int)Raldero.Types.Enums.RefNrArten.Personalnummer];
            TgsAz = TnModel[(int)Raldero.Types.Enums.RefNrArten.TgsAz];
        }
    }
}
