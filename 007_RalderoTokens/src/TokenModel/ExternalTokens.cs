/*
 * Defines string constants for list token names and two external-token contracts whose attributes
 * supply a data-type name, a category and a German description. Both contracts extend
 * IExternalToken, so implementers also load their data by primary key.
 */
using Priletra.life.data.EntityClasses;
using Priletra.life.data.EntityClasses.Helper;
using Raldero.Tokens.TokenModel;
using Raldero.Types.Attributes;
using System.ComponentModel;

namespace Raldero.Tokens.TokenModel
{
    public static class StaticTokenStrings
    {
        public const string ListTokenName = "Liste";
        public const string KeyListTokenName = "SchlüsselListe";
        public const string DokuListTokenName = "DokuList";
        public const string DokuGpListTokenName = "DokuGpList";
    }

    [DataTypeAttribute("Liste erfasster Leistungen", "Leistungen", "Leistung")]
    [Category("Dokumentation")]
    [Description("Ermöglicht den Zugriff auf die Daten aus der Leistungserfassung. Der Platzhalter ist kontextbezogen.")]
    public interface IExternalLeistungToken : IExternalToken
	{
        /// <summary>
        /// Liefert oder belegt den Modus des übergeordneten LeistungenManagers.
        /// Daraus wird abgeleitet ob die Teilnahmenliste vom übergeordneten LeistungenManager gefüllt wurde.
        /// </summary>
        Raldero.Types.Enums.LeistungenPageMode LeistungPageMode { get; set; }
        /// <summary>
        /// Liefert oder belegt die Daten zu den Tn.
        /// </summary>
        Teilnahmeverlauf[] TnList { get; set; }
    }

    /// <summary>
    /// The description embeds usage syntax separated by CRLF line breaks: a page, optional
    /// container and field path, and for table layout an extra reference-date field name after a
    /// semicolon.
    /// </summary>
    [DataTypeAttribute("Eigene Seite", "Eigene Seiten")]
    [Category("Eigene Seiten")]
    [Description("Hiermit können Daten aus 'Eigenen Seiten' abgerufen werden.\r\nEinsatz: #Seite(Seitenname.[Containerlement.]Feldname)\r\nIm Tabellenlayout mit einem eindeutigen Referenzdatumsfeld:\r\nEinsatz: #Seite(Seitenname.[Containerlement.]Feldname; FeldnameReferenzdatum)")]
    public interface IExternalSeiteToken : IExternalToken
	{
        /// <summary>
        /// True when the page uses the table layout, where the semicolon form with a reference-date
        /// field from the description applies.
        /// </summary>
        bool IsPageLayoutTabelle { get; }
    }

}
