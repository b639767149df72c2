/*
 * Three read-only view models prepare rows of a customer statistic: active participants per order
 * on a date, logged-in users per database, and grouped error messages. Each takes its data models
 * in the constructor, computes all counts and texts once, and exposes them through getters. Change
 * tracking is switched off, and ToString gives a one-line German summary.
 */
using DevExpress.Data.Filtering.Exceptions;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.Json.Serialization;

namespace Priletra.life
{
    /// <summary>
    /// ViewModel für Kundenstatistik...
    /// </summary>
    public class KundenStatistikAuftragViewModel : Raldero.Components.UI.ViewModelBase
    {
        private KundenStatistikAuftragDataModel Auftrag;

        public string Datenbank { get => Auftrag.Datenbank; }
        public string Bezeichnung { get => Auftrag.Bezeichnung; }
        public string Auftragstyp { get; private set; }
        public int AnzahlTn { get; private set; }
        public int AnzahlBamfTn { get; private set; }
        public int AnzahlEmawTn { get; private set; }
        public int AnzahlJnwTn { get; private set; }
        public int AnzahlLbrTn { get; private set; }

        public KundenStatistikAuftragViewModel(KundenStatistikAuftragDataModel Auftrag, DateTime Datum)
        {
            this.Auftrag = Auftrag;
            // If there is no period for the date, the counts are zero and the order type is empty.
            KundenStatistikAuftragDataModel.ZeitraumTnAktiv? Daten = Auftrag.GetZeitraum(Datum);
            AnzahlTn = Daten?.TnCount ?? 0;
            AnzahlBamfTn = Daten?.BamfTnCount ?? 0;
            AnzahlEmawTn = Daten?.EmawTnCount ?? 0;
            AnzahlJnwTn = Daten?.JnwTnCount ?? 0;
            AnzahlLbrTn = Daten?.LbrTnCount ?? 0;
            Auftragstyp = Daten?.AuftragsTyp ?? string.Empty;
        }

        public override string ToString()
        {
            return $"{AnzahlTn} aktive Tn ({AnzahlBamfTn} mit BAMF-Kennung, {AnzahlEmawTn} mit EMAW-CoSachID, {AnzahlJnwTn} online im Jnw/RenvaRen, {AnzahlLbrTn} mit LbrLeistungen) in {Bezeichnung} ({Auftragstyp})";
        }

        protected override bool ChangeTrackingEnabled => false;
    }

    /// <summary>
    /// ViewModel für Kundenstatistik...
    /// </summary>
    public class KundenStatistikDatenbankViewModel : Raldero.Components.UI.ViewModelBase
    {
        /// <summary>
        /// All users of one database. Bezeichnung reads the first entry, so the sequence must not
        /// be empty.
        /// </summary>
        private KundenStatistikBenutzerDataModel[] Benutzer;

        public string Bezeichnung { get => Benutzer[0].Datenbank; }
        public int AnzahlParallel { get; private set; }
        public int AnzahlTag { get; private set; }
        public string OsVersionen { get; private set; }
        public string DotNetVersionen { get; private set; }
        public string QlVersionen { get; private set; }

        public KundenStatistikDatenbankViewModel(IEnumerable<KundenStatistikBenutzerDataModel> Benutzer, DateTime Tag)
        {
            this.Benutzer = Benutzer.ToArray();
            AnzahlParallel = KundenStatistikBenutzerDataModel.MaxParallel(Benutzer, Tag);
            // Counts every user passed in, without looking at Tag.
            AnzahlTag = Benutzer.Count();
            OsVersionen = KundenStatistikBenutzerDataModel.OsVersionen(Benutzer, Tag);
            DotNetVersionen = KundenStatistikBenutzerDataModel.DotNetVersionen(Benutzer, Tag);
            QlVersionen = KundenStatistikBenutzerDataModel.QlVersionen(Benutzer, Tag);

        }

        public override string ToString()
        {
            return $"{Bezeichnung} mit insg. {AnzahlTag} eingeloggten Benutzern davon max. {AnzahlParallel} gleichzeitig.";
        }

        protected override bool ChangeTrackingEnabled => false;
    }

    /// <summary>
    /// ViewModel für Kundenstatistik...
    /// </summary>
    public class KundenStatistikFehlerViewModel : Raldero.Components.UI.ViewModelBase
    {
        /// <summary>
        /// Errors of one group. Art and Fehlermeldung come from the first entry, so the group must
        /// not be empty.
        /// </summary>
        private KundenStatistikFehlerDataModel[] Fehler;
        public string Art
        {
            // Known icon names map to German labels; any other value is shown as it is.
            get => Fehler[0].Art switch { "ErrorMsgSmileyIcon" => "Fehler", "WarningIcon" => "Warnung", "ShieldRedIcon" => "Sicherheitsfehler", "ShieldOrangeIcon" => "Sicherheitswarnung", _ => Fehler[0].Art };
        }
        public string Fehlermeldung { get => Fehler[0].Fehlermeldung.Trim(); }
        public string BenutzerAuswahl { get; private set; }
        public string Datenbanken { get; private set; }
        public int DatenbankenAnzahl { get; private set; }
        public int FehlerAnzahl { get; private set; }

        public KundenStatistikFehlerViewModel(IEnumerable<KundenStatistikFehlerDataModel> Fehler)
        {
            this.Fehler = Fehler.ToArray();
            // Distinct database names across all errors, joined with commas. DatenbankenAnzahl
            // counts the same set.
            Datenbanken = string.Join(", ", Fehler.SelectMany(f => f.AnzahlProDatenbank.Keys).Distinct());
            DatenbankenAnzahl = Fehler.SelectMany(f => f.AnzahlProDatenbank.Keys).Distinct().Count();
            FehlerAnzahl = Fehler.Sum(f => f.Anzahl);
            // Sums Anzahl per Auswahl. For example, entries (X, 2), (X, 1) and (Y, 4) give "3x X,
            // 4x Y".
            BenutzerAuswahl = string.Join(", ", Fehler.GroupBy(f => f.Auswahl).Select(a => $"{a.Sum(f => f.Anzahl)}x {a.Key}"));
        }

        public override string ToString()
        {
            // Uses the same grouping as BenutzerAuswahl but joins with spaces. One database is
            // named directly; several are shown as a count plus the list, followed by the message
            // on a new line.
            return $"{Art}: {string.Join(" ", Fehler.GroupBy(f => f.Auswahl).Select(a => $"{a.Sum(f => f.Anzahl)}x {a.Key}"))} auf {(DatenbankenAnzahl == 1 ? Datenbanken : $"{DatenbankenAnzahl} Datenbanken ({Datenbanken})")}{Environment.NewLine}{Fehlermeldung}";
        }

        protected override bool ChangeTrackingEnabled => false;
    }
}
