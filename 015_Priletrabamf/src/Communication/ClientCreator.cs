/*
 * Holds static settings shared by the whole process: a test-environment flag and fixed Uri values
 * for the production and test hosts and their registration and login pages.
 */
using System;

namespace Raldero.bamf.inge.Communication
{
    public class ClientCreator
    {
        /// <summary>
        /// This field is public and mutable. It starts as true, and any code can change it.
        /// </summary>
        public static bool UseTestEnvironment = true;

        public static Uri UriDeBeV = new Uri("https://benutzer.migra.bamf.de");
        public static Uri UriDeBeVTest = new Uri("https://benutzer.test.migra.bamf.de");

        public static Uri UriDeBeVSiteReg = new Uri("https://benutzer.migra.bamf.de/debevReg");
        public static Uri UriDeBeVSiteLogin = new Uri("https://benutzer.migra.bamf.de/debev");

        public static Uri UriDeBeVSiteRegTest = new Uri("https://benutzer.test.migra.bamf.de/debevReg");
        public static Uri UriDeBeVSiteLoginTest = new Uri("https://benutzer.test.migra.bamf.de/debev");

    }
}
