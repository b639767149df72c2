/*
 * Lists the current client's non-deleted Ablaufpläne from the source database as checkable
 * entries, then adds the checked ones to the target database under the selected MandantID.
 * ShowSubData fills Lehrpläne and runs whenever the base class sets MandantID, so Copy relies on
 * it having run first.
 */
using Priletra.life.data.EntityClasses;
namespace Priletra.life;

public class CopyLehrpläne : CopyMandantBase
{
    public override bool NextEnabled => base.NextEnabled;
    public override bool AllowGlobal => false;
    public override string Bezeichnung => "Ablaufpläne";
    public override bool SeltaniaIntern => false;

    public override void Copy()
    {
        foreach (var lp in Lehrpläne)
        {
            if (lp.IsChecked)
            {
                // Setting the plan and content IDs to 0 lets the target context insert them as new
                // rows instead of keeping the source keys.
                lp.Lehrplan.ID = 0;
                foreach (var i in lp.Lehrplan.Inhalte)
                    i.ID = 0;
                targetdb.Lehrpläne.Add(lp.Lehrplan);
                lp.Lehrplan.MandantID = MandantID;
            }
        }
    }

    public IEnumerable<LehrpläneCheck> Lehrpläne { get; set; }

    public override void ShowSubData()
    {
        Lehrpläne = sourcedb.Lehrpläne
            .Where(l => l.MandantID == Identity.IdentityManager.ClientId && l.TechDaten.Geloescht == false)
            .Select(l => new { l, li = l.Inhalte.Where(i => i.TechDaten.Geloescht == false) })
            .AsEnumerable()
            .Select(x => new LehrpläneCheck { Lehrplan = x.l })
            .ToArray();
        Changed(nameof(Lehrpläne));
    }

    public class LehrpläneCheck : Raldero.Components.UI.ViewModelBase
    {
        public Lehrpläne Lehrplan;
        public bool IsChecked { get => GetValue<bool>(); set => SetValue(value); }
        public string Bezeichnung => Lehrplan.Bezeichnung;

        protected override bool ChangeTrackingEnabled => false;
    }
}
