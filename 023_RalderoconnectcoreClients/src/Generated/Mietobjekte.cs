using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for Mietobjekte in the schema.
/// </summary>
[Key("RessourceID")]
public partial class Mietobjekte : BaseEntityType
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _RessourceID;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private int _Berechnungsart;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private double _Provision;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private bool _UstInkl;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private bool _IstAktiv;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private bool _IstOnlineSichtbar;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private TechDatenType _TechDaten;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private string _Eigenschaften;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Ressourcen _Ressource;

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Kostenpauschalen> _Kostenpauschalen = new Collection<Kostenpauschalen>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<MietobjekteAufgaben> _Aufgaben = new Collection<MietobjekteAufgaben>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<MietobjekteAufwendungen> _Aufwendungen = new Collection<MietobjekteAufwendungen>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<MietobjekteSperrzeiten> _Sperrzeiten = new Collection<MietobjekteSperrzeiten>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private Collection<Saisonzeiten> _Saisonzeiten = new Collection<Saisonzeiten>();

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    [Required(ErrorMessage="RessourceID is required.")]
    public virtual int RessourceID
    {
        get
        {
            return this._RessourceID;
        }
        set
        {
            this._RessourceID = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual int Berechnungsart
    {
        get
        {
            return this._Berechnungsart;
        }
        set
        {
            this._Berechnungsart = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual double Provision
    {
        get
        {
            return this._Provision;
        }
        set
        {
            this._Provision = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual bool UstInkl
    {
        get
        {
            return this._UstInkl;
        }
        set
        {
            this._UstInkl = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual bool IstAktiv
    {
        get
        {
            return this._IstAktiv;
        }
        set
        {
            this._IstAktiv = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual bool IstOnlineSichtbar
    {
        get
        {
            return this._IstOnlineSichtbar;
        }
        set
        {
            this._IstOnlineSichtbar = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual TechDatenType TechDaten
    {
        get
        {
            return this._TechDaten;
        }
        set
        {
            this._TechDaten = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual string Eigenschaften
    {
        get
        {
            return this._Eigenschaften;
        }
        set
        {
            this._Eigenschaften = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Ressourcen Ressource
    {
        get
        {
            return this._Ressource;
        }
        set
        {
            this._Ressource = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<Kostenpauschalen> Kostenpauschalen
    {
        get
        {
            return this._Kostenpauschalen;
        }
        set
        {
            this._Kostenpauschalen = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<MietobjekteAufgaben> Aufgaben
    {
        get
        {
            return this._Aufgaben;
        }
        set
        {
            this._Aufgaben = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<MietobjekteAufwendungen> Aufwendungen
    {
        get
        {
            return this._Aufwendungen;
        }
        set
        {
            this._Aufwendungen = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<MietobjekteSperrzeiten> Sperrzeiten
    {
        get
        {
            return this._Sperrzeiten;
        }
        set
        {
            this._Sperrzeiten = value;
        }
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual Collection<Saisonzeiten> Saisonzeiten
    {
        get
        {
            return this._Saisonzeiten;
        }
        set
        {
            this._Saisonzeiten = value;
        }
    }
}
