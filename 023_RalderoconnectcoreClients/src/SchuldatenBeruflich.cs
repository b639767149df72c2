/*
 * Extends SchuldatenBase with participant, teacher, class and group details and a required link to
 * a Schuldaten entity. It keeps the same ID key and inherits all base members. The factory sets
 * the base's required members plus the two added here, and it rejects a missing Schuldaten
 * reference. As in the base class, the properties store values without checks.
 */
namespace Raldero.connect.core.Clients
{
    #region Entities
    /// <summary>
    /// Client-Seitige Typisierung der OData-Resource SchuldatenBeruflich
    /// </summary>
    [Microsoft.OData.Client.KeyAttribute("ID")]
    public class SchuldatenBeruflich : SchuldatenBase
    {
        #region Backing Storage
        /// <summary>
        /// Plain int, so it is 0 until assigned; as with ID, RequiredAttribute cannot reject 0.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _SchuldatenTeilnehmerID;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Lehrer;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Abschlussklasse;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Gruppe;
        /// <summary>
        /// Required navigation to the owning Schuldaten entity; the factory guarantees it is
        /// non-null at creation, but the setter still accepts null later.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Schuldaten _Schuldaten;
        #endregion

        #region Factory Method

        /// <summary>
        /// Erstellen Sie eine neue SchuldatenBeruflich-Ressource.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static SchuldatenBeruflich CreateSchuldatenBeruflich(int ID, string bezeichnung, int schuldatenTeilnehmerID, Schuldaten schuldaten)
        {
            // ID, Bezeichnung and SchuldatenTeilnehmerID are assigned before the null check. When
            // schuldaten is null, the half-filled object is discarded and
            // ArgumentNullException("schuldaten") propagates.
            SchuldatenBeruflich schuldatenBeruflich = new SchuldatenBeruflich();
            schuldatenBeruflich.ID = ID;
            schuldatenBeruflich.Bezeichnung = bezeichnung;
            schuldatenBeruflich.SchuldatenTeilnehmerID = schuldatenTeilnehmerID;
            // Only the navigation argument is checked; bezeichnung may still be null.
            if ((schuldaten == null))
            {
                throw new global::System.ArgumentNullException("schuldaten");
            }
            schuldatenBeruflich.Schuldaten = schuldaten;
            return schuldatenBeruflich;
        }
        #endregion

        /// <summary>
        /// Es gibt keine Kommentare für Priletra.connect.dataclient.SchuldatenBeruflich.SchuldatenTeilnehmerID in der Schemadatei.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [global::System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="SchuldatenTeilnehmerID is required.")]
        public virtual int SchuldatenTeilnehmerID
        {
            // Its RequiredAttribute only marks the member; an int always satisfies it, so
            // validation cannot catch a forgotten value.
            get
            {
                return this._SchuldatenTeilnehmerID;
            }
            set
            {
                this._SchuldatenTeilnehmerID = value;
            }
        }

        /// <summary>
        /// Es gibt keine Kommentare für Priletra.connect.dataclient.SchuldatenBeruflich.Lehrer in der Schemadatei.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Lehrer
        {
            // Optional free text; null and "" both remain as given.
            get
            {
                return this._Lehrer;
            }
            set
            {
                this._Lehrer = value;
            }
        }

        /// <summary>
        /// Es gibt keine Kommentare für Priletra.connect.dataclient.SchuldatenBeruflich.Abschlussklasse in der Schemadatei.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Abschlussklasse
        {
            get
            {
                return this._Abschlussklasse;
            }
            set
            {
                this._Abschlussklasse = value;
            }
        }

        /// <summary>
        /// Es gibt keine Kommentare für Priletra.connect.dataclient.SchuldatenBeruflich.Gruppe in der Schemadatei.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Gruppe
        {
            get
            {
                return this._Gruppe;
            }
            set
            {
                this._Gruppe = value;
            }
        }

        /// <summary>
        /// Es gibt keine Kommentare für Priletra.connect.dataclient.SchuldatenBeruflich.Schuldaten in der Schemadatei.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [global::System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Schuldaten is required.")]
        public virtual Schuldaten Schuldaten
        {
            // Validation fails here only for null; the factory checks the same thing eagerly.
            get
            {
                return this._Schuldaten;
            }
            set
            {
                this._Schuldaten = value;
            }
        }
    }
    #endregion
}
