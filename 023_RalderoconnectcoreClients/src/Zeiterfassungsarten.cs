/*
 * Holds one Zeiterfassungsarten entity for an OData client, with ID declared as the key so a
 * DataServiceContext can track and address each instance. Each value sits in a private field
 * behind a virtual property: plain scalars, a TechDatenType complex value, the Mandant and
 * Anwesenheitsschlüssel references and the Buchungen collection. No logic links these values to
 * each other. CreateZeiterfassungsarten is the only member that checks anything, and it rejects
 * only a null Mandant. Every setter stores whatever it is given, null included.
 */
namespace Raldero.connect.core.Clients
{
    using Microsoft.OData.Client;

    #pragma warning disable 1591

    /// <summary>
    /// There are no comments for Zeiterfassungsart in the schema.
    /// </summary>
    [Microsoft.OData.Client.KeyAttribute(new string[] {
            "ID"})]
    public class Zeiterfassungsarten : Microsoft.OData.Client.BaseEntityType
    {
        // _ID backs the key named in the class attribute. As a plain int it reads 0 until
        // assigned, so an instance built without the factory carries key 0 rather than no key at
        // all.
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _ID;
        // _Kennzeichen has no Required attribute on its property, so null and empty strings are
        // both ordinary stored values.
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Kennzeichen;
        // _Berechnungsart and _Zeitberechnungsart are nullable ints that this class never
        // interprets. Null is a separate state from 0, so code reading them has to handle both.
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private global::System.Nullable<int> _Berechnungsart;
        // _TechDaten is neither required nor set by the factory here, so it stays null on
        // instances created through CreateZeiterfassungsarten. Zeiterfassungskonten, by contrast,
        // demands a non-null TechDaten.
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private TechDatenType _TechDaten;
        // _Bezeichnung and _Kürzel back the two string properties marked Required. Each field
        // starts null, and within this class only the factory or the property setter fills it.
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Bezeichnung;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Beschreibung;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Kürzel;
        // _MandantID is the scalar key value and stands apart from the _Mandant reference.
        // Assigning one never updates the other, so keeping them consistent is left to the caller.
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private global::System.Nullable<int> _MandantID;
        // _AnwesenheitsschlüsselID likewise is not synchronised with _Anwesenheitsschlüssel. The
        // field and the property use the umlaut spelling, while the referenced type is spelled
        // Anwesenheitsschluessel.
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private global::System.Nullable<int> _AnwesenheitsschlüsselID;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private global::System.Nullable<int> _Zeitberechnungsart;
        // _Eigenschaften is kept as an opaque string. This class neither parses nor validates its
        // contents.
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Eigenschaften;
        // _Mandant is the one reference the factory insists on, and the Mandant property also
        // carries a Required attribute.
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Mandanten _Mandant;
        // _Buchungen starts as an empty Collection, so bookings can be added to a fresh instance
        // without a null check. It becomes null only if the setter is handed null.
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private global::System.Collections.ObjectModel.Collection<ZeiterfassungskontoBuchungen> _Buchungen = new global::System.Collections.ObjectModel.Collection<ZeiterfassungskontoBuchungen>();
        // _Anwesenheitsschlüssel has no Required attribute and starts null, unlike _Mandant.
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Anwesenheitsschluessel _Anwesenheitsschlüssel;
        /// <summary>
        /// Create a new Zeiterfassungsarten object.
        /// </summary>
        /// <param name="ID">Initial value of ID.</param>
        /// <param name="bezeichnung">Initial value of Bezeichnung.</param>
        /// <param name="kürzel">Initial value of Kürzel.</param>
        /// <param name="mandant">Initial value of Mandant.</param>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static Zeiterfassungsarten CreateZeiterfassungsarten(int ID, string bezeichnung, string kürzel, Mandanten mandant)
        {
            // Going through the parameterless constructor means _Buchungen is already an empty
            // collection and every field not passed in keeps its default value.
            Zeiterfassungsarten zeiterfassungsarten = new Zeiterfassungsarten();
            zeiterfassungsarten.ID = ID;
            // bezeichnung and kürzel are stored without a null check even though their properties
            // are marked Required. Any enforcement of that attribute happens outside this method.
            zeiterfassungsarten.Bezeichnung = bezeichnung;
            zeiterfassungsarten.Kürzel = kürzel;
            // Only mandant is checked, and only after ID and both strings were assigned. For
            // example, CreateZeiterfassungsarten(3, "X", "Y", null) fills a new instance with 3,
            // "X" and "Y", then throws ArgumentNullException for mandant and returns nothing.
            if ((mandant == null))
            {
                throw new global::System.ArgumentNullException("mandant");
            }
            // Only the reference is set. MandantID keeps its default of null, because the factory
            // copies no key out of mandant.
            zeiterfassungsarten.Mandant = mandant;
            return zeiterfassungsarten;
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
            // No range check is made: 0 and negative values are stored as given.
            set
            {
                this._ID = value;
            }
        }

        /// <summary>
        /// There are no comments for Kennzeichen in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Kennzeichen
        {
            get
            {
                return this._Kennzeichen;
            }
            set
            {
                this._Kennzeichen = value;
            }
        }
        /// <summary>
        /// There are no comments for Berechnungsart in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual global::System.Nullable<int> Berechnungsart
        {
            get
            {
                return this._Berechnungsart;
            }
            // Being nullable, the value can be cleared by assigning null, and 0 remains a distinct
            // stored value.
            set
            {
                this._Berechnungsart = value;
            }
        }
        /// <summary>
        /// There are no comments for TechDaten in the schema.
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
        /// There are no comments for Bezeichnung in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [global::System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Bezeichnung is required.")]
        public virtual string Bezeichnung
        {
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
        /// There are no comments for Beschreibung in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Beschreibung
        {
            get
            {
                return this._Beschreibung;
            }
            set
            {
                this._Beschreibung = value;
            }
        }
        /// <summary>
        /// There are no comments for Kürzel in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [global::System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Kürzel is required.")]
        public virtual string Kürzel
        {
            get
            {
                return this._Kürzel;
            }
            // Null or empty strings are stored without complaint, because the Required attribute
            // is only metadata that this setter never reads.
            set
            {
                this._Kürzel = value;
            }
        }
        /// <summary>
        /// There are no comments for Property MandantID in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual global::System.Nullable<int> MandantID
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

        /// <summary>
        /// There are no comments for Property AnwesenheitsschlüsselID in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual global::System.Nullable<int> AnwesenheitsschlüsselID
        {
            get
            {
                return this._AnwesenheitsschlüsselID;
            }
            set
            {
                this._AnwesenheitsschlüsselID = value;
            }
        }

        /// <summary>
        /// There are no comments for Zeitberechnungsart in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual global::System.Nullable<int> Zeitberechnungsart
        {
            get
            {
                return this._Zeitberechnungsart;
            }
            set
            {
                this._Zeitberechnungsart = value;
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
        /// There are no comments for Mandant in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [global::System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Mandant is required.")]
        public virtual Mandanten Mandant
        {
            get
            {
                return this._Mandant;
            }
            // Null is accepted here despite the Required attribute. The factory's null check does
            // not guard later assignments, and MandantID is left unchanged.
            set
            {
                this._Mandant = value;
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
            // Replacing the collection swaps it wholesale, so a reference held to the old
            // collection no longer reflects this entity. Null is stored as is, and later reads
            // then return null.
            set
            {
                this._Buchungen = value;
            }
        }

        /// <summary>
        /// There are no comments for Anwesenheitsschlüssel in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Anwesenheitsschluessel Anwesenheitsschlüssel
        {
            get
            {
                return this._Anwesenheitsschlüssel;
            }
            // Assigning a reference here leaves AnwesenheitsschlüsselID as it was.
            set
            {
                this._Anwesenheitsschlüssel = value;
            }
        }
    }
}
