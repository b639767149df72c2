using System.Windows;
using Priletra.life.data.EntityClasses;
using static Priletra.life.Aw.AnwesenheitsPanel;

namespace Priletra.life.Aw;

/// <summary>
/// Für jeden Teilnehmer gibt es ein DataTable mit n DataRows; Es gibt eine DataRow für jeden anzuzeigenden AW-Typ
/// </summary>
public class TeilnehmerDataTable : DataTable
{
   public Teilnahmeverlauf Teilnehmer;

   public int? FreezeDay { get; set; }
       
   /// <summary>
   /// The base table gets an empty title, which is then replaced by the participant's name.
   /// </summary>
   public TeilnehmerDataTable(Teilnahmeverlauf TeilnahmeVerlauf) : base("")
   {
      this.Teilnehmer = TeilnahmeVerlauf;

      // Throws if TeilnahmeVerlauf or its Teilnehmer is null.
      Titel = $"{TeilnahmeVerlauf.Teilnehmer.Name}";
   }
}
