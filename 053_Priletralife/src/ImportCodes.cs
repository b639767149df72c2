namespace Priletra.life
{
    /// <summary>
    /// Salutation codes the table import writes for the letters m, w and n (ImportZuordnung).
    /// </summary>
    public enum Anrede
    {
        Herr = 0,
        Frau = 1,
        Unternehmen = 2
    }

    /// <summary>
    /// AuftraegeEmawNummern.Status: the codes of the BAMF record status; a number read by the
    /// import starts as not yet sent (0).
    /// </summary>
    public enum AuftraegsemawnummerStatus
    {
        emawPlanung = 0,
        /// <summary>The number came with messages received and was assigned to an order (code 1).</summary>
        NachrichtenEmpfangen = 1
    }
}
