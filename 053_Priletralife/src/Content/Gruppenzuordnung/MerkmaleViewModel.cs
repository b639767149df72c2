/*
 * Loads and saves the FilterfelderTn entries of a registered person for the Merkmale view.
 * LoadData takes the navigation parameters. LoadDataAsync then reads the person with its
 * person-level entries and, in a separate query, the entries tied to the active registration.
 * SaveData writes both lists back through a new data context and then reloads. LoadData must set
 * navParams before the save path or the edit command's CanExecute runs, because both read it.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Commands;
using Raldero.Infrastructure.Messages;
using Priletra.life.Content.Gruppenzuordnung.Models;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Priletra.life.Content.Gruppenzuordnung;

class MerkmaleViewModel : NavigationAwareDataViewModelBase
{
    /// <summary>
    /// Set by each LoadData from NavigationParameter; null until the first load.
    /// </summary>
    private MerkmaleViewParams navParams;

    public MerkmaleViewModel()
    {
        EditFieldsCommand = new RelayCommand(EditFieldsExecuted, EditFieldsCanExecute);
    }

    public PersonenBase Person
    {
        get { return this.GetValue<PersonenBase>(); }
        set { this.SetValue(value); }
    }

    public AttributeDataTypes? PersonType
    {
        get { return this.GetValue<AttributeDataTypes?>(); }
        set { this.SetValue(value); }
    }

    public List<FilterfelderTn> FilterfelderTnEntries
    {
        get { return this.GetValue<List<FilterfelderTn>>(); }
        set { this.SetValue(value); }
    }

    public bool IsReadOnly
    {
        get { return this.GetValue<bool>(); }
        set { this.SetValue(value); }
    }

    public bool ReadonlyTvStatus
    {
        get { return this.GetValue<bool>(); }
        set { this.SetValue(value); }
    }

    /// <summary>
    /// Always true, so every load request goes on to LoadData.
    /// </summary>
    public override bool LoadDataRequested(LoadEventMessage data)
    {
        return true;
    }

    public override void LoadData(LoadEventMessage data)
    {
        SetBusy("Merkmale werden abgerufen...");
        this.navParams = (MerkmaleViewParams)this.NavigationParameter;
        // Not awaited; LoadDataAsync clears the busy indicator once the queries finish, and Person
        // may still hold the previous value until then.
        LoadDataAsync();
    }

    private async void LoadDataAsync()
    {
        try
        {
            // Without an active registration nothing is queried and the properties keep their
            // previous values; the finally block still clears the busy indicator.
            if (navParams.ActiveRegistration is null)
            {
                return;
            }

            IsReadOnly = navParams.IsReadOnly;
            ReadonlyTvStatus = navParams.ReadonlyTvStatus;

            await using var db = ConnectionManager.NewDataContext();

            // Include fills Person.FilterfelderTn with the person-level entries. FirstOrDefault
            // yields null for an unknown ID, and GetAttributeDataType then maps it to a null
            // PersonType. A null TeilnehmerID throws here and ends in the catch below.
            var pb = await db.PersonenBase.Include("FilterfelderTn").FirstOrDefaultAsync(x => x.ID == navParams.ActiveRegistration.TeilnehmerID!.Value);
            Person = pb;
            PersonType = GetAttributeDataType(Person);
            // Entries bound to the registration are queried separately by TeilnahmeverlaufID, not
            // through the person.
            FilterfelderTnEntries = await db.FilterfelderTn.Where(x => x.TeilnahmeverlaufID == navParams.ActiveRegistration.ID).ToListAsync();
        }
        catch (Exception)
        {
            // A failed query leaves the properties as loaded so far instead of ending the process.
        }
        finally
        {
            ClearBusy();
        }
    }

    public override bool SaveDataRequested(SaveEventMessage data)
    {
        return true;
    }

    /// <summary>
    /// Person and both lists came from a context that LoadDataAsync has already disposed, so edits
    /// are copied onto rows that this new context loads or adds. The person-level list is handled
    /// before the registration list.
    /// </summary>
    public override bool SaveData(SaveEventMessage data)
    {
        SetBusy("Merkmale werden gespeichert...");
        using var db = ConnectionManager.NewDataContext();
        if (Person != null) UpdateFilterfelderTn(db, Person.FilterfelderTn, false);
        if (FilterfelderTnEntries != null) UpdateFilterfelderTn(db, FilterfelderTnEntries,true);

        try
        {
            db.SaveChanges();
            // Reloads so the lists hold the stored rows, including the ones just added, instead of
            // the unsaved objects with ID 0. The reload is not awaited and clears the busy
            // indicator on its own.
            LoadDataAsync();
        }
        catch (RetryLimitExceededException ex)
        {
            // Rethrows the database error wrapped by EF Core's retry strategy so callers see the
            // underlying cause; without an inner exception the wrapper itself is rethrown.
            if (ex.InnerException != null) throw ex.InnerException;
            throw;
        }
        catch (Exception)
        {
            throw;
        }

        ClearBusy();

        return true;
    }

    /// <summary>
    /// The arms are tested in order, so the { } arm maps any other non-null PersonenBase to
    /// PersonenAdresse, and only null yields null.
    /// </summary>
    private AttributeDataTypes? GetAttributeDataType(PersonenBase value) => value switch
    {
        Teilnehmer => AttributeDataTypes.Teilnehmer,
        Fälle => AttributeDataTypes.Fall,
        Mitarbeiter => AttributeDataTypes.Mitarbeiter,
        Mitglieder => AttributeDataTypes.Mitglied,
        KontakteAnsprechpartner => AttributeDataTypes.Ansprechpartner,
        { } => AttributeDataTypes.PersonenAdresse,
        _ => null
    };

    /// <summary>
    /// Copies every value and key column except ID, so the target keeps its own identity.
    /// </summary>
    private void CopyFilterfelderTn(FilterfelderTn from, FilterfelderTn to)
    {
        to.Eintrag = from.Eintrag;
        to.EintragBool = from.EintragBool;
        to.EintragDate = from.EintragDate;
        to.EintragDbl = from.EintragDbl;
        to.EintragDec = from.EintragDec;
        to.FilterfeldID = from.FilterfeldID;
        to.TeilnahmeverlaufID = from.TeilnahmeverlaufID;
        to.PersonID = from.PersonID;
    }

    private void UpdateFilterfelderTn(QlDataContext db, IList<FilterfelderTn> filterList, bool forTeilnahme = false)
    {
        foreach (var filter in filterList)
        {
            FilterfelderTn dbFilterfelder;

            // ID 0 marks an entry that is not stored yet. The owning key is written onto the
            // source first so the copy carries it: the registration ID for registration entries,
            // the person ID otherwise.
            if (filter.ID == 0)
            {
                dbFilterfelder = new FilterfelderTn();

                if (forTeilnahme)
                {
                    filter.TeilnahmeverlaufID = navParams.ActiveRegistration.ID;
                }
                else
                {
                    filter.PersonID = navParams.ActiveRegistration.TeilnehmerID!.Value;
                }

                CopyFilterfelderTn(filter, dbFilterfelder);
                db.FilterfelderTn.Add(dbFilterfelder);
            }
            else
            {
                // Existing entries are fetched so this context tracks them, and the copied values
                // are written at SaveChanges. An entry whose row no longer exists is skipped.
                dbFilterfelder = db.FilterfelderTn.FirstOrDefault(x => x.ID == filter.ID);
                if (dbFilterfelder == null)
                {
                    filterList.Remove(dbFilterfelder);
                    continue;
                }

                CopyFilterfelderTn(filter, dbFilterfelder);

            }

        }
    }

    public RelayCommand EditFieldsCommand
    {
        get { return this.GetValue<RelayCommand>(); }
        set { this.SetValue(value); }
    }

    private bool EditFieldsCanExecute(object param)
    {
        // Enabled only when the loaded navigation parameters carry an active registration.
        return navParams.ActiveRegistration is not null;
    }

    private void EditFieldsExecuted(object param)
    {
        // Opens the Merkmale configuration page with TnGruppenzuordnungPage's type as its only
        // argument.
        MainWindow.PageManager.OpenPage(typeof(MerkmaleConfigPage), [typeof(TnGruppenzuordnungPage)],
            "Einstellungen für die Merkmale");
    }

}
