/*
 * Describes a library by context prefix, category and internal kind, with a connection string that
 * defaults to MainModule.DbConnectionString.
 */
using System.Security;
using Raldero.Types.Enums;

namespace Priletra.life.Content.Library.Templates;

public class BibliothekDescriptor
{
  public string ContextPrefix { get; set; }
  public string Category { get; set; }

  public InterneBibliotheksarten Type { get; set; }
  
  public SecureString ConnectionString { get; set; } = MainModule.DbConnectionString;
}
