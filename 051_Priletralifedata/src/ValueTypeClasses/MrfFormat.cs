namespace Priletra.life.data.ValueTypeClasses
{
    /// <summary>
    /// Layouts of MRF.ToString(MrfFormat): Simple AANr/LfdNr/Jahr, Default adds Quelle and Tv,
    /// Classic puts Quelle before Jahr, EMAW stops after Quelle.
    /// </summary>
    public enum MrfFormat
    {
        Simple,
        Default,
        Classic,
        EMAW,
        /// <summary>The eM@w measure number AAA/LfdNr/JJ/Q, padded as ToString() but without Tv (the names the eM@w simulator uses).</summary>
        Lang,
        VollStellen,
        MrfnrOnly,
        Ohne,
        Maßnahme,
        Mit2stelligemJahr,
        CompleteWithDash,
        /// <summary>AANr/LfdNr/Jahr/Quelle as plain numbers (as EMAW).</summary>
        MrfInteger
    }
}
