using System;
using System.Linq;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Images;

namespace Priletra.life.Import;

public partial class TeilnehmerFeldObject : FeldObject, ISupportsCustomPageImport, ISupportsMerkmalImport
{
    public override bool LikeWithoutLev(Enum Ziel)
    {
        return new[]
            {
                FeldZielTeilnehmer.ALGIEmpfänger,
                FeldZielTeilnehmer.ALGIIEmpfänger,
                FeldZielTeilnehmer.Arbeitserlaubnis,
                FeldZielTeilnehmer.Bedarfsgemeinschaft,
                FeldZielTeilnehmer.Elterngetrennt,
                FeldZielTeilnehmer.Geschlecht,
                FeldZielTeilnehmer.Härtefall,
                FeldZielTeilnehmer.HilfsmittelAndere,
                FeldZielTeilnehmer.HilfsmittelGehhilfe,
                FeldZielTeilnehmer.HilfsmittelHoehrhilfe,
                FeldZielTeilnehmer.HilfsmittelProthese,
                FeldZielTeilnehmer.HilfsmittelSehhilfe,
                FeldZielTeilnehmer.Kfzvorhanden,
                FeldZielTeilnehmer.Kinder,
                FeldZielTeilnehmer.Migrationsfall,
                FeldZielTeilnehmer.Reha,
                FeldZielTeilnehmer.SchwerbehindertenAusweisBeantragt,
                FeldZielTeilnehmer.SchwerbehinderungGdB,
                FeldZielTeilnehmer.SchwerbehindertenAusweisUnbefristet,
                FeldZielTeilnehmer.SchwerbehindertenAusweisVorhanden
            }
            .Contains((FeldZielTeilnehmer)Ziel);
    }


    public override bool IsZuordnungDate(Int32 Ziel, Enum ZielEnum)
    {
        return new[]
            {
                FeldZielTeilnehmer.Geburtsdatum,
                FeldZielTeilnehmer.SchwerbehindertenAusweisGueltigBis,
                FeldZielTeilnehmer.ALGBis
            }
            .Contains((FeldZielTeilnehmer)Ziel);
    }
    
    public override void Filter(ref IQueryable<CommonEntityBase> tid, string text, QlDataContext db)
    {
        tid=FilterTn((IQueryable<Teilnehmer>)tid, text, db);
    }
}
