/*
 * Models one Zeiterfassungskonten entity for an OData client, keyed by ID so a DataServiceContext
 * can track it. It carries the Periode range and TechDaten as complex values, start and current
 * figures as nullable doubles, and a WertDatum timestamp. It also holds optional links to a
 * PersonenBase and a Teilnahmeverlauf next to their scalar IDs, plus the Buchungen collection. The
 * properties only store and return values. CreateZeiterfassungskonten is the single member that
 * enforces anything, requiring a non-null Periode and TechDaten.
 */
namespace Raldero.connect.core.Clients
{
    using Microsoft.OData.Client;

    #pragma warning disable 1591

    /// <summary>
    /// There are no comments for Zeiterfassungskonto in the schema.
    /// </summary>
    [Microsoft.OData.Client.KeyAttribute(new string[] {
            "ID"})]
    public class Zeiterfassungskonten : Microsoft.OData.Client.BaseEntityType
    {
        // _ID is the key listed in the class attribute. As a plain int it defaults to 0, so an
        // instance made without the factory carries key 0.
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _ID;
        // _PersonID and _TeilnahmeverlaufID are the scalar companions of _Person and
        // _Teilnahmeverlauf. No setter syncs a reference with its ID, so keeping both aligned is
        // left to the caller.
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private global::System.Nullable<int> _PersonID;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private global::System.Nullable<int> _TeilnahmeverlaufID;
        // _Periode holds a ZeitraumType whose Von and Bis are both nullable, so even a non-null
        // Periode can describe an open-ended or entirely unset range.
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private ZeitraumType _Periode;
        // _StartwertSoll and _StartwertHaben are separate nullable doubles. The class never
        // derives one from the other or from Wert, and null stays distinct from 0.0.
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private global::System.Nullable<double> _StartwertSoll;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private global::System.Nullable<double> _StartwertHaben;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _StartwertBemerkungen;
        // _Wert, _WertSoll and _WertHaben are stored independently. Nothing here computes _Wert
        // from the other two, so any relation among them is established outside this class.
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private global::System.Nullable<double> _Wert;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private global::System.Nullable<double> _WertSoll;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private global::System.Nullable<double> _WertHaben;
        // _WertDatum keeps an offset with its timestamp. The same instant entered with different
        // offsets compares equal as a DateTimeOffset but formats differently.
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private global::System.Nullable<System.DateTimeOffset> _WertDatum;
        // _TechDaten is required by the factory here, unlike on Zeiterfassungsarten, where it is
        // optional.
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private TechDatenType _TechDaten;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Eigenschaften;
        // _Person is typed as PersonenBase, so an instance of any subclass of PersonenBase can be
        // stored here.
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private PersonenBase _Person;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Teilnahmeverlauf _Teilnahmeverlauf;
        // _Buchungen is created empty at construction, so additions work without a null check. It
        // becomes null only if the setter is given null.
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private global::System.Collections.ObjectModel.Collection<ZeiterfassungskontoBuchungen> _Buchungen = new global::System.Collections.ObjectModel.Collection<ZeiterfassungskontoBuchungen>();
        /// <summary>
        /// Create a new Zeiterfassungskonten object.
        /// </summary>
        /// <param name="ID">Initial value of ID.</param>
        /// <param name="periode">Initial value of Periode.</param>
        /// <param name="techDaten">Initial value of TechDaten.</param>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static Zeiterfassungskonten CreateZeiterfassungskonten(int ID, ZeitraumType periode, TechDatenType techDaten)
        {
            // The parameterless constructor leaves every field at its default, with _Buchungen
            // already an empty collection.
            Zeiterfassungskonten zeiterfassungskonten = new Zeiterfassungskonten();
            zeiterfassungskonten.ID = ID;
            // periode is checked before techDaten, so when both are null the exception names
            // periode. For example, CreateZeiterfassungskonten(4, null, null) sets ID 4 on an
            // instance that is then dropped, and throws ArgumentNullException for periode.
            if ((periode == null))
            {
                throw new global::System.ArgumentNullException("periode");
            }
            // Periode is stored by reference, since ZeitraumType is a class and the setter assigns
            // it directly. Later changes to the passed object therefore show through this entity.
            zeiterfassungskonten.Periode = periode;
            if ((techDaten == null))
            {
                throw new global::System.ArgumentNullException("techDaten");
            }
            // TechDaten, like Periode, is kept by reference. Everything else, such as PersonID,
            // Wert and the Person and Teilnahmeverlauf references, stays at its default.
            zeiterfassungskonten.TechDaten = techDaten;
            return zeiterfassungskonten;
        }
        /// <summary>
        /// There are no comments for Property ID in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [global::System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="ID is required.")]
        public virtual int ID
        {
            get
            {
                return this._ID;
            }
            // No range or uniqueness check is made on the key here.
            set
            {
                this._ID = value;
            }
        }
        /// <summary>
        /// There are no comments for Property PersonID in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual global::System.Nullable<int> PersonID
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
        /// <summary>
        /// There are no comments for Property TeilnahmeverlaufID in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual global::System.Nullable<int> TeilnahmeverlaufID
        {
            get
            {
                return this._TeilnahmeverlaufID;
            }
            set
            {
                this._TeilnahmeverlaufID = value;
            }
        }
        /// <summary>
        /// There are no comments for Periode in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [global::System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Periode is required.")]
        public virtual ZeitraumType Periode
        {
            get
            {
                return this._Periode;
            }
            // Null is accepted despite the Required attribute; only the factory refuses a null
            // Periode.
            set
            {
                this._Periode = value;
            }
        }
        /// <summary>
        /// There are no comments for Property StartwertSoll in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual global::System.Nullable<double> StartwertSoll
        {
            get
            {
                return this._StartwertSoll;
            }
            set
            {
                this._StartwertSoll = value;
            }
        }

        /// <summary>
        /// There are no comments for Property StartwertHaben in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual global::System.Nullable<double> StartwertHaben
        {
            get
            {
                return this._StartwertHaben;
            }
            set
            {
                this._StartwertHaben = value;
            }
        }

        /// <summary>
        /// There are no comments for Property StartwertBemerkungen in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string StartwertBemerkungen
        {
            get
            {
                return this._StartwertBemerkungen;
            }
            set
            {
                this._StartwertBemerkungen = value;
            }
        }

        /// <summary>
        /// There are no comments for Wert in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual global::System.Nullable<double> Wert
        {
            get
            {
                return this._Wert;
            }
            // Setting Wert leaves WertSoll, WertHaben and WertDatum unchanged.
            set
            {
                this._Wert = value;
            }
        }

        /// <summary>
        /// There are no comments for WertSoll in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual global::System.Nullable<double> WertSoll
        {
            get
            {
                return this._WertSoll;
            }
            set
            {
                this._WertSoll = value;
            }
        }

        /// <summary>
        /// There are no comments for WertHaben in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual global::System.Nullable<double> WertHaben
        {
            get
            {
                return this._WertHaben;
            }
            set
            {
                this._WertHaben = value;
            }
        }

        /// <summary>
        /// There are no comments for WertDatum in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual global::System.Nullable<System.DateTimeOffset> WertDatum
        {
            get
            {
                return this._WertDatum;
            }
            set
            {
                this._WertDatum = value;
            }
        }

        /// <summary>
        /// There are no comments for TechDaten in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [global::System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="TechDaten is required.")]
        public virtual TechDatenType TechDaten
        {
            get
            {
                return this._TechDaten;
            }
            // As with Periode, null is stored here, because the Required attribute is metadata
            // that this setter does not read.
            set
            {
                this._TechDaten = value;
            }
        }
        /// <summary>
        /// There are no comments for Eigenschaften in the schema.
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
        /// There are no comments for Person in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual PersonenBase Person
        {
            get
            {
                return this._Person;
            }
            // PersonID is left unchanged, so assigning null here clears only the reference.
            set
            {
                this._Person = value;
            }
        }
        /// <summary>
        /// There are no comments for Teilnahmeverlauf in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Teilnahmeverlauf Teilnahmeverlauf
        {
            get
            {
                return this._Teilnahmeverlauf;
            }
            // As with Person, TeilnahmeverlaufID is not updated when the reference changes.
            set
            {
                this._Teilnahmeverlauf = value;
            }
        }

        /// <summary>
        /// There are no comments for Buchungen in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual global::System.Collections.ObjectModel.Collection<ZeiterfassungskontoBuchungen> Buchungen
        {
            get
            {
                return this._Buchungen;
            }
            // Swapping in another collection drops this object's link to the old one. Null is
            // stored without complaint, and later reads then return null.
            set
            {
                this._Buchungen = value;
            }
        }
    }
}
