using System.Linq;
using Priletra.life.Infrastructure;
using Priletra.life.Infrastructure.UIInterfaces;
using Priletra.life.Infrastructure.UIInterfaces.Tokenize;
using Priletra.life.Reporting.Interfaces;
using Priletra.life.Resources;
using Priletra.life.Types.Base;
using Priletra.life.Types.Types;
using Priletra.life.Types.Types.AW;
using Priletra.life.Types.Types.TreeModel;

namespace Priletra.life.Aw
{
  public static partial class Anwesenheiten
  {
    /// <summary>
    /// This method checks if a key is not contained in either of the two provided arrays.
    /// </summary>
    /// <returns> Returns TRUE if key is not contained in the two arrays.</returns>
    private static bool KeysNotContained(AwAutoKeys AwAutoKey, AwAutoKeys[] First, AwAutoKeys[] Second)
    {
      // Both arrays are searched linearly with Enumerable.Contains and the type's default
      // equality. An empty array never contains the key, so two empty arrays return true. A null
      // array throws.
      return !First.Contains(AwAutoKey) && !Second.Contains(AwAutoKey);
    }

    /// <summary>
    /// Returns true only when the key is in First and absent from Second. Duplicates in First
    /// change nothing, and an empty First always gives false.
    /// </summary>
    private static bool KeysOnlyInFirst(AwAutoKeys AwAutoKey, AwAutoKeys[] First, AwAutoKeys[] Second)
    {
      return First.Contains(AwAutoKey) && !Second.Contains(AwAutoKey);
    }
  }
}
