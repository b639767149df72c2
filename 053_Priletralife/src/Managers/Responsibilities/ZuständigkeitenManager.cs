/*
 * Filters responsibility records by their internal type against an exclusion list, and checks in
 * the database whether an employee holds a given participation or order responsibility. The
 * exclusion list is read from a client setting on first use and kept in the shared instance until
 * ClearExcludedResponsibilityTypes resets it. The static Get methods select the client's undeleted
 * types in the participation range (0–49) or project range (100–149) and pass them through the
 * same exclusion filter. The Has methods first resolve the one matching responsibility id, then
 * look for an undeleted assignment to the employee.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Priletra.connect.core.Managers;
using Priletra.life.data.EntityClasses;
using Priletra.life.Enumerations;
using Priletra.life.Identity;
using Raldero.Components.Dialogs;
using Raldero.Types.Enums;

namespace Priletra.life.Managers.Responsibilities;

public class ZuständigkeitenManager
{
    /// <summary>
    /// Null until first needed. A setting such as "3;7" yields 3 and 7, and an entry that is not a
    /// number makes int.Parse throw once the sequence is enumerated.
    /// </summary>
    IEnumerable<int> ExcludedResponsibilityTypes;

    static ZuständigkeitenManager _Instance;

    /// <summary>
    /// Throws if an instance already exists, so callers should reach the object through Instance.
    /// </summary>
    public ZuständigkeitenManager()
    {
        if (_Instance != null)
        {
            throw new InvalidOperationException("This class is singleton.");
        }
    }

    internal static ZuständigkeitenManager Instance
    {
        get
        {
            _Instance ??= new ZuständigkeitenManager();
            return _Instance;
        }
    }

    void EnsureExcludedResponsibilityTypes()
    {
        if (ExcludedResponsibilityTypes == null)
        {
            if (!string.IsNullOrEmpty(App.ClientDbSettings.ExcludedResponsibilityTypeIds))
                ExcludedResponsibilityTypes = App.ClientDbSettings.ExcludedResponsibilityTypeIds.Split(';').Select(int.Parse);
            else
                ExcludedResponsibilityTypes = [];
        }
    }

    /// <summary>
    /// The next filter call reads the client setting again.
    /// </summary>
    public void ClearExcludedResponsibilityTypes()
    {
        ExcludedResponsibilityTypes = null;
    }

    public IEnumerable<Zustaendigkeiten> GetAllowedZuständigkeiten(IEnumerable<Zustaendigkeiten> Zuständigkeiten, int[] ExclusiveIncludedResponsibilityTypes = null)
    {
        EnsureExcludedResponsibilityTypes();

        // With no exclusions, the input comes back unchanged, including records with no InternArt.
        // With exclusions, records with no InternArt are dropped.
        if (ExcludedResponsibilityTypes.Any())
        {
            // A type listed in ExclusiveIncludedResponsibilityTypes is kept even when excluded.
            // For example, with exclusions {3} and includes [3], types 3 and 5 are kept and 7 is
            // kept too.
            return Zuständigkeiten
                .Where(x => x.InternArt.HasValue && (ExclusiveIncludedResponsibilityTypes?.Contains(x.InternArt.Value) == true || !ExcludedResponsibilityTypes.Contains(x.InternArt.Value)))
                .ToArray();
        }
        else
        {
            return Zuständigkeiten;
        }
    }

    /// <summary>
    /// Prüft Zuständigkeiten auf Hinzufügemöglichkeit
    /// </summary>
    /// <returns>Bei <c>true</c> kann die Zuständigkeit hinzugefügt werden, sonst <c>false</c></returns>
    public bool CanAddZuständigkeit(IEnumerable<Zustaendigkeiten> Zuständigkeiten)
    {
        // If nothing is left after filtering, the user is told and the method returns false.
        if (!GetAllowedZuständigkeiten(Zuständigkeiten).Any())
        {
            Msg.Show("Zuständigkeit hinzufügen", "Vorgang nicht möglich", "Das Hinzufügen von Zuständigkeiten ist nicht möglich, da keine Zuständigkeitsarten zur Verfügung stehen.<br/><br/>Der Vorgang wird abgebrochen.", MsgButtons.OK);
            return false;
        }

        return true;
    }

    public async Task<bool> HasTeilnahmeZuständigkeit(int TnvId, Zuständigkeitsarten Type, int EmployeeId)
    {
        // Only types 0–49 are accepted; any other type throws ArgumentException.
        if (IsTnZust(Type))
        {
            await using (var db = ConnectionManager.NewDataContext(nameof(HasTeilnahmeZuständigkeit)))
            {
                // SingleAsync throws if the current client has no undeleted measure responsibility
                // of this type, or more than one.
                var ZuständigkeitId = await db.Zustaendigkeiten.AsNoTracking()
                    .Where(x => x.MandantID == MainModule.ActMandant.ID && x.TechDaten.Geloescht == false && x.IstMaßnahmeZust && x.InternArt.HasValue && x.InternArt.Value == (int)Type)
                    .Select(x => x.ID).SingleAsync();

                var res = await db.TeilnehmerZustaendigkeiten.AsNoTracking()
                    .AnyAsync(x => x.ZustaendigkeitID == ZuständigkeitId && x.TeilnahmeverlaufID == TnvId && x.TechDaten.Geloescht == false && x.MitarbeiterID.HasValue && x.MitarbeiterID.Value == EmployeeId);

                return res;
            }
        }
        else
        {
            throw new ArgumentException($"ZuständigkeitenManager::HasTeilnahmeZuständigkeit - Parameter {Type} is not a valid ResponsibilityType!");
        }
    }

    /// <summary>
    /// For example, 49 is a participation type, 50 is neither kind, and 120 is a project type.
    /// </summary>
    private static bool IsTnZust(Zuständigkeitsarten art) => (int)art is >= 0 and < 50;
    private static bool IsTnZust(int art) => art is >= 0 and < 50;
    private static bool IsProjektZust(Zuständigkeitsarten art) => (int)art is >= 100 and < 150;
    private static bool IsProjektZust(int art) => art is >= 100 and < 150;

    /// <summary>
    /// Works the same way as HasTeilnahmeZuständigkeit, but accepts only project types 100–149 and
    /// checks order assignments.
    /// </summary>
    public async Task<bool> HasAuftragZuständigkeit(int AuftragId, Zuständigkeitsarten Type, int EmployeeId)
    {
        if (IsProjektZust(Type))
        {
            await using (var db = ConnectionManager.NewDataContext(nameof(HasAuftragZuständigkeit)))
            {
                var ZuständigkeitId = await db.Zustaendigkeiten.AsNoTracking()
                    .Where(x => x.MandantID == MainModule.ActMandant.ID && x.TechDaten.Geloescht == false && x.IstAuftragZust && x.InternArt.HasValue && x.InternArt.Value == (int)Type)
                    .Select(x => x.ID).SingleAsync();

                var res = await db.AuftraegeZustaendigkeiten.AsNoTracking()
                    .AnyAsync(x => x.ZustaendigkeitID == ZuständigkeitId && x.AuftragID == AuftragId && x.TechDaten.Geloescht == false && x.MitarbeiterID.HasValue && x.MitarbeiterID.Value == EmployeeId);

                return res;
            }
        }
        else
        {
            throw new ArgumentException($"ZuständigkeitenManager::HasAuftragZuständigkeit - Parameter {Type} is not a valid ResponsibilityType!");
        }
    }

    /// <summary>
    /// A missing InternArt counts as 0 here, so it passes the participation range check.
    /// GetAllowedZuständigkeiten drops it only when exclusions are set.
    /// </summary>
    public static ResponsibilityTypeViewModel[] GetTnAllowed()
        => Instance.GetAllowedZuständigkeiten(Listings.Zuständigkeitsarten.Where(x => x.MandantID == IdentityManager.ClientId && !x.TechDaten.Geloescht).Where(x => IsTnZust(x.InternArt.GetValueOrDefault()))).Select(x => new ResponsibilityTypeViewModel(x)).ToArray();

    public static ResponsibilityTypeViewModel[] GetProjektAllowed()
        => Instance.GetAllowedZuständigkeiten(Listings.Zuständigkeitsarten.Where(x => x.MandantID == IdentityManager.ClientId && !x.TechDaten.Geloescht).Where(x => IsProjektZust(x.InternArt.GetValueOrDefault()))).Select(x => new ResponsibilityTypeViewModel(x)).ToArray();
}
