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
        EMAW
    }
}
