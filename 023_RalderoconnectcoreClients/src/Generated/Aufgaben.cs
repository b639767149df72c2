using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for Aufgaben in the schema.
/// </summary>
public partial class Aufgaben : EntryBase
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Beschreibung;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string Beschreibung
    {
        get
        {
            return this._Beschreibung;
        }
        set
        {
            this._Beschreibung = value;
        }
    }
}
