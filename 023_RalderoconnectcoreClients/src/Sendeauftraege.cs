/*
 * Holds one Sendeaufträge entity on the OData client: a named send job with start and end times, a
 * Mandanten owner and a collection of SendeaufträgePositionen. The client context fills and
 * serializes these field-backed properties, which store values without checks. The factory
 * requires a non-null Mandanten, and the Positionen collection starts empty. Each position links
 * back through its Sendeauftrag property, but this class never keeps the two sides in sync.
 */
namespace Raldero.connect.core.Clients
{
    #region Entities
    /// <summary>
    /// Client-Seitige Typisierung der OData-Resource Sendeauftraege
    /// </summary>
    [Microsoft.OData.Client.KeyAttribute("ID")]
    public class Sendeaufträge : global::Microsoft.OData.Client.BaseEntityType
    {
        #region Backing Storage
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _ID;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Bezeichnung;
        /// <summary>
        /// Null until a start time is set; nothing checks that it comes before BeendetZeit.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<global::System.DateTimeOffset> _GestartetZeit;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<global::System.DateTimeOffset> _BeendetZeit;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private TechDatenType _TechDaten;
        /// <summary>
        /// Scalar key kept apart from _Mandant; neither field updates the other.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private global::System.Nullable<int> _MandantID;
        /// <summary>
        /// Free-form string; this class neither parses nor checks its content.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Eigenschaften;
        /// <summary>
        /// Required owner reference; only the factory checks it for null.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Mandanten _Mandant;
        /// <summary>
        /// Starts as an empty collection, so Positionen is never null unless a caller assigns null.
        /// Adding an item does not set that item's Sendeauftrag.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private global::System.Collections.ObjectModel.Collection<SendeaufträgePositionen> _Positionen = new global::System.Collections.ObjectModel.Collection<SendeaufträgePositionen>();
        #endregion

        #region Factory Method

        /// <summary>
        /// Erstellen Sie eine neue Sendeaufträge-Ressource.
        /// </summary>
        /// <param name="ID">Anfänglicher Wert von ID.</param>
        /// <param name="bezeichnung">Anfänglicher Wert von Bezeichnung.</param>
        /// <param name="mandant">Anfänglicher Wert von Mandant.</param>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static Sendeaufträge CreateSendeaufträge(int ID, string bezeichnung, Mandanten mandant)
        {
            // ID and Bezeichnung are assigned before the mandant check, so a null mandant discards
            // the object and throws ArgumentNullException("mandant").
            Sendeaufträge sendeaufträge = new Sendeaufträge();
            sendeaufträge.ID = ID;
            sendeaufträge.Bezeichnung = bezeichnung;
            if ((mandant == null))
            {
                throw new global::System.ArgumentNullException("mandant");
            }
            // Only the navigation is set. MandantID stays null, because no key is copied from
            // mandant.
            sendeaufträge.Mandant = mandant;
            return sendeaufträge;
        }
        #endregion

        /// <summary>
        /// Es gibt keine Kommentare für Priletra.connect.dataclient.Sendeaufträge.ID in der Schemadatei.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [global::System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="ID is required.")]
        public virtual int ID
        {
            // A value-type key that RequiredAttribute cannot reject, so 0 counts as valid.
            get
            {
                return this._ID;
            }
            set
            {
                this._ID = value;
            }
        }

        /// <summary>
        /// Es gibt keine Kommentare für Priletra.connect.dataclient.Sendeaufträge.Bezeichnung in der Schemadatei.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [global::System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Bezeichnung is required.")]
        public virtual string Bezeichnung
        {
            // RequiredAttribute rejects null, "" and whitespace by default, but only when
            // validation runs.
            get
            {
                return this._Bezeichnung;
            }
            set
            {
                this._Bezeichnung = value;
            }
        }

        /// <summary>
        /// Es gibt keine Kommentare für Priletra.connect.dataclient.Sendeaufträge.GestartetZeit in der Schemadatei.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<global::System.DateTimeOffset> GestartetZeit
        {
            // Null means the job has not started, or no time was delivered.
            get
            {
                return this._GestartetZeit;
            }
            set
            {
                this._GestartetZeit = value;
            }
        }

        /// <summary>
        /// Es gibt keine Kommentare für Priletra.connect.dataclient.Sendeaufträge.BeendetZeit in der Schemadatei.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<global::System.DateTimeOffset> BeendetZeit
        {
            // Whether the job has ended is not derived from GestartetZeit; both are plain stored
            // values.
            get
            {
                return this._BeendetZeit;
            }
            set
            {
                this._BeendetZeit = value;
            }
        }

        /// <summary>
        /// Es gibt keine Kommentare für Priletra.connect.dataclient.Sendeaufträge.TechDaten in der Schemadatei.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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

        /// <summary>
        /// Es gibt keine Kommentare für Priletra.connect.dataclient.Sendeaufträge.MandantID in der Schemadatei.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual global::System.Nullable<int> MandantID
        {
            // Scalar key of the owning Mandanten, independent of the Mandant reference.
            get
            {
                return this._MandantID;
            }
            set
            {
                this._MandantID = value;
            }
        }

        /// <summary>
        /// Es gibt keine Kommentare für Priletra.connect.dataclient.Sendeaufträge.Eigenschaften in der Schemadatei.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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

        /// <summary>
        /// Es gibt keine Kommentare für Priletra.connect.dataclient.Sendeaufträge.Mandant in der Schemadatei.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [global::System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Mandant is required.")]
        public virtual Mandanten Mandant
        {
            // Assigning null here bypasses the factory's guard; RequiredAttribute reports it only
            // when validation runs.
            get
            {
                return this._Mandant;
            }
            set
            {
                this._Mandant = value;
            }
        }

        /// <summary>
        /// Es gibt keine Kommentare für Priletra.connect.dataclient.Sendeaufträge.Positionen in der Schemadatei.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual global::System.Collections.ObjectModel.Collection<SendeaufträgePositionen> Positionen
        {
            // Returns the live collection, so adding to or removing from it changes this entity's
            // list directly.
            get
            {
                return this._Positionen;
            }
            // Replacing the collection drops the previous list, including the empty one created at
            // construction.
            set
            {
                this._Positionen = value;
            }
        }
    }
    #endregion
}
