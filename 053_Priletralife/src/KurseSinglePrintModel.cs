namespace Priletra.life
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// One content item of the course curriculum, copied flat for the report.
    /// </summary>
    internal class KursinhaltePrintModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="KursinhaltePrintModel" /> class.
        /// </summary>
        /// <param name="Model">The model.</param>
        public KursinhaltePrintModel(KurseInhalteViewModel Model)
        {
            this.Abschnitt = Model.Bezeichnung;
            this.AbschnittNr = Model.DbEntry.Abschnitt;
            this.Abschnittsname = Model.DbEntry.Abschnittsname;
            this.BezugARP = Model.DbEntry.BezugARP;
            this.BezugRLP = Model.DbEntry.BezugRLP;
            this.Kategorie = Model.DbEntry.Kategorie;
            this.Methode = Model.DbEntry.Methode;
            this.Status = Model.DbEntry.Status;
            this.Thema = Model.DbEntry.Thema;
            this.Zeitraum = Model.DbEntry.Zeitraum;
        }

        /// <summary>
        /// Gets or sets the abschnitt.
        /// </summary>
        /// <value>The abschnitt.</value>
        public string Abschnitt { get; set; }

        /// <summary>
        /// Gets or sets the abschnitt nr.
        /// </summary>
        /// <value>The abschnitt nr.</value>
        public string AbschnittNr { get; set; }

        /// <summary>
        /// Gets or sets the abschnittsname.
        /// </summary>
        /// <value>The abschnittsname.</value>
        public string Abschnittsname { get; set; }

        /// <summary>
        /// Gets or sets the bez ug arp.
        /// </summary>
        /// <value>The bez ug arp.</value>
        public string BezugARP { get; set; }

        /// <summary>
        /// Gets or sets the bez ug rlp.
        /// </summary>
        /// <value>The bez ug rlp.</value>
        public string BezugRLP { get; set; }

        /// <summary>
        /// Gets or sets the kategorie.
        /// </summary>
        /// <value>The kategorie.</value>
        public string Kategorie { get; set; }

        /// <summary>
        /// Gets or sets the methode.
        /// </summary>
        /// <value>The methode.</value>
        public string Methode { get; set; }

        /// <summary>
        /// Gets or sets the thema.
        /// </summary>
        /// <value>The thema.</value>
        public string Thema { get; set; }

        /// <summary>
        /// Gets or sets the zeitraum.
        /// </summary>
        /// <value>The zeitraum.</value>
        public Priletra.life.data.ValueTypeClasses.RelativerZeitraumType Zeitraum { get; set; }

        /// <summary>
        /// Gets or sets the status.
        /// </summary>
        /// <value>The status.</value>
        public int Status { get; set; }
    }

    internal class KursPrintModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="KursPrintModel" /> class.
        /// </summary>
        /// <param name="Model">The model.</param>
        public KursPrintModel(KursViewModel Model)
        {
            this.Bezeichnung = Model.DbEntry.Bezeichnung;
            this.Bemerkungen = Model.DbEntry.Bemerkungen;
            // A course without a teacher prints an empty string, so the report never gets null
            // here.
            if (Model.DbEntry.Lehrkraft == null)
            {
                this.Lehrkraft = String.Empty;
            }
            else
            {
                this.Lehrkraft = Model.DbEntry.Lehrkraft.Name.ToString(Priletra.life.data.ValueTypeClasses.NameType.NameFormat.TitelVornameNachname);
            }
            // Same for a missing curriculum.
            if (Model.DbEntry.Lehrplan == null)
            {
                this.Lehrplan = String.Empty;
            }
            else
            {
                this.Lehrplan = Model.DbEntry.Lehrplan.Bezeichnung;
            }
            this.Lernziel = Model.DbEntry.Lernziel;
            this.Zeitraum = Model.DbEntry.Zeitraum;

            // Participants are sorted by last name, then first name. The array is built once and
            // shared by every day, so all attendance lookups see the same list.
            this.Teilnehmer = Model.TnRegistrations.OrderBy(y => y.TeilnehmerName.Nachname).ThenBy(y => y.TeilnehmerName.Vorname)
                .Select(x => new KursTnPrintModel(x)).ToArray();
            this.Inhalte = Model.Inhalte.Select(x => new KursinhaltePrintModel(x)).ToArray();
            // Days are printed in date order, whatever order AllDays holds them in.
            this.Kursbuch = Model.AllDays.OrderBy(y => y.Datum).Select(x => new KursbuchPrintModel(x, this.Teilnehmer)).ToList();
            // Padding happens only in the enhanced report. The standard report prints real entries
            // only.
            if (Model.PrintSettings.EnhancedReport)
            {
                foreach (KursbuchPrintModel K in this.Kursbuch)
                {
                    if (K.Einträge.Count < Model.PrintSettings.MinRowsPerDay)
                    {
                        // Weekend days are padded only if PrintWeekend is set. Otherwise they keep
                        // just their real entries.
                        if (K.Datum.DayOfWeek == DayOfWeek.Saturday | K.Datum.DayOfWeek == DayOfWeek.Sunday)
                        {
                            if (!Model.PrintSettings.PrintWeekend) { continue; }
                        }
                        // Fills the day up to MinRowsPerDay. For example, with a minimum of 4 and
                        // 1 entry, i runs 1, 2, 3 and adds 3 blank rows. A day that already has 4
                        // or more entries gets none.
                        for (int i = K.Einträge.Count; i <= (Model.PrintSettings.MinRowsPerDay - 1); i++)
                        {
                            // Each blank row goes through the normal entry constructor, including
                            // its attendance query.
                            K.Einträge.Add(new KursbuchInhaltPrintModel(new KursbuchDayEntryViewModel(0), this.Teilnehmer));
                        }
                    }
                }
            }
            // In All view, days with no entries are dropped. This runs after padding, so padded
            // days stay, and only unpadded empty days (for example weekends) are removed.
            if (Model.KursbuchViewMode == KursbuchViewModes.All)
            {
                // Iterates over a copy because removing from the list being enumerated would
                // throw.
                foreach (var K in this.Kursbuch.ToList())
                {
                    if (!K.Einträge.Any()) { this.Kursbuch.Remove(K); }
                }
            }
        }

        /// <summary>
        /// Gets or sets the bezeichnung.
        /// </summary>
        /// <value>The bezeichnung.</value>
        public string Bezeichnung { get; set; }

        /// <summary>
        /// Gets or sets the bemerkungen.
        /// </summary>
        /// <value>The bemerkungen.</value>
        public string Bemerkungen { get; set; }

        /// <summary>
        /// Gets or sets the kurskategorie.
        /// </summary>
        /// <value>The kurskategorie.</value>
        public string Kurskategorie { get; set; }

        /// <summary>
        /// Gets or sets the lehrkraft.
        /// </summary>
        /// <value>The lehrkraft.</value>
        public string Lehrkraft { get; set; }

        /// <summary>
        /// Gets or sets the lehrplan.
        /// </summary>
        /// <value>The lehrplan.</value>
        public string Lehrplan { get; set; }

        /// <summary>
        /// Gets or sets the lernziel.
        /// </summary>
        /// <value>The lernziel.</value>
        public string Lernziel { get; set; }

        /// <summary>
        /// Gets or sets the zeitraum.
        /// </summary>
        /// <value>The zeitraum.</value>
        public Priletra.life.data.ValueTypeClasses.ZeitraumType Zeitraum { get; set; }


        private System.Collections.Generic.IEnumerable<KursTnPrintModel> _Teilnehmer;

        /// <summary>
        /// Gets or sets the teilnehmer.
        /// </summary>
        /// <value>The teilnehmer.</value>
        public System.Collections.Generic.IEnumerable<KursTnPrintModel> Teilnehmer
        {
            get { return _Teilnehmer; }
            set { _Teilnehmer = value; }
        }

        private System.Collections.Generic.IEnumerable<KursinhaltePrintModel> _Inhalte;

        /// <summary>
        /// Gets or sets the inhalte.
        /// </summary>
        /// <value>The inhalte.</value>
        public System.Collections.Generic.IEnumerable<KursinhaltePrintModel> Inhalte
        {
            get { return _Inhalte; }
            set { _Inhalte = value; }
        }

        private System.Collections.Generic.List<KursbuchPrintModel> _Kursbuch;

        /// <summary>
        /// Gets or sets the kursbuch.
        /// </summary>
        /// <value>The kursbuch.</value>
        public System.Collections.Generic.List<KursbuchPrintModel> Kursbuch
        {
            get { return _Kursbuch; }
            set { _Kursbuch = value; }
        }
    }

    /// <summary>
    /// One participant registration as printed. It is also the lookup source for the attendance
    /// lines.
    /// </summary>
    internal class KursTnPrintModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="KursTnPrintModel" /> class.
        /// </summary>
        /// <param name="Model">The model.</param>
        public KursTnPrintModel(KurseTnRegViewModel Model)
        {
            // Printed as last name first, matching the sort order used in KursPrintModel.
            this.TnName = Model.TeilnehmerName.ToString(Priletra.life.data.ValueTypeClasses.NameType.NameFormat.NachnameVorname);
            this.Auftrag = Model.Auftragname;
            this.AbweichenderZeitraum = Model.DbEntry.AbweichenderZeitraum;
            this.Bemerkungen = Model.DbEntry.Bemerkungen;
            // The registration ID, not a person ID. Attendance records reference it through
            // TnRegID.
            this.RegNr = Model.DbEntry.ID;
            this.Status = Model.DbEntry.Status;
            this.ÜbernahmeDoku = Model.DbEntry.ÜbernahmeDoku;
        }

        /// <summary>
        /// Gets or sets the reg nr.
        /// </summary>
        /// <value>The reg nr.</value>
        public int RegNr { get; set; }

        /// <summary>
        /// Gets or sets the status.
        /// </summary>
        /// <value>The status.</value>
        public int Status { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [Übernahme doku].
        /// </summary>
        /// <value><c>true</c> if [Übernahme doku]; otherwise, <c>false</c>.</value>
        public bool ÜbernahmeDoku { get; set; }

        /// <summary>
        /// Gets or sets the bemerkungen.
        /// </summary>
        /// <value>The bemerkungen.</value>
        public string Bemerkungen { get; set; }

        /// <summary>
        /// Gets or sets the abweichender zeitraum.
        /// </summary>
        /// <value>The abweichender zeitraum.</value>
        public Priletra.life.data.ValueTypeClasses.ZeitraumType AbweichenderZeitraum { get; set; }

        /// <summary>
        /// Gets or sets the auftrag.
        /// </summary>
        /// <value>The auftrag.</value>
        public string Auftrag { get; set; }

        /// <summary>
        /// Gets or sets the name of the tn.
        /// </summary>
        /// <value>The name of the tn.</value>
        public string TnName { get; set; }
    }
}
