/*
 * Offers the source database's non-deleted Sozialanalyse profiles, with their non-deleted Bereiche
 * and Indikatoren, as checkable entries. It builds new copies of the checked ones in the target
 * database. Each copy is rebuilt level by level from new entity objects rather than by re-adding
 * the loaded ones.
 */
using Microsoft.EntityFrameworkCore;
using Priletra.life.data.Extensions;
using Priletra.life.data.EntityClasses;
using Raldero.Infrastructure.Extensions;
using System.Reflection;

namespace Priletra.life;

public class CopySozialanalyseProfile : CopyMandantBase
{
    public override bool NextEnabled => base.NextEnabled;
    public override bool AllowGlobal => false;

    public IEnumerable<ProfileCheck> Profile { get; set; }
    public override string Bezeichnung => "Sozialanalyse-Profile";
    public override bool SeltaniaIntern => false;

    public override void ShowSubData()
    {
        Profile = sourcedb.Sozialanalyseprofile.WhereNotDeleted().WhereOptionalClient(Identity.IdentityManager.ClientId)
            .Include(x => x.Bereiche.Where(b => b.TechDaten.Geloescht == false))
            .ThenInclude(b => b.Indikatoren.Where(i => i.TechDaten.Geloescht == false))
             .Select(l => new ProfileCheck() { Profil = l })
             .ToArray();
        Changed(nameof(Profile));
        Changed(nameof(NextEnabled));
    }

    public override void Copy()
    {
        // The new profile takes the selected target MandantID. MandantID is excluded from
        // CopyProperties, so the source's value does not overwrite it.
        var MandantID = this.MandantID;
        foreach (var p in this.Profile.Where(x => x.IsChecked).Select(x => x.Profil))
        {
            Sozialanalyseprofile cp = new Sozialanalyseprofile() { MandantID = MandantID };
            p.CopyProperties(cp, f => !new[] { "ID", "Bereiche", "Mandant", "MandantID" }.Contains(f.Name), BindingFlags.Public | BindingFlags.Instance);

            foreach (var b in p.Bereiche)
            {
                var cb = new SozialanalyseprofileBereiche();
                cp.Bereiche.Add(cb);
                // IDs and parent links are skipped, so each child is attached only through the
                // collection it was added to and gets a new key in the target.
                b.CopyProperties(cb, f => !new[] { "ID", "Profil", "ProfilID", "Indikatoren" }.Contains(f.Name), BindingFlags.Public | BindingFlags.Instance);
                foreach (var i in b.Indikatoren)
                {
                    var ci = new SozialanalyseprofileIndikatoren();
                    cb.Indikatoren.Add(ci);
                    i.CopyProperties(ci, f => !new[] { "ID", "Bereich", "BereichID" }.Contains(f.Name), BindingFlags.Public | BindingFlags.Instance);
                }
            }
            targetdb.Sozialanalyseprofile.Add(cp);
        }
    }

    public class ProfileCheck
    {
        public Sozialanalyseprofile Profil;
        public bool IsChecked { get; set; }
        /// <summary>
        /// A profile without a MandantID is labelled as cross-client.
        /// </summary>
        public string Bezeichnung => Profil.Bezeichnung + (!Profil.MandantID.HasValue ? " (mandantenübergreifend)" : "");
    }
}
