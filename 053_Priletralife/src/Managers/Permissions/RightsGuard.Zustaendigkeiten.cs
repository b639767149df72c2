/*
 * Works out which responsibilities the current user holds for a participant, a registration or an
 * order, and returns them as responsibility IDs, global kind IDs, (ID, kind) pairs or
 * per-participant models. Every query method first calls ZuständigkeitenUpdate, which fills a
 * cached list from the database under SyncObject. The query methods then filter that list in
 * memory by link kind and linked ID. When no ID is passed in, the IDs come from
 * MainModule.TeilnehmerOperations (active participant and registration) or from AuftragContainer
 * (active order). A separate per-order cache maps order IDs to their order type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Raldero.Infrastructure;
using Raldero.Types.Enums;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Identity;
using Microsoft.EntityFrameworkCore;
using Priletra.Navigator;

namespace Priletra.life.Managers.Permissions;

public partial class RightsGuard: IPageRightsManager, INotifyPropertyChanged
{

  /// <summary>
  /// Cached responsibility entries for lastZuständigkeitenloadUserID and
  /// lastZuständigkeitenloadMandantID. It stays null until the first ZuständigkeitenUpdate and is
  /// then replaced as a whole list on each reload, never changed in place.
  /// </summary>
  private List<ZuständigkeitClass>? Zuständigkeiten = null;

  /// <summary>
  /// Loads the user's responsibilities again when none are loaded, the last load is older than
  /// CacheTimeSec, or the user or client changed: the registration and order rows (not deleted)
  /// that name the user or one of the user's groups. A registration's row links by its
  /// registration, an order's by its order; ID is the responsibility, InternID its global kind.
  /// </summary>
  private void ZuständigkeitenUpdate()
  {
    // The cache check and the reload run under one lock. A second caller waits for the first load
    // to finish and then returns at the cache check instead of loading again.
    lock (SyncObject)
    {
      // With no user the key is 0, and 0 is also what gets stored and compared on the next call.
      var userId = User?.UserId ?? 0;
      var clientId = IdentityManager.ClientId;
      // All four conditions must hold to keep the cache. A change of user or client reloads at
      // once, even inside the CacheTimeSec window.
      if (Zuständigkeiten != null && (DateTime.Now - lastZuständigkeitenload).TotalSeconds <= CacheTimeSec
          && lastZuständigkeitenloadUserID == userId && lastZuständigkeitenloadMandantID == clientId)
        return;

      using var db = ConnectionManager.NewDataContext(nameof(ZuständigkeitenUpdate));
      // The group IDs are copied to a local array so that EF Core can translate `groups.Contains`
      // into an IN list in the SQL.
      var groups = GruppenIDs.ToArray();
      // A row qualifies by naming the user directly or one of the user's groups. A responsibility
      // held both ways yields two entries with the same ID, and the later Distinct calls fold
      // them.
      var registrations = db.TeilnehmerZustaendigkeiten.AsNoTracking()
        .Where(z => z.TechDaten.Geloescht == false && (z.MitarbeiterID == userId || (z.GruppeID != null && groups.Contains(z.GruppeID.Value))))
        .Select(z => new ZuständigkeitClass { ID = z.ZustaendigkeitID, InternID = z.Zustaendigkeit.InternArt, LinkArt = PageRightLinkArt.tnvID, LinkID = z.TeilnahmeverlaufID })
        .ToList();
      var orders = db.AuftraegeZustaendigkeiten.AsNoTracking()
        .Where(z => z.TechDaten.Geloescht == false && (z.MitarbeiterID == userId || (z.GruppeID != null && groups.Contains(z.GruppeID.Value))))
        .Select(z => new ZuständigkeitClass { ID = z.ZustaendigkeitID, InternID = z.Zustaendigkeit.InternArt, LinkArt = PageRightLinkArt.auftragID, LinkID = z.AuftragID })
        .ToList();

      // Registration entries come first and order entries second. Both lists are built before the
      // field is replaced, so a failing query leaves the old list and old keys in place and the
      // next call tries again.
      Zuständigkeiten = [.. registrations, .. orders];
      lastZuständigkeitenload = DateTime.Now;
      lastZuständigkeitenloadUserID = userId;
      lastZuständigkeitenloadMandantID = clientId;
    }
  }
  /// <summary>
  /// Pairs every cached entry with every passed participant and returns one model per matching
  /// pair. For example, 3 entries and 2 participants give 6 pairs to test, and a participant
  /// matched by two entries appears twice with different ZuständigkeitId. The result is not made
  /// distinct.
  /// </summary>
  private IEnumerable<TnZuständigkeitModel> get_aktZuständigkeiten(PageRightZuständigkeitart Zuständigkeitsart, IEnumerable<TnZuständigkeitModel> teilnehmer)
  {
    switch (Zuständigkeitsart)
    {
      case PageRightZuständigkeitart.tnID:
        ZuständigkeitenUpdate();

        // In the tnID kind, a participant matches by its registration (directly or through an
        // entry's TvIDs) or by its order. Participants without TnvId or AuftragId skip those
        // tests.
        return Zuständigkeiten
          .SelectMany(z => teilnehmer, (z, tn) => new { z, tn })
          .Where(a => (a.z.LinkArt == PageRightLinkArt.tnvID && a.tn.TnvId is not null && a.tn.TnvId == a.z.LinkID) ||
                      (a.z.LinkArt == PageRightLinkArt.TvID && a.tn.TnvId is not null && a.z.TvIDs.Contains(a.tn.TnvId.Value)) ||
                      (a.z.LinkArt == PageRightLinkArt.auftragID && a.tn.AuftragId is not null && a.tn.AuftragId == a.z.LinkID))
          .Select(a => new TnZuständigkeitModel
            {
              TnId                    = a.tn.TnId,
              TnvId                   = a.tn.TnvId,
              AuftragId               = a.tn.AuftragId,
              AuftragstypId           = a.tn.AuftragstypId,
              ZuständigkeitId         = a.z.ID,
              GlobalZuständigkeitId   = a.z.InternID
            })
          .ToArray();

      case PageRightZuständigkeitart.AuftragsID:
        throw new NotImplementedException("Diese Funktion steht zur Zeit nur für Zuständigkeiten auf Teilnehmerbasis bereit");

      // The tnvID kind adds two more tests to those of tnID: a direct participant link (tnID) and
      // membership in an entry's PersonenIDs.
      case PageRightZuständigkeitart.tnvID:
        ZuständigkeitenUpdate();

        return Zuständigkeiten
          .SelectMany(z => teilnehmer, (z, tn) => new { z, tn })
          .Where(a => (a.z.LinkArt == PageRightLinkArt.tnID && a.tn.TnId == a.z.LinkID) ||
                      (a.z.LinkArt == PageRightLinkArt.tnvID && a.tn.TnvId is not null && a.tn.TnvId == a.z.LinkID) ||
                      (a.z.LinkArt == PageRightLinkArt.TvID && a.tn.TnvId is not null && a.z.TvIDs.Contains(a.tn.TnvId.Value)) ||
                      (a.z.LinkArt == PageRightLinkArt.persID && a.z.PersonenIDs.Contains(a.tn.TnId)) ||
                      (a.z.LinkArt == PageRightLinkArt.auftragID && a.tn.AuftragId is not null && a.tn.AuftragId == a.z.LinkID))
          .Select(a => new TnZuständigkeitModel
            {
              TnId                    = a.tn.TnId,
              TnvId                   = a.tn.TnvId,
              AuftragId               = a.tn.AuftragId,
              AuftragstypId           = a.tn.AuftragstypId,
              ZuständigkeitId         = a.z.ID,
              GlobalZuständigkeitId   = a.z.InternID
            })
          .ToArray();

      default:
        return Array.Empty<TnZuständigkeitModel>();
    }
  }

  /// <summary>
  /// With GlobalID true it returns the distinct global kinds (InternID), dropping entries that have
  /// none; otherwise it returns the distinct responsibility IDs. Either result is an array of
  /// distinct values.
  /// </summary>
  private IEnumerable<int> get_aktZuständigkeiten(bool GlobalID, PageRightZuständigkeitart Zuständigkeitsart, int? AktTnId = null, int? AktTvId = null, int? AktAuftragID = null)
  {
    switch (Zuständigkeitsart)
    {
      case PageRightZuständigkeitart.tnID:
      {
        // This needs a registration, either passed in or active; without one it returns empty
        // before the cache is touched.
        if (!AktTvId.HasValue && !MainModule.TeilnehmerOperations.HasActiveRegistration) { return Array.Empty<int>(); }

        int tvid      = AktTvId ?? MainModule.TeilnehmerOperations.GetActiveRegistration().ID;
        // The order falls back to the active registration's order. For example, AktTvId=5 with
        // AktAuftragID=null uses the active registration's AuftragID together with registration 5.
        // Without AktTvId, AktAuftragID is not used at all.
        int? auftragid= AktTvId.HasValue ? AktAuftragID ?? MainModule.TeilnehmerOperations.GetActiveRegistration().AuftragID : MainModule.TeilnehmerOperations.GetActiveRegistration().AuftragID;

        ZuständigkeitenUpdate();

        if (GlobalID) {
          return Zuständigkeiten
            .Where(z => z.LinkArt == PageRightLinkArt.tnvID && z.LinkID == tvid ||
                        z.LinkArt == PageRightLinkArt.TvID && z.TvIDs.Contains(tvid) ||
                        z.LinkArt == PageRightLinkArt.auftragID && z.LinkID == auftragid)
            .Where(z => z.InternID is not null)
            .Select(z => z.InternID!.Value)
            .Distinct().ToArray();
        }

        return Zuständigkeiten
          .Where(z => z.LinkArt == PageRightLinkArt.tnvID && z.LinkID == tvid ||
                      z.LinkArt == PageRightLinkArt.TvID && z.TvIDs.Contains(tvid) ||
                      z.LinkArt == PageRightLinkArt.auftragID && z.LinkID == auftragid)
          .Select(z => z.ID)
          .Distinct()
          .ToArray();
      }

      case PageRightZuständigkeitart.AuftragsID:
      {
        // An order ID of 0, passed or active, counts as no order and gives an empty result.
        int AuftragID = AktAuftragID ?? AuftragContainer.AktivAuftragID;
        if (AuftragID == 0) { return Array.Empty<int>(); }
        ZuständigkeitenUpdate();

        if (GlobalID) {
          return Zuständigkeiten
            .Where(z => z.LinkArt == PageRightLinkArt.auftragID && z.LinkID == AuftragID)
            .Where(z => z.InternID is not null)
            .Select(z => z.InternID!.Value)
            .Distinct().ToArray();
        }

        return Zuständigkeiten
          .Where(z => z.LinkArt == PageRightLinkArt.auftragID && z.LinkID == AuftragID)
          .Select(z => z.ID)
          .Distinct().ToArray();
      }

      // There are three paths here. Both AktTnId and AktTvId given: they are used as passed. One
      // of them missing and no active registration: participant and order act as optional filters.
      // One of them missing but a registration is active: everything comes from the active
      // participant and registration.
      case PageRightZuständigkeitart.tnvID:
      {
        if (AktTvId is null || AktTnId is null)
        {
          if (!MainModule.TeilnehmerOperations.HasActiveRegistration)
          {
            // A passed ID or an active object is enough to switch on each filter. If neither
            // filter is on, nothing can match, so it returns empty before loading.
            bool hasTn = AktTnId is not null || MainModule.TeilnehmerOperations.HasActive;
            bool hasAuftrag = AktAuftragID is not null || AuftragContainer.HasAuftrag;

            if (!hasTn && !hasAuftrag) { return Array.Empty<int>(); }

            ZuständigkeitenUpdate();

            // The passed IDs take priority over the active participant and the active order.
            int? optTnId = hasTn ? AktTnId ?? MainModule.TeilnehmerOperations.GetActive().ID : null;
            int? auftragId = hasAuftrag ? AktAuftragID ?? AuftragContainer.AktivAuftragID : null;

            // With no registration, both the participant and the order are optional filters. When
            // both are present, an entry must pass both tests, and no single link type can match a
            // participant and an order at once, so this then returns nothing. The `&&` binds
            // tighter than `||`, so the persID test sits outside `!hasTn`; the `optTnId.Value` there
            // is only reached when hasTn is true, because otherwise `!hasTn` has already matched.
            var result = Zuständigkeiten.Where(z => (!hasTn || z.LinkArt == PageRightLinkArt.tnID && z.LinkID == optTnId ||
                                                               z.LinkArt == PageRightLinkArt.persID && z.PersonenIDs.Contains(optTnId.Value)) &&
                                                    (!hasAuftrag || z.LinkArt == PageRightLinkArt.auftragID && z.LinkID == auftragId));

            if (GlobalID) {
              return result.Where(z => z.InternID is not null).Select(z => z.InternID!.Value).Distinct().ToArray();
            }

            return result.Select(z => z.ID).Distinct().ToArray();
          }
        }

        int tnid;
        int tvid;
        int? auftragid;

        ZuständigkeitenUpdate();

        // If either ID is missing, both come from the active state and the passed values are not
        // used. For example, AktTnId=7 with AktTvId=null takes the active participant's ID, not 7,
        // and also the active registration's order in place of AktAuftragID.
        if (AktTnId is null || AktTvId is null)
        {
          tnid = MainModule.TeilnehmerOperations.GetActive().ID;
          tvid = MainModule.TeilnehmerOperations.GetActiveRegistration().ID;
          auftragid = MainModule.TeilnehmerOperations.GetActiveRegistration().AuftragID;
        }
        else
        {
          tnid = AktTnId.Value;
          tvid = AktTvId.Value;
          auftragid = AktAuftragID;
        }

        if (GlobalID) {
          return Zuständigkeiten
            .Where(z => z.LinkArt == PageRightLinkArt.tnID && z.LinkID == tnid ||
                        z.LinkArt == PageRightLinkArt.tnvID && z.LinkID == tvid ||
                        z.LinkArt == PageRightLinkArt.TvID && z.TvIDs.Contains(tvid) ||
                        z.LinkArt == PageRightLinkArt.auftragID && z.LinkID == auftragid)
            .Where(z => z.InternID is not null)
            .Select(z => z.InternID!.Value)
            .Distinct().ToArray();
        }

        return Zuständigkeiten
          .Where(z => z.LinkArt == PageRightLinkArt.tnID && z.LinkID == tnid ||
                      z.LinkArt == PageRightLinkArt.tnvID && z.LinkID == tvid ||
                      z.LinkArt == PageRightLinkArt.TvID && z.TvIDs.Contains(tvid) ||
                      z.LinkArt == PageRightLinkArt.auftragID && z.LinkID == auftragid)
          .Select(z => z.ID)
          .Distinct().ToArray();
      }

      default:
        return Array.Empty<int>();
    }
  }

  /// <summary>
  /// Same inputs and fallbacks as get_aktZuständigkeiten, but it returns (ID, InternID) pairs and
  /// keeps entries whose InternID is null. Distinct relies on WritableTuple's own equality.
  /// </summary>
  private IEnumerable<WritableTuple<int, int?>> get_aktZuständigkeiten2(PageRightZuständigkeitart Zuständigkeitsart, int? AktTnId = null, int? AktTvId = null, int? AktAuftragID = null)
  {
    switch (Zuständigkeitsart)
    {
      case PageRightZuständigkeitart.tnID:
      {
        if (!AktTvId.HasValue && !MainModule.TeilnehmerOperations.HasActiveRegistration) { return Array.Empty<WritableTuple<int, int?>>(); }

        int tvid       = AktTvId ?? MainModule.TeilnehmerOperations.GetActiveRegistration().ID;
        int? auftragid = AktTvId.HasValue ? AktAuftragID ?? MainModule.TeilnehmerOperations.GetActiveRegistration().AuftragID : MainModule.TeilnehmerOperations.GetActiveRegistration().AuftragID;

        ZuständigkeitenUpdate();

        return Zuständigkeiten
          .Where(z => z.LinkArt == PageRightLinkArt.tnvID && z.LinkID == tvid ||
                      z.LinkArt == PageRightLinkArt.TvID && z.TvIDs.Contains(tvid) ||
                      z.LinkArt == PageRightLinkArt.auftragID && z.LinkID == auftragid)
          .Select(z => new WritableTuple<int, int?> { Item1 = z.ID, Item2 = z.InternID })
          .Distinct()
          .ToArray();
      }

      case PageRightZuständigkeitart.AuftragsID:
      {
        int AuftragID = AktAuftragID ?? AuftragContainer.AktivAuftragID;
        if (AuftragID == 0) { return Array.Empty<WritableTuple<int, int?>>(); }
        ZuständigkeitenUpdate();

        return Zuständigkeiten
          .Where(z => z.LinkArt == PageRightLinkArt.auftragID && z.LinkID == AuftragID)
          .Select(z => new WritableTuple<int, int?>(z.ID, z.InternID))
          .Distinct().ToArray();
      }

      // In the full path of this overload, an entry matches by participant, registration,
      // PersonenIDs or order. It does not test TvIDs, whereas get_aktZuständigkeiten tests TvIDs
      // and not PersonenIDs, so the two overloads can return different sets for the same IDs.
      case PageRightZuständigkeitart.tnvID:
      {
        if (AktTvId is null || AktTnId is null)
        {
          if (!MainModule.TeilnehmerOperations.HasActiveRegistration)
          {
            bool hasTn = AktTnId is not null || MainModule.TeilnehmerOperations.HasActive;
            bool hasAuftrag = AktAuftragID is not null || AuftragContainer.HasAuftrag;

            if (!hasTn && !hasAuftrag) { return Array.Empty<WritableTuple<int, int?>>(); }

            int? optTnId = hasTn ? AktTnId ?? MainModule.TeilnehmerOperations.GetActive().ID : null;
            int? auftragId = hasAuftrag ? AktAuftragID ?? AuftragContainer.AktivAuftragID : null;

            ZuständigkeitenUpdate();

            return Zuständigkeiten
              .Where(z => (!hasTn || z.LinkArt == PageRightLinkArt.tnID && z.LinkID == optTnId ||
                                     z.LinkArt == PageRightLinkArt.persID && z.PersonenIDs.Contains(optTnId.Value)) &&
                          (!hasAuftrag || z.LinkArt == PageRightLinkArt.auftragID && z.LinkID == auftragId))
              .Select(z => new WritableTuple<int, int?> { Item1 = z.ID, Item2 = z.InternID })
              .Distinct()
              .ToArray();
          }
        }

        int tnid;
        int tvid;
        int? auftragid;

        ZuständigkeitenUpdate();

        if (AktTnId is null || AktTvId is null)
        {
          tnid = MainModule.TeilnehmerOperations.GetActive().ID;
          tvid = MainModule.TeilnehmerOperations.GetActiveRegistration().ID;
          auftragid = MainModule.TeilnehmerOperations.GetActiveRegistration().AuftragID;
        }
        else
        {
          tnid = AktTnId.Value;
          tvid = AktTvId.Value;
          auftragid = AktAuftragID;
        }

        return Zuständigkeiten
          .Where(z => z.LinkArt == PageRightLinkArt.tnID && z.LinkID == tnid ||
                      z.LinkArt == PageRightLinkArt.tnvID && z.LinkID == tvid ||
                      z.LinkArt == PageRightLinkArt.persID && z.PersonenIDs.Contains(tnid) ||
                      z.LinkArt == PageRightLinkArt.auftragID && z.LinkID == auftragid)
          .Select(z => new WritableTuple<int, int?> { Item1 = z.ID, Item2 = z.InternID })
          .Distinct()
          .ToArray();
      }

      default:
        return Array.Empty<WritableTuple<int, int?>>();
    }
  }

  /// <summary>
  /// Returns the type of an order, with 0 standing for no type, no order or no dictionary. With no
  /// argument it reads the active registration's order type, and any missing link in that chain
  /// gives 0.
  /// </summary>
  private int get_aktAuftragsTypID(int? AuftragsID = null)
  {
    if (AuftragsID is null) { return MainModule.TeilnehmerOperations?.GetActiveRegistration()?.Auftrag?.TypID ?? 0; }
    if (AuftragsID == 0) { return 0; }
    if(AuftragstypenDict is null) { return 0; }

    // The lookup and the insertion happen under a lock on the dictionary itself, so two threads
    // cannot both add the same key.
    lock (AuftragstypenDict) {
      if (!AuftragstypenDict.ContainsKey(AuftragsID.Value))
      {
        using QlDataContext dc = ConnectionManager.NewDataContext();
        // When the query yields null, 0 is stored instead. Orders that do not exist or have no
        // type are then cached as 0 and are not queried again.
        int? AuftTypID = dc.Auftraege.Where(a => a.ID == AuftragsID).Select(a => a.TypID).FirstOrDefault();
        if (AuftTypID is null) { AuftragstypenDict.Add(AuftragsID.Value, 0); } else { AuftragstypenDict.Add(AuftragsID.Value, AuftTypID.Value); }
      }

      // The value is read inside the lock, so the key added just before is always present.
      return AuftragstypenDict[AuftragsID.Value];
    }
  }

  /// <summary>The rank SecurityManager.SortRights gives a right (more specific first).</summary>
  public static double SortRights(AccessRights Right) => SecurityManager.SortRights(Right);

  /// <summary>
  /// Takes the first component of each Konten entry and copies it into a new array on every read;
  /// later changes to Konten do not show in an array already returned.
  /// </summary>
  public IEnumerable<int> KontenWithOrWithoutEntryVisibility => Konten.Select(x => x.Item1).ToArray();
}
