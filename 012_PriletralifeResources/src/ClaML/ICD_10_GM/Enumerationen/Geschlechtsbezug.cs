using System.ComponentModel;

namespace Priletra.life.Resources.ClaML.ICD_10_GM.Enumerationen;

             /// <summary>
             /// MA 026 
             /// </summary>
             
    public enum Geschlechtsbezug {
    /// <summary>
    /// kein Patienten-Geschlecht vorgegeben
    /// </summary>
    [Description(description: "Kein Geschlechtsbezug")] Geschlecht9,
    /// <summary>
    /// der Schlüsselnummer ist das nachstehend vorgegebene Patienten-Geschlecht zugeordnet
    /// </summary>
    [Description(description: "Männlich")] GeschlechtM,
    /// <summary>
    /// der Schlüsselnummer ist das nachstehend vorgegebene Patienten-Geschlecht zugeordnet
    /// </summary>
    [Description(description: "Weiblich")] GeschlechtW,
}
