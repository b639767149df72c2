/*
 * Exposes a shared, read-only two-level string lookup table.
 */
using System.Collections.Immutable;

namespace Raldero.Infrastructure.PhoneNumbers
{
  public partial class LocaleData
  {
    /// <summary>
    /// Static readonly, so it can only be assigned during type initialization.
    /// </summary>
    public static readonly ImmutableDictionary<string, ImmutableDictionary<string, string>> Data;
  }
}
