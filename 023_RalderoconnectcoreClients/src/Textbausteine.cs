/*
 * Holds client-side OData classes of two kinds: entity and value classes that store data, and
 * query wrappers that point at one entity on the service. The entity classes are property bags
 * whose static factory methods fill the values they take as required and throw
 * ArgumentNullException when a required related object or value is null. Each class ending in
 * Single extends DataServiceQuerySingle<T> and turns each navigation name into a child query on
 * first access. It builds that child from the shared DataServiceContext and from GetPath with the
 * navigation name, and keeps it in a private field. Every such accessor checks IsComposable before
 * anything else. TextbausteinfilterReg links one Textbausteinfilter to one Textbausteine, and both
 * of those keep their own collection of TextbausteinfilterReg; nothing here keeps the two sides in
 * step.
 */
namespace Raldero.connect.core.Clients {
    [global::Microsoft.OData.Client.KeyAttribute("ID")]
    public partial class Testergebnisse : global::Raldero.connect.core.Clients.EntryBase {
        #region Factory Method
    
        /// <summary>
        /// Create a new Testergebnisse object.
        /// </summary>
        /// <param name="iD">Initial value of ID.</param>
        /// <param name="bezeichnung">Initial value of Bezeichnung.</param>
        /// <param name="teilnahmeverlaufID">Initial value of TeilnahmeverlaufID.</param>
        /// <param name="teilnahmeverlauf">Initial value of Teilnahmeverlauf.</param>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static global::Raldero.connect.core.Clients.Testergebnisse CreateTestergebnisse(long iD, string bezeichnung, int teilnahmeverlaufID, global::Raldero.connect.core.Clients.Teilnahmeverlauf teilnahmeverlauf) {
            // Builds a Testergebnisse in a fixed order: ID, Bezeichnung and TeilnahmeverlaufID
            // first, then the null check on the related object. A null teilnahmeverlauf therefore
            // throws after the first three values were set, but the half-filled object is only
            // local and is dropped with the exception. The iD parameter is a long here, while
            // every other factory in this namespace takes an int ID.
            global::Raldero.connect.core.Clients.Testergebnisse testergebnisse = new global::Raldero.connect.core.Clients.Testergebnisse();
            testergebnisse.ID = iD;
            testergebnisse.Bezeichnung = bezeichnung;
            testergebnisse.TeilnahmeverlaufID = teilnahmeverlaufID;
            // Only the related Teilnahmeverlauf object is checked. A null bezeichnung is stored as
            // given, because RequiredAttribute on Bezeichnung is only evaluated by code that runs
            // DataAnnotations validation, not by the setter or this factory.
            if ((teilnahmeverlauf == null)) {
                throw new global::System.ArgumentNullException("teilnahmeverlauf");
            }
            // The factory never compares teilnahmeverlaufID with the passed object, so for example
            // CreateTestergebnisse(1, "A", 7, x) stores 7 whatever x holds; the caller must pass
            // matching values.
            testergebnisse.Teilnahmeverlauf = teilnahmeverlauf;
            return testergebnisse;
        }
        #endregion
        #region Properties
    
        /// <summary>
        /// Backing store for Kategorie, an optional string with no RequiredAttribute; null is a
        /// normal value and the factory leaves it null.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Kategorie;
        /// <summary>
        /// There are no comments for Property Kategorie in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Kategorie {
            // Plain read of the backing field with no computed fallback, so an unset category
            // reads as null.
            get {
                return this._Kategorie;
            }
            // Accepts any string including null or empty; nothing validates or raises change
            // notification here.
            set {
                this._Kategorie = value;
            }
        }
    
        /// <summary>
        /// Backing store for Datum; the Nullable wrapper lets "no date" be told apart from any real
        /// point in time, and DateTimeOffset keeps the offset the value was given with.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<global::System.DateTimeOffset> _Datum;
        /// <summary>
        /// There are no comments for Property Datum in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<global::System.DateTimeOffset> Datum {
            // Returns null until a date is assigned, since the factory does not set Datum.
            get {
                return this._Datum;
            }
            set {
                this._Datum = value;
            }
        }
    
        /// <summary>
        /// Backing store for Bezeichnung; the RequiredAttribute sits on the property, not on this
        /// field, so writing the field directly skips even attribute-based validation.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Bezeichnung;
        /// <summary>
        /// There are no comments for Property Bezeichnung in the schema.
        /// </summary>
        [global::System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Bezeichnung is required.")]
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Bezeichnung {
            // Returns whatever was last stored, which may be null when the object was made with
            // new instead of the factory.
            get {
                return this._Bezeichnung;
            }
            set {
                this._Bezeichnung = value;
            }
        }
    
        /// <summary>
        /// Backing store for Testwert; null means no value was recorded and is distinct from 0.0,
        /// so code reading it must check HasValue before using it in arithmetic.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<double> _Testwert;
        /// <summary>
        /// There are no comments for Property Testwert in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<double> Testwert {
            // Returns the nullable double unchanged; NaN or infinity would pass through as well,
            // since nothing checks the range.
            get {
                return this._Testwert;
            }
            set {
                this._Testwert = value;
            }
        }
    
        /// <summary>
        /// Backing store for Testurteil, an optional string that the factory leaves null.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Testurteil;
        /// <summary>
        /// There are no comments for Property Testurteil in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Testurteil {
            // Plain read; Testurteil and Testwert are stored independently, so either may be set
            // without the other.
            get {
                return this._Testurteil;
            }
            set {
                this._Testurteil = value;
            }
        }
    
        /// <summary>
        /// Backing store for TeilnahmeverlaufID; as a non-nullable int it starts at 0 when the
        /// object is made with new. RequiredAttribute on it cannot reject any value, because an int
        /// is never null, so 0 also passes.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _TeilnahmeverlaufID;
        /// <summary>
        /// There are no comments for Property TeilnahmeverlaufID in the schema.
        /// </summary>
        [global::System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="TeilnahmeverlaufID is required.")]
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual int TeilnahmeverlaufID {
            // Returns the stored number, which stays 0 unless set by the factory or the setter.
            get {
                return this._TeilnahmeverlaufID;
            }
            set {
                this._TeilnahmeverlaufID = value;
            }
        }
    
        /// <summary>
        /// Backing store for the related Teilnahmeverlauf object; the factory insists it is
        /// non-null, but the setter below accepts null afterwards.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private global::Raldero.connect.core.Clients.Teilnahmeverlauf _Teilnahmeverlauf;
        /// <summary>
        /// There are no comments for Teilnahmeverlauf in the schema.
        /// </summary>
        [global::System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Teilnahmeverlauf is required.")]
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual global::Raldero.connect.core.Clients.Teilnahmeverlauf Teilnahmeverlauf {
            // Returns the related object as held in memory; its ID need not equal
            // TeilnahmeverlaufID.
            get {
                return this._Teilnahmeverlauf;
            }
            set {
                this._Teilnahmeverlauf = value;
            }
        }
        #endregion
    }
    /// <summary>
    /// There are no comments for TextbausteineSingle in the schema.
    /// </summary>
    public partial class TextbausteineSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<global::Raldero.connect.core.Clients.Textbausteine> {
        /// <summary>
        /// Cache for the TextbausteinfilterReg child query; it stays null until the property below
        /// is first read and then holds the same query for the life of this wrapper.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private global::Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.TextbausteinfilterReg> _TextbausteinfilterReg;
    
        /// <summary>
        /// Initialize a new TextbausteineSingle object.
        /// </summary>
        public TextbausteineSingle(global::Microsoft.OData.Client.DataServiceContext context, string path)
                :
                    base(context, path) {
        }
        /// <summary>
        /// Initialize a new TextbausteineSingle object.
        /// </summary>
        public TextbausteineSingle(global::Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable)
                :
                    base(context, path, isComposable) {
        }
        /// <summary>
        /// Initialize a new TextbausteineSingle object.
        /// </summary>
        public TextbausteineSingle(global::Microsoft.OData.Client.DataServiceQuerySingle<global::Raldero.connect.core.Clients.Textbausteine> query)
                :
                    base(query) {
        }
        /// <summary>
        /// There are no comments for TextbausteinfilterReg in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual global::Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.TextbausteinfilterReg> TextbausteinfilterReg {
            // The composability check runs on every read, before the cache is consulted, so a
            // wrapper built as non-composable throws NotSupportedException here on each call and
            // never fills the cache.
            get {
                if ((this.IsComposable == false)) {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                // Creates the child query only once, by asking the shared context for a query over
                // TextbausteinfilterReg at this wrapper's path extended with the navigation name.
                if ((this._TextbausteinfilterReg == null)) {
                    this._TextbausteinfilterReg = this.Context.CreateQuery<global::Raldero.connect.core.Clients.TextbausteinfilterReg>(this.GetPath("TextbausteinfilterReg"));
                }
                // Later reads return the cached query object rather than building a new one.
                return this._TextbausteinfilterReg;
            }
        }
    }
    /// <summary>
    /// There are no comments for Textbausteine in the schema.
    /// </summary>
    [global::Microsoft.OData.Client.KeyAttribute("ID")]
    public partial class Textbausteine : global::Microsoft.OData.Client.BaseEntityType {
        #region Factory Method
    
        /// <summary>
        /// Create a new Textbausteine object.
        /// </summary>
        /// <param name="iD">Initial value of ID.</param>
        /// <param name="titel">Initial value of Titel.</param>
        /// <param name="text">Initial value of Text.</param>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static global::Raldero.connect.core.Clients.Textbausteine CreateTextbausteine(int iD, string titel, string text) {
            // Sets ID, Titel and Text with no null checks at all, since every parameter is either
            // an int or a string; null titel or text are stored despite the RequiredAttribute on
            // both properties.
            global::Raldero.connect.core.Clients.Textbausteine textbausteine = new global::Raldero.connect.core.Clients.Textbausteine();
            textbausteine.ID = iD;
            textbausteine.Titel = titel;
            textbausteine.Text = text;
            // TextFormartiert, Token and TechDaten stay null, and TextbausteinfilterReg stays the
            // empty collection made by its field initializer.
            return textbausteine;
        }
        #endregion
        #region Properties
    
        /// <summary>
        /// Backing store for the key named in KeyAttribute("ID") on this class; it starts at 0 when
        /// the object is made with new.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _ID;
        /// <summary>
        /// There are no comments for Property ID in the schema.
        /// </summary>
        [global::System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="ID is required.")]
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual int ID {
            get {
                // Returns the key value the client uses to identify this entity.
                return this._ID;
            }
            set {
                // Changing the key after the entity is known to a context does not move anything
                // by itself; the setter only stores the number.
                this._ID = value;
            }
        }
    
        /// <summary>
        /// Backing store for Titel; RequiredAttribute on the property is the only place marking it
        /// as mandatory.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Titel;
        /// <summary>
        /// There are no comments for Property Titel in the schema.
        /// </summary>
        [global::System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Titel is required.")]
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Titel {
            get {
                // Plain read; may be null or empty when the object was not made by the factory.
                return this._Titel;
            }
            set {
                this._Titel = value;
            }
        }
    
        /// <summary>
        /// Backing store for Text, marked required like Titel.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Text;
        /// <summary>
        /// There are no comments for Property Text in the schema.
        /// </summary>
        [global::System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Text is required.")]
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Text {
            get {
                // Returns the stored text unchanged; TextFormartiert is held separately and is not
                // derived from it here.
                return this._Text;
            }
            set {
                this._Text = value;
            }
        }
    
        /// <summary>
        /// Backing store for TextFormartiert, spelled as it stands; it is optional and not kept in
        /// sync with Text by any code shown.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _TextFormartiert;
        /// <summary>
        /// There are no comments for Property TextFormartiert in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string TextFormartiert {
            get {
                // Plain read that may return null even when Text is set, since the two are
                // separate fields.
                return this._TextFormartiert;
            }
            set {
                this._TextFormartiert = value;
            }
        }
    
        /// <summary>
        /// Backing store for Token, an optional string the factory leaves null.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Token;
        /// <summary>
        /// There are no comments for Property Token in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Token {
            get {
                // Returns the stored value as is; nothing here generates or checks its format.
                return this._Token;
            }
            set {
                this._Token = value;
            }
        }
    
        /// <summary>
        /// Backing store for TechDaten; unlike in the Textbausteinfilter factory, it is neither
        /// taken nor null-checked when a Textbausteine is created.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private global::Raldero.connect.core.Clients.TechDatenType _TechDaten;
        /// <summary>
        /// There are no comments for Property TechDaten in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual global::Raldero.connect.core.Clients.TechDatenType TechDaten {
            get {
                // Returns the object reference itself, so changes made through it show up on this
                // entity.
                return this._TechDaten;
            }
            set {
                this._TechDaten = value;
            }
        }
    
        /// <summary>
        /// Initialised with a fresh empty collection per instance, so a new entity never reports
        /// null here unless the setter is later given null.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private global::System.Collections.ObjectModel.Collection<global::Raldero.connect.core.Clients.TextbausteinfilterReg> _TextbausteinfilterReg = new global::System.Collections.ObjectModel.Collection<global::Raldero.connect.core.Clients.TextbausteinfilterReg>();
        /// <summary>
        /// There are no comments for TextbausteinfilterReg in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual global::System.Collections.ObjectModel.Collection<global::Raldero.connect.core.Clients.TextbausteinfilterReg> TextbausteinfilterReg {
            get {
                // Returns the live collection; adding an item here only changes the in-memory list
                // and does not set that item's Textbaustein property.
                return this._TextbausteinfilterReg;
            }
            set {
                // Replaces the whole collection, so code still holding the old one no longer sees
                // changes made through this entity.
                this._TextbausteinfilterReg = value;
            }
        }
        #endregion
    }
    /// <summary>
    /// There are no comments for TextbausteinfilterSingle in the schema.
    /// </summary>
    public partial class TextbausteinfilterSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<global::Raldero.connect.core.Clients.Textbausteinfilter> {
        /// <summary>
        /// Cache for the TextbausteinfilterReg child query of one Textbausteinfilter; null until
        /// first read.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private global::Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.TextbausteinfilterReg> _TextbausteinfilterReg;
    
        /// <summary>
        /// Cache for the FilterfelderGruppen child query; filled by its property on first read.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private global::Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.FilterfelderGruppen> _FilterfelderGruppen;
    
        /// <summary>
        /// Cache for the single Mandant wrapper; a single related entity uses a MandantenSingle
        /// object instead of a DataServiceQuery.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private global::Raldero.connect.core.Clients.MandantenSingle _Mandant;
    
        /// <summary>
        /// Initialize a new TextbausteinfilterSingle object.
        /// </summary>
        public TextbausteinfilterSingle(global::Microsoft.OData.Client.DataServiceContext context, string path)
                :
                    base(context, path) {
        }
        /// <summary>
        /// Initialize a new TextbausteinfilterSingle object.
        /// </summary>
        public TextbausteinfilterSingle(global::Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable)
                :
                    base(context, path, isComposable) {
        }
        /// <summary>
        /// Initialize a new TextbausteinfilterSingle object.
        /// </summary>
        public TextbausteinfilterSingle(global::Microsoft.OData.Client.DataServiceQuerySingle<global::Raldero.connect.core.Clients.Textbausteinfilter> query)
                :
                    base(query) {
        }
        /// <summary>
        /// There are no comments for TextbausteinfilterReg in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual global::Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.TextbausteinfilterReg> TextbausteinfilterReg {
            // Same pattern as above: throw if not composable, otherwise build once and reuse.
            get {
                if ((this.IsComposable == false)) {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._TextbausteinfilterReg == null)) {
                    // The path passed in is this wrapper's path extended by the navigation name,
                    // so the child query always targets items related to this one filter.
                    this._TextbausteinfilterReg = this.Context.CreateQuery<global::Raldero.connect.core.Clients.TextbausteinfilterReg>(this.GetPath("TextbausteinfilterReg"));
                }
                return this._TextbausteinfilterReg;
            }
        }
        /// <summary>
        /// There are no comments for FilterfelderGruppen in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual global::Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.FilterfelderGruppen> FilterfelderGruppen {
            // The composability check comes first, so no query is created for a non-composable
            // wrapper.
            get {
                if ((this.IsComposable == false)) {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._FilterfelderGruppen == null)) {
                    // Uses CreateQuery because FilterfelderGruppen is a set of related entities.
                    this._FilterfelderGruppen = this.Context.CreateQuery<global::Raldero.connect.core.Clients.FilterfelderGruppen>(this.GetPath("FilterfelderGruppen"));
                }
                return this._FilterfelderGruppen;
            }
        }
        /// <summary>
        /// There are no comments for Mandant in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual global::Raldero.connect.core.Clients.MandantenSingle Mandant {
            // Same guard order as the other accessors: the IsComposable test runs even when a
            // cached wrapper already exists.
            get {
                if ((this.IsComposable == false)) {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Mandant == null)) {
                    // Built with new MandantenSingle on the same context, because Mandant names
                    // one related entity, not a set.
                    this._Mandant = new global::Raldero.connect.core.Clients.MandantenSingle(this.Context, this.GetPath("Mandant"));
                }
                return this._Mandant;
            }
        }
    }
    /// <summary>
    /// There are no comments for Textbausteinfilter in the schema.
    /// </summary>
    [global::Microsoft.OData.Client.KeyAttribute("ID")]
    public partial class Textbausteinfilter : global::Raldero.connect.core.Clients.FilterCategoriesBase {
        #region Factory Method
    
        /// <summary>
        /// Create a new Textbausteinfilter object.
        /// </summary>
        /// <param name="iD">Initial value of ID.</param>
        /// <param name="bezeichnung">Initial value of Bezeichnung.</param>
        /// <param name="techDaten">Initial value of TechDaten.</param>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static global::Raldero.connect.core.Clients.Textbausteinfilter CreateTextbausteinfilter(int iD, string bezeichnung, global::Raldero.connect.core.Clients.TechDatenType techDaten) {
            // Fills ID and Bezeichnung before checking techDaten, so a null techDaten throws only
            // after those two were set on a local object that is then discarded.
            global::Raldero.connect.core.Clients.Textbausteinfilter textbausteinfilter = new global::Raldero.connect.core.Clients.Textbausteinfilter();
            textbausteinfilter.ID = iD;
            textbausteinfilter.Bezeichnung = bezeichnung;
            // TechDaten is the one value this factory rejects when null; bezeichnung is stored
            // even when null.
            if ((techDaten == null)) {
                throw new global::System.ArgumentNullException("techDaten");
            }
            textbausteinfilter.TechDaten = techDaten;
            // ParentID stays null and TextbausteinfilterReg stays the empty collection from its
            // initializer.
            return textbausteinfilter;
        }
        #endregion
        #region Properties
    
        /// <summary>
        /// Backing store for ParentID; null means no parent is set, and the number is only stored,
        /// never resolved to an object or checked here.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _ParentID;
        /// <summary>
        /// There are no comments for Property ParentID in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> ParentID {
            get {
                // Returns null for a filter made by the factory, since the factory does not set
                // ParentID.
                return this._ParentID;
            }
            set {
                // Any int or null is accepted, including this filter's own ID; nothing here checks
                // the value.
                this._ParentID = value;
            }
        }
    
        /// <summary>
        /// Each filter gets its own empty collection on construction, so reading it right after the
        /// factory yields zero items, not null.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private global::System.Collections.ObjectModel.Collection<global::Raldero.connect.core.Clients.TextbausteinfilterReg> _TextbausteinfilterReg = new global::System.Collections.ObjectModel.Collection<global::Raldero.connect.core.Clients.TextbausteinfilterReg>();
        /// <summary>
        /// There are no comments for TextbausteinfilterReg in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual global::System.Collections.ObjectModel.Collection<global::Raldero.connect.core.Clients.TextbausteinfilterReg> TextbausteinfilterReg {
            get {
                // Returns the live list; items added here are not checked for a matching
                // TextbausteinfilterID.
                return this._TextbausteinfilterReg;
            }
            set {
                // Swapping in another collection detaches the old one from this entity; null is
                // accepted.
                this._TextbausteinfilterReg = value;
            }
        }
        #endregion
    }
    /// <summary>
    /// There are no comments for TextbausteinfilterRegSingle in the schema.
    /// </summary>
    public partial class TextbausteinfilterRegSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<global::Raldero.connect.core.Clients.TextbausteinfilterReg> {
        /// <summary>
        /// Cache for the wrapper of the one related Textbausteinfilter; null until first read.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private global::Raldero.connect.core.Clients.TextbausteinfilterSingle _Textbausteinfilter;
    
        /// <summary>
        /// Cache for the wrapper of the one related Textbausteine, held as a TextbausteineSingle
        /// under the navigation name Textbaustein.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private global::Raldero.connect.core.Clients.TextbausteineSingle _Textbaustein;
    
        /// <summary>
        /// Initialize a new TextbausteinfilterRegSingle object.
        /// </summary>
        public TextbausteinfilterRegSingle(global::Microsoft.OData.Client.DataServiceContext context, string path)
                :
                    base(context, path) {
        }
        /// <summary>
        /// Initialize a new TextbausteinfilterRegSingle object.
        /// </summary>
        public TextbausteinfilterRegSingle(global::Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable)
                :
                    base(context, path, isComposable) {
        }
        /// <summary>
        /// Initialize a new TextbausteinfilterRegSingle object.
        /// </summary>
        public TextbausteinfilterRegSingle(global::Microsoft.OData.Client.DataServiceQuerySingle<global::Raldero.connect.core.Clients.TextbausteinfilterReg> query)
                :
                    base(query) {
        }
        /// <summary>
        /// There are no comments for Textbausteinfilter in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual global::Raldero.connect.core.Clients.TextbausteinfilterSingle Textbausteinfilter {
            // Same guard as the other wrappers: a non-composable query fails here even before the
            // cache is checked.
            get {
                if ((this.IsComposable == false)) {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Textbausteinfilter == null)) {
                    // Created once with the path extended by Textbausteinfilter and reused on
                    // every later read.
                    this._Textbausteinfilter = new global::Raldero.connect.core.Clients.TextbausteinfilterSingle(this.Context, this.GetPath("Textbausteinfilter"));
                }
                return this._Textbausteinfilter;
            }
        }
        /// <summary>
        /// There are no comments for Textbaustein in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual global::Raldero.connect.core.Clients.TextbausteineSingle Textbaustein {
            // The guard order is the same, so this accessor also fails on every call for a
            // non-composable wrapper.
            get {
                if ((this.IsComposable == false)) {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Textbaustein == null)) {
                    // Uses TextbausteineSingle, whose own TextbausteinfilterReg accessor can lead
                    // back to a query of link records; every step of such a chain builds a longer
                    // path from the one before.
                    this._Textbaustein = new global::Raldero.connect.core.Clients.TextbausteineSingle(this.Context, this.GetPath("Textbaustein"));
                }
                return this._Textbaustein;
            }
        }
    }
    /// <summary>
    /// There are no comments for TextbausteinfilterReg in the schema.
    /// </summary>
    [global::Microsoft.OData.Client.KeyAttribute("ID")]
    public partial class TextbausteinfilterReg : global::Microsoft.OData.Client.BaseEntityType {
        #region Factory Method
    
        /// <summary>
        /// Create a new TextbausteinfilterReg object.
        /// </summary>
        /// <param name="iD">Initial value of ID.</param>
        /// <param name="textbausteinfilterID">Initial value of TextbausteinfilterID.</param>
        /// <param name="textbausteinfilter">Initial value of Textbausteinfilter.</param>
        /// <param name="textbaustein">Initial value of Textbaustein.</param>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static global::Raldero.connect.core.Clients.TextbausteinfilterReg CreateTextbausteinfilterReg(int iD, int textbausteinfilterID, global::Raldero.connect.core.Clients.Textbausteinfilter textbausteinfilter, global::Raldero.connect.core.Clients.Textbausteine textbaustein) {
            // Builds a link record by setting ID and TextbausteinfilterID first and then checking
            // the two related objects. For example, CreateTextbausteinfilterReg(1, 4, f, t) stores
            // TextbausteinfilterID 4 whatever f.ID holds, and leaves TextbausteinID null.
            global::Raldero.connect.core.Clients.TextbausteinfilterReg textbausteinfilterReg = new global::Raldero.connect.core.Clients.TextbausteinfilterReg();
            textbausteinfilterReg.ID = iD;
            textbausteinfilterReg.TextbausteinfilterID = textbausteinfilterID;
            // The filter is checked before the text block, so when both are null the exception
            // names textbausteinfilter.
            if ((textbausteinfilter == null)) {
                throw new global::System.ArgumentNullException("textbausteinfilter");
            }
            // Only sets this side of the link; f.TextbausteinfilterReg does not gain this record.
            textbausteinfilterReg.Textbausteinfilter = textbausteinfilter;
            // This check runs after the Textbausteinfilter assignment, so a failure here discards
            // an object that already holds the filter.
            if ((textbaustein == null)) {
                throw new global::System.ArgumentNullException("textbaustein");
            }
            // t.TextbausteinfilterReg is likewise left unchanged; callers that need both sides to
            // list the link must add it there themselves.
            textbausteinfilterReg.Textbaustein = textbaustein;
            return textbausteinfilterReg;
        }
        #endregion
        #region Properties
    
        /// <summary>
        /// Backing store for the key named by KeyAttribute("ID") on this link class.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _ID;
        /// <summary>
        /// There are no comments for Property ID in the schema.
        /// </summary>
        [global::System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="ID is required.")]
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual int ID {
            get {
                // Returns the key, which starts at 0 when the object is made with new.
                return this._ID;
            }
            set {
                this._ID = value;
            }
        }
    
        /// <summary>
        /// Backing store for TextbausteinfilterID; as a non-nullable int with RequiredAttribute it
        /// always passes that check, and 0 is a possible value.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _TextbausteinfilterID;
        /// <summary>
        /// There are no comments for Property TextbausteinfilterID in the schema.
        /// </summary>
        [global::System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="TextbausteinfilterID is required.")]
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual int TextbausteinfilterID {
            get {
                // Returns the stored number, which may differ from Textbausteinfilter.ID, because
                // the two are set separately.
                return this._TextbausteinfilterID;
            }
            set {
                this._TextbausteinfilterID = value;
            }
        }
    
        /// <summary>
        /// Backing store for TextbausteinID, which is nullable even though the Textbaustein
        /// property is marked required; the factory never sets it, so it starts as null.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _TextbausteinID;
        /// <summary>
        /// There are no comments for Property TextbausteinID in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> TextbausteinID {
            get {
                // Returns null until something assigns it; it does not read Textbaustein.ID.
                return this._TextbausteinID;
            }
            set {
                this._TextbausteinID = value;
            }
        }
    
        /// <summary>
        /// Backing store for the related filter object; required by the factory, but any later
        /// value, null included, is accepted by the setter.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private global::Raldero.connect.core.Clients.Textbausteinfilter _Textbausteinfilter;
        /// <summary>
        /// There are no comments for Textbausteinfilter in the schema.
        /// </summary>
        [global::System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Textbausteinfilter is required.")]
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual global::Raldero.connect.core.Clients.Textbausteinfilter Textbausteinfilter {
            get {
                // Returns the in-memory object only; reading it never loads anything from the
                // service.
                return this._Textbausteinfilter;
            }
            set {
                this._Textbausteinfilter = value;
            }
        }
    
        /// <summary>
        /// Backing store for the related Textbausteine object, under the shorter name Textbaustein.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private global::Raldero.connect.core.Clients.Textbausteine _Textbaustein;
        /// <summary>
        /// There are no comments for Textbaustein in the schema.
        /// </summary>
        [global::System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Textbaustein is required.")]
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual global::Raldero.connect.core.Clients.Textbausteine Textbaustein {
            get {
                // Returns the held object, which may be null when the link was made with new
                // instead of the factory.
                return this._Textbaustein;
            }
            set {
                this._Textbaustein = value;
            }
        }
        #endregion
    }
    /// <summary>
    /// There are no comments for TnListenProfileSingle in the schema.
    /// </summary>
    public partial class TnListenProfileSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<global::Raldero.connect.core.Clients.TnListenProfile> {
        /// <summary>
        /// Cache for the Mandant wrapper of one TnListenProfile; null until the property is first
        /// read.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private global::Raldero.connect.core.Clients.MandantenSingle _Mandant;
    
        /// <summary>
        /// Initialize a new TnListenProfileSingle object.
        /// </summary>
        public TnListenProfileSingle(global::Microsoft.OData.Client.DataServiceContext context, string path)
                :
                    base(context, path) {
        }
        /// <summary>
        /// Initialize a new TnListenProfileSingle object.
        /// </summary>
        public TnListenProfileSingle(global::Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable)
                :
                    base(context, path, isComposable) {
        }
        /// <summary>
        /// Initialize a new TnListenProfileSingle object.
        /// </summary>
        public TnListenProfileSingle(global::Microsoft.OData.Client.DataServiceQuerySingle<global::Raldero.connect.core.Clients.TnListenProfile> query)
                :
                    base(query) {
        }
        /// <summary>
        /// There are no comments for Mandant in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual global::Raldero.connect.core.Clients.MandantenSingle Mandant {
            // Throws for a non-composable query on each read; otherwise builds the MandantenSingle
            // once.
            get {
                if ((this.IsComposable == false)) {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Mandant == null)) {
                    // Extends this wrapper's path with Mandant and keeps the resulting wrapper for
                    // later reads.
                    this._Mandant = new global::Raldero.connect.core.Clients.MandantenSingle(this.Context, this.GetPath("Mandant"));
                }
                return this._Mandant;
            }
        }
    }
    /// <summary>
    /// There are no comments for TnListenProfile in the schema.
    /// </summary>
    [global::Microsoft.OData.Client.KeyAttribute("ID")]
    public partial class TnListenProfile : global::Microsoft.OData.Client.BaseEntityType {
        #region Factory Method
    
        /// <summary>
        /// Create a new TnListenProfile object.
        /// </summary>
        /// <param name="iD">Initial value of ID.</param>
        /// <param name="bezeichnung">Initial value of Bezeichnung.</param>
        /// <param name="profildaten">Initial value of Profildaten.</param>
        /// <param name="mandant">Initial value of Mandant.</param>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static global::Raldero.connect.core.Clients.TnListenProfile CreateTnListenProfile(int iD, string bezeichnung, string profildaten, global::Raldero.connect.core.Clients.Mandanten mandant) {
            // Sets ID, Bezeichnung and Profildaten, then rejects a null mandant. The two strings
            // are not checked, so null or empty values are stored despite their RequiredAttribute.
            global::Raldero.connect.core.Clients.TnListenProfile tnListenProfile = new global::Raldero.connect.core.Clients.TnListenProfile();
            tnListenProfile.ID = iD;
            tnListenProfile.Bezeichnung = bezeichnung;
            tnListenProfile.Profildaten = profildaten;
            // The Mandant object is the only argument checked for null here.
            if ((mandant == null)) {
                throw new global::System.ArgumentNullException("mandant");
            }
            // MandantID is not set from mandant, so CreateTnListenProfile(2, "A", "B", m) leaves
            // MandantID null whatever m holds.
            tnListenProfile.Mandant = mandant;
            return tnListenProfile;
        }
        #endregion
        #region Properties
    
        /// <summary>
        /// Backing store for the key named by KeyAttribute("ID").
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _ID;
        /// <summary>
        /// There are no comments for Property ID in the schema.
        /// </summary>
        [global::System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="ID is required.")]
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual int ID {
            get {
                // Returns the key; 0 unless set.
                return this._ID;
            }
            set {
                this._ID = value;
            }
        }
    
        /// <summary>
        /// Backing store for MandantID; nullable, so a profile may carry no number even when
        /// Mandant holds an object.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _MandantID;
        /// <summary>
        /// There are no comments for Property MandantID in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> MandantID {
            get {
                // Returns the stored value only, never derived from the Mandant property.
                return this._MandantID;
            }
            set {
                this._MandantID = value;
            }
        }
    
        /// <summary>
        /// Backing store for Bezeichnung, marked required on the property.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Bezeichnung;
        /// <summary>
        /// There are no comments for Property Bezeichnung in the schema.
        /// </summary>
        [global::System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Bezeichnung is required.")]
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Bezeichnung {
            get {
                // Plain read of the stored name.
                return this._Bezeichnung;
            }
            set {
                this._Bezeichnung = value;
            }
        }
    
        /// <summary>
        /// Backing store for Bemerkungen, an optional string the factory does not take.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Bemerkungen;
        /// <summary>
        /// There are no comments for Property Bemerkungen in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Bemerkungen {
            get {
                // Returns null when no remarks were set.
                return this._Bemerkungen;
            }
            set {
                this._Bemerkungen = value;
            }
        }
    
        /// <summary>
        /// Backing store for Profildaten, a required string; its content is kept as one opaque
        /// string and is not parsed in this class.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Profildaten;
        /// <summary>
        /// There are no comments for Property Profildaten in the schema.
        /// </summary>
        [global::System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Profildaten is required.")]
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Profildaten {
            get {
                // Returns the string exactly as stored.
                return this._Profildaten;
            }
            set {
                // Accepts any string; no format check happens on assignment.
                this._Profildaten = value;
            }
        }
    
        /// <summary>
        /// Backing store for TechDaten, optional on this class and not taken by the factory.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private global::Raldero.connect.core.Clients.TechDatenType _TechDaten;
        /// <summary>
        /// There are no comments for Property TechDaten in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual global::Raldero.connect.core.Clients.TechDatenType TechDaten {
            get {
                // Returns the shared object reference, so changes made through it change this
                // profile.
                return this._TechDaten;
            }
            set {
                this._TechDaten = value;
            }
        }
    
        /// <summary>
        /// Backing store for the related Mandanten object; the factory requires it, but the setter
        /// also accepts null later.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private global::Raldero.connect.core.Clients.Mandanten _Mandant;
        /// <summary>
        /// There are no comments for Mandant in the schema.
        /// </summary>
        [global::System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Mandant is required.")]
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual global::Raldero.connect.core.Clients.Mandanten Mandant {
            get {
                // Returns the object held in memory; it is not loaded on demand.
                return this._Mandant;
            }
            set {
                this._Mandant = value;
            }
        }
        #endregion
    }
    /// <summary>
    /// There are no comments for TraegerTyp in the schema.
    /// </summary>
    public partial class TraegerTyp {
        /// <summary>
        /// TraegerTyp has no KeyAttribute and no base class, unlike the entity classes in this
        /// namespace, so the client has no key to identify an instance by on its own; this field
        /// holds its Bezeichnung as a BezeichnungTyp object, not as a string.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private global::Raldero.connect.core.Clients.BezeichnungTyp _Bezeichnung;
    
        /// <summary>
        /// Backing store for CoSachID; the Nullable wrapper lets "no ID" be told apart from any
        /// Guid, including Guid.Empty.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<global::System.Guid> _CoSachID;
    
        /// <summary>
        /// Backing store for Traegernummer, held as a TRF object.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private global::Raldero.connect.core.Clients.TRF _Traegernummer;
    
        /// <summary>
        /// There are no comments for Property Bezeichnung in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual global::Raldero.connect.core.Clients.BezeichnungTyp Bezeichnung {
            get {
                // Returns the reference as held, so it is shared with whoever assigned it.
                return this._Bezeichnung;
            }
            set {
                this._Bezeichnung = value;
            }
        }
    
        /// <summary>
        /// There are no comments for Property CoSachID in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<global::System.Guid> CoSachID {
            get {
                // Returns null until a Guid is assigned; there is no factory here to set a
                // default.
                return this._CoSachID;
            }
            set {
                this._CoSachID = value;
            }
        }
    
        /// <summary>
        /// There are no comments for Property Traegernummer in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual global::Raldero.connect.core.Clients.TRF Traegernummer {
            get {
                // Plain read; no copy is made.
                return this._Traegernummer;
            }
            set {
                this._Traegernummer = value;
            }
        }
    }
    /// <summary>
    /// There are no comments for TransaktionenSingle in the schema.
    /// </summary>
    public partial class TransaktionenSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<global::Raldero.connect.core.Clients.Transaktionen> {
        /// <summary>
        /// Cache for the Meldungen child query; a set of TransaktionenMeldungen, hence a
        /// DataServiceQuery rather than a Single wrapper.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private global::Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.TransaktionenMeldungen> _Meldungen;
    
        /// <summary>
        /// Cache for the Dokument wrapper; null until first read.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private global::Raldero.connect.core.Clients.DokumenteSingle _Dokument;
    
        /// <summary>
        /// Separate cache for DokumentAntwort; it has the same DokumenteSingle type as Dokument but
        /// its own path and field, so the two never share one wrapper.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private global::Raldero.connect.core.Clients.DokumenteSingle _DokumentAntwort;
    
        /// <summary>
        /// Cache for the Auftrag wrapper.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private global::Raldero.connect.core.Clients.AuftraegeSingle _Auftrag;
    
        /// <summary>
        /// Cache for the Auftragsstufe wrapper, of type AuftraegeStufenSingle.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private global::Raldero.connect.core.Clients.AuftraegeStufenSingle _Auftragsstufe;
    
        /// <summary>
        /// Cache for the Person wrapper, held as PersonenBaseSingle.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private global::Raldero.connect.core.Clients.PersonenBaseSingle _Person;
    
        /// <summary>
        /// Cache for the Teilnahmeverlauf wrapper.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private global::Raldero.connect.core.Clients.TeilnahmeverlaufSingle _Teilnahmeverlauf;
    
        /// <summary>
        /// Initialize a new TransaktionenSingle object.
        /// </summary>
        public TransaktionenSingle(global::Microsoft.OData.Client.DataServiceContext context, string path)
                :
                    base(context, path) {
        }
        /// <summary>
        /// Initialize a new TransaktionenSingle object.
        /// </summary>
        public TransaktionenSingle(global::Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable)
                :
                    base(context, path, isComposable) {
        }
        /// <summary>
        /// Initialize a new TransaktionenSingle object.
        /// </summary>
        public TransaktionenSingle(global::Microsoft.OData.Client.DataServiceQuerySingle<global::Raldero.connect.core.Clients.Transaktionen> query)
                :
                    base(query) {
        }
        /// <summary>
        /// There are no comments for Meldungen in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual global::Microsoft.OData.Client.DataServiceQuery<global::Raldero.connect.core.Clients.TransaktionenMeldungen> Meldungen {
            // Every accessor of this class follows the same order: the composability check, then a
            // build on first read, then return of the cached object.
            get {
                if ((this.IsComposable == false)) {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Meldungen == null)) {
                    // CreateQuery on the shared context gives a query over all messages reached
                    // from this transaction's path.
                    this._Meldungen = this.Context.CreateQuery<global::Raldero.connect.core.Clients.TransaktionenMeldungen>(this.GetPath("Meldungen"));
                }
                return this._Meldungen;
            }
        }
        /// <summary>
        /// There are no comments for Dokument in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual global::Raldero.connect.core.Clients.DokumenteSingle Dokument {
            // Throws NotSupportedException on each read when the wrapper is not composable.
            get {
                if ((this.IsComposable == false)) {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Dokument == null)) {
                    // The navigation name Dokument is appended to this wrapper's path; the result
                    // is kept in _Dokument.
                    this._Dokument = new global::Raldero.connect.core.Clients.DokumenteSingle(this.Context, this.GetPath("Dokument"));
                }
                return this._Dokument;
            }
        }
        /// <summary>
        /// There are no comments for DokumentAntwort in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual global::Raldero.connect.core.Clients.DokumenteSingle DokumentAntwort {
            // Same guard as Dokument; the two accessors differ only in the name passed to GetPath
            // and in the field they fill.
            get {
                if ((this.IsComposable == false)) {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._DokumentAntwort == null)) {
                    // Built with the name DokumentAntwort, so it points at a different related
                    // document than Dokument even though both share one wrapper type.
                    this._DokumentAntwort = new global::Raldero.connect.core.Clients.DokumenteSingle(this.Context, this.GetPath("DokumentAntwort"));
                }
                return this._DokumentAntwort;
            }
        }
        /// <summary>
        /// There are no comments for Auftrag in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual global::Raldero.connect.core.Clients.AuftraegeSingle Auftrag {
            // Guard first, then the cached AuftraegeSingle.
            get {
                if ((this.IsComposable == false)) {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Auftrag == null)) {
                    // Created once from the shared context and the extended path, then reused.
                    this._Auftrag = new global::Raldero.connect.core.Clients.AuftraegeSingle(this.Context, this.GetPath("Auftrag"));
                }
                return this._Auftrag;
            }
        }
        /// <summary>
        /// There are no comments for Auftragsstufe in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual global::Raldero.connect.core.Clients.AuftraegeStufenSingle Auftragsstufe {
            // Same pattern: the composability check comes before the lazy build.
            get {
                if ((this.IsComposable == false)) {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Auftragsstufe == null)) {
                    // The navigation name is Auftragsstufe while the wrapper type is
                    // AuftraegeStufenSingle; the path uses the navigation name.
                    this._Auftragsstufe = new global::Raldero.connect.core.Clients.AuftraegeStufenSingle(this.Context, this.GetPath("Auftragsstufe"));
                }
                return this._Auftragsstufe;
            }
        }
        /// <summary>
        /// There are no comments for Person in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual global::Raldero.connect.core.Clients.PersonenBaseSingle Person {
            // Guard first; the returned wrapper is typed as PersonenBaseSingle.
            get {
                if ((this.IsComposable == false)) {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Person == null)) {
                    // Built once under the name Person and kept for later reads.
                    this._Person = new global::Raldero.connect.core.Clients.PersonenBaseSingle(this.Context, this.GetPath("Person"));
                }
                return this._Person;
            }
        }
        /// <summary>
        /// There are no comments for Teilnahmeverlauf in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual global::Raldero.connect.core.Clients.TeilnahmeverlaufSingle Teilnahmeverlauf {
            // Same guard as the accessors above; a non-composable transaction query cannot reach
            // its Teilnahmeverlauf this way.
            get {
                if ((this.IsComposable == false)) {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Teilnahmeverlauf == null)) {
                    // Built once from the shared context with the path extended by
                    // Teilnahmeverlauf, and returned again on each later read.
                    this._Teilnahmeverlauf = new global::Raldero.connect.core.Clients.TeilnahmeverlaufSingle(this.Context, this.GetPath("Teilnahmeverlauf"));
                }
                return this._Teilnahmeverlauf;
            }
        }
    }
}
