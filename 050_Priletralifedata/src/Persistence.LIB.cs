/*
 * Lists six document names for the LIB group: documents, their data, metadata, types, categories
 * and paths.
 */
namespace Priletra.life.data
{
    public enum LIB
    {
        Dokumente,
        DokumenteDaten,
        DokumenteMeta,
        Dokumententypen,
        Dokumentkategorien,
        DokumentPfade,
    }
}
