/*
 * Wraps one exception for the error dialog and maps its runtime type to a German display name from
 * a static table.
 */
using System;
using System.Collections.Generic;

using Raldero.Components.UI;

namespace Raldero.Components.Dialogs.ViewModels
{
    public class ErrorEntryViewModel : ViewModelBase
    {
        protected override bool ChangeTrackingEnabled => false;

        public ErrorEntryViewModel(Exception Exception) : base()
        {
            this.Exception = Exception;
        }

        public Exception Exception
        {
            get;

            set;
        }

        public string UserFriendlyExceptionName
        {
            get
            {
                // Lookup is by exact type. FileNotFoundException, for example, is not listed, so
                // it gets the general text even though a base type has an entry.
                if (UserFriendlyExceptions.ContainsKey(Exception.GetType()))
                {
                    return UserFriendlyExceptions[Exception.GetType()];
                }
                else
                {
                    // Unlisted types show as "Allgemeiner Fehler (" plus the full type name plus
                    // ")".
                    return "Allgemeiner Fehler ("+Exception.GetType().ToString()+")";
                }
            }
        }

        /// <summary>
        /// Static and shared by every entry; adding a type here changes its name in every error
        /// dialog. Each type may appear only once, because duplicate keys in the initializer throw
        /// when the class is first used.
        /// </summary>
        private static Dictionary<Type, string> UserFriendlyExceptions = new Dictionary<Type, string>()
        {
            { typeof(Microsoft.Data.SqlClient.SqlException), "Datenbankfehler (SQL)" },
            { typeof(System.AccessViolationException), "Zugriffsverletzung" },
            { typeof(System.ArgumentException), "Parameterfehler" },
            { typeof(System.ArgumentNullException), "Parameter ist nicht vorhanden (NULL)" },
            { typeof(System.ArgumentOutOfRangeException), "Parameter außerhalb des Gültigkeitsbereichs" },
            { typeof(System.IndexOutOfRangeException), "Index außerhalb des Gültigkeitsbereichs" },
            { typeof(System.InsufficientMemoryException), "Unzureichender Speicher" },
            { typeof(System.NotImplementedException), "Funktion wurde nicht implementiert" },
            { typeof(System.NotSupportedException), "Funktion wird nicht unterstützt" },
            { typeof(System.NullReferenceException), "Objekt nicht vorhanden" },
            { typeof(System.OutOfMemoryException), "Nicht genügend Arbeitsspeicher" },
            { typeof(System.SystemException), "Systemfehler" },
            { typeof(System.UnauthorizedAccessException), "Nicht authorisierter Zugriff" },
            { typeof(System.MissingMethodException), "Funktion nicht gefunden (falsche DLL?)" }
        };

    }
}
