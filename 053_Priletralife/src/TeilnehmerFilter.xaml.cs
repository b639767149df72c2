using ProcessExecutionMode = Raldero.Infrastructure.Threading.ProcessExecutionMode;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using DevExpress.Data.Filtering;
using DevExpress.Mvvm;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using seltania.controlsWPF;
using Priletra.life.Enumerations;
using Priletra.life.data.EntityClasses;
using Priletra.life.Localization;
using Priletra.life.Navigation;
using Priletra.life.Panels.PersonFilterPanel.ViewModels;
using Priletra.life.Reporting;
using Raldero.Components;
using Raldero.Components.Commands;
using Raldero.Components.Editors;
using Raldero.Components.Threading;
using Raldero.Types;
using Raldero.Types.Enums;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life;

/// <summary>
/// Benutzeroberfläche für den Teilnehmer-Filter.
/// </summary>
public
#nullable enable
partial class TeilnehmerFilter : UserControl, INotifyPropertyChanged
{
    #region Properties

#nullable disable
    public static readonly DependencyProperty ShowTnProperty = DependencyProperty.Register("ShowTn", typeof(bool),
        typeof(TeilnehmerFilter), new PropertyMetadata(true, CanChangePersonChanged));

    public static readonly DependencyProperty ShowFlProperty = DependencyProperty.Register("ShowFl", typeof(bool),
        typeof(TeilnehmerFilter), new PropertyMetadata(true));

    public static readonly DependencyProperty ShowMaProperty = DependencyProperty.Register("ShowMa", typeof(bool),
        typeof(TeilnehmerFilter), new PropertyMetadata(true, CanChangePersonChanged));

    public static readonly DependencyProperty ShowMgProperty = DependencyProperty.Register("ShowMg", typeof(bool),
        typeof(TeilnehmerFilter), new PropertyMetadata(true, CanChangePersonChanged));

    /// <summary>
    /// Changing persons is offered only when at least two of the Tn, Ma and Mg modes are visible;
    /// ShowFl does not take part, so its property has no change callback.
    /// </summary>
    public bool CanChangePerson => ShowTn && (ShowMa || ShowMg) || ShowMa && ShowMg;

    /// <summary>
    /// Called by the Tn, Ma and Mg properties so bindings on CanChangePerson refresh whenever one
    /// of its inputs changes.
    /// </summary>
    private static void CanChangePersonChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        ((TeilnehmerFilter)d).Changed("CanChangePerson");
    }

    /// <summary>
    /// Gibt an, ob das Teilnehmer filtern sichbar ist und aktiv benutzt werden kann
    /// </summary>
    public bool ShowTn
    {
        get => (bool)GetValue(ShowTnProperty);
        set => SetValue(ShowTnProperty, value);
    }

    /// <summary>
    /// Gibt an, ob das Fälle filtern sichbar ist und aktiv benutzt werden kann
    /// </summary>
    public bool ShowFl
    {
        get => (bool)GetValue(ShowFlProperty);
        set => SetValue(ShowFlProperty, value);
    }

    /// <summary>
    /// Gibt an, ob das Mitarbeiter filtern sichbar ist und aktiv benutzt werden kann
    /// </summary>
    public bool ShowMa
    {
        get => (bool)GetValue(ShowMaProperty);
        set => SetValue(ShowMaProperty, value);
    }

    /// <summary>
    /// Gibt an, ob das Mitglieder filtern sichbar ist und aktiv benutzt werden kann
    /// </summary>
    public bool ShowMg
    {
        get => (bool)GetValue(ShowMgProperty);
        set => SetValue(ShowMgProperty, value);
    }
    #endregion

    /// <summary>
    /// Set while the filter itself moves the selection to the active person, so
    /// SelectedItemChanging does not try to open that person again and loop.
    /// </summary>
    private bool SelectActive;
    public static TnFilterListe TnFilterListe = new();

    /// <summary>
    /// Gibt die Möglichkeit auf Ereignisse zu reagieren welche sich infolge des Filtervorgangs ergeben.
    /// </summary>
    public event FilterModeChangedEventHandler FilterModeChanged;

    public static CollectionViewSource NummernViewSource;
    /// <summary>
    /// Last enrolment contract opened per group id; a null value means the last opened person had
    /// no enrolment in that group.
    /// </summary>
    private readonly Dictionary<int, int?> _lastAuftrag = new();

    private int _LastMandantID;
    private string _LastMandantDB = "";

    /// <summary>
    /// Standardkonstruktor.
    /// </summary>
    public TeilnehmerFilter()
    {
        // The popup-capture check runs 200 ms after the last call and only the last queued call
        // executes; it is created before InitializeComponent so handlers wired during XAML load
        // never see it unset.
        ClosePopUp = new DelayedProcess<Popup>(ProcessExecutionMode.ExecuteLastCall, CheckPopUpMouseCapture, 200, int.MaxValue, false, System.Windows.Threading.DispatcherPriority.Normal);
        InitializeComponent();
        FilterRadComboBox.SelectedIndex = 0;
        MainModule.GlobalEvent += GlobalEvents;
        MainModule.TeilnehmerOperations.PartialOpened += TnPartialOpened;

        ((ObjectDataProvider)FindResource("FilterObject")).ObjectInstance = TnFilterListe;
        TnFilterListe.PropertyChanged += TeilnehmerLoaded;
        TnFilterListe.ListLoadedComplete += TeilnehmerChanged;
        TnFilterListe.SelectedItemChanging += SelectedItemChanging;
        TnFilterListe.SelectedItemChanged += SelectedItemChanged;

        #region Close/Open Boxen

        AufträgeBox.PopupOpened += BoxOpen;
        AusbildungBox.PopupOpened += BoxOpen;
        FilterFeldBox.PopupOpened += BoxOpen;
        FilterRadComboBox.PopupOpened += BoxOpen;
        GruppenBox.PopupOpened += BoxOpen;
        MigrationsBox.PopupOpened += BoxOpen;
        RechtskreisBox.PopupOpened += BoxOpen;
        RehaBox.PopupOpened += BoxOpen;
        StandortBox.PopupOpened += BoxOpen;
        StufenBox.PopupOpened += BoxOpen;

        // AufträgeBox, GruppenBox and StandortBox are missing here on purpose: their own close
        // handlers below apply the pending selection first and then resume the filter.
        AusbildungBox.PopupClosed += BoxClosed;
        FilterFeldBox.PopupClosed += BoxClosed;
        FilterRadComboBox.PopupClosed += BoxClosed;
        MigrationsBox.PopupClosed += BoxClosed;
        RechtskreisBox.PopupClosed += BoxClosed;
        RehaBox.PopupClosed += BoxClosed;
        StufenBox.PopupClosed += BoxClosed;
        #endregion

        KeyDown += TeilnehmerFilter_KeyDown;

        GruppenBox.PopupClosed += GruppenBoxClosed;
        StandortBox.PopupClosed += StandortBoxClosed;
        AufträgeBox.PopupClosed += AufträgeBoxClosed;
        ApplyGroupSingleLookUpRowCommand = new RelayCommand<MouseButtonEventArgs>(param => HandleSingleLookUpRowSelection(param, GruppenBox));
        ApplyStandortSingleLookUpRowCommand = new RelayCommand<MouseButtonEventArgs>(param => HandleSingleLookUpRowSelection(param, StandortBox));
        ApplyAuftragSingleLookUpRowCommand = new RelayCommand<MouseButtonEventArgs>(param => HandleSingleLookUpRowSelection(param, AufträgeBox));


        // Reference number kinds are loaded only when a client is already open; otherwise
        // Mandant_opened fills the source later.
        NummernViewSource = (CollectionViewSource)FindResource("NummernViewSource");

        if (MainModule.ActMandant != null)
        {
            NummernViewSource.Source = Listings.ReferenzNrArten
                                               .Where(art => art.IstPerson)
                                               .ToList();
        }
    }

    /// <summary>
    /// Single click on a lookup row selects that row alone; holding left Ctrl adds it to the
    /// selection and keeps the popup open. Clicks on the IsSelected checkbox column are left to the
    /// checkbox itself.
    /// </summary>
    private void HandleSingleLookUpRowSelection(MouseButtonEventArgs param, Raldero.Components.Editors.LookUpEdit editor)
    {
        var grid = editor.GetGridControl();

        if (grid == null)
            return;

        // Assumes the lookup grid uses a TableView; another view type makes the cast null and the
        // call throws.
        TableViewHitInfo hitInfo = (grid.View as TableView).CalcHitInfo(param.OriginalSource as DependencyObject);

        if (hitInfo.InRow)
        {
            if (hitInfo.Column?.FieldName == nameof(TnFilterGroupItemViewModel.IsSelected))
            {
                return;
            }

            var row = grid.GetRow(hitInfo.RowHandle);

            bool ctrl = Keyboard.IsKeyDown(Key.LeftCtrl);

            if (row is TnFilterGroupItemViewModel group)
            {
                TnFilterListe.SelectSingleGroupItem(group, !ctrl);
            }
            else if (row is TnFilterStandortItemViewModel standort)
            {
                TnFilterListe.SelectSingleStandortItem(standort, !ctrl);
            }
            else if (row is TnFilterAuftragItemViewModel auftrag)
            {
                TnFilterListe.SelectSingleAuftragItem(auftrag, !ctrl);
            }

            if (!ctrl) editor.ClosePopup();
        }
    }

    private void SelectedItemChanged(object sender, TnFilterListe.SelectItemChangedEventArgs e)
    {
    }

    /// <summary>
    /// A user driven change is cancelled when the person cannot be opened, so the list selection
    /// stays on the person that is actually open.
    /// </summary>
    private void SelectedItemChanging(object sender, TnFilterListe.SelectItemChangingEventArgs e)
    {
        if (!SelectActive) e.Cancel = !ActivatePersonById(e.NewItem?.ID);
    }

    #region Select
    /// <summary>
    /// Returns all TVIds from given list of Tn ids
    /// </summary>
    /// <param name="ids"></param>
    /// <returns></returns>
    public static IEnumerable<int> GetFilteredTvIDsFromTnIDs(IEnumerable<int> ids)
    {
        var TvIds = new List<int>();

        foreach (TnFilterListe.TnFilterListObject Teilnehmer in TnFilterListe.Teilnehmer.Where(t => ids.Contains(t.ID)).ToList())
        {
            if (Teilnehmer.RegIDs != null && Teilnehmer.RegIDs.Any())
            {
                TvIds.AddRange(Teilnehmer.RegIDs);
            }
        }
        return TvIds.OrderBy(id => id);
    }

    /// <summary>
    /// Returns all TVIds except the given list of Tn Ids
    /// </summary>
    /// <param name="ids"></param>
    /// <returns></returns>
    public static IEnumerable<int> GetFilteredTvIDsExceptTnIDs(IEnumerable<int> ids)
    {
        List<int> TvIds = new List<int>();

        foreach (TnFilterListe.TnFilterListObject Teilnehmer in TnFilterListe.Teilnehmer.Where(t => !ids.Contains(t.ID)).ToList())
        {
            if (Teilnehmer.RegIDs != null && Teilnehmer.RegIDs.Count() > 0)
            {
                TvIds.AddRange(Teilnehmer.RegIDs);
            }
        }
        return TvIds.OrderBy(id => id);
    }

    public static IEnumerable<int> GetFilteredTnIDs()
    {
        return TnFilterListe.Teilnehmer.OrderBy((TnFilterListe.TnFilterListObject tn) => tn.ID).Select((TnFilterListe.TnFilterListObject tn) => tn.ID);
    }

    public static IEnumerable<int> GetFilteredTnIDsOrderByName()
    {
        return TnFilterListe.Teilnehmer.OrderBy((TnFilterListe.TnFilterListObject tn) => tn.Name).Select((TnFilterListe.TnFilterListObject tn) => tn.ID);
    }

    public static bool IsMitarbeiter()
    {
        return TnFilterListe.CurrentPersonType == PersonenFilterMode.Mitarbeiter;
    }

    public static bool IsTeilnehmer()
    {
        return TnFilterListe.CurrentPersonType == PersonenFilterMode.Teilnehmer;
    }

    public static bool IsFälle()
    {
        return TnFilterListe.CurrentPersonType == PersonenFilterMode.Fälle;
    }

    public static bool IsMitglieder()
    {
        return TnFilterListe.CurrentPersonType == PersonenFilterMode.Mitglieder;
    }

    /// <summary>
    /// Returns null when no person type is set; Mitarbeiter, Fälle and Mitglieder have the same
    /// short and long form, only Tn differs.
    /// </summary>
    public static string? GetArtKurzform()
    {
        if (IsMitarbeiter())
        {
            return "Mitarbeiter";
        }

        if (IsTeilnehmer())
        {
            return "Tn";
        }

        if (IsFälle())
        {
            return "Fälle";
        }

        if (IsMitglieder())
        {
            return "Mitglieder";
        }

        return null;
    }

    public static string? GetArtLangform()
    {
        if (IsMitarbeiter())
        {
            return "Mitarbeiter";
        }

        if (IsTeilnehmer())
        {
            return "Teilnehmer";
        }

        if (IsFälle())
        {
            return "Fälle";
        }

        if (IsMitglieder())
        {
            return "Mitglieder";
        }

        return null;
    }

    /// <summary>
    /// Lädt die Filterdaten neu und beginnt einen neuen Filtervorgang.
    /// </summary>
    public static void Refresh()
    {
        TnFilterListe.ReloadZuständigkeiten();
        TnFilterListe.StartFilter();

        TnFilterListe.Changed("RehaSet");
        TnFilterListe.Changed("StufenSet");
        TnFilterListe.Changed("IsLoading");
        TnFilterListe.Changed("FilterSet");
        TnFilterListe.Changed("GruppenSet");
        TnFilterListe.Changed("StandortSet");
        TnFilterListe.Changed("MassnahmeSet");
        TnFilterListe.Changed("MigrationSet");
        TnFilterListe.Changed("AusbildungSet");
        TnFilterListe.Changed("RechtskreisSet");
        TnFilterListe.Changed("FilterFeldEntrys");
        TnFilterListe.Changed("ZuständigkeitenSet");
    }

    /// <summary>
    /// Gibt die Teilnahmeverlauf ID's zurück, die durch das Fielter erfasst werden.
    /// </summary>
    /// <returns></returns>
    public static int[] GetFilteredTvIDs()
    {
        return TnFilterListe.Teilnehmer.Where(x => x.RegIDs != null).SelectMany(x => x.RegIDs).OrderBy(x => x).ToArray();
    }

    /// <summary>
    /// Gibt die Teilnahmeverlauf ID's zurück, die durch das Fielter erfasst werden.
    /// </summary>
    /// <returns></returns>
    public static int[] GetFilteredTvIDsOrderedByName()
    {
        return TnFilterListe.Teilnehmer.Where(x => x.RegIDs != null).OrderBy(x => x.Name).SelectMany(x => x.RegIDs).ToArray();
    }
    /// <summary>
    /// Gibt die Teilnahmeverlauf ID's zurück, die durch das Filter erfasst werden, beim Filterzeitraum werden die Registrierungen übergeben.
    /// </summary>
    /// <param name="Zeitraum">Der zu Filternde Zeitraum. Reg muss den Teilerlauf im Zeitraum gehabt haben.</param>
    /// <returns></returns>
    public static int[] GetFilteredTvIDsOrderedByNameOtherZeitraum(ZeitraumType Zeitraum, TnFilterStatusMode Mode, bool withArchiviert = false)
    {
        // A null period passes through unchanged; a period with only one end set returns no ids
        // instead of an open-ended query.
        if ((Zeitraum != null) && (!Zeitraum.Von.HasValue || !Zeitraum.Bis.HasValue))
        {
            return Array.Empty<int>();
        }

        return TnFilterListe.GetFilteredTvIDsOrderedByNameZeitraum(Zeitraum, Mode, withArchiviert);
    }

    /// <summary>
    /// Prüft, ob überhaupt ein Auftrag gefiltert wurde.
    /// </summary>
    /// <returns></returns>
    public static bool IsAuftragFiltered()
    {
        return TnFilterListe.SelectedAuftragIds.Any();
    }

    /// <summary>
    /// Prüft, ob überhaupt ein Standort gefiltert wurde.
    /// </summary>
    /// <returns></returns>
    public static bool IsStandortFiltered()
    {
        return TnFilterListe.SelectedStandortIds.Any();
    }

    /// <summary>
    /// Prüft, ob überhaupt eine Gruppe gefiltert wurde.
    /// </summary>
    /// <returns></returns>
    public static bool IsGruppeFiltered()
    {
        return TnFilterListe.GruppenIds.Any();
    }

    /// <summary>
    /// Gibt die ID des Auftrags aus, die zum Filtern verwendet wird.
    /// </summary>
    /// <returns></returns>
    public static int GetFilteredAuftragID(bool silent = false)
    {
        if (!silent && !IsAuftragFiltered())
        {
            throw new Exception("Auftrag nicht gefiltert. Prüfen Sie vorab mit IsAuftragFilterd()");
        }

        if (TnFilterListe.SelectedAuftragIds != null)
        {
            return TnFilterListe.SelectedAuftragIds.FirstOrDefault();
        }

        return 0;
    }


    /// <summary>
    /// Gibt die ID des Standorts aus, die zum Filtern verwendet wird.
    /// </summary>
    /// <returns></returns>
    public static int GetFilteredStandortID(bool silent = false)
    {
        if (!silent && !IsStandortFiltered())
        {
            throw new Exception("Standort nicht gefiltert. Prüfen Sie vorab mit IsStandortFiltered()");
        }

        if (TnFilterListe.SelectedStandortIds != null)
        {
            return TnFilterListe.SelectedStandortIds.FirstOrDefault();
        }

        return 0;
    }

    /// <summary>
    /// Gibt die ID der Gruppe aus, an der gefiltert wird.
    /// </summary>
    /// <returns></returns>
    public static int GetFilteredGruppenID(bool silent = false)
    {
        if (!silent && !IsGruppeFiltered())
        {
            throw new Exception("Gruppe nicht gefiltert. Prüfen Sie vorab mit IsGruppeFiltered()");
        }

        if (TnFilterListe.GruppenIds != null)
        {
            return TnFilterListe.GruppenIds.FirstOrDefault();
        }

        return 0;
    }

    /// <summary>
    /// Gibt die Gruppe aus, an der gefiltert wird.
    /// </summary>
    /// <returns></returns>
    public static TnFilterGroupItemViewModel GetFilteredGruppe(bool silent = false)
    {
        if (!silent && !IsGruppeFiltered())
        {
            throw new Exception("Gruppe nicht gefiltert. Prüfen Sie vorab mit IsGruppeFiltered()");
        }

        return TnFilterListe.GruppenSet.FirstOrDefault();
    }

    /// <summary>
    /// Gibt das aktuell gesetzte Laufzeitfilter aus.
    /// </summary>
    /// <returns></returns>
    public static ZeitraumType? GetFilterZeitraum()
    {
        if (!TnFilterListe.ShowZeitraum)
        {
            return null;
        }

        return TnFilterListe.Zeitraum;
    }

    /// <summary>
    /// Gibt das aktuell gesetzte Filter aus.
    /// </summary>
    /// <returns></returns>
    public static string GetFilterStatusString()
    {
        return string.Join(", ", TnFilterListe.Filterstatus);
    }
    #endregion

    /// <summary>
    /// Ruft die Methode Open in der TeilnehmerOperations-Klasse auf, um den Teilnehmer über seine ID zu
    /// aktivieren.
    /// </summary>
    /// <param name="PersonId">ID des Teilnehmers.</param>
    /// <returns>try/false</returns>
    private bool ActivatePersonById(int? PersonId)
    {
        if (MainModule.ActiveGroupId.HasValue && !SelectActive && PersonId.HasValue)
        {
            // Wenn wir im UIThread sind, kann auch der MouseCursor geändert werden.
            if (Dispatcher.CheckAccess()) Mouse.OverrideCursor = Cursors.Wait;

            var canOpened = MainModule.TeilnehmerOperations.Open(PersonId.Value);

            if (canOpened.HasValue)
            {
                if (canOpened == true)
                {
                    if (Dispatcher.CheckAccess()) Mouse.OverrideCursor = null;

                    return true;
                }

                if (Dispatcher.CheckAccess()) Mouse.OverrideCursor = null;
                return false;
            }

            return true;
        }

        return true;
    }

    /// <summary>
    /// Durch dieses Event wird TeilnehmerFilter oder FolgeTeilnehmerFilter benachrichtigt, dass das Ereignis
    /// TeilnehmerGeöffnet in der MainModule-Klasse von der Klasse ausgelöst wurde.
    /// </summary>
    /// <param name="sender">
    /// Das Objekt, welches dieses Ereignis ausgelöst hat. Ist in diesem Fall die vom Benutzer geöffnete
    /// Teilnehmerdatei.
    /// </param>
    /// <param name="e">Die EventArgs für dieses Ereignis.</param>
    private void TnPartialOpened(object sender, PersonOperations.PartialOpenedEventArgs e)
    {
        if (e.Tn.HasStatus(TnOpenStatus.RegistrationsLoaded) && e.Tn.ActiveRegistration == null)
        {
            int LastGroup = MainModule.ActiveGroupId ?? 0;

            // Only reacts when the opened person belongs to the currently active group; a missing
            // active group is treated as group 0.
            if (e.GroupIDs.Contains(LastGroup))
            {
                Teilnahmeverlauf? reg = null;

                if (e.Tn.Registrierungen.Any())
                {
                    #region Aktuelle Navigation abfragen

                    if (NavigationProvider.CurrentNavigation != null)
                    {
                        if (NavigationProvider.CurrentNavigation.Art == IDArt.MN || (NavigationProvider.CurrentNavigation.Art == IDArt.IDTyp && NavigationProvider.CurrentNavigation.IdTyp == IDTypen.VerlaufsID))
                        {
                            #region Bestimmte TV Suchen
                            var new_reg = e.Tn.Registrierungen.ToList().Where(r => r.ID == NavigationProvider.CurrentNavigation.ID).OrderByDescending(r => r.Auftrag?.TechDaten?.Archiviert).ThenBy(r => r.Status).FirstOrDefault();
                            reg = new_reg;

                            #endregion
                        }
                    }

                    #endregion

                    if (reg == null)
                    {
                        TnFilterListe.TnFilterListObject? FilterEntry = TnFilterListe.Teilnehmer.Where(tn => tn.ID == e.Tn.ID).FirstOrDefault();

                        int? LastAuftrag = !this._lastAuftrag.ContainsKey(LastGroup) ? null : this._lastAuftrag[LastGroup];

                        // Without a filter entry every enrolment is a candidate; first try the
                        // remembered contract, then fall back to all enrolments.
                        if (FilterEntry == null || FilterEntry.RegIDs == null)
                        {
                            #region Schauen, ob letzte TVid vorhanden ist, um diese zu öffnen


                            if (reg == null)
                            {
                                reg = e.Tn.Registrierungen.ToList().Where(r =>
                                {
                                    if (LastAuftrag != null)
                                    {
                                        return r.AuftragID == LastAuftrag;
                                    }
                                    return true;
                                }).OrderByDescending(r => r.Auftrag?.TechDaten?.Archiviert).ThenBy(r => r.Status).FirstOrDefault();
                            }

                            #endregion
                            if (reg == null)
                            {
                                reg = e.Tn.Registrierungen.ToList().OrderByDescending(r => r.Auftrag?.TechDaten?.Archiviert).ThenBy(r => r.Status).FirstOrDefault();
                            }

                        }
                        else
                        {
                            #region Aktuellste oder auftragsrichtige TV ausfindig machen
                            // With a filter entry only enrolments that the filter matched are
                            // considered. The remembered contract narrows the choice only when a
                            // matched enrolment belongs to it; otherwise every matched enrolment is allowed.
                            bool lastAuftragMatched = LastAuftrag != null && e.Tn.Registrierungen.ToList().Any(x => FilterEntry.RegIDs.Contains(x.ID) && x.AuftragID == LastAuftrag);
                            reg = e.Tn.Registrierungen.ToList().Where(r =>
                            {
                                if (FilterEntry.RegIDs.Contains(r.ID))
                                {
                                    if (LastAuftrag != null)
                                    {
                                        if (r.AuftragID == LastAuftrag || !lastAuftragMatched)
                                        {
                                            return true;
                                        }

                                        return false;
                                    }
                                    return true;
                                }

                                return false;
                            }).OrderByDescending(r => r.Auftrag?.TechDaten?.Archiviert).ThenBy(r => r.Status).FirstOrDefault();
                            #endregion
                        }
                    }
                }

                MainModule.TeilnehmerOperations.ActivateRegistration(LastGroup, e.Tn, reg);

                #region Zuletzt verwdenter Auftrag merken
                // Remembers the chosen contract per group, including null, so the next person
                // opened in this group prefers the same contract.
                if (_lastAuftrag.ContainsKey(LastGroup))
                {
                    _lastAuftrag[LastGroup] = reg?.AuftragID;
                }
                else
                {
                    _lastAuftrag.Add(LastGroup, reg?.AuftragID);
                }
                #endregion

                if (reg != null)
                {
                    Log.Info("PERSON: OpenReg - TVID:" + reg.ID + " in TnGroup: " + LastGroup + " EventStatus: " + e.Status + " ActStatus: " + e.Tn.Status);
                }
                else
                {
                    Log.Info("PERSON: OpenReg - TNID:" + e.Tn.ID + " in TnGroup: " + LastGroup + " EventStatus: " + e.Status + " ActStatus: " + e.Tn.Status);
                }

                #region Seitenautomatisierung
                if (NavigationProvider.CurrentNavigation != null)
                {
                    // The page is navigated for every navigation kind except contract navigation;
                    // the IDTyp branch cannot add cases because Art is then already not AU.
                    if (NavigationProvider.CurrentNavigation.Art != IDArt.AU || (NavigationProvider.CurrentNavigation.Art == IDArt.IDTyp && NavigationProvider.CurrentNavigation.IdTyp == IDTypen.AuftragsID))
                    {
                        NavigationProvider.NavigatePage();
                    }
                }
                #endregion
            }
        }
    }

    public enum FilterStringModus
    {
        AlleAngaben = 0,
    }

    /// <summary>
    /// Ermittelt den Filterstring auf Grundlage der Einstellungen und gibt diesen zurück
    /// </summary>
    /// <param name="Mode">Art des auszugebenen FilterStrings</param>
    public static string GetFilterString(FilterStringModus Mode = FilterStringModus.AlleAngaben)
    {
        string RetVal = string.Empty;

        switch (Mode)
        {
            case FilterStringModus.AlleAngaben:
                string FilterStatus = string.Empty;

                // With five or more statuses the status list is left out entirely and the text
                // names only the person type. For two statuses, aktiv and beendet give "aktiv und
                // beendet, "; the final two characters are cut off further down.
                if (TnFilterListe.FilterstatusInt.Count() < 5)
                {
                    int i = 0;

                    foreach (int status in TnFilterListe.FilterstatusInt)
                    {
                        switch ((Teilnahmestatus)status)
                        {
                            case Teilnahmestatus.Aktiv:
                                FilterStatus += "aktiv";
                                break;
                            case Teilnahmestatus.Abgebrochen:
                                FilterStatus += "abgebrochen";
                                break;
                            case Teilnahmestatus.Beendet:
                                FilterStatus += "beendet";
                                break;
                            case Teilnahmestatus.Inaktiv:
                                FilterStatus += "inaktiv";
                                break;
                            case Teilnahmestatus.Wartet:
                                FilterStatus += "wartend";
                                break;
                        }

                        // The separator before the last status is " und ", all others ", "; after
                        // the last status ", " is appended and later removed by
                        // FilterStatus[..^2].
                        if (TnFilterListe.FilterstatusInt.Count() > 1 && i == TnFilterListe.FilterstatusInt.Count() - 2)
                        {
                            FilterStatus += " und ";
                        }
                        else
                        {
                            FilterStatus += ", ";
                        }

                        i++;
                    }
                }

                // Each fragment applies only to the filter kind encoded by Filter (7 rehab, 6
                // migration, 1 responsibility, 3 site and stage, 5 legal area, 4 training,
                // negative for a free field) and is empty otherwise.
                string ret = TnFilterListe.Filter == 7 && TnFilterListe.RehaSet != null ? (TnFilterListe.Reha ? " die Reha-Tn sind" : " die keine Reha-Tn sind") : "";
                string ret1 = TnFilterListe.Filter == 6 ? (TnFilterListe.Migration ? " mit Migrationshintergrund" : " ohne Migrationshintergrund") : "";

                string ret2 = TnFilterListe.Filter == 1 && TnFilterListe.Zuständigkeit != null ? " für die " + MainModule.ActUser.FullName + " als " + TnFilterListe.Zuständigkeitbezeichnung + " zuständig ist" : "";
                string ret3 = TnFilterListe.Filter == 3 && !string.IsNullOrEmpty(TnFilterListe.StandortNames) ? " am Standort \"" + TnFilterListe.StandortNames + "\"" : "";
                string ret4 = TnFilterListe.Filter == 3 && !string.IsNullOrEmpty(TnFilterListe.Stufenname) ? " im Abschnitt \"" + TnFilterListe.Stufenname + "\"" : "";
                string ret5 = TnFilterListe.Filter == 5 && !string.IsNullOrEmpty(TnFilterListe.Rechtskreis) ? " mit dem Rechtskreis \"" + TnFilterListe.Rechtskreis + "\"" : "";
                string ret6 = TnFilterListe.Filter == 4 && !string.IsNullOrEmpty(TnFilterListe.Ausbildung) ? " mit dem Ausbildungsberuf \"" + TnFilterListe.Ausbildung + "\"" : "";
                string ret7 = TnFilterListe.Filter < 0 && !string.IsNullOrEmpty(TnFilterListe.FilterFeldEntry) ? " mit " + TnFilterListe.Filtername + " \"" + TnFilterListe.FilterFeldEntry + "\"" : "";

                var Rest = ret + ret1 + ret2 + ret3 + ret4 + ret5 + ret6 + ret7;

                // Length above 1 means at least one status was written; a status value outside the
                // switch still adds a separator and thus counts.
                if (FilterStatus.Length > 1)
                {
                    // Example: Teilnehmer with status aktiv and site A gives "Teilnehmer mit dem
                    // Teilnahmestatus: aktiv, am Standort "A"".
                    FilterStatus = (GetArtLangform() ?? TnFilterListe.CurrentPersonType.ToString()) + " mit " + (TnFilterListe.FilterstatusInt.Count() > 1 ? "den" : "dem") + (TnFilterListe.CurrentPersonType == PersonenFilterMode.Teilnehmer ? " Teilnahmestatus: " : " Status: ") + FilterStatus[..^2] + (Rest.Length > 0 ? "," : "") + Rest;
                }
                else
                {
                    FilterStatus = (GetArtLangform() ?? TnFilterListe.CurrentPersonType.ToString()) + (Rest.Length > 0 ? "," : "") + Rest;
                }

                RetVal = FilterStatus;
                break;
        }

        return RetVal;
    }

    /// <summary>
    /// På grundlage der übergebenen Events und die ContinueNavigate in den aufgerufenen Modulen wird jeweils entschieden,
    /// ob und wie die Navigationen ausgeführt werden.
    /// </summary>
    /// <param name="eventtype">Ereignisse</param>
    /// <param name="ContinueNavigate">Enthält Navigation, welche angelegt werden soll</param>
    private void GlobalEvents(MainModule.PossibleGlobalEvents eventtype, ref bool ContinueNavigate,
        object? Parameter)
    {
        switch (eventtype)
        {
            #region Mandant_geöffnet
            case MainModule.PossibleGlobalEvents.Mandant_opened:
                // Filter is stopped before settings and dynamic groups are reloaded for the new
                // client, and only restarted once the reference number list is replaced.
                TnFilterListe.StopFilter();
                TnFilterListe.LoadFilterSettings();
                DynGruppenSource.Singelton.UpdateDynamicGroups();

                var list = Listings.ReferenzNrArten.Where(art => art.IstPerson).ToArray();
                NummernViewSource.Source = list;
                TnFilterListe.StartFilter(true);
                App.MainWindow.ViewModel.EvaluateRibbonPresentationConditions(true);
                break;
            #endregion Mandant_geöffnet
            #region Mandant_geschlossen
            case MainModule.PossibleGlobalEvents.Mandant_closed:
                // Deferred to the dispatcher so stopping runs on the UI thread after the closing
                // event has finished.
                Dispatcher.BeginInvoke((Action)(() =>
                {
                    TnFilterListe.StopFilter();
                }));
                break;
            #endregion Mandant_geschlossen
            #region Wichtige_TNDaten geändert
            case MainModule.PossibleGlobalEvents.Wichtige_TNDaten_geändert:
                // The running filter is cancelled before responsibilities are reloaded, and
                // restarted later on the dispatcher so it uses the new rights.
                TnFilterListe.Cancel();
                MainModule.GetRightsManager().ReloadZuständigkeiten();
                TnFilterListe.ReloadZuständigkeiten();

                Dispatcher.BeginInvoke((Action)(() =>
                {
                    TnFilterListe.Changed("FilterFeldEntrys");
                    TnFilterListe.StartFilter();
                }));
                break;
            #endregion Wichtige_TNDaten geändert
            #region CurrentTeilnehmerChanged
            case MainModule.PossibleGlobalEvents.CurrentTeilnehmerChanged:
                // Runs at ApplicationIdle so the selection follows the active person only after
                // pending UI work is done.
                Dispatcher.BeginInvoke((Action)(() =>
                {
                    SelectActTeilnehmer();
                }), System.Windows.Threading.DispatcherPriority.ApplicationIdle);
                break;
                #endregion CurrentTeilnehmerChanged
        }
    }

    /// <summary>
    /// Selektiert den aktuellen Teilnehmer im Filter.
    /// </summary>
    public void SelectActTeilnehmer()
    {
        if (MainModule.TeilnehmerOperations.HasActive)
        {
            SelectActive = true;

            TnFilterListe.SelectedItem = TnFilterListe.GetItem(MainModule.TeilnehmerOperations.GetActive().ID);
            SelectActive = false;
        }
        else if (TnFilterListe.SelectedItem != null)
        {
            SelectActive = true;
            TnFilterListe.ClearSelection();
            SelectActive = false;
        }
    }

    /// <summary>
    /// Setzt den aktuellen Teilnehmer im Filter wieder zurück.
    /// </summary>
    public void ClearTeilnehmer()
    {
        SelectActive = true;
        TnFilterListe.SelectedItem = null;
        SelectActive = false;
    }

    /// <summary>
    /// Ruft die Wait-Methode der Klasse TnFilterListe auf. Dadurch wird der Filter angehalten.
    /// </summary>
    private void BoxOpen()
    {
        TnFilterListe.Wait();
    }

    /// <summary>
    /// Ruft die Resume-Methode der Klasse TnFilterListe auf. Dadurch wird der Filter wieder aufgenommen.
    /// </summary>
    private void BoxClosed()
    {
        TnFilterListe.Resume();
    }

    /// <summary>
    /// Löst FilterModeChanged aus, wenn sich der Personentyp des Filters ändert.
    /// </summary>
    /// <param name="sender">TnFilterListe</param>
    /// <param name="e">PropertyChangedEventArgs</param>
    private void TeilnehmerLoaded(object sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName == "CurrentPersonType")
        {
            FilterModeChanged?.Invoke(this,
                new FilterModeChangedEventArgs { NewFilterMode = TnFilterListe.CurrentPersonType.GetValueOrDefault() });
        }
    }

    /// <summary>
    /// Wird nach dem Laden der Filterliste aufgerufen. Bei einem Mandantenwechsel wird der Filter neu geladen,
    /// ansonsten wird der aktuelle Teilnehmer selektiert.
    /// </summary>
    /// <param name="sender">TnFilterListe</param>
    /// <param name="e">EventArgs</param>
    private void TeilnehmerChanged(object sender, TnFilterListe.ListLoadedEventArgs e)
    {
        int? act_mandant_id = MainModule.ActMandant?.ID;

        if (e.TeilnehmerChanged)
        {
            if (TnFilterListe.Teilnehmer.Any() || (_LastMandantID == (act_mandant_id ?? 0) && _LastMandantDB == MainModule.DbNummer))
            {
                _LastMandantDB = MainModule.DbNummer;
                _LastMandantID = (act_mandant_id ?? 0);

                Dispatcher.BeginInvoke((Action)(() =>
                {
                    SelectActTeilnehmer();
                    Mouse.OverrideCursor = null;
                }), System.Windows.Threading.DispatcherPriority.Background);

                return;
            }

            _LastMandantDB = MainModule.DbNummer;
            _LastMandantID = (act_mandant_id ?? 0);

            Refresh();
        }
        else
        {
            if (_LastMandantID != (act_mandant_id ?? 0) || _LastMandantDB != MainModule.DbNummer)
            {
                _LastMandantDB = MainModule.DbNummer;
                _LastMandantID = (act_mandant_id ?? 0);

                Refresh();
                return;
            }

            Dispatcher.BeginInvoke((Action)(() =>
            {
                SelectActTeilnehmer();
                Mouse.OverrideCursor = null;
            }), System.Windows.Threading.DispatcherPriority.Background);
        }
    }

    /// <summary>
    /// Verhindert die Weiterverarbeitung der Rücktaste.
    /// </summary>
    /// <param name="sender">Filterfeld</param>
    /// <param name="e">KeyEventArgs</param>
    private void DelKeyStop(object sender, KeyEventArgs e)
    {
        if (e.Key == Key.Back) e.Handled = true;
    }

    /// <summary>
    /// Blendet mit F12 den Zeitraumfilter ein bzw. aus.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void TeilnehmerFilter_KeyDown(object sender, KeyEventArgs e)
    {
        if (e.Key == Key.F12)
        {
            TnFilterListe.ShowZeitraum = !TnFilterListe.ShowZeitraum;
        }
    }

    /// <summary>
    /// Logik um den DateRangeEdit auf kein Datum zu setzen, wenn in dem DateRangeEdit der Wert auf Löschen gesetzt wurde.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void Zeitraum_EditValueChanging(object sender, EditValueChangingEventArgs e)
    {
        // Only a clear on the editor itself, from a set period to null, is intercepted; the change
        // is cancelled and both ends are set to null instead, so the bound period keeps an object
        // with empty dates.
        if (e.Source != sender || e.NewValue != null || !(e.OldValue is ZeitraumType))
        {
            return;
        }

        e.IsCancel = true;
        e.Handled = true;

        Raldero.Components.Editors.DateRangeEdit rangeEdit = (Raldero.Components.Editors.DateRangeEdit)sender;
        rangeEdit.SetCurrentValue(Raldero.Components.Editors.DateRangeEdit.EditValueStartProperty, null);
        rangeEdit.SetCurrentValue(Raldero.Components.Editors.DateRangeEdit.EditValueEndProperty, null);
    }

    /// <summary>
    /// Löst das Ereignis PropertyChanged dieses Steuerelements aus.
    /// </summary>
    /// <param name="propertyname">Eigenschaftsname für das Ereignis PropertyChanged.</param>
    public void Changed(string propertyname)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyname));
    }

    public event PropertyChangedEventHandler PropertyChanged;

    private void PopUpOpened(object Sender, EventArgs E)
    {
    }

    public static ConditionCommand ChangeRefNrColumnCommand { get; set; }

    public static ConditionCommand UpdateCommand { get; set; }

    public static RelayCommand<string> ActionCommand { get; set; }
    private readonly DelayedProcess<Popup> ClosePopUp;

    /// <summary>
    /// Releases the mouse capture when the pointer is more than 5 pixels outside the captured
    /// element; otherwise checks again after the delay while the popup stays open.
    /// </summary>
    private void CheckPopUpMouseCapture(Popup Pop)
    {
        if (Mouse.Captured is FrameworkElement Mouseel && Pop.IsOpen)
        {
            var PosinMouseel = Mouse.GetPosition(Mouseel);

            if (PosinMouseel.X < -5 || PosinMouseel.Y < -5 || PosinMouseel.X > Mouseel.ActualWidth - 5 || PosinMouseel.Y > Mouseel.ActualHeight - 5)
            {
                Mouse.Capture(null);
            }
            else
            {
                ClosePopUp?.StartWith(Pop);
            }
        }
    }

    private void BoxOpen(object sender, RoutedEventArgs e)
    {
        BoxOpen();
    }

    private void BoxClosed(object sender, ClosePopupEventArgs e)
    {
        BoxClosed();
    }

    /// <summary>
    /// Wird angewendet, wenn ein einzelner Datensatz in der Gruppentabelle angeklickt wird.
    /// </summary>
    public static RelayCommand<MouseButtonEventArgs> ApplyGroupSingleLookUpRowCommand { get; set; }

    /// <summary>
    /// Ruft die Methode ApplyGroupFilterChanges() in der TnFilterListe-Klasse auf, um die entsprechenden Gruppeneinträge zu ändern.
    /// </summary>
    /// <param name="sender">GruppenBox</param>
    /// <param name="e">ClosePopupEventArgs</param>
    private void GruppenBoxClosed(object sender, ClosePopupEventArgs e)
    {
        TnFilterListe.ApplyGroupFilterChanges();
        
        BoxClosed();
    }

    /// <summary>
    /// Wird angewendet, wenn ein einzelner Datensatz in der Standorttabelle angeklickt wird.
    /// </summary>
    public static RelayCommand<MouseButtonEventArgs> ApplyStandortSingleLookUpRowCommand { get; set; }

    /// <summary>
    /// Ruft die Methode ApplyStandortFilterChanges() in der TnFilterListe-Klasse auf, um die entsprechenden Standorteinträge zu ändern.
    /// </summary>
    /// <param name="sender">StandortBox</param>
    /// <param name="e">ClosePopupEventArgs</param>
    private void StandortBoxClosed(object sender, ClosePopupEventArgs e)
    {
        TnFilterListe.ApplyStandortFilterChanges();
        BoxClosed();
    }

    /// <summary>
    /// Wird angewendet, wenn ein einzelner Datensatz in der Auftragstabelle angeklickt wird.
    /// </summary>
    public static RelayCommand<MouseButtonEventArgs> ApplyAuftragSingleLookUpRowCommand { get; set; }

    /// <summary>
    /// Ruft die Methode ApplyAuftragFilterChanges() in der TnFilterListe-Klasse auf, um die entsprechenden Auftragseinträge zu ändern.
    /// </summary>
    /// <param name="sender">AufträgeBox</param>
    /// <param name="e">ClosePopupEventArgs</param>
    private void AufträgeBoxClosed(object sender, ClosePopupEventArgs e)
    {
        TnFilterListe.ApplyAuftragFilterChanges();
        BoxClosed();
    }

    /// <summary>
    /// Setzt ein bestimmtes Filterfeld, je nachdem welcher Button dafür angeklickt wurde, zurück.
    /// </summary>
    /// <param name="sender">Button für Gruppen, Standort oder Aufträge</param>
    /// <param name="e">RoutedEventArgs</param>
    private void ClearLookUpClick(object sender, RoutedEventArgs e)
    {
        if (sender is Button clear)
        {
            switch (clear.CommandParameter as string)
            {
                case "Groups":
                    {
                        TnFilterListe.ClearGroupsFilter();
                        break;
                    }

                case "Standorte":
                    {
                        TnFilterListe.ClearStandorteFilter();
                        break;
                    }

                case "Aufträge":
                    {
                        TnFilterListe.ClearAufträgeFilter();
                        break;
                    }
                default:
                    throw new System.NotSupportedException();
            }
        }
    }

    public class FilterModeChangedEventArgs : EventArgs
    {
        public PersonenFilterMode NewFilterMode;
    }

    public delegate void FilterModeChangedEventHandler(object sender, FilterModeChangedEventArgs e);
}
