/*
 * Lets the user pick report profiles of the current client from the source database and copies the
 * picked ones into the target. ShowSubData loads the profiles not flagged deleted, each wrapped
 * with a check flag; Copy reads that list, so it must run after ShowSubData.
 */
using System;
using System.Linq;
using Priletra.life.data.EntityClasses;
using Priletra.life.Identity;

namespace Priletra.life;

public class CopyBerichtsprofile : CopyMandantBase
{
    public override bool NextEnabled { get { return base.NextEnabled; } }
    public override bool AllowGlobal => false;

    public System.Collections.Generic.IEnumerable<Tuple<int, string>> Adressbücher { get; set; }

    private int? _AdressbuchID;
    public int? AdressbuchID
    {
        get { return _AdressbuchID; }
        set
        {
            _AdressbuchID = value;
            // Raised as NextEnabled so bindings re-read that property after the address book
            // choice changes.
            Changed("NextEnabled");
        }
    }

    public System.Collections.Generic.IEnumerable<BerichtsprofileCheck> Berichtsprofile { get; set; }

	public override string Bezeichnung => "Berichtsprofile";

	public override bool SeltaniaIntern => false;

    public override void ShowSubData()
    {
        Berichtsprofile = (
            from l in sourcedb.Berichtsprofile
            where l.MandantID == IdentityManager.ClientId == true && l.TechDaten.Geloescht == false
            select new BerichtsprofileCheck() { Profil = l }).ToArray();
        Changed("Berichtsprofile");
        Changed("NextEnabled");
    }

	public override void Copy()
	{
		foreach (var b in Berichtsprofile)
		{
			if (b.IsChecked)
			{
                // The entity loaded from the source is added to the target as is, then given this
                // step's MandantID.
                targetdb.Berichtsprofile.Add(b.Profil);
                b.Profil.MandantID = MandantID;
			}
		}
	}

    public class BerichtsprofileCheck
    {
        public Berichtsprofile Profil;
        public bool IsChecked { get; set; }

        public string Bezeichnung { get { return Profil.Bezeichnung; } }
    }
}
