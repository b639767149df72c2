using System.ComponentModel;

namespace Priletra.life.Resources.ClaML.ICD_10_GM.Enumerationen;

             /// <summary>
             /// MA 026 
             /// </summary>
             
    public enum GeschlechtsbezugFehler {
    /// <summary>
    /// fehlerhaft verschlüsselt, wenn im Behandlungsfall für das angegebene Patientengeschlecht
    /// die ICD-10-GM-Fehlerkennziffer “K” erzeugt wird (KANN-Fehler)
    /// </summary>
    [Description(description: "Kann-Fehler")] FehlerK = 1,
    /// <summary>
    /// fehlerhaft verschlüsselt, wenn im Behandlungsfall für das angegebene Patientengeschlecht
    /// die ICD-10-GM-Fehlerkennziffer “9” erzeugt wird (irrelevant)
    /// </summary>
    [Description(description: "Irrelevant")] Fehler9 = 0,
}
