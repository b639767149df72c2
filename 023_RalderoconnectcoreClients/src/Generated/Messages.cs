using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for Messages in the schema.
/// </summary>
[Key("Id")]
public partial class Messages : BaseEntityType
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Guid _Id;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Body;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<Guid> _ConversationId;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DateTimeOffset _CreateDate;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _CreateMethode;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<DateTimeOffset> _DeliveryDate;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _DeliveryMethode;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _ErrorCount;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _FromUserAddress;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<Guid> _FromUserID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _LastError;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _MessageForm;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _State;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Subject;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _ToUserAddress;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<Guid> _ToUserID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _UserMessage;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    [Required(ErrorMessage="Id is required.")]
    public virtual Guid Id
    {
        get
        {
            return this._Id;
        }
        set
        {
            this._Id = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string Body
    {
        get
        {
            return this._Body;
        }
        set
        {
            this._Body = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<Guid> ConversationId
    {
        get
        {
            return this._ConversationId;
        }
        set
        {
            this._ConversationId = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DateTimeOffset CreateDate
    {
        get
        {
            return this._CreateDate;
        }
        set
        {
            this._CreateDate = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string CreateMethode
    {
        get
        {
            return this._CreateMethode;
        }
        set
        {
            this._CreateMethode = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<DateTimeOffset> DeliveryDate
    {
        get
        {
            return this._DeliveryDate;
        }
        set
        {
            this._DeliveryDate = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual int DeliveryMethode
    {
        get
        {
            return this._DeliveryMethode;
        }
        set
        {
            this._DeliveryMethode = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual int ErrorCount
    {
        get
        {
            return this._ErrorCount;
        }
        set
        {
            this._ErrorCount = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string FromUserAddress
    {
        get
        {
            return this._FromUserAddress;
        }
        set
        {
            this._FromUserAddress = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<Guid> FromUserID
    {
        get
        {
            return this._FromUserID;
        }
        set
        {
            this._FromUserID = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string LastError
    {
        get
        {
            return this._LastError;
        }
        set
        {
            this._LastError = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual int MessageForm
    {
        get
        {
            return this._MessageForm;
        }
        set
        {
            this._MessageForm = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual int State
    {
        get
        {
            return this._State;
        }
        set
        {
            this._State = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string Subject
    {
        get
        {
            return this._Subject;
        }
        set
        {
            this._Subject = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string ToUserAddress
    {
        get
        {
            return this._ToUserAddress;
        }
        set
        {
            this._ToUserAddress = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<Guid> ToUserID
    {
        get
        {
            return this._ToUserID;
        }
        set
        {
            this._ToUserID = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string UserMessage
    {
        get
        {
            return this._UserMessage;
        }
        set
        {
            this._UserMessage = value;
        }
    }
}
