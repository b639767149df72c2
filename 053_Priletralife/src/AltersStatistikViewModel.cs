/*
 * Builds an age statistic over a list of people for a chosen reference date. The date filter, the
 * age bands and the gender counts are all worked out on the fly from the loaded people. The outer
 * view model owns the loaded people, the date and an ordered list of age bands. Each band reads
 * those people and the date back through its ViewModel field to count them by gender. Bands are
 * split by the add command and merged by each band's delete command. Loading people or changing
 * the date queues a delayed refresh, which re-raises every band's values and the visible-band
 * list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Threading;

using Priletra.life.data;
using Priletra.life.data.EntityClasses;

using Raldero.Components;
using Raldero.Components.Commands;
using Raldero.Components.Threading;
using Raldero.Components.UI;
using Raldero.Types.Enums;
using Raldero.Infrastructure.Threading;


namespace Priletra.life
{
    public class AltersStatistikViewModel
        : ViewModelBase
    {
        /// <summary>
        /// Kept ordered by lower bound, with the band for people without a birth date always last.
        /// The add command relies on this order to find its neighbours and its insert position.
        /// </summary>
        public ObservableCollection<Altersgruppe> AltersGruppen { get; set; } = [];

        private readonly DelayedSubProcess _UpdateLater;

        public AltersStatistikViewModel()
        {
            AddGruppeCommand = new RelayCommand(AddGruppeCommandExecuted, AddGruppeCommandCanExecuted);

            // The queued work raises every band's derived values and then the filtered band list.
            // Callers only need to start it, never to notify bands themselves.
            _UpdateLater = new DelayedSubProcess(ProcessExecutionMode.BackgroundCancelPrevious,
                () =>
                {
                    foreach (Altersgruppe g in AltersGruppen)
                        g.Update();
                    Changed(nameof(VisibleAltersGruppen));
                },
                2000, int.MaxValue, false, DispatcherPriority.Normal);

            InitializeDefaultGroups();
        }


        /// <summary>
        /// The bounded bands meet without gaps, each band's upper bound being the next band's lower
        /// bound. For example, age 15 falls into 14-16, which is shown as "14-15". The final
        /// null/null band collects people without a birth date.
        /// </summary>
        private void InitializeDefaultGroups()
        {
            AltersGruppen.Add(new Altersgruppe { ViewModel = this, VonInklusiv = 0,     BisExclusiv = 6 });
            AltersGruppen.Add(new Altersgruppe { ViewModel = this, VonInklusiv = 6,     BisExclusiv = 14 });
            AltersGruppen.Add(new Altersgruppe { ViewModel = this, VonInklusiv = 14,    BisExclusiv = 16 });
            AltersGruppen.Add(new Altersgruppe { ViewModel = this, VonInklusiv = 16,    BisExclusiv = 18 });
            AltersGruppen.Add(new Altersgruppe { ViewModel = this, VonInklusiv = 18,    BisExclusiv = 35 });
            AltersGruppen.Add(new Altersgruppe { ViewModel = this, VonInklusiv = 35,    BisExclusiv = 50 });
            AltersGruppen.Add(new Altersgruppe { ViewModel = this, VonInklusiv = 50,    BisExclusiv = 70 });
            AltersGruppen.Add(new Altersgruppe { ViewModel = this, VonInklusiv = 70,    BisExclusiv = null });
            AltersGruppen.Add(new Altersgruppe { ViewModel = this, VonInklusiv = null,  BisExclusiv = null });
        }


        /// <summary>
        /// Allowed only for a positive boundary that no band already starts at, so 0 and duplicates
        /// are refused.
        /// </summary>
        private bool AddGruppeCommandCanExecuted(object? Arg)
            => NewVon > 0 && !AltersGruppen.Any(x => x.VonInklusiv == NewVon);

        private void AddGruppeCommandExecuted(object? Obj)
        {
            int Von = NewVon ?? 0;
            // The nearest band starting below the new boundary is the band to split. Bands with a
            // null lower bound never match the comparison.
            Altersgruppe? Lower = AltersGruppen
                .Where(x => x.VonInklusiv < Von)
                .OrderByDescending(x => x.VonInklusiv)
                .FirstOrDefault();
            // Taking the first match works because the list is sorted by lower bound.
            Altersgruppe? Upper = AltersGruppen
                .FirstOrDefault(x => x.VonInklusiv > Von);

            // Workflow: Trennen aktueller Klasse in der Mitte

            // [------>]     --> [-->][-->]
            //       ^              ^   ^
            //   Lower    Von      Lower  NeueKlasse

            if (Lower is not null)
            {
                // With no band above, only an open-ended band is split. For example, 80 turns 70+
                // into 70-79 and 80+. The new band goes before the last entry, so the
                // no-birth-date band stays at the end.
                if (Upper is null)
                {
                    if (Lower.BisExclusiv is null)
                    {
                        Lower.BisExclusiv = Von;
                        AltersGruppen.Insert(AltersGruppen.Count - 1, new Altersgruppe { ViewModel = this, VonInklusiv = Von, BisExclusiv = null });
                        Lower.Update();
                        Changed(nameof(VisibleAltersGruppen));
                    }
                }
                else if (Lower.BisExclusiv == Upper.VonInklusiv)
                {
                    Lower.BisExclusiv = Von;
                    AltersGruppen.Insert(AltersGruppen.IndexOf(Upper), new Altersgruppe { ViewModel = this, VonInklusiv = Von, BisExclusiv = Upper.VonInklusiv });
                    Lower.Update();
                    Changed(nameof(VisibleAltersGruppen));
                }
                // The input is cleared whenever a lower band exists, even if no split happened.
                NewVon = null;
            }
        }


        private LoadPerson[]? _Personen;
        public LoadPerson[]? Personen
        {
            // Re-filters on every read to the people whose period covers Datum, with open ends
            // counting as unbounded. Each band count therefore reflects the current date without
            // caching.
            private get => _Personen?.Where(m => (m.Zeitraum.Von is null || m.Zeitraum.Von <= Datum) && (m.Zeitraum.Bis is null || (m.Zeitraum.Bis is not null && m.Zeitraum.Bis >= Datum))).ToArray();
            set
            {
                // Each person gets a back-reference, so that ResolvedAlter can read the reference
                // date.
                foreach (LoadPerson p in value)
                    p.ViewModel = this;

                _Personen = value;
                _UpdateLater.Start(0);
            }
        }

        private Altersgruppe? _SelectedAlterGruppe;
        public Altersgruppe? SelectedAlterGruppe
        {
            get => _SelectedAlterGruppe;
            set
            {
                _SelectedAlterGruppe = value;
                Changed();
            }
        }

        /// <summary>
        /// Hides bands that are empty or switched off, according to each band's IsVisible.
        /// </summary>
        public IEnumerable<Altersgruppe> VisibleAltersGruppen
            => AltersGruppen.Where(x => x.IsVisible);

        public int? NewVon { get => GetValue<int?>(); set => SetValue(value); }
        public RelayCommand AddGruppeCommand { get; set; }

        private DateTime _Datum = DateTime.Now.Date;
        public DateTime Datum
        {
            get => _Datum;
            set
            {
                _Datum = value;
                // Changing the date alters both the period filter and every age, so a full refresh
                // is queued.
                Update();
            }
        }

        public void Update()
            => _UpdateLater.Start();

        protected override bool ChangeTrackingEnabled
            => false;




        /// <summary>
        /// A half-open age range [VonInklusiv, BisExclusiv). A null upper bound means no limit, and
        /// a null lower bound means people without a birth date.
        /// </summary>
        public class Altersgruppe
            : ViewModelBase
        {
            public AltersStatistikViewModel ViewModel = null!;

            private bool? _IsVisible;

            public Altersgruppe()
            {
                DelGruppeCommand = new RelayCommand(DelGruppeCommandExecuted, DelGruppeCommandCanExecute);
            }

            /// <summary>
            /// The no-birth-date band can't be deleted. Neither can a band that starts at 0 and has
            /// no upper bound.
            /// </summary>
            private bool DelGruppeCommandCanExecute(object? Arg)
                => VonInklusiv != null && (VonInklusiv > 0 || BisExclusiv is not null);

            private void DelGruppeCommandExecuted(object? Obj)
            {
                // A deleted band is merged into its neighbours. The band ending where this one
                // starts is preferred and widened; for example, deleting 14-16 turns 6-14 into
                // 6-16.
                Altersgruppe? Lower = ViewModel.AltersGruppen.FirstOrDefault(x => x.VonInklusiv is not null && x.BisExclusiv is not null && x.BisExclusiv == VonInklusiv);
                Altersgruppe? Upper = ViewModel.AltersGruppen.FirstOrDefault(x => x.VonInklusiv is not null && BisExclusiv is not null && x.VonInklusiv == BisExclusiv);

                // Workflow: Altersgruppen-Grenze löschen (Hinweis: DelGruppeCommandCanExecute)
                if (Lower is not null)
                {
                    Lower.BisExclusiv = BisExclusiv;
                    ViewModel.AltersGruppen.Remove(this);
                    Lower.Update();
                    ViewModel.Changed(nameof(ViewModel.VisibleAltersGruppen));
                }
                else if (Upper is not null)
                {
                    Upper.VonInklusiv = VonInklusiv;
                    ViewModel.AltersGruppen.Remove(this);
                    Upper.Update();
                    ViewModel.Changed(nameof(ViewModel.VisibleAltersGruppen));
                }
            }

            public RelayCommand DelGruppeCommand { get; set; }

            /// <summary>
            /// Age is computed against the view model's date, and the upper bound is exclusive.
            /// </summary>
            public LoadPerson[]? Mitglieder
                => VonInklusiv is null
                    ? ViewModel.Personen?.Where(m => m.Geburtstag is null).ToArray()
                    : ViewModel.Personen?.Where(item => item.Geburtstag is not null && PersonenBase.Alter(ViewModel.Datum, item.Geburtstag) >= VonInklusiv && (BisExclusiv is null || PersonenBase.Alter(ViewModel.Datum, item.Geburtstag) < BisExclusiv)).ToArray();

            public bool IsVisible
            {
                // An explicit setting wins. Otherwise a band shows only if it is bounded and has
                // members, so the no-birth-date band starts hidden.
                get => _IsVisible ?? VonInklusiv is not null && Mitglieder?.Any() == true;
                set
                {
                    _IsVisible = value;
                    Changed();
                    ViewModel.Changed(nameof(ViewModel.VisibleAltersGruppen));
                }
            }
            /// <summary>
            /// The exclusive upper bound is shown minus one: 18 and 35 give "18-34", and 70 with no
            /// upper bound gives "70+".
            /// </summary>
            public string AgeString => VonInklusiv is null ? "ohne Geburtsdatum" : $"{VonInklusiv}{(BisExclusiv is null ? "+" : $"-{BisExclusiv - 1}")}";
            public string AgeStringSmall => VonInklusiv is null ? "ohne" : $"{VonInklusiv}{(BisExclusiv is null ? "+" : $"-{BisExclusiv - 1}")}";
            public int? VonInklusiv { get; set; }
            public int? BisExclusiv { get; set; }
            public int? Männlich => GeschlechtCount(Geschlecht.Männlich);
            public int? Weiblich => GeschlechtCount(Geschlecht.Weiblich);
            public int? Divers => GeschlechtCount(Geschlecht.Divers);
            public int? KeineAngabe => GeschlechtCount(Geschlecht.KeineAngabe);
            public int? Unbekannt => GeschlechtCount(null);

            /// <summary>
            /// Compares the stored int code with the enum value cast to int?. Passing null counts
            /// people without a gender. The age test is the same as in Mitglieder.
            /// </summary>
            private int? GeschlechtCount(Geschlecht? geschlecht)
                => VonInklusiv is null
                ? ViewModel.Personen?.Count(m => m.Geschlecht == (int?)geschlecht && m.Geburtstag is null)
                : ViewModel.Personen?.Count(m => m.Geschlecht == (int?)geschlecht && m.Geburtstag is not null && PersonenBase.Alter(ViewModel.Datum, m.Geburtstag) >= VonInklusiv && (BisExclusiv is null || PersonenBase.Alter(ViewModel.Datum, m.Geburtstag) < BisExclusiv));

            /// <summary>
            /// Same band test as Mitglieder, without the gender filter.
            /// </summary>
            public int? Gesamt
                => VonInklusiv is null
                ? ViewModel.Personen?.Count(m => m.Geburtstag is null)
                : ViewModel.Personen?.Count(m => m.Geburtstag is not null && PersonenBase.Alter(ViewModel.Datum, m.Geburtstag) >= VonInklusiv && (BisExclusiv is null || PersonenBase.Alter(ViewModel.Datum, m.Geburtstag) < BisExclusiv));


            /// <summary>
            /// Bounds are plain auto-properties without notification, so after a split or merge
            /// this must be called to refresh the labels as well as the counts and the member list.
            /// </summary>
            public void Update()
            {
                Changed(nameof(Weiblich));
                Changed(nameof(Männlich));
                Changed(nameof(Unbekannt));
                Changed(nameof(KeineAngabe));
                Changed(nameof(Divers));
                Changed(nameof(Gesamt));
                Changed(nameof(Mitglieder));
                Changed(nameof(AgeString));
                Changed(nameof(AgeStringSmall));
                Changed(nameof(IsVisible));
            }

            protected override bool ChangeTrackingEnabled
                => false;
        }


        /// <summary>
        /// A flat projection of one person, carrying only the fields that the statistic needs.
        /// </summary>
        public class LoadPerson
        {
            public AltersStatistikViewModel? ViewModel;

            public Priletra.life.data.ValueTypeClasses.ZeitraumType  Zeitraum     { get; set; } = null!;
            public Priletra.life.data.ValueTypeClasses.NameType      Name         { get; set; } = null!;
            public string?                        Anzeigename  { get; set; }
            public DateTime?                      Geburtstag   { get; set; }
            public int?                           Geschlecht   { get; set; }

            /// <summary>
            /// A non-blank display name wins over the formatted first-and-last name.
            /// </summary>
            public string ResolvedName
                => !string.IsNullOrWhiteSpace(Anzeigename) ? Anzeigename : Name.ToString(Priletra.life.data.ValueTypeClasses.NameType.NameFormat.VornameNachname)!;


            public string ResolvedGeschlechtLong
                => Geschlecht is null ? "ohne" : ((Geschlecht)Geschlecht).ToString();

            public Geschlecht? ResolvedGeschlecht
                => Geschlecht is null ? null : (Geschlecht)Geschlecht;

            /// <summary>
            /// Uses the first letter of the enum name, or an empty string when no gender is stored.
            /// </summary>
            public string ResolvedGeschlechtShort
                => Geschlecht is null ? string.Empty : ((Geschlecht)Geschlecht).ToString().Substring(0, 1);


            /// <summary>
            /// Depends on ViewModel having been set, which the Personen setter does.
            /// </summary>
            public int? ResolvedAlter
                => PersonenBase.Alter(ViewModel.Datum, Geburtstag);
        }
    }
}
