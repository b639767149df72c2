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
        Fachkompetenz = 4,
        MethodischeKompetenz = 5,
        Persönlichkeitsmerkmal = 6,
        SozialeKompetenz = 7,
        Umsetzungskompetenz = 8
    }
}
