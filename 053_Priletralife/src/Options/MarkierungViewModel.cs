/*
 * Holds one EntryCategories record, a marking, as bindable properties, and saves or soft-deletes
 * that record in the database. ReadValues copies the entity into the properties and clears change
 * tracking. WriteValues copies the properties back, assigning only the fields that differ.
 * UpdateDbItemAsync inserts the record when Id is 0, or otherwise updates the current client's
 * record with this Id, then reloads itself from the saved entity. DeleteItemAsync marks the record
 * deleted through its TechDaten. After an error, both methods offer Retry and repeat until the
 * user picks Ignore.
 */
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using DevExpress.Xpf.Core;
using System.Threading.Tasks;
using System.Windows.Media;
using Priletra.life.Extensions.ValueTypes;
using Microsoft.EntityFrameworkCore;
using Raldero.Components.Dialogs;
using Raldero.Components.UI;
using Priletra.life.Identity;
using Raldero.Types.Enums;

namespace Priletra.life.Options;

public class MarkierungViewModel : SingleDbDataItemViewModel<EntryCategories>
{

    /// <summary>
    /// This value replaces a null Nutzung in ReadValues and is also the Nutzung given to new
    /// markings.
    /// </summary>
    private const CategoryNutzung AllCategories = (CategoryNutzung)0xFFFF;

    public MarkierungViewModel(EntryCategories entryCategories) : base(entryCategories)
    {
    }

    public string Eigenschaften
    {
	get => GetValue<string>();
	set => SetValue(value);
    }

    public int Id
    {
	get => GetValue<int>();
	set => SetValue(value);
    }

    public string Farbe
    {
	get => GetValue<string>();
	set => SetValue(value, OnColorChanged);
    }

    /// <summary>
    /// An empty or null colour string falls back to a black brush, so FarbeBrush always holds a
    /// usable brush.
    /// </summary>
    private void OnColorChanged()
    {
	if (string.IsNullOrEmpty(Farbe))
	    FarbeBrush = new SolidColorBrush(Colors.Black);
	else
	    FarbeBrush = new SolidColorBrush(Raldero.Components.Media.ColorHelper.ConvertFromString(Farbe));
    }

    public Brush FarbeBrush
    {
	get => GetValue<Brush>();
	set => SetValue(value);
    }

    public string Beschreibung
    {
	get => GetValue<string>();
	set => SetValue(value);
    }

    public string Bezeichnung
    {
	get => GetValue<string>();
	set => SetValue(value);
    }

    public CategoryNutzung Nutzung
    {
	get => GetValue<CategoryNutzung>();
	set => SetValue(value);
    }

    public TechDatenType TechDaten
    {
	get => GetValue<TechDatenType>();
	set => SetValue(value);
    }

    #region Kategorie: Programm-Verwender

    public bool ProgrammWorx
    {
	get => GetValue<bool>();
	set => SetValue(value);
    }

    public bool ProgrammNote
    {
	get => GetValue<bool>();
	set => SetValue(value);
    }
    
    public bool ProgrammAce
    {
	get => GetValue<bool>();
	set => SetValue(value);
    }

    public bool ProgrammFinanzen
    {
	get => GetValue<bool>();
	set => SetValue(value);
    }

    public bool ProgrammQualifizierung
    {
	get => GetValue<bool>();
	set => SetValue(value);
    }

    public bool ProgrammDokumente
    {
	get => GetValue<bool>();
	set => SetValue(value);
    }
    #endregion


    /// <summary>
    /// Wird in Verbindung demo WriteValues-Methode zwingend benötigt, damit der
    /// ViewModel weiß für wen der verbundene Datensatz gültig ist. 
    /// </summary>
    public int MandantId
    {
	get => GetValue<int>();
	set => SetValue(value);
    }

    public override void ReadValues(EntryCategories Item)
    {
	Eigenschaften = Item.Eigenschaften;
	Id = Item.ID;
	Farbe = Item.Farbe;
	Beschreibung = Item.Beschreibung;
	Bezeichnung = Item.Bezeichnung;
	// When the entity has no Nutzung, the property gets AllCategories. Any stored value is cast to
	// the enum through int.
	Nutzung = (CategoryNutzung)(Item.Nutzung.HasValue ? (int)Item.Nutzung.Value : (int)AllCategories);
	TechDaten = Item.TechDaten;

	ProgrammWorx = Item.ProgrammWorx;
	ProgrammAce = Item.ProgrammAce;
	ProgrammNote = Item.ProgrammNote;
	ProgrammDokumente = Item.ProgrammDokumente;
	ProgrammFinanzen = Item.ProgrammFinanzen;
	ProgrammQualifizierung = Item.ProgrammQualifizierung;
	
	MandantId = Item.MandantID;
	// Resetting here makes HasChanges false right after a load. UpdateDbItemAsync relies on this
	// to skip saving untouched items.
	ResetChangeTracker();
    }

    /// <summary>
    /// Each field is assigned only when it differs, so an unchanged entity gets no writes from
    /// here. TechDaten and Id are not written back.
    /// </summary>
    public override void WriteValues(EntryCategories Item)
    {
	if (!Equals(Item.Eigenschaften, Eigenschaften)) Item.Eigenschaften = Eigenschaften;
	if (!Equals(Item.Farbe, Farbe)) Item.Farbe = Farbe;
	if (!Equals(Item.Beschreibung, Beschreibung)) Item.Beschreibung = Beschreibung;
	if (!Equals(Item.Bezeichnung, Bezeichnung)) Item.Bezeichnung = Bezeichnung;
	// For new entries, UpdateDbItemAsync sets MandantId before calling this method, so the
	// inserted row gets the current client.
	if (!Equals(Item.MandantID, MandantId)) Item.MandantID = MandantId;
	
	// Equals compares the entity's Nutzung with a boxed long. Both sides must be equal long values
	// for the assignment to be skipped.
	if (!Equals(Item.Nutzung, (long)Nutzung))
	    Item.Nutzung = (long)Nutzung;
	
	if (!Equals(Item.ProgrammWorx, ProgrammWorx))
	    Item.ProgrammWorx = ProgrammWorx;
	
	if (!Equals(Item.ProgrammAce, ProgrammAce))
	    Item.ProgrammAce = ProgrammAce;
	
	if (!Equals(Item.ProgrammNote, ProgrammNote))
	    Item.ProgrammNote = ProgrammNote;
	
	if (!Equals(Item.ProgrammDokumente, ProgrammDokumente))
	    Item.ProgrammDokumente = ProgrammDokumente;
	
	if (!Equals(Item.ProgrammFinanzen, ProgrammFinanzen))
	    Item.ProgrammFinanzen = ProgrammFinanzen;
	
	if (!Equals(Item.ProgrammQualifizierung, ProgrammQualifizierung))
	    Item.ProgrammQualifizierung = ProgrammQualifizierung;
    }

    public override bool SupportsTechDaten => true;

    /// <summary>
    /// Returns true when nothing changed or the save wrote rows. Returns false when SaveChanges
    /// reports zero rows or the user picks Ignore after an error.
    /// </summary>
    public async Task<bool> UpdateDbItemAsync()
    {
	do
	{
	    try
	    {
		if (!HasChanges) return true;

		await using var db = ConnectionManager.NewDataContext(nameof(UpdateDbItemAsync));

		// An Id of 0 is treated as an unsaved marking that needs an insert.
		var isNew = Id == default;

		// The lookup is limited to the current client. FirstAsync throws when no row matches,
		// which leads to the retry dialog below.
		var dbEntry = isNew ? new EntryCategories() : await db.EntryCategories.Where(x => x.MandantID == IdentityManager.ClientId).FirstAsync(x => x.ID == Id);
		if (isNew)
		{
		    // This must happen before WriteValues, because that call copies MandantId onto the
		    // entity.
		    MandantId = IdentityManager.ClientId;
		    await db.EntryCategories.AddAsync(dbEntry);
		}

		// The entity comes from this context, so SaveChangesAsync picks up the changed fields or
		// the added row.
		WriteValues(dbEntry);
		if (await db.SaveChangesAsync() > 0)
		{
		    Log.Info($"Markierung {(isNew ? "hinzugefügt" : "aktualisiert")}: Id {Id}");
		    // The saved entity becomes the new original, and ReadValues refreshes Id and the other
		    // properties from it and resets change tracking.
		    OriginalItem = dbEntry;
		    ReadValues(OriginalItem);
		    return true;
		}
		// Zero rows saved leaves the loop and returns false without showing a message.
		break;
	    }
	    catch (Exception exception)
	    {
		Log.Info("MarkierungViewModel::UpdateDbItemAsync - Exception: " + exception.Message);
		// Retry runs the whole attempt again with a fresh data context. Ignore returns false.
		if (Msg.Show("Vordefinierte Daten", "Fehler beim Speichern", "Leider trat ein Fehler beim Speichern auf.<br />Die Fehleranalyse hilft evtl. bei der Ursachenfindung. Anderenfalls wenden Sie sich an Ihren Administrator oder übermitteln Sie diesen Fehler an den Support.", MsgButtons.RetryIgnore, MsgIcons.Error, MsgResult.Retry) == MsgResult.Ignore)
		    return false;
	    }
	} while (true);

	return false;
    }

    /// <summary>
    /// Soft-deletes the current client's record with this Id through TechDaten.DeletedNow. Returns
    /// true only when SaveChanges writes rows.
    /// </summary>
    public async Task<bool> DeleteItemAsync()
    {
	do
	{
	    try
	    {
		await using var db = ConnectionManager.NewDataContext(nameof(DeleteItemAsync));
		var dbEntry = await db.EntryCategories.Where(x => x.MandantID == IdentityManager.ClientId).FirstAsync(x => x.ID == Id);
		dbEntry.TechDaten.DeletedNow();
		if (await db.SaveChangesAsync() > 0)
		{
		    Log.Info($"Markierung Id: {Id} gelöscht");
		    return true;
		}
		// Zero rows saved returns false without a message, so the caller keeps the item in its
		// list.
		break;
	    }
	    catch (Exception e)
	    {
		Log.Info("MarkierungViewModel::DeleteItemAsync - Exception: " + e.Message);
		if (Msg.Show("Vordefinierte Daten", "Fehler beim Speichern", "Leider trat ein Fehler beim Speichern auf.<br />Die Fehleranalyse hilft evtl. bei der Ursachenfindung. Anderenfalls wenden Sie sich an Ihren Administrator oder übermitteln Sie diesen Fehler an den Support.", MsgButtons.RetryIgnore, MsgIcons.Error, MsgResult.Retry) == MsgResult.Ignore)
		    return false;
	    }
	} while (true);

	return false;
    }
}
