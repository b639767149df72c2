/*
 * Holds the editable, ordered list of competencies assigned to one Auftrag and keeps their 1-based
 * Reihenfolge numbers in step with their positions in Items. Each item's Reihenfolge setter calls
 * back into CorrectOrder, which renumbers the neighbouring items and moves the changed item within
 * Items, so the move and add commands only change one item's number. Deleting is soft: the item is
 * flagged in TechDaten and stays in Items, and VisibleItems filters flagged entries out. Adding
 * and deleting both go through dialogs, and deleting first counts the database records that still
 * use the competency.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Infrastructure.Extensions;
using Raldero.Infrastructure.Messages;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using Priletra.common;

namespace Priletra.life.Content.Auftrag.Stammdaten;

public class CompetencyConfigViewModel : ListDataItemsViewModel<CompetencyViewModel>
{
    public CompetencyConfigViewModel(ConfigurationViewModel Configuration, AufträgeKompetenzen[] Kompetenzen) : base()
    {
        MoveUpCommand = new RelayCommand<CompetencyViewModel>(MoveUpCommand_Executed, MoveUpCommand_CanExecute!);
        MoveDownCommand = new RelayCommand<CompetencyViewModel>(MoveDownCommand_Executed, MoveDownCommand_CanExecute!);
        AddCommand = new RelayCommand<CompetencyViewModel>(AddCommand_Executed, AddCommand_CanExecute!);
        DeleteCommand = new RelayCommand<CompetencyViewModel>(DeleteCommand_Executed, DeleteCommand_CanExecute!);
        // Only entries not flagged as deleted are loaded. The same Configuration is given to every
        // item, and their Reihenfolge changes reach CorrectOrder through Config.CompetencyConfig.
        Items = [.. Kompetenzen.Where(x => !x.TechDaten.Geloescht).Select(x => new CompetencyViewModel(Configuration, x))];
        Config = Configuration;
    }

    public CompetencyViewModel AddKompetenz(AufträgeKompetenzen kompetenz, CompetencyViewModel InsertAfterItem)
    {
        var clone = new CompetencyViewModel(Config, kompetenz);
        // Inserts directly after InsertAfterItem, or appends when it is null. The caller sets
        // Reihenfolge afterwards, and CorrectOrder then aligns the number with this position.
        Items.Insert(InsertAfterItem is null ? Items.Count : Items.IndexOf(InsertAfterItem) + 1, clone);
        return clone;
    }

    /// <summary>
    /// Called from the Reihenfolge setter after the value has changed, so Item already holds
    /// NewValue and OldValue is the previous number.
    /// </summary>
    public void CorrectOrder(CompetencyViewModel Item, int OldValue)
    {
        int NewValue = Item.Reihenfolge;
        var up = OldValue < NewValue;
        // OldValue 0 marks an item that has just received its first number. Instead of swapping
        // with one neighbour, every other item from the new number to the end is pushed up by one.
        bool upd = OldValue == 0;
        if (upd)
        {
            OldValue = NewValue;
            NewValue = Items.Count();
        }
        var items = Items.Where(x => !ReferenceEquals(x, Item) && !x.TechDaten.Geloescht);
        // Example for moving down: an item set from 2 to 3 gives up = true, and affected is the
        // other item at 3, which is renumbered to 2. Moving up from 3 to 2 selects the item at 2
        // and renumbers it to 3.
        var affected = (up
            ? items.Where(x => x.Reihenfolge >= OldValue && x.Reihenfolge <= NewValue)
            : items.Where(x => x.Reihenfolge <= OldValue && x.Reihenfolge >= NewValue)
        ).OrderBy(x => x.Reihenfolge).ToArray();
        if (affected.Any())
        {
            // New-item example: with five items and the new one set to 3, OldValue becomes 3 and
            // NewValue becomes 5, so the others at 3 and 4 get 4 and 5.
            int CorrectValue = OldValue + (upd ? 1 : 0);
            foreach (var x in affected)
            {
                x.CorrectOrderAbs(CorrectValue);
                ++CorrectValue;
            }
            // No Move is done for a new item because AddKompetenz has already placed it. Items
            // indexes are 0-based, so the item lands at index NewValue - 1.
            if (!upd) Items.Move(Items.IndexOf(Item), NewValue - 1);
        }
    }

    public ConfigurationViewModel Config { get; }

    /// <summary>
    /// Builds a fresh collection on every read. Bindings only see changes when
    /// Changed(nameof(VisibleItems)) is raised, as Remove and AddCommand_Executed do.
    /// </summary>
    public ObservableCollection<CompetencyViewModel> VisibleItems
    {
        get
        {
            var ret = new ObservableCollection<CompetencyViewModel>();
            foreach (var item in Items.Where(x => !x.TechDaten.Geloescht))
            {
                ret.Add(item);
            }
            return ret;
        }
    }

    #region Commands
    public RelayCommand<CompetencyViewModel> MoveUpCommand { get; }

    public RelayCommand<CompetencyViewModel> MoveDownCommand { get; }

    public RelayCommand<CompetencyViewModel> AddCommand { get; }

    public RelayCommand<CompetencyViewModel> DeleteCommand { get; }

    private bool MoveUpCommand_CanExecute(CompetencyViewModel CompetenceItem)
    {
        // Number 1 is the top of the list. Decrementing runs OrderChanged, which swaps the item
        // with its upper neighbour through CorrectOrder.
        return CompetenceItem is not null && CompetenceItem.Reihenfolge > 1;
    }

    private void MoveUpCommand_Executed(CompetencyViewModel CompetenceItem)
    {
        CompetenceItem.Reihenfolge--;
    }

    private bool MoveDownCommand_CanExecute(CompetencyViewModel CompetenceItem)
    {
        // The upper bound is Items.Count, the same count that the numbers are checked against.
        return CompetenceItem is not null && CompetenceItem.Reihenfolge < Items.Count;
    }

    private void MoveDownCommand_Executed(CompetencyViewModel CompetenceItem)
    {
        CompetenceItem.Reihenfolge++;
    }

    /// <summary>
    /// Adding depends only on the configuration using its own competencies. The parameter is the
    /// selected item, which may be null.
    /// </summary>
    private bool AddCommand_CanExecute(CompetencyViewModel CompetenceItem) => Config.UseOwnKompetenzen;
    private bool DeleteCommand_CanExecute(CompetencyViewModel CompetenceItem) => CompetenceItem is not null;

    private void AddCommand_Executed(CompetencyViewModel CompetenceItem)
    {
        Dialog.ShowSelectDialog<Kompetenzen>(typeof(DBKompetenzenPage), "Kompetenz auswählen", (komp) =>
        {
            // The check runs over every entry in Items, so a base competency can be present only
            // once.
            if (Items.Any(x => x.BasiskompetenzId == komp.ID))
            {
                Msg.Show("Auftragsmanager", "Hinzufügen nicht möglich", "Sie versuchen eine Kompetenz dem Auftrag hinzuzufügen, die bereits vorhanden ist.<br/>Jede Kompetenz kann nur einmal pro Auftrag verwendet werden. Wählen Sie ggfs. eine andere Kompetenz aus. Der Administrator kann auch weitere Kompetenzen bereitstellen.<br/><br/>Der Vorgang wird abgebrochen.", MsgButtons.Ok, MsgIcons.Alert, MsgResult.None);
            }
            else
            {
                // The new entry copies the four flags from the selected item, or sets them to true
                // when nothing is selected. It takes the base competency's Bezeichnung as its own
                // name.
                var Item = AddKompetenz(new AufträgeKompetenzen
                {
                    AuftragID = Config.AuftragId,
                    KompetenzID = komp.ID,
                    Einträge = CompetenceItem?.Einträge ?? true,
                    LuvEmaw = CompetenceItem?.LuvEmaw ?? true,
                    LuvNichtEmaw = CompetenceItem?.LuvNichtEmaw ?? true,
                    ZieleKompetenzen = CompetenceItem?.ZieleKompetenzen ?? true,
                    IndividuelleBezeichnung = komp.Bezeichnung
                }, CompetenceItem);
                // Setting Reihenfolge from 0 takes the new-item path of CorrectOrder. Example:
                // with the selected item at 2 the new one gets 3 and later items shift down; with
                // no selection and the last item at 4 it gets 5; in an empty list it gets 1.
                Item.Reihenfolge = (CompetenceItem?.Reihenfolge ?? Items.LastOrDefault(x => !ReferenceEquals(x, Item))?.Reihenfolge ?? 0) + 1;
            }
            RaisePropertyChanged(nameof(HasItems));
        }, new DialogSettings { LoadActionMenu = true });
        Changed(nameof(VisibleItems));
    }

    private void DeleteCommand_Executed(CompetencyViewModel CompetenceItem)
    {
        using (var db = ConnectionManager.NewDataContext(nameof(DeleteCommand_Executed)))
        {
            // Counts non-deleted Feinziele, Ablaufpläne, Aufgaben and non-blank Förderbedarf
            // entries that use this entry's KompetenzID, across every non-deleted Teilnahmeverlauf
            // of the same Auftrag. @KompetenzID is the AufträgeKompetenzen row ID, not the base
            // competency ID. UNPIVOT turns the single row of four sums into rows and drops NULL
            // sums, so four zeros are appended to make sure counts[0] to counts[3] exist.
            var counts = db.ExecuteStoreScalarQuery<int>("""

SELECT indicatorvalue as Count
FROM ( SELECT SUM(Feinziele) AS Feinziele, SUM(Ablaufpläne) AS Ablaufpläne, SUM(Aufgaben) AS Aufgaben, SUM(Förderbedarfe) AS Förderbedarfe
       FROM ( SELECT (SELECT COUNT(*) FROM ZALLELIO.Feinziele JOIN ZALLELIO.EntryBase ON EntryBase.ID = Feinziele.ID WHERE EntryBase.TechDatenGeloescht = 0 AND Feinziele.KompetenzID = AufträgeKompetenzen.KompetenzID AND Feinziele.TeilnahmeverlaufID = Teilnahmeverlauf.ID) as Feinziele
                    ,(SELECT COUNT(*) FROM ZALLELIO.MassnahmeplanungTn JOIN ZALLELIO.EntryBase ON EntryBase.ID = MassnahmeplanungTn.ID WHERE EntryBase.TechDatenGeloescht = 0 AND MassnahmeplanungTn.KompetenzID = AufträgeKompetenzen.KompetenzID AND MassnahmeplanungTn.TeilnahmeverlaufID = Teilnahmeverlauf.ID) as Ablaufpläne
                    ,(SELECT COUNT(*) FROM ZALLELIO.ZielvereinbarungenAufgaben JOIN ZALLELIO.Zielvereinbarungen ON Zielvereinbarungen.ID = ZielvereinbarungenAufgaben.ZielvereinbarungID WHERE ZielvereinbarungenAufgaben.TechDatenGeloescht = 0 AND Zielvereinbarungen.TechDatenGeloescht = 0 AND ZielvereinbarungenAufgaben.BasiskompetenzID = AufträgeKompetenzen.KompetenzID AND Zielvereinbarungen.TeilnahmeverlaufID = Teilnahmeverlauf.ID) as Aufgaben
                    ,(SELECT COUNT(*) FROM ZALLELIO.ZielvereinbarungenFoerderbedarf JOIN ZALLELIO.Zielvereinbarungen ON Zielvereinbarungen.ID = ZielvereinbarungenFoerderbedarf.ZielvereinbarungID WHERE NOT ZielvereinbarungenFoerderbedarf.Inhalt IS NULL AND LTRIM(ZielvereinbarungenFoerderbedarf.Inhalt) <> '' AND Zielvereinbarungen.TechDatenGeloescht = 0 AND ZielvereinbarungenFoerderbedarf.BasiskompetenzID = AufträgeKompetenzen.KompetenzID AND Zielvereinbarungen.TeilnahmeverlaufID = Teilnahmeverlauf.ID) as Förderbedarfe
              FROM [ZALLELIO].[AufträgeKompetenzen]
              JOIN [QBASE].Teilnahmeverlauf
              ON Teilnahmeverlauf.AuftragID = AufträgeKompetenzen.AuftragID
              WHERE AufträgeKompetenzen.ID = @KompetenzID AND Teilnahmeverlauf.TechDatenGeloescht = 0
            ) AS _
     ) AS _
UNPIVOT ( indicatorvalue FOR indicatorname IN (Feinziele, Ablaufpläne, Aufgaben, Förderbedarfe)) UNPIV;
""",
    new SqlParameter("@KompetenzID", CompetenceItem.Id)).Concat([0, 0, 0, 0]).ToArray();
            // The appended zeros add nothing to the total, so Gesamt is the sum of the category
            // counts.
            var (Gesamt, Feinziele, Ablaufpläne, Aufgaben, Förderbedarfe) = (counts.Sum(), counts[0], counts[1], counts[2], counts[3]);
            // When records depend on the competency, the dialog lists each category with a
            // non-zero count. Otherwise it asks a plain confirmation. Any answer other than Yes
            // leaves the item untouched.
            if (Gesamt > 0)
            {
                if (
                    Msg.Show("Kompetenz entfernen", "Kompetenz in Verwendung", "Der ausgewählten Kompetenz sind noch:<br />" +
                    (Feinziele > 0 ? Feinziele.SelectCaseNz("- ein Feinziel", "- {} Feinziele") : "") +
                    (Ablaufpläne > 0 ? Ablaufpläne.SelectCaseNz("- ein Ablaufplan", "- {} Ablaufpläne") : "") +
                    (Aufgaben > 0 ? Aufgaben.SelectCaseNz("- eine Aufgabe in einer Zielvereinbarung", "- {} Aufgaben in Zielvereinbarungen") : "") +
                    (Förderbedarfe > 0 ? Förderbedarfe.SelectCaseNz("- ein Eintrag in einer Zielvereinbarung", "- {} Einträge in den Zielvereinbarungen") : "") +
                    "zugeordnet.<br/><br/>Wollen Sie wirklich die ausgewählte Kompetenz entfernen?<br/><br/>Die genannten Einträge werden nicht mehr angezeigt bis eine neue Kompetenz mit desselben Basiskompetenz hinzugefügt wird.", MsgButtons.YesNo, MsgIcons.Alert) != MsgResult.Yes)
                    return;
            }
            else if (Msg.Show("Kompetenz entfernen", "Kompetenz aus Auftrag entfernen?",
                $"Wollen Sie die gewählte Kompetenz wirklich entfernen?", MsgButtons.YesNo, MsgIcons.Question) != MsgResult.Yes)
                return;
            Remove(CompetenceItem);
        }
    }

    /// <summary>
    /// Soft delete: TechDaten records the current user and time, and the item stays in Items. Every
    /// later number moves down by one through CorrectOrder(-1), which does not pass through
    /// OrderChanged. Example: removing number 2 of 4 turns 3 and 4 into 2 and 3.
    /// </summary>
    private void Remove(CompetencyViewModel Item)
    {
        var TechDaten = Item.TechDaten;
        TechDaten.Geloescht = true;
        TechDaten.GeloeschtUser = MainModule.ActUser.Acronym;
        TechDaten.GeloeschtDatum = DateTime.Now;
        foreach (var x in Items)
        {
            if (x.Reihenfolge > Item.Reihenfolge) x.CorrectOrder(-1);
        }
        Changed(nameof(VisibleItems));
    }
    #endregion

    /// <summary>
    /// Loading and saving do no work here and report success. The list is filled from the
    /// constructor argument.
    /// </summary>
    public override void LoadData(LoadEventMessage data)
    {
    }

    public override bool LoadDataRequested(LoadEventMessage data)
    {
        return true;
    }

    public override bool SaveDataRequested(SaveEventMessage data)
    {
        return true;
    }

    public override bool SaveData(SaveEventMessage data)
    {
        return true;
    }
}
