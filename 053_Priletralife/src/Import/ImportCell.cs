/*
 * Base import cell tied to its column; subclasses override Textvalue, which is empty here.
 */
namespace Priletra.life.Import;

public class ImportCell
{
  public ImportColumn Column { get; set; }
  public virtual string Textvalue => "";
}
