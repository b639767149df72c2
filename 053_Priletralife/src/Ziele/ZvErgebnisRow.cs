/*
 * Shows and saves the single overall result record of one participation history inside a goal
 * agreement. The record is saved through a result view model rather than through an atomic
 * database value. Load fetches the record for the history that has no section ID, and inserts an
 * empty one at once when none exists. Property changes on the view model start a delayed save,
 * which marks the results page for reload and then calls the view model's SaveData. A reload is
 * skipped while that save is still waiting, so pending edits are not overwritten by database
 * values.
 */
using System.ComponentModel;
using System.Linq;
using DevExpress.Xpf.Editors;
using Microsoft.EntityFrameworkCore;
using Raldero.Components.Commands;
using Raldero.Components.Extensions;
using Raldero.Components.Threading;
using ProcessExecutionMode = Raldero.Infrastructure.Threading.ProcessExecutionMode;
using Raldero.Components.UI;
using Raldero.Tokens;
using Raldero.Tokens.TokenModel;
using Raldero.Types.Enums;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Managers;
using Priletra.life.Managers.Data;
using Priletra.life.Managers.Data.AtomicDBValues;
using Priletra.life.Managers.ExecutionManagers;
using Priletra.life.Pages.Qualifizierung.ZieleKompetenzen.Enums;
using Priletra.life.ViewModels.ManualAuftrag;

namespace Priletra.life.Ziele;

public class ZvErgebnisRow : ZvRowBase
{
    /// <summary>
    /// Key of the result record. Load queries by it and also uses it for a newly inserted record.
    /// </summary>
    private readonly int TeilnahmeverlaufID;
    /// <summary>
    /// Delayed save whose action marks the results page for reload and hands saving to the view
    /// model. ErgebnisPropertyChanged and forced saves both start it.
    /// </summary>
    private readonly DelayedProcess<object> SaveBeginLater;
    private ErgebnisViewModelBase _ErgebnisViewModel;
    private Massnahmeergebnisse _Ergebnis;
    private int? _AuftragID;
    private Auftragstyp? _ManualAuftragMT;

    public override bool ReLoadOnNavigation => true;

    /// <summary>
    /// Uses the fixed size group "SG_Ergebnid" with a minimum height of 22 and int.MaxValue as the
    /// maximum height.
    /// </summary>
    public ZvErgebnisRow(string Header, Zielvereinbarung ParentZv, int TeilnahmeverlaufID) : base(Header, ParentZv, "SG_Ergebnid", 22, int.MaxValue)
    {
        SaveBeginLater = new DelayedProcess<object>(ProcessExecutionMode.IndividualExecution, _ =>
        {
            Log.Debug("SaveData ZV-Ergebnis");

            // The results page is flagged before the save runs, so it rereads its data the next
            // time it is shown.
            BasePage.MustReload(typeof(ErgebnissePage));
            ErgebnisViewModel?.SaveData(null);
        }, 250, 10_000, false);

        this.TeilnahmeverlaufID = TeilnahmeverlaufID;
        // Copied once from the agreement. Later changes to Zv.AuftragId are not picked up here.
        AuftragID = Zv.AuftragId;

        // Only in manual mode is the measure type taken from the page's view model. Otherwise
        // ManualAuftragMT stays null.
        if (Page is { IsInManualMode: true })
        {
            ManualAuftragMT = Page.PageViewModel.Maßnahmetyp;
        }
    }

    private void Load()
    {
        using var ct = ConnectionManager.NewDataContext();

        // The record without a section ID is the one for the whole history. SingleOrDefault throws
        // if more than one such record exists.
        Ergebnis = ct.Massnahmeergebnisse
            .AsNoTracking()
            .Where(a => a.TeilnahmeverlaufID == TeilnahmeverlaufID && !a.TeilnahmeverlaufAbschnittID.HasValue)
            .SingleOrDefault();

        // Inserting the empty record right away means later saves always have an existing row to
        // update.
        if (Ergebnis == null)
        {
            Ergebnis = new Massnahmeergebnisse() { TeilnahmeverlaufID = TeilnahmeverlaufID };

            if (!ct.IsInContext(Ergebnis))
            {
                ct.Massnahmeergebnisse.Add(Ergebnis);
                ct.SaveChanges();
            }
        }
    }

    protected override void LoadIntern()
    {
        // The first load always runs. Later loads are skipped while a delayed save waits, so
        // database values do not replace unsaved edits.
        if (FirstLoad || !SaveBeginLater.IsWaiting)
        {
            Log.Debug("LoadIntern ZV-Ergebnis");
            Load();
        }
    }

    protected override void SaveIntern()
    {
        // Only a forced save starts the delayed save from here. Ordinary edits start it from
        // ErgebnisPropertyChanged instead.
        if (ForceSave)
        {
            SaveBeginLater.StartWith(null);
        }
    }

    public override string TokenFieldName => "Ergebnisse";

    public override DynamicPropertyToken CreateToken(Tokenizer Tokenizer)
        => createToken(new ErgebnisToken(Tokenizer));

    /// <summary>
    /// False when no record is loaded or no view model is attached. In that case SaveSync skips
    /// unforced saves.
    /// </summary>
    protected override bool ValueHasChanged
        => Ergebnis != null && (ErgebnisViewModel?.HasCurrentChanges(Ergebnis) ?? false);

    public ErgebnisViewModelBase ErgebnisViewModel
    {
        get => _ErgebnisViewModel;
        set
        {
            _ErgebnisViewModel = value;

            if (_ErgebnisViewModel != null)
            {
                // Removing the handler before adding it keeps one subscription when the same view
                // model is assigned again.
                _ErgebnisViewModel.PropertyChanged -= ErgebnisPropertyChanged;
                _ErgebnisViewModel.PropertyChanged += ErgebnisPropertyChanged;
            }

            Changed(() => ErgebnisViewModel);
        }
    }

    private void ErgebnisPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
		Log.Debug("ErgebnisPropertyChanged " + e.PropertyName);

		// No save is started during the first load, on a read-only page, or while the view model
		// is filling in its own values.
		if (!FirstLoad && !Page.IsReadOnly && !ErgebnisViewModel.IsReadingValues)
        {
            if (ValueHasChanged)
            {
                Log.Debug("SaveBeginLater started");
                SaveBeginLater.StartWith(null);
            }
        }
    }

    public Massnahmeergebnisse Ergebnis
    {
        get => _Ergebnis;
        set
        {
            _Ergebnis = value;
            Changed(() => Ergebnis);
        }
    }

    public int? AuftragID
    {
        get => _AuftragID;
        set
        {
            _AuftragID = value;
            Changed(() => AuftragID);
        }
    }

    public Auftragstyp? ManualAuftragMT
    {
        get => _ManualAuftragMT;
        set
        {
            _ManualAuftragMT = value;
            Changed(() => ManualAuftragMT);
        }
    }
}
