using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for MitgliedsbeiträgeSingle in the schema.
/// </summary>
public partial class MitgliedsbeiträgeSingle : DataServiceQuerySingle<Mitgliedsbeiträge>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private BeiträgeSingle _Beitragsart;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private MitgliedschaftenSingle _Mitgliedschaft;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private FirmenBaseSingle _SollstellungFirma;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private PersonenBaseSingle _SollstellungPerson;

    public MitgliedsbeiträgeSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public MitgliedsbeiträgeSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public MitgliedsbeiträgeSingle(DataServiceQuerySingle<Mitgliedsbeiträge> query)
        : base(query)
    {
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual BeiträgeSingle Beitragsart
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Beitragsart == null))
            {
                this._Beitragsart = new BeiträgeSingle(Context, GetPath("Beitragsart"));
            }
            return this._Beitragsart;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual MitgliedschaftenSingle Mitgliedschaft
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Mitgliedschaft == null))
            {
                this._Mitgliedschaft = new MitgliedschaftenSingle(Context, GetPath("Mitgliedschaft"));
            }
            return this._Mitgliedschaft;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual FirmenBaseSingle SollstellungFirma
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._SollstellungFirma == null))
            {
                this._SollstellungFirma = new FirmenBaseSingle(Context, GetPath("SollstellungFirma"));
            }
            return this._SollstellungFirma;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual PersonenBaseSingle SollstellungPerson
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._SollstellungPerson == null))
            {
                this._SollstellungPerson = new PersonenBaseSingle(Context, GetPath("SollstellungPerson"));
            }
            return this._SollstellungPerson;
        }
    }
}
