using Ql.XRepo.Extra.extra13.LBR;

namespace Priletra.life
{
    /// <summary>
    /// Steht für Klassen, Methoden oder Eigenschaften, wenn diese/r/s im Datenbereich des LBR enthalten sein soll.
    /// </summary>
    public class IsInLbrSchemaAttributeAttribute : System.Attribute
    {
        /// <summary>
        /// Bundesagentur bzw. RV-Träger.
        /// </summary>
        public BRNRADType BRNRAD { get; set; }
        /// <summary>
        /// Datenbereich.
        /// </summary>
        public DFType DF { get; set; }
        /// <summary>
        /// Ergebnisweg.
        /// </summary>
        public EWType EW { get; set; }
        /// <summary>
        /// Name im LBR.
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Erstellt eine neue IsInLbrSchemaAttribute-Instanz für eine Bundesagentur.
        /// </summary>
        /// <param name="BRNRAD">Bundesagentur bzw. RV-Träger.</param>
        /// <param name="Name">Name im LBR.</param>
        public IsInLbrSchemaAttributeAttribute(BRNRADType BRNRAD, string Name) { this.BRNRAD = BRNRAD; this.Name = Name; }
        /// <summary>
        /// Erstellt eine neue IsInLbrSchemaAttribute-Instanz für einen Datenbereich.
        /// </summary>
        /// <param name="DF">Datenbereich.</param>
        /// <param name="Name">Name im LBR.</param>
        public IsInLbrSchemaAttributeAttribute(DFType DF, string Name) { this.DF = DF; this.Name = Name; }
        /// <summary>
        /// Erstellt eine neue IsInLbrSchemaAttribute-Instanz für einen Ergebnisweg.
        /// </summary>
        /// <param name="EW">Ergebnisweg.</param>
        /// <param name="Name">Name im LBR.</param>
        public IsInLbrSchemaAttributeAttribute(EWType EW, string Name) { this.EW = EW; this.Name = Name; }
    }
}
