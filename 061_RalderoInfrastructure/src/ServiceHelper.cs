/*
 * Exposes one shared static service provider that any code can read.
 */
using System;


namespace Raldero.Infrastructure
{
    public static class ServiceHelper
    {
        /// <summary>
        /// Null until assigned, and any caller can overwrite it.
        /// </summary>
        public static IServiceProvider Provider;

    }
}
