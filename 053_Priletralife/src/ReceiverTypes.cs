/*
 * Receiver kinds numbered by position 0 to 5, each with a Display Name and a GroupName.
 */
using System.ComponentModel.DataAnnotations;
namespace Priletra.life
{
    public enum ReceiverTypes
    {
        /// <summary>
        /// GroupName puts Benutzer alone under Implementiert and the other five under Nicht
        /// implementiert, so grouped lists show them apart.
        /// </summary>
        [Display(Name = "Mitarbeiter", GroupName = "Nicht implementiert")]
        Mitarbeiter,
        [Display(Name = "Benutzer", GroupName = "Implementiert")]
        Benutzer,
        [Display(Name = "Teilnehmer", GroupName = "Nicht implementiert")]
        Teilnehmer,
        [Display(Name = "Team", GroupName = "Nicht implementiert")]
        Team,
        [Display(Name = "Mitarbeitergruppe", GroupName = "Nicht implementiert")]
        MaGruppe,
        [Display(Name = "Teilnehmergruppe", GroupName = "Nicht implementiert")]
        TnGruppe
    }
}
