/*
 * List of token compatibility entries that yields a find-to-replace lookup for one app version.
 */
using System.Collections.Generic;
using System.Linq;

namespace Raldero.Types.Tokens
{
    public class TokenCompatibilityDictionary : List<TokenCompatibilityEntry>
    {
        /// <summary>
        /// Both bounds are inclusive; two valid entries with the same FindExpression make
        /// ToDictionary throw.
        /// </summary>
        public Dictionary<string, string> ToDictionary(System.Version CurrentAppVersion)
        {
            return this
                .Where(x=> CurrentAppVersion >= x.ValidityStartAppVersion && CurrentAppVersion <= x.ValidityEndAppVersion)
                .ToDictionary(x => x.FindExpression, x => x.ReplaceExpression);
        }
    }
}
