using System;
using System.Reflection;

namespace Priletra.common
{
    /// <summary>
    /// Reads attributes from members.
    /// </summary>
    internal static class MetadataHelper
    {
        /// <summary>
        /// The attribute of type T on Member, or null when it has none.
        /// </summary>
        public static T GetAttribute<T>(MemberInfo Member) where T : Attribute
        {
            return Member.GetCustomAttribute<T>(false);
        }
    }
}
