/*
 * Reuses every BVB_I behaviour from Bvb1MnType, including fields, performers and competences, and
 * changes only the reported order type to BVB_II.
 */
using DevExpress.Mvvm;
using Raldero.Types.Enums;
using Priletra.Resources;
using Priletra.life.Pages.Qualifizierung.ZieleKompetenzen.LuvTypen;
using Priletra.life.Ziele;
using Priletra.life.Components;

namespace Priletra.life.Pages.Qualifizierung.ZieleKompetenzen.Auftragstypen
{
  public class Bvb2MnType<TLuvType> : Bvb1MnType<TLuvType> where TLuvType : LuvTypeBase
  {
    public Bvb2MnType(Zielvereinbarung zv) : base(zv) { }

    internal override Auftragstyp AuftragstypMT => Auftragstyp.BVB_II;
  }

}
