namespace Raldero.connect.core.Clients;

using System;
using System.CodeDom.Compiler;
using System.ComponentModel.DataAnnotations;

using Microsoft.OData.Client;

[Microsoft.OData.Client.KeyAttribute("ID")]
public class AdressenTelefonIndex: BaseEntityType
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _ID;
    
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Nummer;
    
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<KommunikationFeldType> _Feld;
    
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _AdresseID;
    
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _PersonID;
    
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Nullable<int> _FirmaID;
    
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private AdressenBase _Adresse;
    
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private FirmenBase _Firma;
    
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private PersonenBase _Person;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public static AdressenTelefonIndex CreateAdressenTelefonIndex(
        int ID,
        string nummer,
        AdressenBase adresse)
    {
        AdressenTelefonIndex adressenTelefonIndex = new AdressenTelefonIndex();
        adressenTelefonIndex.ID = ID;
        adressenTelefonIndex.Nummer = nummer;
        if ((adresse == null))
        {
            throw new ArgumentNullException("adresse");
        }
        adressenTelefonIndex.Adresse = adresse;
        return adressenTelefonIndex;
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    [Required(ErrorMessage="ID is required.")]
    public virtual int ID
    {
        get
        {
            return this._ID;
        }
        set
        {
            this._ID = value;
        }
    }
    
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    [Required(ErrorMessage="Nummer is required.")]
    public virtual string Nummer
    {
        get
        {
            return this._Nummer;
        }
        set
        {
            this._Nummer = value;
        }
    }
    
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<KommunikationFeldType> Feld
    {
        get
        {
            return this._Feld;
        }
        set
        {
            this._Feld = value;
        }
    }
    
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<int> AdresseID
    {
        get
        {
            return this._AdresseID;
        }
        set
        {
            this._AdresseID = value;
        }
    }
    
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<int> PersonID
    {
        get
        {
            return this._PersonID;
        }
        set
        {
            this._PersonID = value;
        }
    }
    
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Nullable<int> FirmaID
    {
        get
        {
            return this._FirmaID;
        }
        set
        {
            this._FirmaID = value;
        }
    }
    
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    [Required(ErrorMessage="Adresse is required.")]
    public virtual AdressenBase Adresse
    {
        get
        {
            return this._Adresse;
        }
        set
        {
            this._Adresse = value;
        }
    }
    
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual FirmenBase Firma
    {
        get
        {
            return this._Firma;
        }
        set
        {
            this._Firma = value;
        }
    }
    
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual PersonenBase Person
    {
        get
        {
            return this._Person;
        }
        set
        {
            this._Person = value;
        }
    }

    public AdressenTelefonIndex()
    {
    }
}
