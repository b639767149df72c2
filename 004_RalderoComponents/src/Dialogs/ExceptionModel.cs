/*
 * Turns an exception into German display text for a dialog. The constructor parameter initializes
 * a settable Exception property, and both name properties read that property each time they are
 * accessed, so replacing it changes their results. ExceptionName returns the bare runtime type
 * name. UserFriendlyExceptionName first matches the exception against known types, including ones
 * from Entity Framework Core, SqlClient, WCF and System.Text.Json. Exceptions it cannot match by
 * type fall back to a lookup on the runtime type name string.
 */
using Raldero.Infrastructure.Exceptions;
using Microsoft.EntityFrameworkCore;
using Microsoft.Data.SqlClient;
using System.Net;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Xml.Schema;

namespace Raldero.Components.Dialogs
{
    /// <summary>
    /// Stellt ein Fehlerobjekt nutzerfreundlich dar.
    /// </summary>
    /// <param name="Exception">Das darzustellende Fehlerobjekt.</param>
    public class ExceptionModel(Exception Exception)
    {
        /// <summary>
        /// Stellt das technische Fehlerobjekt dar.
        /// </summary>
        public System.Exception Exception { get; set; } = Exception;

        /// <summary>
        /// Stellt den technischen Namen der Fehlerausnahme.
        /// </summary>
        public string ExceptionName => Exception.GetType().Name;

        /// <summary>
        /// Ermittelt den nutzerfreundlichen Namen der im Fehlerobjekt repräsentierten Ausnahme.
        /// </summary>
        public string UserFriendlyExceptionName
        {
            // Nothing is cached, so the text is rebuilt on every read. If Exception has been set
            // to null, GetType throws a NullReferenceException.
            get
            {
                // The type name is captured only for the string fallback. It is the simple name
                // without a namespace, so two different types with the same name get the same
                // text.
                var name = Exception.GetType().Name;
                // The arms are tried from top to bottom and the first match wins. Derived types
                // must therefore stay above their bases: ArgumentNullException sits above
                // ArgumentException, InsufficientMemoryException above OutOfMemoryException, and
                // WebException above InvalidOperationException. Any exception derived from
                // SystemException that is not listed earlier, such as FormatException, stops at
                // "Systemfehler" and never reaches the name lookup. For a WebException carrying an
                // HttpWebResponse with status 404, the result is "HTTP 404: NotFound". In the
                // fallback, a plain Exception yields "Allgemeiner Fehler", while an unlisted
                // FooException derived directly from Exception yields "Allgemeiner Fehler
                // (FooException)".
                return Exception switch
                {
                    XmlSchemaValidationException => "Validierungsfehler (XML)",
                    SqlException => "Datenbankfehler (SQL)",
                    AccessViolationException => "Zugriffsverletzung",
                    ArgumentNullException => "Parameter ist nicht vorhanden (NULL)",
                    ArgumentOutOfRangeException => "Parameter außerhalb des Gültigkeitsbereichs",
                    ArgumentException => "Parameterfehler",
                    IndexOutOfRangeException => "Index außerhalb des Gültigkeitsbereichs",
                    InsufficientMemoryException => "Unzureichender Speicher",
                    NotImplementedException => "Funktion wurde nicht implementiert",
                    NotSupportedException => "Funktion wird nicht unterstützt",
                    NullReferenceException => "Objekt nicht vorhanden",
                    OutOfMemoryException => "Nicht genügend Arbeitsspeicher",
                    UnauthorizedAccessException => "Nicht autorisierter Zugriff",
                    MissingMethodException => "Funktion nicht gefunden (falsche DLL?)",
                    WebException eWeb => eWeb.Response switch
                    {
                        HttpWebResponse hwr => $"HTTP {(int)hwr.StatusCode}: {Enum.GetName(typeof(HttpStatusCode), hwr.StatusCode)}",
                        FileWebResponse => "HTTP Dateitransferfehler",
                        _ => "Web-Ausnahme",
                    },
                    InvalidOperationException => "Ungültige Operation",
                    RegexMatchTimeoutException => "Zeitüberschreitung bei der Textanalyse",
                    PrintException => "Ausnahme beim Drucken",
                    System.ServiceModel.ProtocolException => "Protokollfehler",
                    SystemException => "Systemfehler",
                    ApplicationException => "Anwendungsfehler",
                    JsonException => "JSON-Konvertierungsfehler",
                    DbUpdateException => "Fehler bei der Datenaktualisierung",
                    _ => name switch
                    {
                        "DeserializedException" => "Fehler bei der Synchronisation mit Outlook",
                        "LL_Expression_Exception" => "Ausdrucksfehler in Auswertungsdefinition",
                        "ListLabelException" => "Fehler im Auswertungssystem",
                        "EntityNotFoundException" => "Datensatz nicht gefunden",
                        "EntityNotUniqueException" => "Datensatz nicht eindeutig",
                        "EntityDeletedException" => "Datensatz gelöscht",
                        "AccountNotExistException" => "Konto nicht vorhanden",
                        "BankingTransactionException" => "Transaktionsausnahme",
                        "BookingException" => "Buchungsausnahme",
                        "EmawException" => "EMAW-Ausnahme",
                        "EmawServerException" => "EMAW-Server-Ausnahme",
                        "RV_Exception" => "Ausnahme zur Rentenversicherung",
                        "MissingLicenseException" => "Lizenzierungsfehler",
                        "PageNotCompatibleException" => "Eigene Seite nicht kompatibel",
                        "PermissionException" => "Berechtigungsausnahme",
                        "SetAppException" => "Update-Client-Ausnahme",
                        "TransactionLockedException" => "Ausnahme in Datensatzsperre",
                        "ValidationException" => "Validierungsfehler",
                        "BamfException" => "Ausnahme in InGe-Schnittstelle (BAMF)",
                        "BamfConnectionException" => "Verbindungsfehler (BAMF InGe)",
                        "FinTsException" => "Finanztransaktionsfehler",
                        "ConnectionException" => "Priletra.Id - Verbindungsfehler",
                        "RefreshTokenException" => "Sicherheitstoken - Aktualisierungsfehler",
                        "RequirementsNotFulfilledException" => "Systemvoraussetzungen nicht erfüllt",
                        "PriletraApiException" => "Ausnahme in der klassischen API",
                        "IdentityInvalidException" => "Benutzer ist nicht angemeldet",
                        "LL_Exporting_Exception" => "Fehler beim Ausgabeexport",
                        "Exception" => "Allgemeiner Fehler",
                        _ => "Allgemeiner Fehler (" + name + ")"
                    },
                };
            }
        }
    }
}
