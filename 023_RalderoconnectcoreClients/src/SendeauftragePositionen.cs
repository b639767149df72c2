/*
 * Holds one line of a send job: a recipient name and address, a subject, a text, a mode, transfer
 * times and status, an error text, and a required link back to its Sendeaufträge. All properties
 * are field-backed get/set pairs without checks. The factory sets ID, the three required strings
 * and the parent reference. The parent link and SendeauftragID are independent fields, and neither
 * is kept in step with the parent's Positionen collection.
 */
namespace Raldero.connect.core.Clients
{
    #region Entities
    /// <summary>
    /// Client-Seitige Typisierung der OData-Resource SendeauftragePositionen
    /// </summary>
    [Microsoft.OData.Client.KeyAttribute("ID")]
    public class SendeaufträgePositionen : global::Microsoft.OData.Client.BaseEntityType
    {
        #region Backing Storage
        /// <summary>
        /// Entity key named by KeyAttribute("ID"), unique per position for the client context.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _ID;
        /// <summary>
        /// Required string; null, "" or whitespace fail only when RequiredAttribute validation
        /// runs.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Empfängername;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Empfängeradresse;
        /// <summary>
        /// Nullable int code; this class defines no values for it.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private global::System.Nullable<int> _Sendemodus;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Betreff;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Text;
        /// <summary>
        /// Optional text; this class never fills it itself.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Fehlertext;
        /// <summary>
        /// Start of transmission; nothing here enforces that it lies before Übermittlungsende.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<global::System.DateTimeOffset> _Übermittlungsbeginn;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<global::System.DateTimeOffset> _Übermittlungsende;
        /// <summary>
        /// Nullable int status code, stored as given without any range check.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private global::System.Nullable<int> _Übermittlungsstatus;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private TechDatenType _TechDaten;
        /// <summary>
        /// Scalar parent key; setting Sendeauftrag does not fill it.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private global::System.Nullable<int> _SendeauftragID;
        /// <summary>
        /// Navigation to the parent job; it is not added to that job's Positionen when assigned.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Sendeaufträge _Sendeauftrag;
        #endregion

        #region Factory Method

        /// <summary>
        /// Erstellen Sie eine neue SendeaufträgePositionen-Ressource.
        /// </summary>
        /// <param name="ID">Anfänglicher Wert von ID.</param>
        /// <param name="empfängername">Anfänglicher Wert von Empfängername.</param>
        /// <param name="empfängeradresse">Anfänglicher Wert von Empfängeradresse.</param>
        /// <param name="betreff">Anfänglicher Wert von Betreff.</param>
        /// <param name="sendeauftrag">Anfänglicher Wert von Sendeauftrag.</param>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static SendeaufträgePositionen CreateSendeaufträgePositionen(int ID, string empfängername, string empfängeradresse, string betreff, Sendeaufträge sendeauftrag)
        {
            // Sets ID and the three required strings without checking them, so empty strings pass
            // here.
            SendeaufträgePositionen sendeaufträgePositionen = new SendeaufträgePositionen();
            sendeaufträgePositionen.ID = ID;
            sendeaufträgePositionen.Empfängername = empfängername;
            sendeaufträgePositionen.Empfängeradresse = empfängeradresse;
            sendeaufträgePositionen.Betreff = betreff;
            // Runs after the other assignments, so a null sendeauftrag discards the built object
            // and throws ArgumentNullException("sendeauftrag").
            if ((sendeauftrag == null))
            {
                throw new global::System.ArgumentNullException("sendeauftrag");
            }
            // SendeauftragID stays null, because the factory copies no key from the parent.
            sendeaufträgePositionen.Sendeauftrag = sendeauftrag;
            return sendeaufträgePositionen;
        }
        #endregion

        /// <summary>
        /// Es gibt keine Kommentare für Priletra.connect.dataclient.SendeaufträgePositionen.ID in der Schemadatei.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [global::System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="ID is required.")]
        public virtual int ID
        {
            // Plain int key, 0 by default; RequiredAttribute cannot reject 0.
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
        /// Es gibt keine Kommentare für Priletra.connect.dataclient.SendeaufträgePositionen.Empfängername in der Schemadatei.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [global::System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Empfängername is required.")]
        public virtual string Empfängername
        {
            // The setter accepts null even though the factory was given a value.
            get
            {
                return this._Empfängername;
            }
            set
            {
                this._Empfängername = value;
            }
        }

        /// <summary>
        /// Es gibt keine Kommentare für Priletra.connect.dataclient.SendeaufträgePositionen.Empfängeradresse in der Schemadatei.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [global::System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Empfängeradresse is required.")]
        public virtual string Empfängeradresse
        {
            // Stored as given; the class does not check its format.
            get
            {
                return this._Empfängeradresse;
            }
            set
            {
                this._Empfängeradresse = value;
            }
        }

        /// <summary>
        /// Es gibt keine Kommentare für Priletra.connect.dataclient.SendeaufträgePositionen.Sendemodus in der Schemadatei.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual global::System.Nullable<int> Sendemodus
        {
            // Null means no mode is set; a number's meaning lies outside this class.
            get
            {
                return this._Sendemodus;
            }
            set
            {
                this._Sendemodus = value;
            }
        }

        /// <summary>
        /// Es gibt keine Kommentare für Priletra.connect.dataclient.SendeaufträgePositionen.Betreff in der Schemadatei.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [global::System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Betreff is required.")]
        public virtual string Betreff
        {
            // RequiredAttribute on Betreff applies the same null, empty and whitespace rule as on
            // Empfängername.
            get
            {
                return this._Betreff;
            }
            set
            {
                this._Betreff = value;
            }
        }

        /// <summary>
        /// Es gibt keine Kommentare für Priletra.connect.dataclient.SendeaufträgePositionen.Text in der Schemadatei.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Text
        {
            // Optional body text; it may be null.
            get
            {
                return this._Text;
            }
            set
            {
                this._Text = value;
            }
        }

        /// <summary>
        /// Es gibt keine Kommentare für Priletra.connect.dataclient.SendeaufträgePositionen.Fehlertext in der Schemadatei.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Fehlertext
        {
            // Free text that the class does not fill.
            get
            {
                return this._Fehlertext;
            }
            set
            {
                this._Fehlertext = value;
            }
        }

        /// <summary>
        /// Es gibt keine Kommentare für Priletra.connect.dataclient.SendeaufträgePositionen.Übermittlungsbeginn in der Schemadatei.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<global::System.DateTimeOffset> Übermittlungsbeginn
        {
            // Null until a start is recorded.
            get
            {
                return this._Übermittlungsbeginn;
            }
            set
            {
                this._Übermittlungsbeginn = value;
            }
        }

        /// <summary>
        /// Es gibt keine Kommentare für Priletra.connect.dataclient.SendeaufträgePositionen.Übermittlungsende in der Schemadatei.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<global::System.DateTimeOffset> Übermittlungsende
        {
            // A value earlier than Übermittlungsbeginn would be accepted without complaint.
            get
            {
                return this._Übermittlungsende;
            }
            set
            {
                this._Übermittlungsende = value;
            }
        }

        /// <summary>
        /// Es gibt keine Kommentare für Priletra.connect.dataclient.SendeaufträgePositionen.Übermittlungsstatus in der Schemadatei.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual global::System.Nullable<int> Übermittlungsstatus
        {
            // Status code read and written as is, with null meaning no status.
            get
            {
                return this._Übermittlungsstatus;
            }
            set
            {
                this._Übermittlungsstatus = value;
            }
        }

        /// <summary>
        /// Es gibt keine Kommentare für Priletra.connect.dataclient.SendeaufträgePositionen.TechDaten in der Schemadatei.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual TechDatenType TechDaten
        {
            // Same TechDatenType as on the other entities; null unless set or delivered.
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
        /// Es gibt keine Kommentare für Priletra.connect.dataclient.SendeaufträgePositionen.SendeauftragID in der Schemadatei.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual global::System.Nullable<int> SendeauftragID
        {
            // Can disagree with Sendeauftrag, because both are plain fields.
            get
            {
                return this._SendeauftragID;
            }
            set
            {
                this._SendeauftragID = value;
            }
        }

        /// <summary>
        /// Es gibt keine Kommentare für Priletra.connect.dataclient.SendeaufträgePositionen.Sendeauftrag in der Schemadatei.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [global::System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Sendeauftrag is required.")]
        public virtual Sendeaufträge Sendeauftrag
        {
            // Required parent reference; validation rejects only null, which only the factory
            // checks eagerly.
            get
            {
                return this._Sendeauftrag;
            }
            set
            {
                this._Sendeauftrag = value;
            }
        }
    }
    #endregion
}
