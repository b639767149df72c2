/*
 * Loads, saves and dates Frist records, each public method opening its own short-lived data
 * context. GetFristen filters by page mode, user and a date window, collects the matching IDs,
 * reloads those rows with their type and non-deleted responsibility references in date order, and
 * can attach the person objects. Update copies a view model into a new or loaded entity, merges
 * its responsibility references, saves, and hands the stored entity back to the view model.
 * CalculateFristen derives the two pre-deadline dates from the end date by subtracting configured
 * distances and shifting results off weekends and listed holidays.
 */
using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore;
using Priletra.life.Content.Orga.Fristen.ViewModels;
using Priletra.life.Content.ViewModels;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.Interfaces;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Enumerations;
using Priletra.life.Fristen;
using Priletra.life.Infrastructure;

namespace Priletra.life.Managers.Fristen;

public class FristenManager
{
    #region singleton
    static FristenManager _Instance;
    internal static FristenManager Instance { get { return _Instance ?? (_Instance = new FristenManager()); } }
    /// <summary>
    /// Throws once Instance has created an object, so any later direct construction fails; a direct
    /// construction does not itself fill _Instance.
    /// </summary>
    public FristenManager()
    {
        if (_Instance != null)
            throw new InvalidOperationException("This class is singleton.");
    }
    #endregion

    public static Priletra.life.Options.FristenartViewModel GetFristenart(int Id)
    {
      // Returns null when no type has this ID and throws if two share it.
      return Listings.Fristenarten.SingleOrDefault(x => x.ID == Id);
    }

      
   public static async Task<Frist[]> GetFristen(FristenPageModes refType, int? UserId = null, string TnId = null, string AuftragId = null, DateTime? Begin = null, DateTime? End = null)
   {
       await using(var ctx = ConnectionManager.NewDataContext())
       {
           var currentDate=DateOnly.FromDateTime(DateTime.Now);
           IQueryable<Frist> queryBuilder = ctx.Fristen;

           // Without Begin or End the window runs from today to the same day one month later.
           DateOnly begin = currentDate, end = currentDate.AddMonths(1);
           var bereich=refType;
           if(Begin!=null)
               begin = DateOnly.FromDateTime((DateTime)Begin);
           if(End!=null)
               end = DateOnly.FromDateTime((DateTime)End);
           switch(bereich)
           {
               // User mode adds no reference filter; only the user check and date window below
               // narrow the result.
               case FristenPageModes.User:
                   break;
               case FristenPageModes.Tn:
                   queryBuilder=queryBuilder.Where(x => x.ReferenceEntityType == Raldero.Types.Enums.FristenReferenceEntity.Teilnahme && x.ReferenceEntityKey == TnId);
                   break;
               case FristenPageModes.Project:
                   queryBuilder=queryBuilder.Where(x => x.ReferenceEntityType == Raldero.Types.Enums.FristenReferenceEntity.Projekt && x.ReferenceEntityKey == AuftragId);
                   break;
               // Modes other than User, Tn and Project always start at today, and a
               // passed Begin is ignored.
               default:
                   begin = currentDate;
                   break;
           }

           // Applies to any mode whose name contains "Meine"; the first five characters are
           // skipped before searching for "Erstellt", which selects the assigning person instead
           // of the executing one. A missing UserId yields an empty result rather than an
           // unfiltered one.
           if(System.Text.RegularExpressions.Regex.IsMatch(refType.ToString(), "Meine"))
           {
               var isZuweisend = System.Text.RegularExpressions.Regex.IsMatch(refType.ToString().Substring(5), "Erstellt");
               if(UserId == null)
                   queryBuilder = queryBuilder.Where(x => false);
               else if(isZuweisend)
                   queryBuilder = queryBuilder.Where(x => x.ZuweisendePersonID == (int)UserId);
               else
                   queryBuilder = queryBuilder.Where(x => x.AusführendePersonID == (int)UserId);
           }

           // Both bounds are inclusive; if End is not after Begin, for example both set to the
           // same day, no date restriction applies at all.
           if(end > begin)
               queryBuilder = queryBuilder.Where(x => begin <= x.FristDatum && x.FristDatum <= end);

           // The filter query only yields IDs; the second query reloads those rows with the
           // related data, so the filters and the filtered Include stay separate.
           var fristIds = await queryBuilder.Select(z => z.ID).Distinct().ToListAsync();

           IQueryable<Frist> q = ctx.Fristen
                 .Include(x => x.Art)
                 .Include(x => x.ZustReferenzen.Where(z => z.TechDaten.Geloescht == false))
                 ;
           q = q.Where(x => fristIds.Contains(x.ID));
           var result = await q.OrderBy(x => x.FristDatum).ToArrayAsync();

           if(!UtilityManager.DisableDoubleFristenChecking)
           {
               // The ID list is nullable and Union removes duplicates, so one lookup fetches every
               // person referenced by any Frist in the result.
               var persIds = result.Select(x => x.ZuweisendePersonID)
                   .Union(result.Select(x => x.AusführendePersonID))
                   .ToArray();
               // The lookup is skipped when no row has either person ID.
               if(result.Any(x => x.AusführendePersonID.HasValue || x.ZuweisendePersonID.HasValue))
               {
                   var persons=await UtilityManager.GetPersonenAsync(persIds, ctx);
                   foreach(var item in result)
                   {
                       Func<PersonenBase, bool> ausführenden = x => x.ID == item.AusführendePersonID;
                       Func<PersonenBase, bool> zuweisenden = x => x.ID == item.ZuweisendePersonID;

                       if(item.AusführendePersonID.HasValue)
                       {
                           // FirstOrDefault leaves the property null when the person is not among
                           // those returned.
                           item.AusführendePerson = persons.FirstOrDefault(ausführenden);
                       }
                       if(item.ZuweisendePersonID.HasValue)
                       {
                           item.ZuweisendePerson = persons.FirstOrDefault(zuweisenden);
                       }
                   }
               }
           }
           return result;
       }
   }

    public static async Task<bool> Update(FristViewModel item)
   {
       await using(var ctx = Priletra.life.ConnectionManager.NewDataContext())
       {
           // An ID of 0 marks an unsaved record; otherwise SingleAsync throws when the row no
           // longer exists.
           var isNew = item.ID == 0;
           Frist entity;
           entity = isNew ? new Frist() : await
               ctx.Fristen
               .Include(x => x.ZustReferenzen.Where(z => z.TechDaten.Geloescht == false))
               .Include(x => x.ZuweisendePerson)
               .Include(x => x.AusführendePerson)
               .SingleAsync(x => x.ID == item.ID);
            // Values are written before the entity is added, so a new record enters the context
            // already filled.
            item.WriteValues(entity);
           if(isNew)
               ctx.Fristen.Add(entity);
           // References matching an existing saved reference by non-zero ID update it in place;
           // others are added as new rows unless marked deleted. A deleted reference with no match
           // is dropped.
           foreach(var zuständigkeit in item.ZustReferenzen)
           {
               if(entity.ZustReferenzen.Any
                   (x => x.ID != 0 && x.ID == zuständigkeit.Id))
                   zuständigkeit.WriteValues(
                       entity.ZustReferenzen.Single(x => x.ID != 0 && x.ID == zuständigkeit.Id)
                   );
               else if(zuständigkeit.TechDaten is not { Geloescht: true })
                   entity.ZustReferenzen.Add(new FristZustReferenz
                   {
                       TechDaten = new TechDatenType(),
                       ZuständigkeitID = zuständigkeit.Zust?.ID,
                       ZuständigkeitsartID = zuständigkeit.ZustArt?.ID
                   });
           }

           await ctx.SaveChangesAsync();

           // Persons set only by ID, as on a new record, are loaded after saving so the view model
           // receives complete navigation data.
           if(entity.AusführendePersonID != null && entity.AusführendePerson == null)
               ctx.LoadProperty(entity, x => x.AusführendePerson);
           if(entity.ZuweisendePersonID != null && entity.ZuweisendePerson == null)
               ctx.LoadProperty(entity, x => x.ZuweisendePerson);

           item.OriginalItem = entity;
           item.RestoreOriginalValues();

           // Always true; a failure surfaces as an exception instead.
           return true;
       }
   }
    
   /// <summary>
    /// Calculate the Fristendatum from the Fristenart
    /// </summary>
    /// <param name="frist"></param>
    /// <param name="art"></param>
    public static void CalculateFristen(FristViewModel frist, Priletra.life.Options.FristenartViewModel? art)
    {
        if(frist is null || art is null)
            return;

        //reset the other fields but leave the FristenendeDatum alone
        if (frist!.FristendeDatum > DateOnly.MinValue)
        {
            if (art.FristdatumSichtbar)
            {
                
                    if (art.Vorfrist1Sichtbar)
                    {
                        frist.Vorfrist1Datum = MoveToWorkkDay(art.Verschiebung, SubstractAbstand(frist.FristendeDatum, art.AbstandVorfrist1));
                        // The first pre-deadline is never earlier than FristDatum; if FristDatum
                        // is empty it takes the first pre-deadline's value.
                        if(frist.FristDatum is not null && frist.Vorfrist1Datum < frist.FristDatum)
                        {
                            frist.Vorfrist1Datum = frist.FristDatum;
                        }
                        else if(frist.FristDatum is null)
                            frist.FristDatum = frist.Vorfrist1Datum;

                        if (art.Vorfrist2Sichtbar)
                        {
                            frist.Vorfrist2Datum =  MoveToWorkkDay(art.Verschiebung, SubstractAbstand(frist.FristendeDatum, art.AbstandVorfrist2));
                            // The second pre-deadline is raised to the first if it would fall
                            // before it.
                            if(frist.Vorfrist2Datum < frist.Vorfrist1Datum)
                            {
                                frist.Vorfrist2Datum = frist.Vorfrist1Datum;
                            }
                        }
                        else
                            frist.Vorfrist2Datum=null;
                    }
                    else
                    {
                        frist.Vorfrist1Datum=null;
                        frist.Vorfrist2Datum=null;
                    }
            }
            else
            {
                frist.FristDatum = null;
                frist.Vorfrist1Datum = null;
                frist.Vorfrist2Datum = null;
            }
        }
    }

    /// <summary>
    /// Never returns null; an unknown movement type throws. Example: an end on a Monday with a
    /// two-day distance lands on Saturday, which the next-workday setting moves to Monday and the
    /// previous-workday setting moves to Friday, provided neither day is a listed holiday.
    /// </summary>
    static DateOnly? MoveToWorkkDay(FristVerschiebungsarten movement, DateOnly day)
    {
        return movement switch
        {
            FristVerschiebungsarten.keine => day,
            FristVerschiebungsarten.NächsterWerktag => IsWorkDay(day) ? day : GetNextWorkDay(day),
            FristVerschiebungsarten.VorherigerWerktag => IsWorkDay(day) ? day : GetPreviousWorkDay(day),
            _ => throw new ArgumentOutOfRangeException(nameof(movement), movement, null)
        };
    }

    /// <summary>
    /// Steps one day per call until a workday; recursion depth equals the run of weekend and
    /// holiday days crossed.
    /// </summary>
    static DateOnly GetNextWorkDay(DateOnly day)
    {
        if(IsWorkDay(day = day.AddDays(1)))
            return day;
        return GetNextWorkDay(day);
    }

    static DateOnly GetPreviousWorkDay(DateOnly day)
    {
        if(IsWorkDay(day = day.AddDays(-1)))
            return day;
        return GetPreviousWorkDay(day);
    }

    static bool IsWorkDay(DateOnly day)
    {
        // Holidays are looked up by the date converted to a DateTime at midnight, so the listing
        // keys must carry no time part.
        return day.DayOfWeek is not DayOfWeek.Sunday and not DayOfWeek.Saturday
            && !Listings.DeutscheFeiertage.ContainsKey(day.ToDateTime(TimeOnly.MinValue));
    }

    /// <summary>
    /// A missing Wert counts as 0 and returns the day unchanged. Month and year steps clamp to the
    /// month end, so the 31st minus one month in a 30-day month gives the 30th.
    /// </summary>
    static DateOnly SubstractAbstand(DateOnly day, RelativerZeitraumTypeViewModel abstand)
    {
        try
        {
            switch (abstand.Einheit)
            {
                case Raldero.Types.Enums.ZeitraumEinheiten2.Tag:
                    return day.AddDays((int)-1 * (int)abstand.Wert.GetValueOrDefault());

                case Raldero.Types.Enums.ZeitraumEinheiten2.Monat:
                    return day.AddMonths((int)-1 * (int)abstand.Wert.GetValueOrDefault());

                case Raldero.Types.Enums.ZeitraumEinheiten2.Jahr:
                    return day.AddYears((int)-1 * (int)abstand.Wert.GetValueOrDefault());

                case Raldero.Types.Enums.ZeitraumEinheiten2.unknown:
                case Raldero.Types.Enums.ZeitraumEinheiten2.Sitzungstage:
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
        catch (Exception e)
        {
            // Unsupported units and arithmetic leaving the DateOnly range both land here, and the
            // day is returned with no distance subtracted.
            return day;
        }
    }
}
