using System.ComponentModel;

namespace Priletra.life.Resources.ClaML.ICD_10_GM.Enumerationen;

    /// <summary>
    /// MA 034 
    /// </summary>
    public enum VerwendungDerSchlüsselnummer {
    /// <summary>
    /// Zur Primärverschlüsselung zugelassen
    /// </summary>
    [Description(description: "Zur Primärverschlüsselung zugelassen")] P,
    /// <summary>
    /// Nur als Sternschlüsselnummer zugelassen
    /// </summary>
    [Description(description: "Nur als Sternschlüsselnummer zugelassen")] O,
    /// <summary>
    /// Nur als Ausrufezeichenschlüsselnummer zugelassen
    /// </summary>
    [Description(description: "Nur als Ausrufezeichenschlüsselnummer zugelassen")] Z,
    /// <summary>
    /// Nicht zur Verschlüsselung zugelassen
    /// </summary>
    [Description(description: "Nicht zur Verschlüsselung zugelassen")] V,
}
