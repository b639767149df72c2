namespace Priletra.life
{
    using Priletra.life.data.EntityClasses;
    using Priletra.life.data.ValueTypeClasses;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// One attendance line of a day entry in the printed course log. Participant name and order
    /// come from the course's participant list, and the other fields come from the stored
    /// attendance record.
    /// </summary>
    internal class KursAnwesenheitPrintModel
    {
        /// <summary>
        /// Gets or sets the bemerkungen.
        /// </summary>
        /// <value>The bemerkungen.</value>
        public string Bemerkungen { get; set; }

        /// <summary>
        /// Gets or sets the status.
        /// </summary>
        /// <value>The status.</value>
        public int Status { get; set; }



        /// <summary>
        /// Gets or sets the name of the tn.
        /// </summary>
        /// <value>The name of the tn.</value>
        public string TnName { get; set; }

        /// <summary>
        /// Gets or sets the name of the auftrag.
        /// </summary>
        /// <value>The name of the auftrag.</value>
        public string AuftragName { get; set; }



        /// <summary>
        /// Gets or sets the verspätungszeit.
        /// </summary>
        /// <value>The verspätungszeit.</value>
        public int? Verspätungszeit { get; set; }
    }

    internal class KursbuchInhaltPrintModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="KursbuchInhaltPrintModel"/> class.
        /// </summary>
        /// <param name="Model">The model.</param>
        public KursbuchInhaltPrintModel(KursbuchDayEntryViewModel Model, IEnumerable<KursTnPrintModel> KursTn)
        {
            this.Abschnitt = Model.Abschnitt;
            this.Abschnittsname = Model.Abschnittsname;
            this.Inhalt = Model.Inhalt;
            this.Lehrkraft = Model.Lehrkraft;
            this.LehrkraftKürzel = Model.LehrkraftKürzel;
            this.LehrkraftName = Model.LehrkraftName;
            this.Status = Model.Status;
            this.Titel = Model.Titel;
            this.Zeitraum = Model.Zeitraum;
            this.Bemerkungen = Model.Bemerkungen;
            this.UE = Model.UE;
            // Each day entry opens its own data context and runs one query. Building a long course
            // log, including its blank padding rows, therefore costs one query per row.
            using (var Context = ConnectionManager.NewDataContext())
            {
                // Starts empty, so the list is never null. An entry with no attendance records
                // prints no attendance lines.
                this.Anwesenheiten = new List<KursAnwesenheitPrintModel>();
                // Soft-deleted attendance records are left out.
                foreach (var Item in (from x in Context.UnterrichteKlassenbuchAnwesenheiten
                                      where x.KlassenbuchID == Model.ID && !x.TechDaten.Geloescht
                                      select x).ToList())
                {
                    // Attendance is matched to a participant by registration ID (RegNr equals
                    // TnRegID). A record whose registration is not in KursTn is skipped and does
                    // not print.
                    var Tn = KursTn.Where(d => d.RegNr == Item.TnRegID).FirstOrDefault();
                    if (Tn != null)
                    {
                        this.Anwesenheiten.Add(new KursAnwesenheitPrintModel
                        {
                            TnName = Tn.TnName,
                            AuftragName = Tn.Auftrag,
                            Status = Item.Status,
                            Verspätungszeit = Item.Verspätungszeit,
                            Bemerkungen = Item.Bemerkungen,
                        });
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the ue.
        /// </summary>
        /// <value>The ue.</value>
        public double? UE { get; set; }

        /// <summary>
        /// Gets or sets the bemerkungen.
        /// </summary>
        /// <value>The bemerkungen.</value>
        public string Bemerkungen { get; set; }

        /// <summary>
        /// Gets or sets the zeitraum.
        /// </summary>
        /// <value>The zeitraum.</value>
        public ZeitraumType Zeitraum { get; set; }

        /// <summary>
        /// Gets or sets the titel.
        /// </summary>
        /// <value>The titel.</value>
        public string Titel { get; set; }

        /// <summary>
        /// Gets or sets the name of the lehrkraft.
        /// </summary>
        /// <value>The name of the lehrkraft.</value>
        public NameType LehrkraftName { get; set; }

        /// <summary>
        /// Gets or sets the lehrkraft kürzel.
        /// </summary>
        /// <value>The lehrkraft kürzel.</value>
        public string LehrkraftKürzel { get; set; }

        /// <summary>
        /// Gets or sets the lehrkraft.
        /// </summary>
        /// <value>The lehrkraft.</value>
        public string Lehrkraft { get; set; }

        /// <summary>
        /// Gets or sets the inhalt.
        /// </summary>
        /// <value>The inhalt.</value>
        public string Inhalt { get; set; }

        /// <summary>
        /// Gets or sets the abschnittsname.
        /// </summary>
        /// <value>The abschnittsname.</value>
        public string Abschnittsname { get; set; }

        /// <summary>
        /// Gets or sets the abschnitt.
        /// </summary>
        /// <value>The abschnitt.</value>
        public string Abschnitt { get; set; }

        /// <summary>
        /// Gets or sets the status.
        /// </summary>
        /// <value>The status.</value>
        public int Status { get; set; }

        /// <summary>
        /// Gets or sets the anwesenheiten.
        /// </summary>
        /// <value>The anwesenheiten.</value>
        public List<KursAnwesenheitPrintModel> Anwesenheiten { get; set; }
    }

    /// <summary>
    /// One calendar day of the printed course log, with its week range and its entries.
    /// </summary>
    internal class KursbuchPrintModel
    {
        private List<KursbuchInhaltPrintModel> _Einträge;

        /// <summary>
        /// Initializes a new instance of the <see cref="KursbuchPrintModel"/> class.
        /// </summary>
        /// <param name="Model">The model.</param>
        public KursbuchPrintModel(KursbuchSingleDayViewModel Model, IEnumerable<KursTnPrintModel> KursTn)
        {
            this.Datum = Model.Datum;
            // Kalenderwoche and WocheBeginn are derived from Datum by the helper. WocheEnde is
            // always six days after WocheBeginn. For example, a Monday start of the 3rd gives an
            // end on the 9th.
            this.Kalenderwoche = Raldero.Infrastructure.DateTimeHelper.GetCalendarWeek(Model.Datum);
            this.WocheBeginn = Raldero.Infrastructure.DateTimeHelper.GetMondayDate(Model.Datum);
            this.WocheEnde = this.WocheBeginn.AddDays(6);
            // Every entry receives the same KursTn, so attendance lookups in every entry use the
            // course's participant list.
            this.Einträge = Model.Entries.Select(x => new KursbuchInhaltPrintModel(x, KursTn)).ToList();
            // This is set once here. Padding rows added later in KursPrintModel do not update it,
            // so it reflects only the real entries.
            this.HatEinträge = this.Einträge.Any();
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance has inhalte.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance has inhalte; otherwise, <c>false</c>.
        /// </value>
        public bool HatEinträge { get; set; }

        /// <summary>
        /// Gets or sets the woche ende.
        /// </summary>
        /// <value>The woche ende.</value>
        public DateTime WocheEnde { get; set; }

        /// <summary>
        /// Gets or sets the woche beginn.
        /// </summary>
        /// <value>The woche beginn.</value>
        public DateTime WocheBeginn { get; set; }

        /// <summary>
        /// Gets or sets the kalenderwoche.
        /// </summary>
        /// <value>The kalenderwoche.</value>
        public int Kalenderwoche { get; set; }

        /// <summary>
        /// Gets or sets the datum.
        /// </summary>
        /// <value>The datum.</value>
        public DateTime Datum { get; set; }

        /// <summary>
        /// Gets the einträge.
        /// </summary>
        /// <value>The einträge.</value>
        public List<KursbuchInhaltPrintModel> Einträge
        {
            get { return _Einträge; }
            set { _Einträge = value; }
        }
    }
}
