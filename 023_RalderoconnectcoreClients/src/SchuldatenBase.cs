/*
 * Holds one SchuldatenBase record on the client side of an OData service, as an entity type of
 * Microsoft.OData.Client that a DataServiceContext fills from server responses and can serialize
 * again for inserts and updates. Every property is a field-backed get/set pair that stores exactly
 * what it is given and checks nothing. The static factory fills the two members marked with
 * RequiredAttribute and leaves everything else at its default. SchuldatenBeruflich derives from
 * this class, so all of these virtual members also carry its data.
 */
namespace Raldero.connect.core.Clients
{
    #region Entities
    /// <summary>
    /// Client-Seitige Typisierung der OData-Resource SchuldatenBase
    /// </summary>
    [Microsoft.OData.Client.KeyAttribute("ID")]
    public class SchuldatenBase : global::Microsoft.OData.Client.BaseEntityType
    {
        #region Backing Storage
        /// <summary>
        /// Entity key named by KeyAttribute("ID") on the class; the client context uses this value
        /// to identify the record, so it must be set before the entity is attached or sent.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _ID;
        /// <summary>
        /// Reference of type ZeitraumType; it stays null until assigned or filled from a response.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private ZeitraumType _Zeitraum;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Bezeichnung;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<global::System.DateTimeOffset> _Abschlussdatum;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Bemerkungen;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private TechDatenType _TechDaten;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private global::System.Nullable<bool> _IstAktuell;
        /// <summary>
        /// Scalar foreign key kept apart from _Institut: assigning one never changes the other, so
        /// the two can disagree until the server returns fresh data.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private global::System.Nullable<int> _InstitutID;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private global::System.Nullable<int> _SchulabschlussID;
        /// <summary>
        /// Plain nullable int; no meaning for its numbers is defined in this class.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private global::System.Nullable<int> _Status;
        /// <summary>
        /// Navigation to the related Kontakte entity; it stays null unless the response expanded it
        /// or code assigned it.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Kontakte _Institut;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Schulabschluesse _Schulabschluss;
        #endregion

        #region Factory Method

        /// <summary>
        /// Erstellen Sie eine neue SchuldatenBase-Ressource.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static SchuldatenBase CreateSchuldatenBase(int ID, string bezeichnung)
        {
            // Uses the parameterless constructor and sets only ID and Bezeichnung; every other
            // member keeps its default, which is null for references and nullable values.
            // Bezeichnung is not checked, so CreateSchuldatenBase(5, null) returns an object that
            // RequiredAttribute validation would reject.
            SchuldatenBase schuldatenBase = new SchuldatenBase();
            schuldatenBase.ID = ID;
            schuldatenBase.Bezeichnung = bezeichnung;
            return schuldatenBase;
        }
        #endregion

        /// <summary>
        /// Es gibt keine Kommentare für Priletra.connect.dataclient.SchuldatenBase.ID in der Schemadatei.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [global::System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="ID is required.")]
        public virtual int ID
        {
            // RequiredAttribute on an int never fails, because an int always has a value. ID 0
            // passes validation just as ID 42 does.
            get
            {
                return this._ID;
            }
            set
            {
                // Only assigns the value. Nothing is validated and no change event is raised, so
                // any tracking of the change depends on the caller.
                this._ID = value;
            }
        }

        /// <summary>
        /// Es gibt keine Kommentare für Priletra.connect.dataclient.SchuldatenBase.Zeitraum in der Schemadatei.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual ZeitraumType Zeitraum
        {
            get
            {
                return this._Zeitraum;
            }
            set
            {
                this._Zeitraum = value;
            }
        }

        /// <summary>
        /// Es gibt keine Kommentare für Priletra.connect.dataclient.SchuldatenBase.Bezeichnung in der Schemadatei.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [global::System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Bezeichnung is required.")]
        public virtual string Bezeichnung
        {
            // Under RequiredAttribute's default rules, null, "" and a whitespace-only string such
            // as "  " all fail. This happens only when something runs validation, because the
            // setter accepts any value.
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
        /// Es gibt keine Kommentare für Priletra.connect.dataclient.SchuldatenBase.Abschlussdatum in der Schemadatei.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual global::System.Nullable<global::System.DateTimeOffset> Abschlussdatum
        {
            // Optional; reading .Value while the property is null throws
            // InvalidOperationException, so test HasValue first.
            get
            {
                return this._Abschlussdatum;
            }
            set
            {
                this._Abschlussdatum = value;
            }
        }

        /// <summary>
        /// Es gibt keine Kommentare für Priletra.connect.dataclient.SchuldatenBase.Bemerkungen in der Schemadatei.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Bemerkungen
        {
            get
            {
                return this._Bemerkungen;
            }
            set
            {
                this._Bemerkungen = value;
            }
        }

        /// <summary>
        /// Es gibt keine Kommentare für Priletra.connect.dataclient.SchuldatenBase.TechDaten in der Schemadatei.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual TechDatenType TechDaten
        {
            // Shared reference type TechDatenType, also used by the other entities here; null
            // unless assigned or delivered.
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
        /// Es gibt keine Kommentare für Priletra.connect.dataclient.SchuldatenBase.IstAktuell in der Schemadatei.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual global::System.Nullable<bool> IstAktuell
        {
            // Three states: true, false and null, where null means no value was set or delivered.
            get
            {
                return this._IstAktuell;
            }
            set
            {
                this._IstAktuell = value;
            }
        }

        /// <summary>
        /// Es gibt keine Kommentare für Priletra.connect.dataclient.SchuldatenBase.InstitutID in der Schemadatei.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual global::System.Nullable<int> InstitutID
        {
            // Read together with Institut: a loaded Institut object does not fill this key, and
            // setting this key does not load Institut.
            get
            {
                return this._InstitutID;
            }
            set
            {
                this._InstitutID = value;
            }
        }

        /// <summary>
        /// Es gibt keine Kommentare für Priletra.connect.dataclient.SchuldatenBase.SchulabschlussID in der Schemadatei.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual global::System.Nullable<int> SchulabschlussID
        {
            get
            {
                return this._SchulabschlussID;
            }
            set
            {
                this._SchulabschlussID = value;
            }
        }

        /// <summary>
        /// Es gibt keine Kommentare für Priletra.connect.dataclient.SchuldatenBase.Status in der Schemadatei.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual global::System.Nullable<int> Status
        {
            // Stored as received; this class does not restrict the range.
            get
            {
                return this._Status;
            }
            set
            {
                this._Status = value;
            }
        }

        /// <summary>
        /// Es gibt keine Kommentare für Priletra.connect.dataclient.SchuldatenBase.Institut in der Schemadatei.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Kontakte Institut
        {
            // Replacing this reference leaves InstitutID unchanged, so the two can point at
            // different records.
            get
            {
                return this._Institut;
            }
            set
            {
                this._Institut = value;
            }
        }

        /// <summary>
        /// Es gibt keine Kommentare für Priletra.connect.dataclient.SchuldatenBase.Schulabschluss in der Schemadatei.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Schulabschluesse Schulabschluss
        {
            // Paired with SchulabschlussID in the same way as Institut is paired with InstitutID;
            // the two are never synchronized here.
            get
            {
                return this._Schulabschluss;
            }
            set
            {
                this._Schulabschluss = value;
            }
        }
    }
    #endregion
}
