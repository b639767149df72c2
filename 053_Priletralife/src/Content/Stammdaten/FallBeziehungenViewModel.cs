/*
 * Reads the person id from the navigation parameter, loads that person without change tracking
 * from a fresh data context, and has StammdatenManager build the case relationships shown through
 * FallBeziehungen. Load and save requests are always accepted, and saving does nothing but report
 * success.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using Priletra.life.Content.Templates.WPF.Ressourcenverwaltung;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Enumerations;
using Priletra.life.Infrastructure;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Infrastructure.Messages;

namespace Priletra.life.Content.Stammdaten;

public class FallBeziehungenViewModel : NavigationAwareDataViewModelBase
{
    int PersonId;
    private PersonenBase Teilnehmer;

    public List<FallBeziehung> FallBeziehungen { get => GetValue<List<FallBeziehung>>(); set => SetValue(value); }

    public override void LoadData(LoadEventMessage data)
    {
        SetBusy("Beziehungen werden abgerufen...");

        // The cast throws if the navigation parameter is not a StammdatenViewParamsBase.
        var param = (StammdatenViewParamsBase)NavigationParameter;
        PersonId = param.PersonId;

        // LoadDataAsync is async void and not awaited, so ClearBusy runs as soon as its first
        // await yields, before the relationships arrive.
        LoadDataAsync();
        ClearBusy();
    }

    private async void LoadDataAsync()
    {
        var db = ConnectionManager.NewDataContext();
        try
        {
            Dictionary<int, BeziehungenTyp.BezEdit> listBeziehungsarten = Listings.Beziehungsarten.ToDictionary(x => x.ID);
            // SingleOrDefaultAsync gives null when no person has this id and throws if several
            // match.
            Teilnehmer = await db.PersonenBase.AsNoTracking().SingleOrDefaultAsync(x => x.ID == PersonId);

            var res = await StammdatenManager.Instance.LoadFallBeziehungen(db, Teilnehmer);
            FallBeziehungen = new List<FallBeziehung>(res);
        }
        finally
        {
            // The finally block disposes the context even when loading throws.
            if (db != null)
                await db.DisposeAsync();
        }
    }

    public override bool LoadDataRequested(LoadEventMessage data) => true;

    public override bool SaveDataRequested(SaveEventMessage data) => true;

    public override bool SaveData(SaveEventMessage data)
    {
        return true;
    }
}
