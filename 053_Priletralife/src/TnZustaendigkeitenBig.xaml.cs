/*
 * Shows a list of entries taken from DataContext and runs five routed commands on them: add, edit,
 * primary edit, delete and copy. The entries are ZustaendigkeitenBase subtypes, or
 * ZuständigkeitenViewModel objects that wrap one through DbEntry. When EditInControl is true, Add
 * and Edit change the bound IList<TeilnehmerZustaendigkeiten> and the EditZuständigkeit selection
 * here. Otherwise they raise typed events, plus ActionRequired, so the host does the work. Delete
 * only marks the entry's TechDaten as deleted after a Yes answer, then raises DataChanged and
 * ActionRequired and refreshes the view. On layout the control moves its CommandBindings to the
 * nearest BasePage ancestor, so the page serves those commands from then on.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using Priletra.emaw.Core;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Pages.Teilnehmer.TnVerlauf;
using Priletra.Resources;

#nullable disable
namespace Priletra.life;

public partial class TnZustaendigkeitenBig : UserControl, INotifyPropertyChanged
{
    /// <summary>
    /// Each command name holds three pipe-separated parts: an identifier, a caption and a
    /// description. The owner type is this control.
    /// </summary>
    public static RoutedCommand AddCommand = new RoutedCommand("Zuständigkeiten_ADD|Zuständigkeit hinzufügen|Fügt eine neue Zuständigkeit hinzu.", typeof(TnZustaendigkeitenBig));
    public static RoutedCommand EditCommand = new RoutedCommand("Zuständigkeiten_EDIT|Zuständigkeit bearbeiten|Ermöglicht das bearbeiten einer Zuständigkeit", typeof(TnZustaendigkeitenBig));
    /// <summary>
    /// Add, Edit and Delete call this command's CanExecute on this element as a permission check.
    /// It decides who may add, edit or delete entries whose Zustaendigkeit has InternArt 1.
    /// </summary>
    public static RoutedCommand EditPBCommand = new RoutedCommand("Zuständigkeiten_PBEDIT|Primären Betreuer bearbeiten|Ermöglicht das bearbeiten der Zuständigkeit des Primärenbetreuers (gilt nur wenn der Benutzer die Berechtigung besitzt Zuständigkeiten zu ändern)", typeof(TnZustaendigkeitenBig));
    public static RoutedCommand DeleteCommand = new RoutedCommand("Zuständigkeiten_DEL|Zuständigkeit löschen|Ermöglicht das Löschen einer Zuständigkeit", typeof(TnZustaendigkeitenBig));
    public static RoutedCommand CopyCommand = new RoutedCommand("Zuständigkeiten_COPY|Zuständigkeit kopieren|Überträgt die Zuständigkeit auf andere Objekte.", typeof(TnZustaendigkeitenBig));
    /// <summary>
    /// Defaults to false, so Add and Edit are passed to subscribers by events unless a host sets
    /// this property.
    /// </summary>
    public static readonly DependencyProperty EditInControlProperty = DependencyProperty.Register(nameof (EditInControl), typeof (bool), typeof (TnZustaendigkeitenBig), new PropertyMetadata((object) false));
    /// <summary>
    /// Defaults to an empty array. In-control Add calls Single on a filter of this collection, so
    /// it throws unless exactly one item matches the InternArt it looks for.
    /// </summary>
    public static readonly DependencyProperty ZuständigkeitenProperty = DependencyProperty.Register(nameof (Zuständigkeiten), typeof (IEnumerable<Zustaendigkeiten>), typeof (TnZustaendigkeitenBig), new PropertyMetadata((object) Array.Empty<Zustaendigkeiten>()));
    /// <summary>
    /// Defaults to true. While true, DeleteCommand_CanExecute refuses to remove the last active
    /// InternArt 1 entry.
    /// </summary>
    public static readonly DependencyProperty BetreuerNeededProperty = DependencyProperty.Register(nameof (BetreuerNeeded), typeof (bool), typeof (TnZustaendigkeitenBig), new PropertyMetadata((object) true));
    /// <summary>
    /// The change callback keeps CopyButtonVisibility in step with this flag.
    /// </summary>
    public static readonly DependencyProperty CopyAvaibleProperty = DependencyProperty.Register(nameof (CopyAvaible), typeof (bool), typeof (TnZustaendigkeitenBig), new PropertyMetadata((object) false, new PropertyChangedCallback(TnZustaendigkeitenBig.CopyAvaibleChanged)));
    public static readonly DependencyProperty CopyButtonVisibilityProperty = DependencyProperty.Register(nameof (CopyButtonVisibility), typeof (Visibility), typeof (TnZustaendigkeitenBig), new PropertyMetadata((object) Visibility.Collapsed));
    /// <summary>
    /// Backing field for EditZuständigkeit. It holds the entry being edited inside the control, or
    /// null.
    /// </summary>
    private ZustaendigkeitenBase _EditZuständigkeit;

    /// <summary>
    /// Raised after Copy, after every Edit that does not throw, after a confirmed Delete, and after
    /// Add when EditInControl is false. It is raised alongside the more specific event.
    /// </summary>
    public event TnZustaendigkeitenBig.ActionRequiredEventHandler ActionRequired;

    /// <summary>
    /// Reports the command as always enabled. FakeCommandExecuted, which goes with it, does nothing
    /// when run.
    /// </summary>
    private void FakeCommandCanExecute(object sender, CanExecuteRoutedEventArgs e) => e.CanExecute = true;

    private void FakeCommandExecuted(object sender, ExecutedRoutedEventArgs e)
    {
    }

    /// <summary>
    /// Raised only by a confirmed Delete, after the TechDaten deletion fields are set.
    /// </summary>
    public event TnZustaendigkeitenBig.DataChangedEventHandler DataChanged;

    public event TnZustaendigkeitenBig.EditRequiredEventHandler EditRequired;

    public event TnZustaendigkeitenBig.EditMedDatRequiredEventHandler EditMedDatRequired;

    public event TnZustaendigkeitenBig.EditAuftragRequiredEventHandler EditAuftragRequired;

    public event TnZustaendigkeitenBig.EditVertragRequiredEventHandler EditVertragRequired;

    public event TnZustaendigkeitenBig.EditGruppeRequiredEventHandler EditGruppeRequired;

    public event TnZustaendigkeitenBig.EditRequiredBaseEventHandler EditRequiredBase;

    public event TnZustaendigkeitenBig.AddRequiredEventHandler AddRequired;

    public event TnZustaendigkeitenBig.CopyRequiredEventHandler CopyRequired;

    /// <summary>
    /// Subscribes to LayoutUpdated to move the command bindings. It also subscribes to
    /// DataContextChanged and Loaded so that KeineZuständigkeit is announced again.
    /// </summary>
    public TnZustaendigkeitenBig()
    {
        this.InitializeComponent();
        // LayoutUpdated fires on every layout pass. LayoutUpd returns at once after its first
        // successful move, because the control's CommandBindings are then empty.
        this.LayoutUpdated += new EventHandler(this.LayoutUpd);
        this.DataContextChanged += new DependencyPropertyChangedEventHandler(this.TnZustaendigkeitenBig_DataContextChanged);
        this.Loaded += new RoutedEventHandler(this.TnZustaendigkeitenBig_Loaded);
    }

    private void CopyCommand_Executed(object sender, ExecutedRoutedEventArgs e)
    {
        // Accepts the entry itself, or a ZuständigkeitenViewModel whose DbEntry is passed on.
        // CopyRequired and ActionRequired both receive the same entry.
        ZustaendigkeitenBase entry = e.Parameter is ZustaendigkeitenBase ? e.Parameter as ZustaendigkeitenBase : (ZustaendigkeitenBase) ((ZuständigkeitenViewModel) e.Parameter).DbEntry;
        this.CopyRequired?.Invoke(entry);
        ActionRequired?.Invoke(this, new ResponsibilityActionEventArgs(ReponsibilityActions.Copy, entry));
    }

    private void AddCommand_Executed(object sender, ExecutedRoutedEventArgs e)
    {
        if (this.EditInControl)
        {
            // The DataContext itself is tested here, without unwrapping a ListCollectionView as
            // KeineZuständigkeit does. A view-wrapped list therefore reaches the
            // NotImplementedException.
            if (this.DataContext is IList<TeilnehmerZustaendigkeiten>)
            {
                TeilnehmerZustaendigkeiten zustaendigkeiten;
                // With no parameter and the EditPBCommand right, a new entry is built from the
                // single Zustaendigkeiten whose InternArt is 1. This entry gets no Zeitraum.
                if (e.Parameter == null && TnZustaendigkeitenBig.EditPBCommand.CanExecute(e.Parameter, (IInputElement) this))
                    zustaendigkeiten = new TeilnehmerZustaendigkeiten()
                    {
                        Zustaendigkeit = this.Zuständigkeiten.Where<Zustaendigkeiten>((Func<Zustaendigkeiten, bool>) (z =>
                        {
                            int? internArt = z.InternArt;
                            // The & with HasValue means that a null InternArt never matches, even
                            // though GetValueOrDefault would give 0.
                            return internArt.GetValueOrDefault() == 1 & internArt.HasValue;
                        })).Single<Zustaendigkeiten>(),
                        Status = 0
                    };
                else if (e.Parameter == null || ((TeilnehmerZustaendigkeiten) e.Parameter).Zustaendigkeit == this.Zuständigkeiten.Where<Zustaendigkeiten>((Func<Zustaendigkeiten, bool>) (z =>
                {
                    int? internArt = z.InternArt;
                    return internArt.GetValueOrDefault() == 1 & internArt.HasValue;
                })).Single<Zustaendigkeiten>())
                    zustaendigkeiten = new TeilnehmerZustaendigkeiten()
                    {
                        Zustaendigkeit = this.Zuständigkeiten.Where<Zustaendigkeiten>((Func<Zustaendigkeiten, bool>) (z =>
                        {
                            int? internArt = z.InternArt;
                            return internArt.GetValueOrDefault() == 7 & internArt.HasValue;
                        })).Single<Zustaendigkeiten>(),
                        Status = 0,
                        Zeitraum = new ZeitraumType()
                        {
                            Von = new DateTime?(DateTime.Now.Date)
                        }
                    };
                else
                    zustaendigkeiten = new TeilnehmerZustaendigkeiten()
                    {
                        Zustaendigkeit = ((TeilnehmerZustaendigkeiten) e.Parameter).Zustaendigkeit,
                        Status = 0,
                        Zeitraum = new ZeitraumType()
                        {
                            Von = new DateTime?(DateTime.Now.Date)
                        }
                    };
                ((IList<TeilnehmerZustaendigkeiten>) this.DataContext).Add(zustaendigkeiten);
                // The new entry can never equal the current selection, so the toggling setter
                // always selects it here.
                this.EditZuständigkeit = (ZustaendigkeitenBase) zustaendigkeiten;
            }
            else
                throw new NotImplementedException("Der Bearbeitungsmodus im Control wurde für diese Zuständigkeitsart nicht Implementiert.");
        }
        else
        {
            if (this.AddRequired != null)
                this.AddRequired();
            // Add raises ActionRequired without an entry, because the host creates it.
            ActionRequired?.Invoke(this, new ResponsibilityActionEventArgs(ReponsibilityActions.Add));
        }
        // Lets bindings on KeineZuständigkeit see that the list may no longer be empty.
        this.Changed("KeineZuständigkeit");
    }

    private void EditCommand_Executed(object sender, ExecutedRoutedEventArgs e)
    {
        // Any other parameter type, null included, is ignored and raises no event.
        if (e.Parameter is not ZustaendigkeitenBase && e.Parameter is not ZuständigkeitenViewModel)
            return;
        if (this.EditInControl)
        {
            // In-control editing supports only TeilnehmerZustaendigkeiten. A
            // ZuständigkeitenViewModel parameter gets through the check above and then throws
            // here. Editing the selected entry again clears the selection, through the setter.
            if (e.Parameter is TeilnehmerZustaendigkeiten)
                this.EditZuständigkeit = (ZustaendigkeitenBase) e.Parameter;
            else
                throw new NotImplementedException("Der Bearbeitungsmodus im Control wurde für diese Zuständigkeitsart nicht Implementiert.");
        }
        else if (e.Parameter is TeilnehmerZustaendigkeiten || e.Parameter is ZuständigkeitenViewModel)
        {
            // A view model is unwrapped through DbEntry, and the result is cast to
            // TeilnehmerZustaendigkeiten before EditRequired is raised.
            TeilnehmerZustaendigkeiten entry = e.Parameter is ZuständigkeitenViewModel ? (TeilnehmerZustaendigkeiten) ((ZuständigkeitenViewModel) e.Parameter).DbEntry : (TeilnehmerZustaendigkeiten) e.Parameter;
            this.EditRequired?.Invoke(entry);
        }
        else if (e.Parameter is MedDatZuständigkeiten)
            this.EditMedDatRequired?.Invoke((MedDatZuständigkeiten) e.Parameter);
        else if (e.Parameter is AuftraegeZustaendigkeiten)
            this.EditAuftragRequired?.Invoke((AuftraegeZustaendigkeiten) e.Parameter);
        else if (e.Parameter is VerträgeZuständigkeiten)
            this.EditVertragRequired?.Invoke((VerträgeZuständigkeiten) e.Parameter);
        else if (e.Parameter is TeilnehmerfilterZuständigkeiten)
            this.EditGruppeRequired?.Invoke((TeilnehmerfilterZuständigkeiten) e.Parameter);
        else
            this.EditRequiredBase?.Invoke((ZustaendigkeitenBase) e.Parameter);
        // Raised after every branch above that does not throw, in-control editing included. A view
        // model is again reported as its DbEntry.
        ActionRequired?.Invoke(this, new ResponsibilityActionEventArgs(ReponsibilityActions.Edit, e.Parameter is ZuständigkeitenViewModel ? ((ZuständigkeitenViewModel) e.Parameter).DbEntry : (ZustaendigkeitenBase) e.Parameter));
    }

    /// <summary>
    /// The setter toggles. Assigning the entry that is already set resets the property to null, and
    /// assigning any other value replaces it. Both cases raise PropertyChanged.
    /// </summary>
    public ZustaendigkeitenBase EditZuständigkeit
    {
        get => this._EditZuständigkeit;
        set
        {
            if (this._EditZuständigkeit == value)
                this._EditZuständigkeit = (ZustaendigkeitenBase) null;
            else
                this._EditZuständigkeit = value;
            this.Changed(nameof (EditZuständigkeit));
        }
    }

    /// <summary>
    /// Deletion is soft. The entry stays in its collection and only its TechDaten flags change.
    /// </summary>
    private void DeleteCommand_Executed(object sender, ExecutedRoutedEventArgs e)
    {
        if (e.Parameter is not ZustaendigkeitenBase && e.Parameter is not ZuständigkeitenViewModel)
            return;
        ZustaendigkeitenBase zustaendigkeitenBase = e.Parameter is ZuständigkeitenViewModel ? ((ZuständigkeitenViewModel) e.Parameter).DbEntry : (ZustaendigkeitenBase) e.Parameter;
        // Nothing changes if a view model's DbEntry is null or if the dialog answer is anything
        // other than Yes.
        if (zustaendigkeitenBase == null || Raldero.Components.Dialogs.Msg.Show("Zuständigkeit löschen", "Zuständigkeit löschen", "Möchten Sie die gewählte Zuständigkeit <u>löschen</u>?", Raldero.Components.Dialogs.MsgButtons.YesNo, Raldero.Components.Dialogs.MsgIcons.Question, Raldero.Components.Dialogs.MsgResult.None, (Exception) null) != Raldero.Components.Dialogs.MsgResult.Yes)
            return;
        zustaendigkeitenBase.TechDaten.Geloescht = true;
        zustaendigkeitenBase.TechDaten.GeloeschtDatum = new DateTime?(DateTime.Now);
        // The deleting user is recorded as the Acronym of MainModule.ActUser.
        zustaendigkeitenBase.TechDaten.GeloeschtUser = MainModule.ActUser.Acronym;
        this.DataChanged?.Invoke();
        ActionRequired?.Invoke(this, new ResponsibilityActionEventArgs(ReponsibilityActions.Delete, zustaendigkeitenBase));
        // Refresh runs after the events so the list view and KeineZuständigkeit reflect the new
        // deletion flag.
        this.Refresh();
    }

    private void CopyCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = this.CopyAvaible;
    }

    private void AddCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e) => e.CanExecute = true;

    /// <summary>
    /// A null parameter disables Edit. With the EditPBCommand right, every entry can be edited.
    /// Without it, entries whose Zustaendigkeit has InternArt 1 are blocked. A missing InternArt
    /// maps to -1 and counts as editable, and a missing Zustaendigkeit disables Edit.
    /// </summary>
    private void EditCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        if (e.Parameter != null)
        {
            if (TnZustaendigkeitenBig.EditPBCommand.CanExecute(e.Parameter, (IInputElement) this))
                e.CanExecute = true;
            else if (e.Parameter is ZustaendigkeitenBase && ((ZustaendigkeitenBase) e.Parameter).Zustaendigkeit != null)
                e.CanExecute = ((ZustaendigkeitenBase) e.Parameter).Zustaendigkeit.InternArt.GetValueOrDefault(-1) != 1;
            else if (e.Parameter is ZuständigkeitenViewModel && ((ZuständigkeitenViewModel) e.Parameter).Zustaendigkeit != null)
                e.CanExecute = ((ZuständigkeitenViewModel) e.Parameter).Zustaendigkeit.InternArt.GetValueOrDefault(-1) != 1;
            else
                e.CanExecute = false;
        }
        else
            e.CanExecute = false;
    }

    /// <summary>
    /// Applies only to TeilnehmerZustaendigkeiten, directly or through a view model. Every other
    /// non-null parameter can be deleted.
    /// </summary>
    private void DeleteCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        if (e.Parameter is TeilnehmerZustaendigkeiten || e.Parameter is ZuständigkeitenViewModel)
        {
            TeilnehmerZustaendigkeiten entry = e.Parameter is ZuständigkeitenViewModel ? 
                (TeilnehmerZustaendigkeiten) ((ZuständigkeitenViewModel) e.Parameter).DbEntry : 
                (TeilnehmerZustaendigkeiten) e.Parameter;
            // The entry needs a Zustaendigkeit. It can then be deleted if it is not InternArt 1,
            // or BetreuerNeeded is false, or it is already deleted, or another active InternArt 1
            // entry exists. An InternArt 1 entry additionally needs the EditPBCommand right. For
            // example, with BetreuerNeeded true and one active InternArt 1 entry in its
            // Teilnahmeverlauf, Delete is disabled; with two, each entry can be deleted given that
            // right.
            e.CanExecute = entry != null
                           && entry.Zustaendigkeit != null
                           && (!entry.Zustaendigkeit.InternArt.HasValue
                               || entry.Zustaendigkeit.InternArt.Value != 1
                               || !this.BetreuerNeeded
                               || entry.TechDaten.Geloescht
                               || (entry.Teilnahmeverlauf != null
                                   && entry.Teilnahmeverlauf.Zustaendigkeiten.Where((Func<TeilnehmerZustaendigkeiten, bool>) (a =>
                                   {
                                       // Entries without a Zustaendigkeit, and deleted entries,
                                       // are left out of the count of active InternArt 1 entries.
                                       if (a.Zustaendigkeit != null)
                                       {
                                           Nullable<int> internArt = a.Zustaendigkeit.InternArt;
                                           int num = 1;
                                           return internArt.GetValueOrDefault() == num & internArt.HasValue && !a.TechDaten.Geloescht;
                                       } else
                                           return false;
                                   })).Count<TeilnehmerZustaendigkeiten>() > 1 ||
                                   entry.Teilnahmeverlauf == null && 
                                   entry.Zustaendigkeit.TeilnehmerZustaendigkeiten.OfType<TeilnehmerZustaendigkeiten>()
                                       .Where<TeilnehmerZustaendigkeiten>(a => !a.TechDaten.Geloescht && a.TeilnahmeverlaufID == entry.TeilnahmeverlaufID).Count<TeilnehmerZustaendigkeiten>() > 1))
                                      ? (entry.Zustaendigkeit.InternArt.GetValueOrDefault(-1) == 1 ? TnZustaendigkeitenBig.EditPBCommand.CanExecute((object) e.Parameter, (IInputElement) this) : true) : false;
        }
        else
            e.CanExecute = e.Parameter != null;
    }

    /// <summary>
    /// True when the bound list holds no entry whose TechDaten is not deleted. The list types are
    /// tested in order, after a ListCollectionView is unwrapped to its source. A null or unknown
    /// DataContext gives false.
    /// </summary>
    public bool KeineZuständigkeit
    {
        get
        {
            object dataContext = this.DataContext;
            if (this.DataContext is ListCollectionView)
                dataContext = ((ListCollectionView) this.DataContext).SourceCollection;
            if (dataContext is IList<TeilnehmerZustaendigkeiten>)
                return !((IEnumerable<TeilnehmerZustaendigkeiten>) (IList<TeilnehmerZustaendigkeiten>) dataContext).Where<TeilnehmerZustaendigkeiten>(x => !x.TechDaten.Geloescht).Any<TeilnehmerZustaendigkeiten>();
            if (dataContext is IList<MedDatZuständigkeiten>)
                return !((IEnumerable<MedDatZuständigkeiten>) (IList<MedDatZuständigkeiten>) dataContext).Where<MedDatZuständigkeiten>(x => !x.TechDaten.Geloescht).Any<MedDatZuständigkeiten>();
            if (dataContext is IList<AuftraegeZustaendigkeiten>)
                return !((IEnumerable<AuftraegeZustaendigkeiten>) (IList<AuftraegeZustaendigkeiten>) dataContext).Where<AuftraegeZustaendigkeiten>(x => !x.TechDaten.Geloescht).Any<AuftraegeZustaendigkeiten>();
            if (dataContext is IList<VerträgeZuständigkeiten>)
                return !((IEnumerable<VerträgeZuständigkeiten>) (IList<VerträgeZuständigkeiten>) dataContext).Where<VerträgeZuständigkeiten>(x => !x.TechDaten.Geloescht).Any<VerträgeZuständigkeiten>();
            if (dataContext is IList<TeilnehmerfilterZuständigkeiten>)
                return !((IEnumerable<TeilnehmerfilterZuständigkeiten>) (IList<TeilnehmerfilterZuständigkeiten>) dataContext).Where<TeilnehmerfilterZuständigkeiten>(x => !x.TechDaten.Geloescht).Any<TeilnehmerfilterZuständigkeiten>();
            if (dataContext is IList<ZustaendigkeitenBase>)
                return !((IEnumerable<ZustaendigkeitenBase>) (IList<ZustaendigkeitenBase>) dataContext).Where<ZustaendigkeitenBase>(x => !x.TechDaten.Geloescht).Any<ZustaendigkeitenBase>();
            return dataContext is IList<ZuständigkeitenViewModel> && !((IEnumerable<ZuständigkeitenViewModel>) (IList<ZuständigkeitenViewModel>) dataContext).Where<ZuständigkeitenViewModel>(x => !x.TechDaten.Geloescht).Any<ZuständigkeitenViewModel>();
        }
    }

    /// <summary>
    /// The ItemCollection is re-evaluated so that the list shows the changed entries again.
    /// Bindings to KeineZuständigkeit are then notified.
    /// </summary>
    public void Refresh()
    {
        ((CollectionView) this.EntryControl.Items).Refresh();
        this.Changed("KeineZuständigkeit");
    }

    /// <summary>
    /// Moves this control's command bindings up to the nearest BasePage, where they replace the
    /// page's bindings for the same commands. If no BasePage is found, the bindings stay, and the
    /// walk repeats on the next layout pass.
    /// </summary>
    private void LayoutUpd(object sender, EventArgs e)
    {
        if (this.CommandBindings.Count <= 0)
            return;
        DependencyObject depObj = this.Parent;
        while (depObj != null && !(depObj is BasePage))
        {
            DependencyObject parent = VisualTreeHelper.GetParent(depObj);
            // The walk follows the visual parent and falls back to the logical parent when there
            // is none. This lets it cross elements that are only in the logical tree.
            depObj = parent == null ? LogicalTreeHelper.GetParent(depObj) : parent;
        }
        if (depObj == null)
            return;
        BasePage basePage = (BasePage) depObj;
        // This query is lazy, so each SingleOrDefault below sees the page's collection as it
        // stands after earlier removals. SingleOrDefault throws if the page holds two bindings for
        // one command.
        IEnumerable<CommandBinding> commandBindings = ((UIElement) basePage).CommandBindings.OfType<CommandBinding>();
        // ToList copies the bindings first, because the loop removes them from
        // this.CommandBindings while it runs.
        foreach (CommandBinding commandBinding1 in ((IEnumerable<CommandBinding>) this.CommandBindings.OfType<CommandBinding>()).ToList<CommandBinding>())
        {
            CommandBinding commandBinding2 = commandBindings.SingleOrDefault<CommandBinding>(x => x.Command == commandBinding1.Command);
            if (commandBinding2 != null)
                ((UIElement) basePage).CommandBindings.Remove(commandBinding2);
            this.CommandBindings.Remove(commandBinding1);
            ((UIElement) basePage).CommandBindings.Add(commandBinding1);
        }
        ((BasePage) depObj).CheckCommandRights(true);
    }

    public bool EditInControl
    {
        get => (bool) this.GetValue(TnZustaendigkeitenBig.EditInControlProperty);
        set => this.SetValue(TnZustaendigkeitenBig.EditInControlProperty, (object) value);
    }

    public IEnumerable<Zustaendigkeiten> Zuständigkeiten
    {
        get
        {
            return (IEnumerable<Zustaendigkeiten>) this.GetValue(TnZustaendigkeitenBig.ZuständigkeitenProperty);
        }
        set => this.SetValue(TnZustaendigkeitenBig.ZuständigkeitenProperty, (object) value);
    }

    public bool BetreuerNeeded
    {
        get => (bool) this.GetValue(TnZustaendigkeitenBig.BetreuerNeededProperty);
        set => this.SetValue(TnZustaendigkeitenBig.BetreuerNeededProperty, (object) value);
    }

    public bool CopyAvaible
    {
        get => (bool) this.GetValue(TnZustaendigkeitenBig.CopyAvaibleProperty);
        set => this.SetValue(TnZustaendigkeitenBig.CopyAvaibleProperty, (object) value);
    }

    /// <summary>
    /// true gives Visible and false gives Collapsed. The default of Collapsed matches the default
    /// false of CopyAvaible.
    /// </summary>
    private static void CopyAvaibleChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
        ((DependencyObject) sender).SetValue(TnZustaendigkeitenBig.CopyButtonVisibilityProperty, (object) ((bool) e.NewValue ? Visibility.Visible : Visibility.Collapsed));
    }

    public Visibility CopyButtonVisibility
    {
        get => (Visibility) this.GetValue(TnZustaendigkeitenBig.CopyButtonVisibilityProperty);
        set => this.SetValue(TnZustaendigkeitenBig.CopyButtonVisibilityProperty, (object) value);
    }

    /// <summary>
    /// Raises PropertyChanged for the given name when there are subscribers. KeineZuständigkeit has
    /// no stored value, so this is the only way its bindings update.
    /// </summary>
    private void Changed(string name)
    {
        if (this.PropertyChanged == null)
            return;
        this.PropertyChanged((object) this, new PropertyChangedEventArgs(name));
    }

    private void TnZustaendigkeitenBig_DataContextChanged(
        object sender,
        DependencyPropertyChangedEventArgs e)
    {
        this.Changed("KeineZuständigkeit");
    }

    private void TnZustaendigkeitenBig_Loaded(object sender, RoutedEventArgs e)
    {
        this.Changed("KeineZuständigkeit");
    }

    /// <summary>
    /// Tritt auf, wenn ein Eigenschaftswert geändert wird.
    /// </summary>
    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// ActionRequired handlers receive this control as sender. The other handler types get only the
    /// entry, and DataChanged and AddRequired get nothing.
    /// </summary>
    public delegate void ActionRequiredEventHandler(object sender, ResponsibilityActionEventArgs e);

    public delegate void DataChangedEventHandler();

    public delegate void EditRequiredEventHandler(TeilnehmerZustaendigkeiten Entry);

    public delegate void EditMedDatRequiredEventHandler(MedDatZuständigkeiten Entry);

    public delegate void EditAuftragRequiredEventHandler(AuftraegeZustaendigkeiten Entry);

    public delegate void EditVertragRequiredEventHandler(VerträgeZuständigkeiten Entry);

    public delegate void EditGruppeRequiredEventHandler(TeilnehmerfilterZuständigkeiten Entry);

    public delegate void EditRequiredBaseEventHandler(ZustaendigkeitenBase Entry);

    public delegate void AddRequiredEventHandler();

    public delegate void CopyRequiredEventHandler(ZustaendigkeitenBase Entry);
}
