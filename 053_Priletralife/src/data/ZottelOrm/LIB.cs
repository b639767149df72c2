/*
 * Names six entries valued 0 to 5 in declaration order.
 */
namespace Priletra.life.data.ZottelOrm;

public enum LIB
{
    Dokumente,
    DokumenteDaten,
    DokumenteMeta,
    Dokumententypen,
    Dokumentkategorien,
    DokumentPfade
}
