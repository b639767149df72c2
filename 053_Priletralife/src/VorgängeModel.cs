/*
 * Holds one Vorgang row for display, raising notifications through the base class's Changed so
 * bound UI refreshes, and derives a priority brush and a status progress gradient from that state.
 * Update copies values from a Vorgänge entity plus separately resolved texts and names, counts its
 * non-deleted work steps, and then raises StatusProgress and Priority itself, because StatusID and
 * the step counts are plain fields that notify nothing. Priority picks one of three brushes that
 * all instances share. StatusProgress turns StatusID and the counts into a horizontal bar.
 */
using Raldero.Components.UI;
using Priletra.life.Classes.ValueConverter;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Priletra.life
{
	internal class VorgängeModel : ViewModelBase
	{
		public int ID { get; set; }

		private int _Priorität;
        public int Priorität
        {
            get { return _Priorität; }
            set
            {
				_Priorität = value;
                Changed("Priorität");
                Changed("Priority"); // change the priority status with priorities
				Changed("ID"); // notifying this to have the background refreshed if priority got changed
            }
        }

		private static Brush ColorNormalPrio;
        private static Brush ColorHighPrio;
        private static Brush ColorHigherPrio;

        /// <summary>
        /// Runs once, before the type is first used, so every instance shares the same three
        /// brushes.
        /// </summary>
        static VorgängeModel()
        {
            var myBrushConverter = new BrushConverter();
            ColorNormalPrio = App.GetBrush("Theme.Foreground", true);
            ColorHighPrio = App.GetBrush("QlYellowDark", true);
            ColorHigherPrio = App.GetBrush("QlRedDark", true);
        }

        private string _Status = default!;
        public string Status
        {
            get { return _Status; }
            set
            {
				_Status = value;
                Changed("Status");
                // StatusProgress is raised here as well, so the bar redraws whenever the status
                // text is set.
                Changed("StatusProgress");
            }
        }

        /// <summary>
        /// StatusID and the counts below are public fields with no notification. Update raises
        /// StatusProgress after setting them; assigning them anywhere else does not redraw the bar.
        /// </summary>
        public int StatusID = default;

        public int ArbeitsschritteCount = default;
        public int ArbeitsschritteStatus1Count = default;
        public int ArbeitsschritteStatus2Count = default;

        /// <summary>
        /// Yields null when ZuständigkeitName is null, and likewise for AnsprechpartnerString.
        /// </summary>
        public string ZuständigkeitNameString => ZuständigkeitName?.ToString(NameType.NameFormat.VornameNachname);
        private NameType _ZuständigkeitName = default!;
        public NameType ZuständigkeitName
        {
            get { return _ZuständigkeitName; }
            set
            {
				_ZuständigkeitName = value;
                Changed("ZuständigkeitName");
                Changed("ZuständigkeitNameString");
            }
        }

		private string _Titel = default!;
        public string Titel
        {
            get { return _Titel; }
            set
            {
				_Titel = value;
                Changed("Titel");
            }
        }

        private string _CustomerReference = default!;
        public string CustomerReference
        {
            get { return _CustomerReference; }
            set
            {
				_CustomerReference = value;
                Changed("CustomerReference");
            }
        }


		private int? _KundeID = default!;
        public int? KundeID
        {
            get { return _KundeID; }
            set
            {
				_KundeID = value;
                Changed("KundeID");
            }
        }

        private string _Kunde = default!;
        public string Kunde
        {
            get { return _Kunde; }
            set
            {
				_Kunde = value;
                Changed("Kunde");
            }
        }

        public string AnsprechpartnerString => Ansprechpartner?.ToString(NameType.NameFormat.VornameNachname);

        private NameType _Ansprechpartner = default!;
        public NameType Ansprechpartner
        {
            get { return _Ansprechpartner; }
            set
            {
				_Ansprechpartner = value;
                Changed("Ansprechpartner");
                Changed("AnsprechpartnerString");
            }
        }


        private string _Standort = default!;
        public string Standort
        {
            get { return _Standort; }
            set
            {
				_Standort = value;
                Changed("Standort");
            }
        }


		private string _Kategorie = string.Empty;
        public string Kategorie
        {
            get { return _Kategorie; }
            set
            {
				_Kategorie = value;
                Changed("Kategorie");
            }
        }

		private VorgangsfilterReg _VorgangsfilterReg = default!;
        public VorgangsfilterReg VorgangsfilterReg
        {
            get { return _VorgangsfilterReg; }
            set
            {
				_VorgangsfilterReg = value;
                Changed("VorgangsfilterReg");
            }
        }

        public ObservableCollection<VorgängePageWorkStep> WorkSteps { get; set; } = new ObservableCollection<VorgängePageWorkStep>();

		/// <summary>
		/// ActivityDate reads this value's GeaendertDatum and falls back to TechDaten.ErstelltDatum
		/// when it is null. TechDaten must therefore be set before ActivityDate is read for a row
		/// without a last work step.
		/// </summary>
		private TechDatenType _LastWorkstepTechDaten = default!;
        public TechDatenType LastWorkstepTechDaten
        {
            get { return _LastWorkstepTechDaten; }
            set
            {
				_LastWorkstepTechDaten = value;
                Changed("LastWorkstepTechDaten");
                // ActivityDate is derived from this value, so it is notified alongside it.
                Changed("ActivityDate");
            }
        }

        // Property für die Last Activity
        public DateTime ActivityDate => LastWorkstepTechDaten?.GeaendertDatum ?? TechDaten.ErstelltDatum;



		private TechDatenType _TechDaten = default!;
        public TechDatenType TechDaten
        {
            get { return _TechDaten; }
            set
            {
				_TechDaten = value;
                Changed("TechDaten");
            }
        }

        private string _Nr = default!;
        public string Nr
        {
            get { return _Nr; }
            set
            {
				_Nr = value;
                Changed("Nr");
            }
        }

        public Brush Priority
        {
            get {
                // For example, 3 gives the dark red brush and 2 the dark yellow one. Any other
                // value, including 0, 1 or a negative number, gives the normal foreground brush.
                return Priorität switch { 3 => ColorHigherPrio, 2 => ColorHighPrio, _ => ColorNormalPrio, };
            }
        }

        public LinearGradientBrush StatusProgress
        {
            get
            {
                double ProgressPercentage;
                double[] Intervall = [0, 50, 100];
                // With no steps, the percentage comes from StatusID alone: 1 gives 0, 2 gives 15,
                // and any other status gives 100.
                if (ArbeitsschritteCount == 0)
                {
                    if (StatusID == 1)
                    {
                        ProgressPercentage = 0;
                    }
                    else if (StatusID == 2)
                    {
                        ProgressPercentage = 15;
                    }
                    else
                    {
                        ProgressPercentage = 100;
                    }
                }
                else
                {
                    // This is a weighted average in which open steps count 0, WIP steps 50 and the
                    // rest 100. Any status other than 1 or 2 counts as done. With 4 steps, 1 open,
                    // 2 WIP and 1 other: 0 + 2*50/4 + 1*100/4 = 50. The Intervall values are
                    // double, so nothing is truncated.
                    ProgressPercentage = (ArbeitsschritteStatus1Count * Intervall[0]) / ArbeitsschritteCount; //Step 1 = open
                    ProgressPercentage += (ArbeitsschritteStatus2Count * Intervall[1]) / ArbeitsschritteCount; //Step 2 = WIP
                    ProgressPercentage += ((ArbeitsschritteCount - ArbeitsschritteStatus1Count - ArbeitsschritteStatus2Count) * Intervall[2]) / ArbeitsschritteCount; //Step 3 = Done
                }
                // Scales the percentage to 0..1; 50 becomes 0.5.
                double ProgressFraction = ProgressPercentage == 0 ? 0 : ProgressPercentage / 100;
                System.Windows.Media.Color FirstGradientColor = System.Windows.Media.Colors.Transparent;
                // The track colour is a themed Gainsboro, and the status block below is converted
                // through the same theme converter.
                System.Windows.Media.Color SecondGradientColor = (System.Windows.Media.Color)ThemedColorConverter.Instance.Convert(System.Windows.Media.Colors.Gainsboro, typeof(System.Windows.Media.Color), null, null);
                // A StatusID outside 1–5 leaves the status block transparent. Status 3 draws it in
                // the track colour.
                switch (StatusID)
                {
                    case 1://Open
                        FirstGradientColor = (System.Windows.Media.Color)ThemedColorConverter.Instance.Convert(System.Windows.Media.Color.FromRgb(225, 32, 38), typeof(System.Windows.Media.Color), null, null);
                        break;
                    case 2://WIP
                        FirstGradientColor = (System.Windows.Media.Color)ThemedColorConverter.Instance.Convert(System.Windows.Media.Color.FromRgb(246, 146, 30), typeof(System.Windows.Media.Color), null, null);
                        break;
                    case 3://done
                        FirstGradientColor = SecondGradientColor;
                        break;
                    case 4://Released for Invoicing
                        FirstGradientColor = (System.Windows.Media.Color)ThemedColorConverter.Instance.Convert(System.Windows.Media.Color.FromRgb(111, 189, 69), typeof(System.Windows.Media.Color), null, null);
                        break;
                    case 5://Invoiced
                        FirstGradientColor = (System.Windows.Media.Color)ThemedColorConverter.Instance.Convert(System.Windows.Media.Color.FromRgb(255, 240, 0), typeof(System.Windows.Media.Color), null, null);
                        break;
                }
                // Runs left to right along the vertical middle, so the offsets below are
                // horizontal fractions of the width.
                LinearGradientBrush pg = new LinearGradientBrush
                {
                    StartPoint = new Point(0, 0.5),
                    EndPoint = new Point(1, 0.5),

                };
                // Each pair of stops at the same offset makes a hard edge instead of a blend. This
                // gives transparent from 0–2%, the status block from 2–10%, a gap from 10–12%,
                // then the track starting at 12%.
                pg.GradientStops.Add(new GradientStop(Colors.Transparent, 0));
                pg.GradientStops.Add(new GradientStop(Colors.Transparent, 0.02));
                pg.GradientStops.Add(new GradientStop(FirstGradientColor, 0.02));
                pg.GradientStops.Add(new GradientStop(FirstGradientColor, 0.10));
                pg.GradientStops.Add(new GradientStop(Colors.Transparent, 0.10));
                pg.GradientStops.Add(new GradientStop(Colors.Transparent, 0.12));
                pg.GradientStops.Add(new GradientStop(SecondGradientColor, 0.12));
                // The track ends at ProgressFraction / 0.88. A fraction of 0.5 ends it near 0.568,
                // and 1.0 puts it past 1, so the track reaches the right edge. A fraction of 0
                // collapses the track onto 0.12, so only the status block shows.
                pg.GradientStops.Add(new GradientStop(SecondGradientColor, ProgressFraction == 0 ? 0.12 : ProgressFraction / 0.88));
                // A transparent stop at the same offset cuts the track off sharply, leaving the
                // rest of the width empty.
                pg.GradientStops.Add(new GradientStop(Colors.Transparent, ProgressFraction == 0 ? 0.12 : ProgressFraction / 0.88));
                return pg;
            }
        }

        /// <summary>
        /// The entity supplies title, priority, IDs, work steps and TechDaten. Display texts and
        /// names arrive as separate parameters: KundenNr goes to Nr, Kundenadresse to Standort,
        /// StatusText to Status, and the Kunde parameter, not the property, to Kunde.
        /// </summary>
        public void Update(Vorgänge v,
            string? KundenNr,
            string? StatusText,
            string? Kunde,
            string? Kundenadresse,
            NameType? Ansprechpartner,
            NameType? Zuständigkeit)

        {
            this.Titel = v.Titel;
            this.Priorität = v.Priorität;
			this.Kunde = Kunde;
            this.KundeID = v.KundeID;
            this.Ansprechpartner = Ansprechpartner;
            this.Status = StatusText;
            this.StatusID = v.StatusID;
            this.Standort = Kundenadresse;

            // Steps whose TechDaten marks them deleted are left out of all three counts, so the
            // done share in StatusProgress is also computed over non-deleted steps only.
            this.ArbeitsschritteCount = v.Arbeitsschritte.Where(x => x.TechDaten.Geloescht == false).Count();
            this.ArbeitsschritteStatus1Count = v.Arbeitsschritte.Where(x => x.StatusID == 1 && x.TechDaten.Geloescht == false).Count();
            this.ArbeitsschritteStatus2Count = v.Arbeitsschritte.Where(x => x.StatusID == 2 && x.TechDaten.Geloescht == false).Count();

            this.Nr = KundenNr;
            this.TechDaten = v.TechDaten;

            this.ZuständigkeitName = Zuständigkeit;
            // Needed because the counts and StatusID set above are fields. Priorität's setter
            // already raises Priority, and this raises it once more.
            Changed("StatusProgress");
            Changed("Priority");
        }

        protected override bool ChangeTrackingEnabled => false;
    }
}
