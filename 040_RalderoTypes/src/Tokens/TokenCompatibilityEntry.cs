/*
 * Immutable find/replace pair valid over an inclusive app version range; the shorter constructors
 * default the start to 0.0.0 and the end to the largest three-part version.
 */
using System;

namespace Raldero.Types.Tokens
{
    public class TokenCompatibilityEntry
    {
        /// <summary>
        /// A two-part version such as 0.0 has an unset build of -1 and so sorts below this start
        /// bound.
        /// </summary>
        internal static Version NullVersion = new Version(0, 0, 0);
        /// <summary>
        /// All three parts are int.MaxValue, so any three-part version lies at or below this bound.
        /// </summary>
        internal static Version MaxVersion = new Version(int.MaxValue,int.MaxValue,int.MaxValue);

        /// <summary>
        /// Leaves all properties null; they are get-only, so nothing can set them afterwards.
        /// </summary>
        public TokenCompatibilityEntry(){}

        public TokenCompatibilityEntry(string FindExpression, string ReplaceExpression) : this(NullVersion,MaxVersion, FindExpression, ReplaceExpression)
        {
            
        }

        public TokenCompatibilityEntry(Version ValidityStartAppVersion, string FindExpression, string ReplaceExpression) : this(ValidityStartAppVersion, MaxVersion, FindExpression, ReplaceExpression)
        {
            
        }

        public TokenCompatibilityEntry(Version ValidityStartAppVersion, Version ValidityEndAppVersion, string FindExpression, string ReplaceExpression)
        {
            this.ValidityStartAppVersion = ValidityStartAppVersion;
            this.ValidityEndAppVersion = ValidityEndAppVersion;
            this.FindExpression = FindExpression;
            this.ReplaceExpression = ReplaceExpression;
        }

        public System.Version ValidityStartAppVersion { get; }
        public System.Version ValidityEndAppVersion { get; }
        public string FindExpression { get; }
        public string ReplaceExpression { get; }
    }
}
