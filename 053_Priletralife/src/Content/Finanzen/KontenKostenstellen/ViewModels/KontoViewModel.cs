/*
 * Wraps one Konten database row for the UI. ReadValues copies the entity's columns into observable
 * properties, converting stored ints and the numeric Zusatzfunktion text into enums, and
 * WriteValues copies them back. UpdateItemAsync and DeleteItemAsync each open a fresh data context
 * per attempt, load or attach the row, write the properties into it and save. On any exception
 * they show a Retry/Cancel message and loop while the user picks Retry. After a successful update
 * the saved entity becomes OriginalItem and the change tracker is reset, so later edits are
 * compared against the stored state.
 */
using System;
using System.Threading.Tasks;

using Microsoft.EntityFrameworkCore;

using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Extensions.ValueTypes;

using Raldero.Components.Dialogs;
using Raldero.Types.Enums;

namespace Priletra.life.Content.Finanzen.KontenKostenstellen.ViewModels;

public class KontoViewModel : SingleDbDataItemViewModel<Konten>
{
    public KontoViewModel(Konten DbItem) : base(DbItem)
    { }

    public int Id { get => GetValue<int>(); set => SetValue(value); }
    public bool HatBuchungen { get => GetValue<bool>(); set => SetValue(value); }
    public int Konto { get => GetValue<int>(); set => SetValue(value); }
    public Kontoarten Kontoart { get => GetValue<Kontoarten>(); set => SetValue(value); }
    public string Beschriftung { get => GetValue<string>(); set => SetValue(value); }
    public bool IndividuelleBeschriftung { get => GetValue<bool>(); set => SetValue(value); }
    public string BUSchluessel { get => GetValue<string>(); set => SetValue(value); }
    public Hauptfunktionstypen Hauptfunktionstyp { get => GetValue<Hauptfunktionstypen>(); set => SetValue(value); }
    public Hauptfunktionen? Hauptfunktion { get => GetValue<Hauptfunktionen?>(); set => SetValue(value); }
    public Zusatzfunktionen Zusatzfunktion { get => GetValue<Zusatzfunktionen>(); set => SetValue(value); }
    public int? FE { get => GetValue<int?>(); set => SetValue(value); }
    public string Kontenzweck { get => GetValue<string>(); set => SetValue(value); }
    public TechDatenType Techdaten { get => GetValue<TechDatenType>(); set => SetValue(value); }
    public override bool SupportsTechDaten => true;

    public int WirtschaftsJahrID { get; internal set; }

    /// <summary>
    /// Zusatzfunktion is assigned only when the stored text parses as an int; otherwise the
    /// property keeps what it held before. Techdaten gets a new instance on each call, filled from
    /// the entity's tech data.
    /// </summary>
    public override void ReadValues(Konten Item)
    {
        Id = Item.ID;
        WirtschaftsJahrID = Item.WirtschaftsjahrID;
        Konto = Item.Konto;
        Beschriftung = Item.Beschriftung;
        Kontoart = (Kontoarten)Item.Kontoart;
        IndividuelleBeschriftung = Item.IndividuelleBeschriftung;
        BUSchluessel = Item.BUSchluessel;
        Hauptfunktionstyp = (Hauptfunktionstypen)Item.HFTyp;
        Hauptfunktion = Item.Funktion.HasValue ? (Hauptfunktionen)Item.Funktion : null;
        if (int.TryParse(Item.Zusatzfunktion, out var zfunktion))
        {
            Zusatzfunktion = (Zusatzfunktionen)zfunktion;
        }

        FE = Item.FE;
        Kontenzweck = Item.Kontenzweck;

        Techdaten = new();
        WriteTechDaten(Techdaten, Item.TechDaten);
    }

    /// <summary>
    /// Each column is assigned only where it differs from the property. Zusatzfunktion goes back as
    /// the decimal text of the enum's int, so (Zusatzfunktionen)3 is stored as "3", the form
    /// ReadValues parses.
    /// </summary>
    public override void WriteValues(Konten Item)
    {
        if (!object.Equals(Item.Konto, Konto)) { Item.Konto = Konto; }
        if (!object.Equals(Item.WirtschaftsjahrID, WirtschaftsJahrID)) { Item.WirtschaftsjahrID = WirtschaftsJahrID; }
        if (!object.Equals(Item.Beschriftung, Beschriftung)) { Item.Beschriftung = Beschriftung; }
        if (!object.Equals(Item.Kontoart, Kontoart)) { Item.Kontoart = (int)Kontoart; }
        if (!object.Equals(Item.IndividuelleBeschriftung, IndividuelleBeschriftung)) { Item.IndividuelleBeschriftung = IndividuelleBeschriftung; }
        if (!object.Equals(Item.BUSchluessel, BUSchluessel)) { Item.BUSchluessel = BUSchluessel; }
        if (!object.Equals(Item.HFTyp, (int)Hauptfunktionstyp)) { Item.HFTyp = (int)Hauptfunktionstyp; }
        if (!object.Equals(Item.Funktion, (int?)Hauptfunktion)) { Item.Funktion = (int?)Hauptfunktion; }
        if (!object.Equals(Item.Zusatzfunktion, ((int)Zusatzfunktion).ToString())) { Item.Zusatzfunktion = ((int)Zusatzfunktion).ToString(); }
        if (!object.Equals(Item.FE, FE)) { Item.FE = FE; }
        if (!object.Equals(Item.Kontenzweck, Kontenzweck)) { Item.Kontenzweck = Kontenzweck; }

        WriteTechDaten(Item.TechDaten, Techdaten);
    }

    /// <summary>
    /// Returns true when the row was saved or nothing had changed. It returns false only after the
    /// user cancels the error message.
    /// </summary>
    public async Task<bool> UpdateItemAsync()
    {
        var retry = false;
        do
        {
            try
            {
                // Opened inside the loop, so each retry starts with a new context.
                await using var db = ConnectionManager.NewDataContext(nameof(UpdateItemAsync));

                var konto = null as Konten;

                // An Id of 0 marks an unsaved account, and OriginalItem is attached as a new row.
                // Otherwise the row is loaded by Id; SingleAsync throws unless exactly one row
                // matches, which leads to the retry prompt.
                var isAdding = Id == default;
                if (isAdding)
                {
                    konto = OriginalItem;
                    db.Konten.Add(konto);
                }
                else
                { konto = await db.Konten.SingleAsync(kto => kto.ID == Id); }

                WriteValues(konto);

                // Nothing is saved when the base change tracker reports no changes, so tech data
                // is stamped only for real updates.
                if (!HasChanges)
                {
                    return true;
                }

                // update techdaten
                Techdaten.ChangedNow();
                WriteTechDaten(konto.TechDaten, Techdaten);

                // continue with save
                await db.SaveChangesAsync();
                Log.Info($"Konto {(isAdding ? "hinzugefügt" : "aktualisiert")}: Id {Id}");

                // Re-reading from the saved entity picks up values set during saving, such as the
                // generated ID of an added row. A later call therefore no longer treats that row
                // as new.
                ReadValues(konto);
                OriginalItem = konto;
                ResetChangeTracker();
                return true;
            }
            catch (Exception ex)
            {
                Log.Info("KontoViewModel::UpdateItemAsync - Exception: " + ex.Message);
                var result = Msg.Show("Ablaufplan", "Fehler beim Speichern", "Leider trat ein Fehler beim Speichern auf.<br />Die Fehleranalyse hilft evtl. bei der Ursachenfindung. Anderenfalls wenden Sie sich an Ihren Administrator oder übermitteln Sie diesen Fehler an den Support.", MsgButtons.RetryCancel, MsgIcons.Stop, MsgResult.Retry, ex);

                retry = result == MsgResult.Retry;
            }
        }
        while (retry);

        return false;
    }

    /// <summary>
    /// Deletes by marking the row's tech data as deleted and saving, without removing the row. An
    /// unsaved account (Id 0) returns true without touching the database. Cancelling the error
    /// message returns false.
    /// </summary>
    public async Task<bool> DeleteItemAsync()
    {
        while (true)
        {
            try
            {
                await using var db = ConnectionManager.NewDataContext(nameof(DeleteItemAsync));

                if (Id == default) { return true; }

                var dbConto = db.Konten.Single(k => k.ID == Id); // Treffer sollte eigentlich immer Count==1 sein

                Techdaten.DeletedNow();

                // WriteValues also writes every other property, so pending edits are saved
                // together with the deletion mark.
                WriteValues(dbConto);

                var count = await db.SaveChangesAsync();
                return count >= 0;
            }
            catch (Exception ex)
            {
                Log.Info("KontoViewModel::DeleteItemAsync - Exception: " + ex.Message);
                var result = Msg.Show("Ablaufplan", "Fehler beim Speichern", "Leider trat ein Fehler beim Speichern auf.<br />Die Fehleranalyse hilft evtl. bei der Ursachenfindung. Anderenfalls wenden Sie sich an Ihren Administrator oder übermitteln Sie diesen Fehler an den Support.", MsgButtons.RetryCancel, MsgIcons.Stop, MsgResult.Retry, ex);

                if (result != MsgResult.Retry) { break; }
            }
        }

        return false;
    }
}
