namespace Priletra.life.Enumerations
{
    /// <summary>
    /// Bearbeitung einer Staatsangehoerigkeit
    /// </summary>
    public class Staatsangehörigkeit
    {
        // Schluessel
        public int LandId { get; set; }

        /// <summary>
        /// benannt nach
        /// </summary>
        public string Name { get; set; }

        public bool IsStaatenlos { get; set; }
        public bool IsUnbekannt { get; set; }
        /// <summary>
        /// Null when no code is assigned; stateless and unknown are marked by the flags instead.
        /// </summary>
        public int? IngeCode { get; set; }

        public Staatsangehörigkeit() { }
    }
}
