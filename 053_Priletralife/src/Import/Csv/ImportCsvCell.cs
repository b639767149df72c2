/*
 * Holds one CSV field's text, which Textvalue returns unchanged.
 */
namespace Priletra.life.Import.Csv
{
    public class ImportCsvCell : ImportCell
    {
        public string Value;

        public override string Textvalue => Value;
    }
}
