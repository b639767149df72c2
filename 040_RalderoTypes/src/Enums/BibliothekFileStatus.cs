/*
 * Library file states. Each Description packs two values into one string: a message and, after a
 * pipe, an image resource path. Values 2 to 4 have no texts.
 */
using System.ComponentModel;
using Raldero.Types.Attributes;

namespace Raldero.Types.Enums;

public enum BibliothekFileStatus
{
    [Display2("Eingecheckt", "Die Datei befindet sich auf dem Server.")]
    [Description("Die Datei ist auf dem Server und kann zum bearbeiten geladen werden|/Priletra.life;component/Images/document.png")]
    CheckedIn = 0,
    
    [Display2("Ausgecheckt", "Die Datei wird momentan bearbeitet.")]
    [Description("Die Datei wird gerade bearbeitet|/Priletra.life;component/Images/document_edit.png")]
    CheckedOut = 1,
    Error = 2,
    Local = 3,
    OK = 4
}
