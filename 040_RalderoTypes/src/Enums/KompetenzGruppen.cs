using System.ComponentModel;

namespace Raldero.Types.Enums
{
    /// <summary>
    /// The member name Umsetzungskomepetenz is spelled as it stands. Renaming it changes the text
    /// form of the name while the value 1 stays.
    /// </summary>
    public enum KompetenzGruppen
    {
        [Description("Methodenkompetenz")]
        Methodenkompetenz = 0,

        [Description("Aktivitäts- und Umsetzungskompetenz")]
        Umsetzungskomepetenz = 1,

        [Description("Sozial-kommunikative Kompetenz")]
        Sozialkompetenz = 2,

        [Description("Personale Kompetenz")]
        Personalkompetenz = 3,

        // The older names 053's skill lists use, for the same four stored values.
        Fachkompetenz = 2,
        MethodischeKompetenz = 1,
        Persönlichkeitsmerkmal = 3,
        SozialeKompetenz = 0,
        Umsetzungskompetenz = 1
    }
}
