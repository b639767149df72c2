/*
 * Plain mutable value type holding one filter field's label, field name, free-input flag, type
 * code, current entry and selectable entries.
 */
using System.Collections.Generic;
namespace Priletra.life.Content.Stammdaten;
public struct FFeld
{
    public string Bezeichnung { get; set; }
    public string Feldname { get; set; }
    public bool FreieEingabe { get; set; }
    public int Typ { get; set; }
    public string Eintrag { get; set; }
    public IEnumerable<Priletra.life.data.EntityClasses.FilterfelderEintraege> Einträge { get; set; }
}
