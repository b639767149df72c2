/*
 * Chooses how imported rows relate to existing records: all new (0), only rows matching an
 * existing record (1), or matching else new (2). The values are pinned explicitly.
 */
using System.ComponentModel;

namespace Priletra.life.Import;

public enum FieldMappingType
{
   [Description("NEU: Alles als neue Datensätze behandeln.")]                                                                        ImportAsNew = 0,
   [Description("ERGÄNZEN: Nur Daten importieren, die einem bereits existierenden Datensatz zugeordnet werden können.")]              ImportOnlyMatching = 1,
   [Description("NEU oder ERGÄNZEN: Daten, die keinem Datensatz zugeordnet werden können, werden als neuer Datensatz behandelt.")]    ImportMatchingOrNew = 2,
}
