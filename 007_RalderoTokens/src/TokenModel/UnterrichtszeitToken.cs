/*
 * Wraps one teaching-time entry of an order as a placeholder token. It exposes the weekday, the
 * lesson and break periods, their start and end times as short time text, the lesson units and the
 * form. It loads nothing itself: the entry arrives through the constructor, and each member wraps
 * that entry afresh, passing null on when no entry is set. Tag supplies the weekday to the
 * WochentagToken base.
 */
using Raldero.bamf.inge;
using Raldero.Infrastructure;
using Raldero.Types.Attributes;
using Raldero.Types.Enums;
using DeuFövKursformen = Raldero.Types.Enums.DeuFövKursformen;
using System.ComponentModel;

namespace Raldero.Tokens.TokenModel
{
    /// <summary>
    /// Ermöglicht den Zugriff auf die Zeitwerte eines der Auftragsdaten.
    /// </summary>
    [DataType("Unterrichtszeit", "Unterrichtszeiten")]
    public class UnterrichtszeitToken : WochentagToken
    {
        /// <summary>
        /// This is the wrapped entry. It stays null when the parameterless constructor is used.
        /// </summary>
        private Priletra.life.data.EntityClasses.AuftraegeInGeDatenUnterrichtszeiten? UZeit;

        ///<inheritdoc/>
        [DontShowInReport]
        public override ReferenceType PrimaryKeyType { get; set; } = ReferenceType.Auftrag;

        /// <summary>
        /// Konstruktor
        /// </summary>
        public UnterrichtszeitToken()
        {
        }

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="UZeit">Die Auftragsdaten</param>
        public UnterrichtszeitToken(Priletra.life.data.EntityClasses.AuftraegeInGeDatenUnterrichtszeiten? UZeit) : this()
        {
            // Chaining to this() runs the parameterless constructor first; then the entry is
            // stored, and it may be null.
            this.UZeit = UZeit;
        }

        /// <inheritdoc/>
        [DontShowInReport]
        public override string PrimaryTokenname => "UZeit";

        /// <inheritdoc/>
        [DontShowInReport]
        public override bool SupportsLoadData => false;


        /// <summary>
        /// Der betroffene Wochentag.
        /// </summary>
        [Description("Der betroffene Wochentag.")]
        public EnumToken<WochentagEnum> Wochentag => new EnumToken<WochentagEnum>(UZeit?.Wochentag);

        /// <summary>
        /// Die Unterrichtszeit.
        /// </summary>
        [Description("Die Zeit, in der der Unterricht stattfindet. Achten Sie darauf, nur die Uhrzeiten auszuwerten.")]
        public ZeitraumToken Unterrichtszeit => new ZeitraumToken(UZeit?.Unterrichtszeit, "d");

        /// <summary>
        /// Die Pausenzeit.
        /// </summary>
        [Description("Die Zeit, in der die Pause stattfindet. Achten Sie darauf, nur die Uhrzeiten auszuwerten.")]
        public ZeitraumToken Pausenzeit => new ZeitraumToken(UZeit?.Pausenzeit, "d");

        /// <summary>
        /// Die Uhrzeit des Beginns vom Unterricht.
        /// </summary>
        [Description("Die Beginn-Uhrzeit des Unterrichts.")]
        public TextToken Beginn => new TextToken((UZeit?.Unterrichtszeit.Von).GetValueOrDefault().ToShortTimeString());

        /// <summary>
        /// Die Uhrzeit des Endes vom Unterricht.
        /// </summary>
        [Description("Die Ende-Uhrzeit des Unterrichts.")]
        public TextToken Ende => new TextToken((UZeit?.Unterrichtszeit.Bis).GetValueOrDefault().ToShortTimeString());

        /// <summary>
        /// Die Uhrzeit des Beginns der Pause.
        /// </summary>
        [Description("Die Beginn-Uhrzeit der Pause.")]
        public TextToken PauseBeginn => new TextToken(UZeit?.Pausenzeit?.Von?.ToShortTimeString());

        /// <summary>
        /// Die Uhrzeit des Endes der Pause.
        /// </summary>
        [Description("Die Ende-Uhrzeit der Pause.")]
        public TextToken PauseEnde => new TextToken(UZeit?.Pausenzeit?.Bis?.ToShortTimeString());

        /// <summary>
        /// Die Unterrichtsstunden.
        /// </summary>
        [Description("Die Anzahl von Unterrichtseinheiten.")]
        public ZahlToken<int> Einheiten => new ZahlToken<int>(UZeit?.Stundenzahl);

        /// <summary>
        /// Die Unterrichtsform.
        /// </summary>
        [Description("Die Unterrichtsform (virtuell, präsenz)")]
        public EnumToken<DeuFövKursformen> Form => new EnumToken<DeuFövKursformen>(UZeit?.Form);


        /// <summary>
        /// Gives the base class the weekday by casting the entry's stored Wochentag value to
        /// WochentagEnum.
        /// </summary>
        internal override WochentagEnum Tag => (WochentagEnum)UZeit.Wochentag;

        /// <inheritdoc />
        public override string? ToString()
        {
            // Without an entry there is nothing to summarize, so the method falls through to null.
            if (UZeit != null)
            {
                // A summary needs both lesson times. If either the start or the end is missing,
                // the result is null rather than a half-filled line.
                if (!UZeit.Unterrichtszeit.Von.HasValue || !UZeit.Unterrichtszeit.Bis.HasValue)
                    return null;
                // Combines the weekday short name, the start and end times in the current
                // culture's short time format, and the unit count. In a German culture, Von 08:30,
                // Bis 12:00 and Stundenzahl 4 give "<short name>: 08:30 - 12:00 Uhr (4 Std.)".
                // Break times are not included.
                return $"{EnumHelper<WochentagEnum>.GetShortName((WochentagEnum)UZeit.Wochentag)}: {UZeit.Unterrichtszeit.Von.Value.ToShortTimeString()} - {UZeit.Unterrichtszeit.Bis.Value.ToShortTimeString()} Uhr ({UZeit.Stundenzahl} Std.)";
            }
            // This is reached only when no entry is set.
            return null;
        }

    }
}
