using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for AnwesenheitsschluesselMandanten in the schema.
/// </summary>
public partial class AnwesenheitsschluesselMandanten : Anwesenheitsschluessel
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _AnwesenheitsschluesselID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private bool _IstAUBFolgeSchlüssel;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private bool _IstAUBKindkrankSchlüssel;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private bool _IstAUBSchlüssel;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private bool _IstUrlaubSchlüssel;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _MandantID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private bool _Untermenue;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Anwesenheitsschluessel _Anwesenheitsschluessel;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Mandanten _Mandant;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<int> AnwesenheitsschluesselID
    {
        get
        {
            return this._AnwesenheitsschluesselID;
        }
        set
        {
            this._AnwesenheitsschluesselID = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual bool IstAUBFolgeSchlüssel
    {
        get
        {
            return this._IstAUBFolgeSchlüssel;
        }
        set
        {
            this._IstAUBFolgeSchlüssel = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual bool IstAUBKindkrankSchlüssel
    {
        get
        {
            return this._IstAUBKindkrankSchlüssel;
        }
        set
        {
            this._IstAUBKindkrankSchlüssel = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual bool IstAUBSchlüssel
    {
        get
        {
            return this._IstAUBSchlüssel;
        }
        set
        {
            this._IstAUBSchlüssel = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual bool IstUrlaubSchlüssel
    {
        get
        {
            return this._IstUrlaubSchlüssel;
        }
        set
        {
            this._IstUrlaubSchlüssel = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<int> MandantID
    {
        get
        {
            return this._MandantID;
        }
        set
        {
            this._MandantID = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual bool Untermenue
    {
        get
        {
            return this._Untermenue;
        }
        set
        {
            this._Untermenue = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Anwesenheitsschluessel Anwesenheitsschluessel
    {
        get
        {
            return this._Anwesenheitsschluessel;
        }
        set
        {
            this._Anwesenheitsschluessel = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Mandanten Mandant
    {
        get
        {
            return this._Mandant;
        }
        set
        {
            this._Mandant = value;
        }
    }
}
