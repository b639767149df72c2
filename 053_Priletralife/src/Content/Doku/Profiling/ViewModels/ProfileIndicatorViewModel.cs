using Microsoft.EntityFrameworkCore;
using Raldero.Components;
using Raldero.Components.Extensions;
using Raldero.Components.Localization;
using Raldero.Components.Threading;
using Raldero.Components.UI;
using Raldero.Infrastructure.Extensions;
using Priletra.life.data;
using Priletra.life.data.EnhancedProperties;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Managers;
using Priletra.life.Managers.Permissions;
using Priletra.life.UI.UIElements.Tabellen.Eigenschaften;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Raldero.Infrastructure.Threading;

namespace Priletra.life.Content.Doku.Profiling.ViewModels
{
    /// <summary>
    /// ViewModel für einen Profiling-Indikator bzw. eine Dokumentations-Analysedimension.
    /// </summary>
    public class ProfileIndicatorViewModel : SingleDbDataItemViewModel<ProfilingVorlagenIndikatoren>, DevExpress.Xpf.Core.IExpandableChild, DevExpress.Xpf.WindowsUI.Internal.ISelectable, IComparable
    {
        private AnalysisFormViewModel Form;

        private readonly Func<ProfileViewModel> GetProfile;

        /// <summary>
        /// Referenz auf das gerade aktuelle Analyseformular.
        /// </summary>
        public ProfileFormViewModel CurrentForm;

        /// <summary>
        /// Konstruktor.
        /// </summary>
        public ProfileIndicatorViewModel(ProfilingVorlagenIndikatoren indicator, Func<ProfileViewModel> getProfileFunc, ProfileCompetencyViewModel ParentCompetency) : base(indicator)
        {
            GetProfile = getProfileFunc;
            Competency = ParentCompetency;
            // CurrentForm is only taken at construction when a profile is available; SetIsSelected
            // can change it later.
            if (GetProfile?.Invoke() is {} profile)
            {
                CurrentForm = profile.SelectedForm;
            }
        }
        
        /// <summary>
        /// Übergeordnete Kompetenz/-Gruppe (Profiling-Vorlage).
        /// </summary>
        public ProfileCompetencyViewModel Competency
        {
            get => GetValue<ProfileCompetencyViewModel>();
            private set => SetValue(value);
        }
        
        /// <summary>
        /// Basis-Kompetenz der übergeordneten Kompetenz/-Gruppe soll bearbeitet werden
        /// </summary>
        public bool EditBaseCompetency
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }

        /// <summary>
        /// Eine neue Basis-Kompetenz für die übergeordnete Kompetenz/-Gruppe soll hinzugefügt werden
        /// </summary>
        public bool AddBaseCompetency
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }

        /// <summary>
        /// Liest die gegebenen Werte aus einem Profiling-Indikator ein.
        /// </summary>
        public override void ReadValues(ProfilingVorlagenIndikatoren Item)
        {
            if (Item == null)
            {
                return;
            }

            // gefüllte Werte einlesen
            Beschreibung = Item.Beschreibung;
            Bezeichnung = Item.Bezeichnung;
            Id = Item.ID;
            KompetenzId = Item.ProfilkompetenzID;
            Reihenfolge = Item.Reihenfolge;
            TechDaten = Item.TechDaten;
            Eigenschaften = Item.EnhancedProps;

            // A reload clears AddBaseCompetency, so UpdateItemAsync only treats the competency as
            // new when the user asks for it.
            AddBaseCompetency = false;

            // Loaded values count as the baseline, so HasChanges afterwards only reflects user
            // edits.
            ResetChangeTracker();
        }

        /// <summary>
        /// Überträgt die ggf. geänderten Werte in einen Profiling-Indikator, mit dem anschließend ein Update des Indikators durchgeführt werden kann.
        /// </summary>
        public override void WriteValues(ProfilingVorlagenIndikatoren Item)
        {
            WriteValue(Beschreibung, Item.Beschreibung, value => Item.Beschreibung = value);
            WriteValue(Bezeichnung, Item.Bezeichnung, value => Item.Bezeichnung = value);
            WriteValue(Id, Item.ID, value => Item.ID = value);
            WriteValue(Reihenfolge, Item.Reihenfolge, value => Item.Reihenfolge = value);
            WriteValue(KompetenzId, Item.ProfilkompetenzID, value => Item.ProfilkompetenzID = value);

            PropertyManager.SetPropertyString(Item, Eigenschaften);
            WriteTechDaten(Item.TechDaten, TechDaten);
        }

        /// <summary>
        /// Id des Indikators.
        /// </summary>
        public int Id
        {
            get => GetValue<int>();
            set => SetValue(value);
        }

        /// <summary>
        /// Id der Profiling-Vorlagen-Kompetenz.
        /// </summary>
        public int KompetenzId
        {
            get => GetValue<int>();
            set => SetValue(value);
        }

        /// <summary>
        /// Reihenfolge-Feld des Indikators.
        /// </summary>
        public int Reihenfolge
        {
            get => GetValue<int>();
            set => SetValue(value, () => RaisePropertyChanged("ReihenfolgeRO"));
        }

        /// <summary>
        /// Clone des Reihenfolge-Feldes des Indikators.
        /// </summary>
        public int ReihenfolgeRO => Reihenfolge;

        /// <summary>
        /// Bezeichnung des Indikators.
        /// </summary>
        public string Bezeichnung
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        /// <summary>
        /// Beschreibung des Indikators.
        /// </summary>
        public string Beschreibung
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        /// <summary>
        /// TechDaten des Indikators.
        /// </summary>
        public TechDatenType TechDaten
        {
            get => GetValue<TechDatenType>();
            set => SetValue(value);
        }

        /// <summary>
        /// X-Werte bzw. erweiterte Eigenschaften des Indikators.
        /// </summary>
        public ProfilingVorlagenIndikatorenEnhancedProperties Eigenschaften
        {
            get => GetValue<ProfilingVorlagenIndikatorenEnhancedProperties>();
            set => SetValue(value);
        }

        /// <summary>
        /// Observable Collection der verfügbaren Punkte der heranzuziehenden Profiling-Vorlage - Eigenschaft, so dass das Binding an 1 Profiling-Vorlage erhalten bleibt.
        /// </summary>
        public ObservableCollection<ProfilePointsViewModel> Punkte => GetProfile.Invoke()?.Punkte;

        /// <summary>
        /// Basiskompetenz des Indikators.
        /// </summary>
        public BaseCompetencyViewModel Basiskompetenz => Kompetenz.Basiskompetenz;

        /// <summary>
        /// Kompetenz des Indikators.
        /// </summary>
        public ProfileCompetencyViewModel Kompetenz => Competency;

        /// <summary>
        /// Die Indikatoren einer Kompetenz unterstützen TechDaten.
        /// </summary>
        public override bool SupportsTechDaten => true;

        /// <summary>
        /// Referenz auf die ausgewählte Id der Punkte entsprechend des aktuellen Analyseformulars.
        /// Kann null sein, wenn nicht/noch nicht/nicht ohne Probleme von der Datenbank eingelesen.
        /// </summary>
        public int? SelectedPointId
        {
            get => GetValue<int?>();
            set => SetValue(value, OnSelectedPointIdChanged);
        }

        /// <summary>
        /// Referenz auf die aktuellen Notizen bzw. Bemerkungen entsprechend des aktuellen Analyseformulars.
        /// </summary>
        public string CurrentNote
        {
            get => GetValue<string>();
            set => SetValue(value, OnCurrentNoteChanged);
        }

        /// <summary>
        /// Referenz auf das aktuelle Analyse-ViewModel entsprechend des aktuellen Analyseformulars.
        /// </summary>
        public AnalysisFormValuesViewModel CurrentData
        {
            get => GetValue<AnalysisFormValuesViewModel>();
            set => SetValue(value);
        }

        /// <summary>
        /// Sichtbarkeit des Indikators im Formular.
        /// </summary>
        public bool CurrentIsVisible
        {
            get => GetValue<bool>();
            set => SetValue(value, () => RaisePropertyChanged("CurrentVisibility"));
        }

        /// <summary>
        /// Sichtbarkeit des Indikators im Formular als Visibility-Enum.
        /// </summary>
        public Visibility CurrentVisibility => CurrentIsVisible.ToVisibility();

        /// <summary>
        /// Callback nach erfolgter Änderung der Notizen bzw. Bemerkungen des Indikators im Analyseformular.
        /// </summary>
        private void OnCurrentNoteChanged()
        {
        }

        /// <summary>
        /// Callagbur nach änderung der ausgewählten Id der Punkte des Indikators im Analyseformlat.
        /// Startet das ChangePointIdAsync - Callback des LimitedConcurrencyLevelTaskScheduler.
        /// </summary>
        private void OnSelectedPointIdChanged()
        {
            // Created lazily and reused, so every point change of this indicator runs through the
            // same single-slot queue in the order queued.
            InitializeTaskFactory();
            SaveQueueTaskFactory.StartNew(ChangePointIdAsync).Unwrap().ContinueWith(
                t => MessageBox.Show(t.Exception?.GetBaseException().Message),
                TaskContinuationOptions.OnlyOnFaulted);
        }

        /// <summary>
        /// Stellt sicher, dass SaveQueueTaskFactory != null.
        /// </summary>
        private void InitializeTaskFactory()
        {
            if (SaveQueueTaskFactory == null)
            {
                SaveQueueTaskFactory = new TaskFactory(new LimitedConcurrencyLevelTaskScheduler(1));
            }
        }

        /// <summary>
        /// TaskFactory, auf die die einzelnen SaveQueueChanges-Operationen als neuen Task reihen. Da er mit ConcurrencyLevel 1 initialisiert ist, ist hierbei garantiert, dass keine zwei Operationen asynchron parallel durchgeführt werden. Der LimitedConcurrencyLevelTaskScheduler garantiert, dass die Tasks in genau der Reihenfolge, wie sie auf diese TaskFactory gereiht werden, auch ausgeführt werden.
        /// </summary>
        private TaskFactory SaveQueueTaskFactory;

        /// <summary>
        /// Änderung der aktuell ausgewählten Punkte inkl. Speichern in der DB - dieser Task wird gereiht aufgerufen in den LimitedConcurrencyLevelTaskScheduler, so dass Speichervorgänge schnell aufeinander folgen ohne Exceptions bzw. Deadlocks zu werfen.
        /// </summary>
        private Task ChangePointIdAsync()
        {
            if (Form == null) throw new ArgumentException("Form is null.", nameof(Form));
            // Both write permissions are needed; the third argument of ProtectView is passed as
            // true in every call here.
            if (!PermissionManager.ProtectView(AccessLevelPage.L02_WriteAccess, "241E3278-20FE-40DA-A34D-25F190117135", true)
                || !PermissionManager.ProtectView(AccessLevelPage.L02_WriteAccess, "5F32EE04-3629-4B0B-8ACE-1FFFBD526684", true))
                throw new PermissionException("Ihre Berechtigungen reichen nicht aus, um dieses Formular zu bearbeiten.");

            // The form must already hold a value entry for this indicator, else the indexer fails;
            // Id 0 on that entry means no row exists yet.
            var DbItem = Form.Werte[Id];
            bool IsAdd = DbItem.Id == 0;
            using (var db = ConnectionManager.NewDataContext())
            {
                // An existing row is reloaded by form and indicator, and Single requires exactly
                // one such row.
                var profValue = IsAdd
                    ? new ProfilingTnWerte { TnFormularID = Form.Id, IndikatorID = Id }
                    : db.ProfilingTnWerte.Single(x => x.TnFormularID == Form.Id && x.IndikatorID == Id);
                profValue.PunkteID = SelectedPointId;
                if (IsAdd) db.EntryBase.Add(profValue);

                db.SaveChanges();
                
                // Reading back after SaveChanges gives the entry the database Id, so the next
                // change updates instead of inserting again.
                DbItem.ReadValues(profValue);
                CalculateCompetencyAverageValue();

                return Task.CompletedTask;
            }
        }

        /// <summary>
        /// Setzt den gegebenen ViewModel-Datenblock im ViewModel-Tree der Profiling-Ansicht, ohne OnSelectedPointIdChanged auszulösen.
        /// Anschließend werden die Durchschnitte neu berechnet.
        /// </summary>
        public void SetCurrentData(AnalysisFormValuesViewModel newValue, AnalysisFormViewModel form)
        {
            // A null form keeps the previous one; if there was none yet, it throws.
            Form = form ?? Form ?? throw new ArgumentNullException();
            // Setting by name goes around the property setter, so no save is queued while loading
            // data.
            SetValue(newValue.PunkteId, nameof(SelectedPointId));
            SetValue(newValue.Bemerkungen, nameof(CurrentNote));
            SetValue(newValue, nameof(CurrentData));
            CalculateCompetencyAverageValue();
        }

        /// <summary>
        /// Berechnet die Durchschnitte der Kompetenz, des aktuellen Analyseformulars und der Basiskompetenz, sofern bewertete Indikatoren vorhanden sind.
        /// </summary>
        private void CalculateCompetencyAverageValue()
        {
            var Profile = GetProfile.Invoke();
            // Sorting by Reihenfolge fixes the rank each point contributes to the average;
            // reversing under Aufrunden turns the later floor on a .5 tie into a move toward the
            // higher Reihenfolge.
            var SortedPoints = Profile.Punkte.OrderBy(x => x.Reihenfolge).ToList();
            if (Profile.Aufrunden)
                SortedPoints.Reverse();

            // Keeps only form values that have a chosen point and whose indicator belongs to this
            // competency; the inner Any over Form.Vorlage.Indikatoren only requires that the
            // template has at least one indicator.
            var relevantFormValues = Form.Werte.Where(
                y => y.Value.PunkteId.HasValue
                     && Form.Vorlage.Indikatoren.Any(
                         a => Competency.Indikatoren.Any(ci => ci.Id == y.Value.IndikatorId)
                     )
            ).ToArray();
            // Ranks are 1-based positions in the sorted list, e.g. points with Reihenfolge 10, 20,
            // 30 map to 1, 2, 3; with Aufrunden the list is reversed first, so the highest
            // Reihenfolge becomes rank 1.
            var Points = SortedPoints.Select(y => new KeyValuePair<int, int>(y.Id, SortedPoints.IndexOf(y) + 1)).ToList();
            // Values whose point id is not in the profile's point list are dropped rather than
            // failing in Single.
            var intValues = relevantFormValues.Where(x => Points.Any(y => y.Key == x.Value.PunkteId)).Select(y => Points.Single(z => z.Key == y.Value.PunkteId).Value).ToArray();
            // NaN marks "no rated indicator" and is checked below so no average is overwritten
            // with an empty result.
            var averageValue = intValues.Any() ? intValues.Average() : double.NaN;
            // An exact .5 goes down to the lower rank, not by Math.Round's banker's rounding; e.g.
            // ranks 1 and 2 average 1.5 and become 1, which with Aufrunden (reversed ranks) is the
            // higher Reihenfolge. Other values round to the nearest whole rank.
            var RoundedAverageValue = Math.Abs(averageValue - Math.Floor(averageValue) - 0.5) < 0.001 ? Math.Floor(averageValue) : Math.Round(averageValue);
            // The rounded average must equal exactly one rank, because Single throws otherwise;
            // with a non-empty point list an average of ranks always lies between 1 and the count,
            // so a match exists.
            var averagePoint = double.IsNaN(averageValue) ? default(ProfilePointsViewModel): SortedPoints.Single(x => x.Id == Points.Single(y => Math.Abs(y.Value - RoundedAverageValue) < 0.001).Key);

            // update Indikator-Kompetenz Points
            if (!double.IsNaN(averageValue))
            {
                Competency.Durchschnitt = RoundedAverageValue;
                Competency.DurchschnittText = double.IsNaN(averageValue) ? null : averagePoint.Bezeichnung;
                Competency.DurchschnittAkronym = double.IsNaN(averageValue) ? null : averagePoint.Kürzel;

                // Durchschnitt der Kompetenz für aktuelles Analyseformular
                var form = Form;
                // Same selection and ranking as above, but written into the form's
                // per-base-competency average entry.
                var formIntValues = form.Werte.Where(
                    y => y.Value.PunkteId.HasValue 
                        && form.Vorlage.Indikatoren.Any(
                            a => Competency.Indikatoren.Any(ci => ci.Id == y.Value.IndikatorId)
                        )
                ).Where(x => Points.Any(y => y.Key == x.Value.PunkteId)).Select(y => Points.Single(z => z.Key == y.Value.PunkteId).Value).ToArray();
                var formAverageValue = formIntValues.Any() ? formIntValues.Average() : double.NaN;
                var FormRoundedAverageValue = Math.Abs(formAverageValue - Math.Floor(formAverageValue) - 0.5) < 0.001
                    ? Math.Floor(formAverageValue)
                    : Math.Round(formAverageValue);
                var formAveragePoint = double.IsNaN(formAverageValue) ? default(ProfilePointsViewModel) : SortedPoints.Single(x => x.Id == Points.Single(y => Math.Abs(y.Value - FormRoundedAverageValue) < 0.001).Key);

                if (!double.IsNaN(formAverageValue))
                {
                    // GetOrAdd creates the entry for this base competency on first use, so each
                    // base competency has one average per form.
                    var formDurchschnitt = form.Durchschnitte.GetOrAdd(Competency.Basiskompetenz, new DurchschnittViewModel());
                    formDurchschnitt.DurchschnittText = double.IsNaN(formAverageValue) ? null : formAveragePoint.Bezeichnung;
                    formDurchschnitt.DurchschnittAkronym = double.IsNaN(formAverageValue) ? null : formAveragePoint.Kürzel;
                    formDurchschnitt.Durchschnitt = FormRoundedAverageValue;
                }

                // Must run after the form entry above is updated so the base competency sees this
                // competency's new value.
                Competency.Basiskompetenz.UpdateDurchschnittForForm(form);

                // Basiskompetenz
                var baseKompValues = Competency.Basiskompetenz.Kompetenzen.Where(x => x.Durchschnitt != null && !double.IsNaN(x.Durchschnitt.Value)).Select(x => x.Durchschnitt.Value).ToArray();
                var baseKompAverageValue = baseKompValues.Any() ? baseKompValues.Average() : double.NaN;
                var BaseRoundedAverageValue = Math.Abs(baseKompAverageValue - Math.Floor(baseKompAverageValue) - 0.5) < 0.001
                    ? Math.Floor(baseKompAverageValue)
                    : Math.Round(baseKompAverageValue);
                var baseKompAveragePoint = double.IsNaN(baseKompAverageValue)
                    ? null
                    : SortedPoints.Single(x => x.Id == Points.Single(y => Math.Abs(y.Value - BaseRoundedAverageValue) < 0.001).Key);

                if (!double.IsNaN(baseKompAverageValue))
                {
                    Competency.Basiskompetenz.Durchschnitt = BaseRoundedAverageValue;
                    Competency.Basiskompetenz.DurchschnittText =
                        double.IsNaN(baseKompAverageValue) ? null : baseKompAveragePoint.Bezeichnung;
                    Competency.Basiskompetenz.DurchschnittAkronym =
                        double.IsNaN(baseKompAverageValue) ? null : baseKompAveragePoint.Kürzel;
                }
            }
        }

        /// <summary>
        /// Dient der Halterung der Indikatorkeitsselektion.
        /// </summary>
        [ChangeTrackerExclude]
        public bool IsSelected
        {
            // Id -1 is never selectable: it always reads false and ignores writes.
            get => Id != -1 && GetValue<bool>();
            set
            {
                if (Id != -1)
                {
                    SetValue(value, OnIsSelectedChanged);
                }
            }
        }

        /// <summary>
        /// Callback nach Änderung des IsSelected-Wertes.
        /// </summary>
        private void OnIsSelectedChanged()
        {
            if (IsSelected)
            {
                // Guards against a second mapping for the same indicator in the form.
                if (!CurrentForm.Indikatoren.Any(x => x.IndikatorId == Id))
                {
                    CurrentForm.Indikatoren.Add(new ProfileFormIndicatorViewModel{ FormularId = CurrentForm.Id, IndikatorId = Id });
                }
            }
            else
            {
                // Single throws if the form holds no mapping or more than one for this indicator.
                CurrentForm.Indikatoren.Remove(CurrentForm.Indikatoren.Single(x => x.IndikatorId == Id));
            }
        }

        /// <summary>
        /// Dient der Halterung der Indikatorkeitseskandierung.
        /// </summary>
        [ChangeTrackerExclude]
        public bool IsExpanded
        {
            get => GetValue<bool>();
            set
            {
                // The old value is passed as !value, which only holds for a bool that actually
                // changed.
                SetValue(value, () => IsExpandedChanged?.Invoke(this, new DevExpress.Xpf.Core.ValueChangedEventArgs<bool>(!value, value)));
            }
        }

        /// <summary>
        /// Wird nach Änderung von IsExpanded ausgelöst.
        /// </summary>
        public event DevExpress.Xpf.Core.ValueChangedEventHandler<bool> IsExpandedChanged;

        /// <summary>
        /// Die Breite im eingeklappten Zustand ...
        /// </summary>
        public double CollapseWidth { get; set; }
        /// <summary>
        /// ... und die im ausgeklappten Zustand.
        /// </summary>
        public double ExpandedWidth { get; set; }

        /// <summary>
        /// Setzt den IsSelected - Wert mit Referenz zum aktuell zu verwendenden Analyseformular
        /// </summary>
        /// <param name="currentForm">Das aktuell zu verwendende Analyseformular.</param>
        /// <param name="newIsSelected">Der neue Wert.</param>
        public void SetIsSelected(ProfileFormViewModel currentForm, bool newIsSelected)
        {
            CurrentForm = currentForm;
            // Set by name to skip OnIsSelectedChanged, so the form's indicator list is not
            // touched.
            SetValue(newIsSelected, nameof(IsSelected));
        }

        public void ChangeCompetency(ProfileCompetencyViewModel newCompetency)
        {
            Competency = newCompetency;
            KompetenzId = newCompetency.Id;
            RaisePropertiesChanged(nameof(Kompetenz), nameof(Basiskompetenz), nameof(KompetenzId));
        }

        /// <summary>
        /// Vergleich mit einem gegebenen Objekt - overridden Schnittstelle IComparable, basierend auf der Reihenfolge.
        /// </summary>
        public int CompareTo(object obj)
        {
            // Only other indicators compare; any other type, null included, throws.
            if (!(obj is ProfileIndicatorViewModel CI))
            {
                throw new ArgumentException();
            }

            return Reihenfolge.CompareTo(CI.Reihenfolge);
        }

        /// <summary>
        /// Speichert diesen Indikator über UpdateItemAsync(editedIndi).
        /// </summary>
        public Task<bool> UpdateItemAsync()
        {
            return UpdateItemAsync(this);
        }


        /// <summary>
        /// Methode für das Updaten eines ProfilingVorlagenIndikators.
        /// </summary>
        private async Task<bool> UpdateItemAsync(ProfileIndicatorViewModel editedIndi)
        {
            if (!PermissionManager.ProtectView(AccessLevelPage.L02_WriteAccess, "1F79C298-13BF-4AD7-875A-53C0F7A7F089", true))
                throw new PermissionException("Ihre Berechtigungen reichen nicht aus, um dieses Analyseprofil zu ändern.");

            bool IsAdd = editedIndi.Id == 0;
            // A competency with Id 0 or an explicit AddBaseCompetency request is saved as a new
            // row.
            bool IsAddCompetency = (editedIndi.Competency.Id == 0) || (editedIndi.AddBaseCompetency);
            // Existing indicators without changes are not saved; new ones always are.
            if (!IsAdd && !editedIndi.HasChanges)
            {
                return true;
            }

            Log.Info($"Profiling Indicator Id {editedIndi.Id} hat Änderungen.");

            var db = ConnectionManager.NewDataContext();

            try
            {
                ProfilingVorlagenKompetenzen dbItemCompetency = IsAddCompetency ? new ProfilingVorlagenKompetenzen() : await db.ProfilingVorlagenKompetenzen.Include("Indikatoren").SingleAsync(x => x.ID == editedIndi.Competency.Id);
                ProfilingVorlagenIndikatoren dbItem = IsAdd ? new ProfilingVorlagenIndikatoren() : await db.ProfilingVorlagenIndikatoren.Include("Profilkompetenz").SingleAsync(x => x.ID == editedIndi.Id);

                if (IsAddCompetency)
                {
                    // For a new indicator the competency is added through the navigation set
                    // below, so it is only added explicitly when the indicator already exists.
                    if (!IsAdd)
                    {
                        db.ProfilingVorlagenKompetenzen.Add(dbItemCompetency);
                    }

                    dbItem.Profilkompetenz = dbItemCompetency;
                }

                ProfileViewModel Profile;
                Profile = editedIndi.GetProfile.Invoke();


                ProfileCompetencyViewModel originCompetency = editedIndi.Competency;

                // set datacompetency to correct values
                if (IsAddCompetency || editedIndi.EditBaseCompetency)
                {
                    editedIndi.Competency.KompetenzId = editedIndi.Competency.SelectedBasiskompetenz.Id;
                    editedIndi.Competency.ProfilvorlageId = Profile.Id;
                }
                else
                {
                    // save only myself but save my new settings, so I need to reset it as original
                    editedIndi.Competency.KompetenzId = editedIndi.Competency.OriginalItem.KompetenzID;
                    // VorlagenkompetenzID cannot change because editedIndi.Kompetenze ist nur ausgewählte Kompetenzen

                    editedIndi.Competency.Bezeichnung = editedIndi.Competency.OriginalItem.Bezeichnung;
                    editedIndi.Competency.Beschreibung = editedIndi.Competency.OriginalItem.Beschreibung;
                }

                editedIndi.KompetenzId = editedIndi.Competency.Id;

                // Add mapping between current form and new indicator
                ProfilingVorlagenFormulareIndikatoren dbFormMappingItem = null;
                if (IsAdd)
                {
                    // A new indicator is mapped into the current form in the same save, so both
                    // rows are written together.
                    dbFormMappingItem = new ProfilingVorlagenFormulareIndikatoren
                    {
                        FormularID = editedIndi.CurrentForm.Id,
                        Indikator =  dbItem
                    };
                    db.ProfilingVorlagenFormulareIndikatoren.Add(dbFormMappingItem);
                }

                if (IsAddCompetency)
                {
                    // The key is cleared so EF takes it from the new competency via the navigation
                    // property.
                    dbItem.ProfilkompetenzID = 0;
                    // so we don't save the indicator along with the competency everytime we save a competency 
                    editedIndi.Competency.Indikatoren.Remove(editedIndi);
                    editedIndi.Competency.WriteValues(dbItemCompetency);
                    // Zero makes EF insert the competency as a new row even if the view model had
                    // an Id.
                    dbItemCompetency.ID = 0;
                    // The old view model gets back its stored values, since the edits now live in
                    // the new competency.
                    editedIndi.Competency.RestoreOriginalValues();

                    // we don't want an empty competency in our collection so we remove it
                    Profile.Kompetenzen.Remove(editedIndi.Competency);
                    // Append a new competency
                    editedIndi.Competency = new ProfileCompetencyViewModel(dbItemCompetency, Profile);
                }
                else
                    editedIndi.Competency.WriteValues(dbItemCompetency);

                editedIndi.WriteValues(dbItem);

                // Ids of new rows are only known after this, which is why the reads follow it.
                await db.SaveChangesAsync();

                // Cannot be undone reading the competency earlier, because the ID isn't set yet
                editedIndi.ReadValues(dbItem);
                editedIndi.Competency.ReadValues(dbItemCompetency);

                Log.Info($"Profiling Indicator Id {editedIndi.Id} gespeichert.");

                if (IsAddCompetency)
                {
                    Profile.Kompetenzen.Add(editedIndi.Competency);
                    // Selects the new competency in the current form so it shows up at once.
                    editedIndi.Kompetenz.SetIsSelected(Profile, editedIndi.CurrentForm, true);

                    // Adds the base competency to the profile if it was not there yet, taken from
                    // the original competency's list.
                    if (Profile.Basiskompetenzen.Any(x => x.Id == editedIndi.Competency.KompetenzId) == false)
                    {
                        var bk = new BaseCompetencyViewModel(originCompetency.Basiskompetenzen.Single(x => x.Id == editedIndi.Competency.KompetenzId), Profile, null);
                        Profile.Basiskompetenzen.Add(bk);
                        editedIndi.Competency.Basiskompetenz = bk;
                    }
                }

                if (IsAdd)
                {
                    Profile.SelectedForm.Indikatoren.Add(new ProfileFormIndicatorViewModel(dbFormMappingItem));
                    editedIndi.SetIsSelected(Profile.SelectedForm, true);
                    Profile.Indikatoren.Add(editedIndi);
                }
                else
                {
                    // Rebinds to the profile's base competency when the choice differs from the
                    // stored key.
                    var bsk = editedIndi.Competency.SelectedBasiskompetenz;
                    if (bsk != null)
                    {
                        if (editedIndi.Competency.KompetenzId != bsk.Id)
                            editedIndi.Competency.Basiskompetenz =
                                Profile.Basiskompetenzen.Single(x => x.Id == bsk.Id);
                    }
                    // Remove and add again move the indicator to the end of the collection so
                    // bound views refresh it.
                    Profile.Indikatoren.Remove(editedIndi);
                    Profile.Indikatoren.Add(editedIndi);
                }
                ResetChangeTracker();
                editedIndi.Competency.ResetChangeTracker();

                Profile.AdjustVirtualItems();

                return true;
            }
            finally
            {
                if (db != null)
                {
                    await db.DisposeAsync();
                }
            }
        }
    }
}
