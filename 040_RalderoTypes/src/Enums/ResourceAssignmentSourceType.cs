using Raldero.Types.Attributes;

namespace Raldero.Types.Enums
{
    /// <summary>
    /// No explicit numbers here, so the underlying values follow declaration order: Person 0,
    /// Contact 1, Contract 2, Membership 3, Teilnahmeverlauf 4. Inserting a member shifts every
    /// later value.
    /// </summary>
    public enum ResourceAssignmentSourceType
    {
        /// <summary>
        /// Der Sachverhalt bezieht sich auf eine Person (z.B. Teilnehmer, Mitarbeiter). Das heißt, dass es sich nicht auf eine bestimmte Teilnahme/Arbeitsverhältnis/Mitgliedschaft bezieht und damit unabhängig davon ist.
        /// </summary>
        [Display2(ShortName = "P", Name = nameof(Person), Order = 2, Description = "Der Sachverhalt bezieht sich auf eine Person (z.B. Teilnehmer, Mitarbeiter). Das heißt, dass es sich nicht auf eine bestimmte Teilnahme/Arbeitsverhältnis/Mitgliedschaft bezieht und damit unabhängig davon ist.")]
        Person,
        /// <summary>
        /// Display order comes from Order, not from declaration order, so Teilnahme shows first and
        /// Person second.
        /// </summary>
        [Display2(ShortName = "K", Name = "Kontakt", Order = 4)]
        Contact,
        /// <summary>
        /// Contract stays a valid value but is marked to be left out of enum listings.
        /// </summary>
        [EnumExclude]
        [Display2(ShortName = "A", Name = "Auftrag", Order = 5)]
        Contract,
        /// <summary>
        /// Only meaningful when the club module is in use.
        /// </summary>
        [Display2(ShortName = "M", Name = "Mitgliedschaft", Order = 3, Description = "Nur bei Verwendung des Club-Moduls: Bietet die Möglichkeit eine Mitgliedschaft der Buchung zuzuweisen.")]
        Membership,
        /// <summary>
        /// Der Sachverhalt bezieht sich auf eine bestimmte Teilnahme einer Person.
        /// </summary>
        [Display2(ShortName = "Tn", Name = "Teilnahme", Order = 1, Description = "Der Sachverhalt bezieht sich auf eine bestimmte Teilnahme einer Person.")]
        Teilnahmeverlauf,
        ContactMember = 5,
        Contracting = 6,
        DefaultBooking = 7,
        Event = 8,
        EventboardParticipantSingle = 9,
        Firmen = 10,
        Kontakt = 11,
        Manual = 12,
        Massnahme = 13,
        Maßnahme = 14,
        Mitgliedschaft = 15,
        Mitgliedschaften = 16,
        None = 17,
        NotSpecified = 18,
        Organization = 19,
        Participant = 20,
        Personen = 21,
        Resource = 22,
        TeilnehmerverwaltungPerson = 23,
        Undefined = 24
    }
}
