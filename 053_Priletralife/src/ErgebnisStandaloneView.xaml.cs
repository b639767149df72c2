/*
 * Hosts a result editor for one order: it works out the order type, either from OverrideAuftragMT
 * or by loading the order's Typ from the database by AuftragID, and then navigates the inner
 * PART_ErgebnisView with that type. Host values for TnGeschlecht, IsInMultiMode and NeedsReason
 * are forwarded to ViewModel.DataItem whenever one exists. InitializeView applies them again after
 * the editor is created, so the host may set them before or after the order. Ergebnis is mirrored
 * into ViewModel.BoundErgebnis. HasChanges and SetChanges let a caller ask whether any tracked
 * field was edited and copy just the edited fields onto a record.
 */
using DevExpress.Xpf.WindowsUI.Navigation;
using Raldero.Types.Enums;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Ziele;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life;

/// <summary>
/// Interaktionslogik für ErgebnisStandaloneView.xaml
/// </summary>
public partial class ErgebnisStandaloneView : UserControl, IErgebnisChange
{
    /// <summary>
    /// Same instance as DataContext; the property callbacks below reach the editor through its
    /// DataItem.
    /// </summary>
    internal ErgebnisStandaloneViewModel ViewModel;

    public ErgebnisStandaloneView()
    {
        // Assigned before InitializeComponent so XAML bindings resolve against this view model
        // from the first load.
        DataContext = ViewModel = new();
        InitializeComponent();
    }

    /// <summary>
    /// Has no change callback, so changing it starts no logic in this class.
    /// </summary>
    public static readonly DependencyProperty IsActiveProperty = DependencyProperty.Register(nameof(IsActive), typeof(bool), typeof(ErgebnisStandaloneView), new PropertyMetadata(true));

    public bool IsActive
    {
        get => (bool)GetValue(IsActiveProperty);
        set => SetValue(IsActiveProperty, value);
    }

    /// <summary>
    /// Read only inside InitializeView as LabelIsVerticalAligned; its callback has an empty body,
    /// so a later change has no effect until the view is initialized again.
    /// </summary>
    public static readonly DependencyProperty IsVerticalAlignedProperty = DependencyProperty.Register(nameof(IsVerticalAligned), typeof(bool), typeof(ErgebnisStandaloneView), new PropertyMetadata(false, IsVerticalAlignedChanged));

    public bool IsVerticalAligned
    {
        get => (bool)GetValue(IsVerticalAlignedProperty);
        set => SetValue(IsVerticalAlignedProperty, value);
    }

    private static void IsVerticalAlignedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
    }

    public static readonly DependencyProperty OverrideAuftragMTProperty = DependencyProperty.Register(nameof(OverrideAuftragMT), typeof(Auftragstyp?), typeof(ErgebnisStandaloneView), new PropertyMetadata(null, OverrideAuftragMTChanged));

    public Auftragstyp? OverrideAuftragMT
    {
        get => (Auftragstyp?)GetValue(OverrideAuftragMTProperty);
        set => SetValue(OverrideAuftragMTProperty, value);
    }

    /// <summary>
    /// Chooses how to rebuild the editor: a non-null override navigates with that type, and
    /// clearing the override falls back to the stored order. Example: override cleared while
    /// AuftragID is 7 loads the type of order 7; with AuftragID 0 nothing is rebuilt.
    /// </summary>
    private static void OverrideAuftragMTChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        ErgebnisStandaloneView view = (ErgebnisStandaloneView)d;

        if (e.NewValue == null && view.AuftragID > 0)
        {
            view.InitializeView(false);
        }
        if (e.NewValue != null)
        {
            view.InitializeView(true);
        }
    }

    /// <summary>
    /// Set only by InitializeView, which hands the navigated DataItem to the host.
    /// </summary>
    public static readonly DependencyProperty ErgebnisViewModelProperty = DependencyProperty.Register(nameof(ErgebnisViewModel), typeof(ErgebnisViewModelBase), typeof(ErgebnisStandaloneView), new PropertyMetadata(null));

    public ErgebnisViewModelBase ErgebnisViewModel
    {
        get => (ErgebnisViewModelBase)GetValue(ErgebnisViewModelProperty);
        set => SetValue(ErgebnisViewModelProperty, value);
    }

    public static readonly DependencyProperty TnGeschlechtProperty = DependencyProperty.Register(nameof(TnGeschlecht), typeof(Geschlecht), typeof(ErgebnisStandaloneView), new PropertyMetadata(Geschlecht.Unbekannt, TnGeschlechtChanged));

    public Geschlecht TnGeschlecht
    {
        get => (Geschlecht)GetValue(TnGeschlechtProperty);
        set => SetValue(TnGeschlechtProperty, value);
    }

    private static void TnGeschlechtChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        ErgebnisStandaloneView view = (ErgebnisStandaloneView)d;

        // Without a DataItem the value is not lost: InitializeView copies TnGeschlecht later.
        if (view.ViewModel.DataItem != null)
        {
            view.ViewModel.DataItem.TnGeschlecht = (Geschlecht)e.NewValue;
        }
    }

    public static readonly DependencyProperty IsInMultiModeProperty = DependencyProperty.Register(nameof(IsInMultiMode), typeof(bool), typeof(ErgebnisStandaloneView), new PropertyMetadata(false, IsInMultiModeChanged));

    public bool IsInMultiMode
    {
        get => (bool)GetValue(IsInMultiModeProperty);
        set => SetValue(IsInMultiModeProperty, value);
    }

    private static void IsInMultiModeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        ErgebnisStandaloneView view = (ErgebnisStandaloneView)d;

        if (view.ViewModel.DataItem != null)
        {
            view.ViewModel.DataItem.IsInMultiMode = (bool)e.NewValue;
        }
    }

    public static readonly DependencyProperty ErgebnisProperty = DependencyProperty.Register(nameof(Ergebnis), typeof(Massnahmeergebnisse), typeof(ErgebnisStandaloneView), new PropertyMetadata(null, ErgebnisChanged));

    public Massnahmeergebnisse Ergebnis
    {
        get => (Massnahmeergebnisse)GetValue(ErgebnisProperty);
        set => SetValue(ErgebnisProperty, value);
    }

    /// <summary>
    /// Null is also passed on, so BoundErgebnis is cleared together with Ergebnis.
    /// </summary>
    private static void ErgebnisChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        ((ErgebnisStandaloneView)d).ViewModel.BoundErgebnis = (Massnahmeergebnisse)e.NewValue;

        // The obsolete-field check needs a TeilnahmeverlaufID, so it runs only for a non-null
        // record.
        if (e.NewValue != null)
        {
            ((ErgebnisStandaloneView)d).CheckObsoleteFields(((Massnahmeergebnisse)e.NewValue).TeilnahmeverlaufID);
        }
    }

    public static readonly DependencyProperty NeedsReasonProperty = DependencyProperty.Register(nameof(NeedsReason), typeof(bool), typeof(ErgebnisStandaloneView), new PropertyMetadata(false, NeedsReasonChanged));

    public bool NeedsReason
    {
        get => (bool)GetValue(NeedsReasonProperty);
        set => SetValue(NeedsReasonProperty, value);
    }

    private static void NeedsReasonChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        // The flag is inverted: NeedsReason true sets AllowEmptyReason false.
        if (((ErgebnisStandaloneView)d).ViewModel.DataItem != null)
        {
            ((ErgebnisStandaloneView)d).ViewModel.DataItem.AllowEmptyReason = !(bool)e.NewValue;
        }
    }

    /// <summary>
    /// The default 0 means no order, and AuftragIDChanged ignores it.
    /// </summary>
    public static readonly DependencyProperty AuftragIDProperty = DependencyProperty.Register(nameof(AuftragID), typeof(int), typeof(ErgebnisStandaloneView), new PropertyMetadata(0, AuftragIDChanged));

    public int? AuftragID
    {
        get => (int?)GetValue(AuftragIDProperty);
        set => SetValue(AuftragIDProperty, value);
    }

    private static void AuftragIDChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        ErgebnisStandaloneView view = (ErgebnisStandaloneView)d;

        // Convert.ToInt32 turns a null value into 0, so null, 0 and negative IDs trigger no load.
        if (Convert.ToInt32(e.NewValue) > 0)
        {
            // While an override is set, the override decides the type, so a new AuftragID does not
            // rebuild the editor.
            if (!view.OverrideAuftragMT.HasValue)
            {
                view.InitializeView(false);
            }
        }
    }

    /// <summary>
    /// IsOverride true takes the type from OverrideAuftragMT; false loads it from the order in
    /// AuftragID.
    /// </summary>
    private void InitializeView(bool IsOverride)
    {
        using QlDataContext QlModel = ConnectionManager.NewDataContext(ContainerName: nameof(InitializeView));

        // Single throws when no order or more than one order has this ID, so the false branch
        // needs an existing AuftragID.
        Auftragstyp eintritt;

        if (IsOverride)
        {
            eintritt = OverrideAuftragMT.Value;
        }
        else
        {
            eintritt = ZieleKompetenzenPage.GetAuftragTyp(QlModel.Auftraege.Where(ad => ad.ID == AuftragID).Select(ad => ad.Typ).Single());
        }

        // The navigation parameter carries the type and the label alignment; this control is the
        // source of the event.
        NavigationEventArgs args = new(this, null, new ErgebnisNavigationParameter { AuftragTyp = eintritt, LabelIsVerticalAligned = IsVerticalAligned });
        PART_ErgebnisView.NavigatedTo(args);

        // Read after NavigatedTo so the host receives the DataItem that exists after navigation.
        ErgebnisViewModel = ViewModel.DataItem;
        ViewModel.AuftragID = AuftragID;

        // Values set before the editor existed are passed on to the new DataItem.
        if (ViewModel.DataItem != null)
        {
            // Repeats what the property callbacks skipped while DataItem was still null.
            ViewModel.DataItem.AllowEmptyReason = !NeedsReason;
            ViewModel.DataItem.TnGeschlecht = TnGeschlecht;
            ViewModel.DataItem.IsInMultiMode = IsInMultiMode;
        }

        // When Ergebnis was set before the editor existed, the earlier check found no matching
        // view model, so it runs again here.
        if (Ergebnis != null)
        {
            CheckObsoleteFields(Ergebnis.TeilnahmeverlaufID);
        }
    }

    /// <summary>
    /// Callers do not await it; it does work only when ErgebnisViewModel is an
    /// ErgebnisGesamtViewModel.
    /// </summary>
    private async void CheckObsoleteFields(int TeilnahmeverlaufID)
    {
        if (ErgebnisViewModel is ErgebnisGesamtViewModel g)
        {
            await g.CheckObsoleteFieldsAsync(TeilnahmeverlaufID);
        }
    }

    /// <summary>
    /// ORs every change flag of DataItem and stops at the first true one; DataItem is read without
    /// a null check, so the editor must have been created.
    /// </summary>
    public bool HasChanges()
    {
        bool _HasChanges =
            ViewModel.DataItem.ChangeMassnahmzielErreicht ||
            ViewModel.DataItem.ChangeZielNichtErreichtGrund ||
            ViewModel.DataItem.ChangeBeendigungsgrundID ||
            ViewModel.DataItem.ChangeVerbleibsgrundID ||
            ViewModel.DataItem.ChangeVermittlungsart ||
            ViewModel.DataItem.ChangeVermittlungDatum ||
            ViewModel.DataItem.ChangeVermittlungBetriebID ||
            ViewModel.DataItem.ChangeVermittlungBegruendung ||
            ViewModel.DataItem.ChangeTaetigkeit ||
            ViewModel.DataItem.ChangeAussagenVerbleib ||
            ViewModel.DataItem.ChangeVermittlungWirksamAb ||
            ViewModel.DataItem.ChangeAussagenVermittlungsfaehigkeit ||
            ViewModel.DataItem.ChangeKurzbeurteilung ||
            ViewModel.DataItem.ChangeEsf ||
            ViewModel.DataItem.ChangeEW ||
            ViewModel.DataItem.ChangeVermittlungArbeitszeitform ||
            ViewModel.DataItem.ChangeVermittlungAusbildungsform ||
            ViewModel.DataItem.ChangeVermittlungAuftragstyp ||
            ViewModel.DataItem.ChangeBool1 ||
            ViewModel.DataItem.ChangeBool2 ||
            ViewModel.DataItem.ChangeBool3 ||
            ViewModel.DataItem.ChangeString1 ||
            ViewModel.DataItem.ChangeString2 ||
            ViewModel.DataItem.ChangeString3 ||
            ViewModel.DataItem.ChangeErgebnis;
        return _HasChanges;
    }

    /// <summary>
    /// Copies a field only when its flag is set, so fields the user did not touch keep the record's
    /// values; a null record is a no-op.
    /// </summary>
    public void SetChanges(Massnahmeergebnisse Ergebnis)
    {
        if (Ergebnis != null)
        {
            if (ViewModel.DataItem.ChangeMassnahmzielErreicht) Ergebnis.MassnahmzielErreicht = ViewModel.DataItem.Zielerreichung;
            if (ViewModel.DataItem.ChangeZielNichtErreichtGrund) Ergebnis.ZielNichtErreichtGrund = ViewModel.DataItem.GrundNichterreichung;
            if (ViewModel.DataItem.ChangeBeendigungsgrundID) Ergebnis.BeendigungsgrundID = ViewModel.DataItem.BeendigungsgrundID;
            if (ViewModel.DataItem.ChangeVerbleibsgrundID) Ergebnis.VerbleibsgrundID = ViewModel.DataItem.VerbleibsgrundID;
            // Vermittlungsart is stored on the record as a nullable int.
            if (ViewModel.DataItem.ChangeVermittlungsart) Ergebnis.Vermittlungsart = (int?)ViewModel.DataItem.Vermittlungsart;
            if (ViewModel.DataItem.ChangeVermittlungDatum) Ergebnis.VermittlungDatum = ViewModel.DataItem.VermittlungDatum;
            if (ViewModel.DataItem.ChangeVermittlungBetriebID) Ergebnis.VermittlungBetriebID = ViewModel.DataItem.VermittlungBetriebID;
            if (ViewModel.DataItem.ChangeVermittlungBegruendung) Ergebnis.VermittlungBegruendung = ViewModel.DataItem.VermittlungBegruendung;
            if (ViewModel.DataItem.ChangeTaetigkeit) Ergebnis.Taetigkeit = ViewModel.DataItem.Taetigkeit;
            if (ViewModel.DataItem.ChangeAussagenVerbleib) Ergebnis.AussagenVerbleib = ViewModel.DataItem.AussagenVerbleib;
            if (ViewModel.DataItem.ChangeVermittlungWirksamAb) Ergebnis.VermittlungWirksamAb = ViewModel.DataItem.VermittlungWirksamAb;
            if (ViewModel.DataItem.ChangeAussagenVermittlungsfaehigkeit) Ergebnis.AussagenVermittlungsfaehigkeit = ViewModel.DataItem.AussagenVermittlungsfaehigkeit;
            if (ViewModel.DataItem.ChangeKurzbeurteilung) Ergebnis.Kurzbeurteilung = ViewModel.DataItem.Kurzbeurteilung;
            // One flag covers all four ESF fields, which are copied together.
            if (ViewModel.DataItem.ChangeEsf)
            {
                Ergebnis.EsfArbeitssuchend = ViewModel.DataItem.EsfArbeitssuchend;
                Ergebnis.EsfBildung = ViewModel.DataItem.EsfBildung;
                Ergebnis.EsfQualifizierung = ViewModel.DataItem.EsfQualifizierung;
                Ergebnis.EsfArbeit = ViewModel.DataItem.EsfArbeit;
            }
            if (ViewModel.DataItem.ChangeEW) Ergebnis.RvEW = ViewModel.DataItem.RvEW;
            if (ViewModel.DataItem.ChangeVermittlungArbeitszeitform) Ergebnis.VermittlungArbeitszeitform = ViewModel.DataItem.VermittlungArbeitszeitform;
            if (ViewModel.DataItem.ChangeVermittlungAusbildungsform) Ergebnis.VermittlungAusbildungsform = ViewModel.DataItem.VermittlungAusbildungsform;
            if (ViewModel.DataItem.ChangeVermittlungAuftragstyp) Ergebnis.VermittlungAuftragstyp = ViewModel.DataItem.VermittlungAuftragstyp;
            if (ViewModel.DataItem.ChangeBool1) Ergebnis.Bool1 = ViewModel.DataItem.Bool1;
            if (ViewModel.DataItem.ChangeBool2) Ergebnis.Bool2 = ViewModel.DataItem.Bool2;
            if (ViewModel.DataItem.ChangeBool3) Ergebnis.Bool3 = ViewModel.DataItem.Bool3;
            if (ViewModel.DataItem.ChangeString1) Ergebnis.String1 = ViewModel.DataItem.String1;
            if (ViewModel.DataItem.ChangeString2) Ergebnis.String2 = ViewModel.DataItem.String2;
            if (ViewModel.DataItem.ChangeString3) Ergebnis.String3 = ViewModel.DataItem.String3;
            if (ViewModel.DataItem.ChangeErgebnis) Ergebnis.Ergebnis = ViewModel.DataItem.Ergebnis;
        }
    }

    /// <summary>
    /// Hands the bound Ergebnis to the editor's WriteCurrentValues; nothing happens while no
    /// DataItem exists.
    /// </summary>
    internal void WriteCurrentErgebnisValues()
    {
        if (ViewModel.DataItem != null)
        {
            ViewModel.DataItem.WriteCurrentValues(this.Ergebnis);
        }
    }
}
