using System;
using System.Reflection;

namespace Raldero.Components.Effects
{
    /// <summary>
    /// Pack URIs of this assembly's resources.
    /// </summary>
    internal static class Global
    {
        public static Uri MakePackUri(string relativeFile) =>
            new Uri("pack://application:,,,/" + typeof(Global).Assembly.GetName().Name + ";component/" + relativeFile, UriKind.Absolute);
    }
}
