using System.ComponentModel;

namespace Priletra.life.Resources.ClaML.ICD_10_GM.Enumerationen;

             /// <summary>
             /// MA 026 
             /// </summary>
             
    public enum AltersbezugFehler {
    /// <summary>
    /// fehlerhaft verschlüsselt, wenn im ersten Behandlungsfall für das angegebene Patientenalter
    /// die ICD-10-GM-Fehlerkennziffer “M” erzeugt wird (MUSS-Fehler)
    /// </summary>
    [Description(description: "Muss-Fehler")] FehlerM = 1,
    /// <summary>
    /// fehlerhaft verschlüsselt, wenn im ersten Behandlungsfall für das angegebene Patientenalter
    /// die ICD-10-GM-Fehlerkennziffer “K” erzeugt wird (KANN-Fehler)
    /// </summary>
    [Description(description: "Kann-Fehler")] FehlerK = 2,
    /// <summary>
    /// fehlerhaft verschlüsselt, wenn im ersten Behandlungsfall für das angegebene Patientenalter
    /// die ICD-10-GM-Fehlerkennziffer “9” erzeugt wird (irrelevant)
    /// </summary>
    [Description(description: "Irrelevant")] Fehler9 = 0
}
