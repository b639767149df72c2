/*
 * Defines three mutable records that System.Text.Json reads from and writes to JSON objects. Each
 * record maps lowercase JSON names onto private fields through public properties, and passes some
 * dates through DateFormatConverter. Any JSON property with no matching name goes into a lazily
 * created AdditionalProperties dictionary and is written back out on serialization. Each record
 * declares its own equality contract, member printing, field-wise Equals and GetHashCode, and copy
 * constructor. The language uses these in place of its own record members, so ==, Equals(object),
 * ToString and with expressions all run through them. Meldung also carries DataAnnotations
 * attributes, which take effect only when validation is run on an instance.
 */
namespace Raldero.bamf.berd.kurse
{
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.6.3.0 (NJsonSchema v11.5.2.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial record TeilnehmerPatch : System.IEquatable<TeilnehmerPatch>
    {
        /// <summary>
        /// These are the backing fields for the properties below. Equals, GetHashCode, PrintMembers
        /// and the copy constructor all read these fields by hand. A field added here must
        /// therefore be added to all four, or it is left out of equality, hashing, printing and
        /// copying without any error.
        /// </summary>
        private string? _pkz;
        private string? _kundennummer;
        private string? _name;
        private string? _vorname;
        private string? _berechtigungskennung;
        private string? _berechtigung;
        private string? _sprachniveau;
        private string? _isced;
        /// <summary>
        /// A non-nullable bool defaults to false. When the JSON omits kostenbeitragszahler, the
        /// value stays false, so an absent property and an explicit false look the same after
        /// deserialization.
        /// </summary>
        private bool _kostenbeitragszahler;
        private string? _beschaeftigungsart;
        /// <summary>
        /// These dates default to DateTimeOffset's default value, year 0001 at offset zero,
        /// whenever the JSON does not supply them.
        /// </summary>
        private System.DateTimeOffset _geburtsdatum;
        private System.DateTimeOffset _anmeldedatum;

        /// <summary>
        /// Equals compares this type before any field. An instance of a record derived from
        /// TeilnehmerPatch therefore never equals a plain TeilnehmerPatch with the same field
        /// values, provided the derived record overrides this property.
        /// </summary>
        protected virtual System.Type EqualityContract
        {
            get
            {
                return typeof(global::Raldero.bamf.berd.kurse.TeilnehmerPatch);
            }
        }

        /// <summary>
        /// The serializer matches the JSON name "pkz" exactly as given here, so a naming policy in
        /// the serializer options does not rename this property.
        /// </summary>
        [global::System.Text.Json.Serialization.JsonPropertyName("pkz")]
        public string? Pkz
        {
            get
            {
                return _pkz;
            }

            set
            {
                _pkz = value;
            }
        }

        [global::System.Text.Json.Serialization.JsonPropertyName("kundennummer")]
        public string? Kundennummer
        {
            get
            {
                return _kundennummer;
            }

            set
            {
                _kundennummer = value;
            }
        }

        [global::System.Text.Json.Serialization.JsonPropertyName("name")]
        public string? Name
        {
            get
            {
                return _name;
            }

            set
            {
                _name = value;
            }
        }

        [global::System.Text.Json.Serialization.JsonPropertyName("vorname")]
        public string? Vorname
        {
            get
            {
                return _vorname;
            }

            set
            {
                _vorname = value;
            }
        }

        [global::System.Text.Json.Serialization.JsonPropertyName("berechtigungskennung")]
        public string? Berechtigungskennung
        {
            get
            {
                return _berechtigungskennung;
            }

            set
            {
                _berechtigungskennung = value;
            }
        }

        [global::System.Text.Json.Serialization.JsonPropertyName("berechtigung")]
        public string? Berechtigung
        {
            get
            {
                return _berechtigung;
            }

            set
            {
                _berechtigung = value;
            }
        }

        [global::System.Text.Json.Serialization.JsonPropertyName("sprachniveau")]
        public string? Sprachniveau
        {
            get
            {
                return _sprachniveau;
            }

            set
            {
                _sprachniveau = value;
            }
        }

        [global::System.Text.Json.Serialization.JsonPropertyName("isced")]
        public string? Isced
        {
            get
            {
                return _isced;
            }

            set
            {
                _isced = value;
            }
        }

        /// <summary>
        /// JSON true or false maps directly. A JSON null cannot be stored in a non-nullable bool,
        /// and System.Text.Json throws a JsonException when it meets one during deserialization.
        /// </summary>
        [global::System.Text.Json.Serialization.JsonPropertyName("kostenbeitragszahler")]
        public bool Kostenbeitragszahler
        {
            get
            {
                return _kostenbeitragszahler;
            }

            set
            {
                _kostenbeitragszahler = value;
            }
        }

        [global::System.Text.Json.Serialization.JsonPropertyName("beschaeftigungsart")]
        public string? Beschaeftigungsart
        {
            get
            {
                return _beschaeftigungsart;
            }

            set
            {
                _beschaeftigungsart = value;
            }
        }

        /// <summary>
        /// The DateFormatConverter type named in the attribute reads and writes this value instead
        /// of the serializer's built-in DateTimeOffset handling. The text format is whatever that
        /// converter defines.
        /// </summary>
        [global::System.Text.Json.Serialization.JsonPropertyName("geburtsdatum")]
        [global::System.Text.Json.Serialization.JsonConverter(typeof(DateFormatConverter))]
        public System.DateTimeOffset Geburtsdatum
        {
            get
            {
                return _geburtsdatum;
            }

            set
            {
                _geburtsdatum = value;
            }
        }

        [global::System.Text.Json.Serialization.JsonPropertyName("anmeldedatum")]
        [global::System.Text.Json.Serialization.JsonConverter(typeof(DateFormatConverter))]
        public System.DateTimeOffset Anmeldedatum
        {
            get
            {
                return _anmeldedatum;
            }

            set
            {
                _anmeldedatum = value;
            }
        }

        /// <summary>
        /// This field stays null until AdditionalProperties is first read or set. Equals and
        /// GetHashCode look at the field, not the property, so null and an empty dictionary count
        /// as different.
        /// </summary>
        private System.Collections.Generic.IDictionary<string, object>? _additionalProperties;

        /// <summary>
        /// During deserialization, every JSON property not claimed by a JsonPropertyName above
        /// lands here. During serialization, its entries are written back as top-level properties,
        /// so unknown fields survive a round trip. With object as the value type, the values stored
        /// on read are JsonElement instances.
        /// </summary>
        [global::System.Text.Json.Serialization.JsonExtensionData]
        public System.Collections.Generic.IDictionary<string, object> AdditionalProperties
        {
            // The first read creates an empty Dictionary and stores it, and later reads return
            // that same instance. Any read therefore turns a null field into a non-null one, and
            // this changes how the instance compares in Equals.
            get { return _additionalProperties ?? (_additionalProperties = new System.Collections.Generic.Dictionary<string, object>()); }
            // Null can be assigned here. The next read then replaces the null with a fresh empty
            // dictionary.
            set { _additionalProperties = value; }
        }

        /// <inheritdoc />
        public override string ToString()
        {
            // The output has the shape "TeilnehmerPatch { Pkz = 12, Kundennummer = , ...
            // AdditionalProperties = ... }". A null string prints as nothing after its "= ".
            var sb = new System.Text.StringBuilder();
            sb.Append("TeilnehmerPatch");
            sb.Append(" { ");
            // PrintMembers in this record always returns true, so the space is always added and
            // the text always ends with " }".
            if (PrintMembers(sb))
            {
                sb.Append(' ');
            }
        
            sb.Append('}');
            return sb.ToString();
        }
        
        /// <summary>
        /// Prints the members to a <see cref="System.Text.StringBuilder"/>.
        /// </summary>
        /// <param name="builder">The <see cref="System.Text.StringBuilder"/>.</param>
        /// <returns>
        /// <see langword="true"/> when there are members printed.
        /// </returns>
        protected virtual bool PrintMembers(System.Text.StringBuilder builder)
        {
            // This throws InsufficientExecutionStackException before the stack runs out. It
            // matters when printing nested objects recurses very deeply.
            System.Runtime.CompilerServices.RuntimeHelpers.EnsureSufficientExecutionStack();
            builder.Append("Pkz = ");
            // The cast selects StringBuilder.Append(object). A null value appends nothing, so a
            // null Pkz yields "Pkz = , Kundennummer = ".
            builder.Append((object?)Pkz);
            builder.Append(", Kundennummer = ");
            builder.Append((object?)Kundennummer);
            builder.Append(", Name = ");
            builder.Append((object?)Name);
            builder.Append(", Vorname = ");
            builder.Append((object?)Vorname);
            builder.Append(", Berechtigungskennung = ");
            builder.Append((object?)Berechtigungskennung);
            builder.Append(", Berechtigung = ");
            builder.Append((object?)Berechtigung);
            builder.Append(", Sprachniveau = ");
            builder.Append((object?)Sprachniveau);
            builder.Append(", Isced = ");
            builder.Append((object?)Isced);
            builder.Append(", Kostenbeitragszahler = ");
            // This prints "True" or "False".
            builder.Append(Kostenbeitragszahler.ToString());
            builder.Append(", Beschaeftigungsart = ");
            builder.Append((object?)Beschaeftigungsart);
            builder.Append(", Geburtsdatum = ");
            // DateTimeOffset.ToString() follows the current thread culture, so the same value
            // prints differently under different cultures.
            builder.Append(Geburtsdatum.ToString());
            builder.Append(", Anmeldedatum = ");
            builder.Append(Anmeldedatum.ToString());
            builder.Append(", AdditionalProperties = ");
            // This reads the property rather than the field, so printing creates the dictionary if
            // it was null. Dictionary does not override ToString, so the text is its type name and
            // not its entries.
            builder.Append((object?)AdditionalProperties);
            return true;
        }
        
        /// <inheritdoc />
        public override int GetHashCode()
        {
            // The hash starts from the contract's hash, and each field then does h = h *
            // -1521134295 + fieldHash, in the same order that Equals uses. Products overflow int
            // and wrap in an unchecked context. Null strings and a null dictionary add 0. String
            // hashes are randomized per process in .NET Core, so these values should not be stored
            // or compared across runs.
            return ((((((((((((global::System.Collections.Generic.EqualityComparer<System.Type>.Default.GetHashCode(EqualityContract) * -1521134295 + global::System.Collections.Generic.EqualityComparer<string?>.Default.GetHashCode(_pkz)) * -1521134295 + global::System.Collections.Generic.EqualityComparer<string?>.Default.GetHashCode(_kundennummer)) * -1521134295 + global::System.Collections.Generic.EqualityComparer<string?>.Default.GetHashCode(_name)) * -1521134295 + global::System.Collections.Generic.EqualityComparer<string?>.Default.GetHashCode(_vorname)) * -1521134295 + global::System.Collections.Generic.EqualityComparer<string?>.Default.GetHashCode(_berechtigungskennung)) * -1521134295 + global::System.Collections.Generic.EqualityComparer<string?>.Default.GetHashCode(_berechtigung)) * -1521134295 + global::System.Collections.Generic.EqualityComparer<string?>.Default.GetHashCode(_sprachniveau)) * -1521134295 + global::System.Collections.Generic.EqualityComparer<string?>.Default.GetHashCode(_isced)) * -1521134295 + global::System.Collections.Generic.EqualityComparer<bool>.Default.GetHashCode(_kostenbeitragszahler)) * -1521134295 + global::System.Collections.Generic.EqualityComparer<string?>.Default.GetHashCode(_beschaeftigungsart)) * -1521134295 + global::System.Collections.Generic.EqualityComparer<System.DateTimeOffset>.Default.GetHashCode(_geburtsdatum)) * -1521134295 + global::System.Collections.Generic.EqualityComparer<System.DateTimeOffset>.Default.GetHashCode(_anmeldedatum)) * -1521134295 + global::System.Collections.Generic.EqualityComparer<System.Collections.Generic.IDictionary<string, object>?>.Default.GetHashCode(_additionalProperties);
        }
        
        /// <inheritdoc />
        public virtual bool Equals(TeilnehmerPatch? other)
        {
            // A same-reference check returns true at once. Otherwise the other object must be
            // non-null, have the same contract, and match field by field. Strings compare
            // ordinally and case-sensitively, so "Müller" differs from "müller". DateTimeOffset
            // compares instants, so 10:00 +02:00 equals 08:00 +00:00. Dictionaries compare by
            // reference, so two separate dictionaries with identical entries make the records
            // unequal. The record's Equals(object) and == both route here.
            return (object)this == (object)other || (
                (object?)(this) != null && (object?)other != null && EqualityContract == other.EqualityContract && 
                global::System.Collections.Generic.EqualityComparer<string?>.Default.Equals(_pkz, other._pkz) && 
                global::System.Collections.Generic.EqualityComparer<string?>.Default.Equals(_kundennummer, other._kundennummer) && 
                global::System.Collections.Generic.EqualityComparer<string?>.Default.Equals(_name, other._name) && 
                global::System.Collections.Generic.EqualityComparer<string?>.Default.Equals(_vorname, other._vorname) && 
                global::System.Collections.Generic.EqualityComparer<string?>.Default.Equals(_berechtigungskennung, other._berechtigungskennung) && 
                global::System.Collections.Generic.EqualityComparer<string?>.Default.Equals(_berechtigung, other._berechtigung) && 
                global::System.Collections.Generic.EqualityComparer<string?>.Default.Equals(_sprachniveau, other._sprachniveau) && 
                global::System.Collections.Generic.EqualityComparer<string?>.Default.Equals(_isced, other._isced) && 
                global::System.Collections.Generic.EqualityComparer<bool>.Default.Equals(_kostenbeitragszahler, other._kostenbeitragszahler) && 
                global::System.Collections.Generic.EqualityComparer<string?>.Default.Equals(_beschaeftigungsart, other._beschaeftigungsart) && 
                global::System.Collections.Generic.EqualityComparer<System.DateTimeOffset>.Default.Equals(_geburtsdatum, other._geburtsdatum) && 
                global::System.Collections.Generic.EqualityComparer<System.DateTimeOffset>.Default.Equals(_anmeldedatum, other._anmeldedatum) && 
                global::System.Collections.Generic.EqualityComparer<System.Collections.Generic.IDictionary<string, object>?>.Default.Equals(_additionalProperties, other._additionalProperties));
        }
        
        /// <inheritdoc />
        protected TeilnehmerPatch(global::Raldero.bamf.berd.kurse.TeilnehmerPatch original)
        {
            // with expressions build their copy through this protected constructor. It copies
            // every field one by one and runs no property setters.
            _pkz = original._pkz;
            _kundennummer = original._kundennummer;
            _name = original._name;
            _vorname = original._vorname;
            _berechtigungskennung = original._berechtigungskennung;
            _berechtigung = original._berechtigung;
            _sprachniveau = original._sprachniveau;
            _isced = original._isced;
            _kostenbeitragszahler = original._kostenbeitragszahler;
            _beschaeftigungsart = original._beschaeftigungsart;
            _geburtsdatum = original._geburtsdatum;
            _anmeldedatum = original._anmeldedatum;
            // Only the reference is assigned here, so the copy and the original share one
            // dictionary, and entries added through either show in both. If the original's field
            // was null, each instance later creates its own dictionary on first read.
            _additionalProperties = original._additionalProperties;
        }
        
        /// <inheritdoc />
        public TeilnehmerPatch()
        {
        }

    }
    
    /// <summary>
    /// fachliche Änderungen vornehmen (Besonderheiten)
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.6.3.0 (NJsonSchema v11.5.2.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial record BesonderheitPatch : System.IEquatable<BesonderheitPatch>
    {
        /// <summary>
        /// As in TeilnehmerPatch, Equals, GetHashCode, PrintMembers and the copy constructor each
        /// list these fields by hand, so a new field must be added to all four.
        /// </summary>
        private System.DateTimeOffset _datum;
        private string? _besonderheit;

        /// <summary>
        /// Comparing this contract in Equals keeps an instance of a derived record from equalling a
        /// plain BesonderheitPatch, provided the derived record overrides it.
        /// </summary>
        protected virtual System.Type EqualityContract
        {
            get
            {
                return typeof(global::Raldero.bamf.berd.kurse.BesonderheitPatch);
            }
        }

        /// <summary>
        /// DateFormatConverter handles this value's JSON text. If the JSON omits "datum", the value
        /// stays at the default year-0001 DateTimeOffset.
        /// </summary>
        [global::System.Text.Json.Serialization.JsonPropertyName("datum")]
        [global::System.Text.Json.Serialization.JsonConverter(typeof(DateFormatConverter))]
        public System.DateTimeOffset Datum
        {
            get
            {
                return _datum;
            }

            set
            {
                _datum = value;
            }
        }

        /// <summary>
        /// This is null both when the JSON omits "besonderheit" and when it sends null explicitly,
        /// so the two cases cannot be told apart afterwards.
        /// </summary>
        [global::System.Text.Json.Serialization.JsonPropertyName("besonderheit")]
        public string? Besonderheit
        {
            get
            {
                return _besonderheit;
            }

            set
            {
                _besonderheit = value;
            }
        }

        /// <summary>
        /// This field is null until first use, and Equals compares it by reference, not by
        /// contents.
        /// </summary>
        private System.Collections.Generic.IDictionary<string, object>? _additionalProperties;

        /// <summary>
        /// This collects unmatched JSON properties on read and writes them back on write, in the
        /// same way as in TeilnehmerPatch.
        /// </summary>
        [global::System.Text.Json.Serialization.JsonExtensionData]
        public System.Collections.Generic.IDictionary<string, object> AdditionalProperties
        {
            // A read stores a new empty Dictionary when the field is null. After that, later reads
            // return the same instance.
            get { return _additionalProperties ?? (_additionalProperties = new System.Collections.Generic.Dictionary<string, object>()); }
            set { _additionalProperties = value; }
        }

        /// <inheritdoc />
        public override string ToString()
        {
            // This yields text such as "BesonderheitPatch { Datum = ..., Besonderheit = text,
            // AdditionalProperties = ... }".
            var sb = new System.Text.StringBuilder();
            sb.Append("BesonderheitPatch");
            sb.Append(" { ");
            if (PrintMembers(sb))
            {
                sb.Append(' ');
            }
        
            sb.Append('}');
            return sb.ToString();
        }
        
        /// <summary>
        /// Prints the members to a <see cref="System.Text.StringBuilder"/>.
        /// </summary>
        /// <param name="builder">The <see cref="System.Text.StringBuilder"/>.</param>
        /// <returns>
        /// <see langword="true"/> when there are members printed.
        /// </returns>
        protected virtual bool PrintMembers(System.Text.StringBuilder builder)
        {
            // This guards against stack exhaustion when printing recurses deeply.
            System.Runtime.CompilerServices.RuntimeHelpers.EnsureSufficientExecutionStack();
            builder.Append("Datum = ");
            builder.Append(Datum.ToString());
            builder.Append(", Besonderheit = ");
            // The object cast makes a null Besonderheit append nothing, rather than failing or
            // printing "null".
            builder.Append((object?)this.Besonderheit);
            builder.Append(", AdditionalProperties = ");
            // Reading the property here can create the dictionary, which changes the instance's
            // Equals result against one whose field is still null.
            builder.Append((object?)AdditionalProperties);
            return true;
        }
        
        /// <inheritdoc />
        public override int GetHashCode()
        {
            // There are four terms folded in the same order as Equals. For example, with a
            // contract hash of 1 and a Datum hash of 2, the first step gives 1 * -1521134295 + 2 =
            // -1521134293, and that result is multiplied again for each later term. A null
            // Besonderheit adds 0.
            return ((global::System.Collections.Generic.EqualityComparer<System.Type>.Default.GetHashCode(EqualityContract) * -1521134295 + global::System.Collections.Generic.EqualityComparer<System.DateTimeOffset>.Default.GetHashCode(_datum)) * -1521134295 + global::System.Collections.Generic.EqualityComparer<string?>.Default.GetHashCode(_besonderheit)) * -1521134295 + global::System.Collections.Generic.EqualityComparer<System.Collections.Generic.IDictionary<string, object>?>.Default.GetHashCode(_additionalProperties);
        }
        
        /// <inheritdoc />
        public virtual bool Equals(BesonderheitPatch? other)
        {
            // The other object must be non-null, of the same exact contract, and match on Datum by
            // instant, on Besonderheit ordinally, and on the dictionary by reference.
            return (object)this == (object)other || (
                (object?)(this) != null && (object?)other != null && EqualityContract == other.EqualityContract && 
                global::System.Collections.Generic.EqualityComparer<System.DateTimeOffset>.Default.Equals(_datum, other._datum) && 
                global::System.Collections.Generic.EqualityComparer<string?>.Default.Equals(_besonderheit, other._besonderheit) && 
                global::System.Collections.Generic.EqualityComparer<System.Collections.Generic.IDictionary<string, object>?>.Default.Equals(_additionalProperties, other._additionalProperties));
        }
        
        /// <inheritdoc />
        protected BesonderheitPatch(global::Raldero.bamf.berd.kurse.BesonderheitPatch original)
        {
            // This runs for with expressions. The dictionary reference is shared between the copy
            // and the original, not duplicated.
            _datum = original._datum;
            _besonderheit = original._besonderheit;
            _additionalProperties = original._additionalProperties;
        }
        
        /// <inheritdoc />
        public BesonderheitPatch()
        {
        }

    }
    
    /// <summary>
    /// fachliche Rückmeldung an BERD
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.6.3.0 (NJsonSchema v11.5.2.0 (Newtonsoft.Json v13.0.0.0))")]
    public partial record Meldung : System.IEquatable<Meldung>
    {
        /// <summary>
        /// _id defaults to Guid.Empty, and the dates default to the year-0001 value, whenever the
        /// JSON leaves them out. These fields are listed by hand in Equals, GetHashCode,
        /// PrintMembers and the copy constructor.
        /// </summary>
        private System.Guid _id;
        private string? _status;
        private string? _art;
        private string? _kursnummer;
        private string? _kursbezeichnung;
        private System.DateTimeOffset _meldedatum;
        private System.DateTimeOffset _kursbeginn;
        private System.DateTimeOffset _kursende;
        private string? _kursart;
        private string? _berufsfeld;
        private string? _kursauspraegung;
        private string? _kursform;
        private System.DateTimeOffset _created;
        private System.DateTimeOffset _updated;

        /// <summary>
        /// Equals compares this contract first, so an instance of a derived record never equals a
        /// plain Meldung when the derived record overrides it.
        /// </summary>
        protected virtual System.Type EqualityContract
        {
            get
            {
                return typeof(global::Raldero.bamf.berd.kurse.Meldung);
            }
        }

        /// <summary>
        /// RequiredAttribute fails only on null, and a Guid can never be null, so this check passes
        /// even for Guid.Empty. System.Text.Json does not enforce it, so a missing "id" silently
        /// leaves Guid.Empty.
        /// </summary>
        [global::System.Text.Json.Serialization.JsonPropertyName("id")]
        [global::System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public System.Guid Id
        {
            get
            {
                return _id;
            }

            set
            {
                _id = value;
            }
        }

        /// <summary>
        /// With AllowEmptyStrings set to true, validation rejects only null, and "" or "   " pass.
        /// The check runs only when DataAnnotations validation is invoked, not during
        /// deserialization.
        /// </summary>
        [global::System.Text.Json.Serialization.JsonPropertyName("status")]
        [global::System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string? Status
        {
            get
            {
                return _status;
            }

            set
            {
                _status = value;
            }
        }

        /// <summary>
        /// The same validation rule as Status applies here: only null fails.
        /// </summary>
        [global::System.Text.Json.Serialization.JsonPropertyName("art")]
        [global::System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string? Art
        {
            get
            {
                return _art;
            }

            set
            {
                _art = value;
            }
        }

        /// <summary>
        /// Two forms pass. The first is a year from 2000 to 2099, a dash and exactly five digits,
        /// as in "2024-00123". The second is five dash-separated digit groups, where the first
        /// three have one to five digits and the last two any length, as in "12-345-6-78-9".
        /// "2024-1234" fails both forms. RegularExpressionAttribute treats null and "" as valid.
        /// </summary>
        [global::System.Text.Json.Serialization.JsonPropertyName("kursnummer")]
        [global::System.ComponentModel.DataAnnotations.RegularExpression(@"^(20[0-9]{2}-[0-9]{5}|[0-9]{1,5}-[0-9]{1,5}-[0-9]{1,5}-[0-9]+-[0-9]+)$")]
        public string? Kursnummer
        {
            get
            {
                return _kursnummer;
            }

            set
            {
                _kursnummer = value;
            }
        }

        [global::System.Text.Json.Serialization.JsonPropertyName("kursbezeichnung")]
        public string? Kursbezeichnung
        {
            get
            {
                return _kursbezeichnung;
            }

            set
            {
                _kursbezeichnung = value;
            }
        }

        /// <summary>
        /// There is no converter here, so System.Text.Json reads and writes this in its default ISO
        /// 8601 date-time form with offset. Kursbeginn and Kursende, by contrast, go through
        /// DateFormatConverter.
        /// </summary>
        [global::System.Text.Json.Serialization.JsonPropertyName("meldedatum")]
        public System.DateTimeOffset Meldedatum
        {
            get
            {
                return _meldedatum;
            }

            set
            {
                _meldedatum = value;
            }
        }

        /// <summary>
        /// DateFormatConverter handles this value's JSON text, just as it does for Kursende.
        /// </summary>
        [global::System.Text.Json.Serialization.JsonPropertyName("kursbeginn")]
        [global::System.Text.Json.Serialization.JsonConverter(typeof(DateFormatConverter))]
        public System.DateTimeOffset Kursbeginn
        {
            get
            {
                return _kursbeginn;
            }

            set
            {
                _kursbeginn = value;
            }
        }

        [global::System.Text.Json.Serialization.JsonPropertyName("kursende")]
        [global::System.Text.Json.Serialization.JsonConverter(typeof(DateFormatConverter))]
        public System.DateTimeOffset Kursende
        {
            get
            {
                return _kursende;
            }

            set
            {
                _kursende = value;
            }
        }

        [global::System.Text.Json.Serialization.JsonPropertyName("kursart")]
        public string? Kursart
        {
            get
            {
                return _kursart;
            }

            set
            {
                _kursart = value;
            }
        }

        [global::System.Text.Json.Serialization.JsonPropertyName("berufsfeld")]
        public string? Berufsfeld
        {
            get
            {
                return _berufsfeld;
            }

            set
            {
                _berufsfeld = value;
            }
        }

        [global::System.Text.Json.Serialization.JsonPropertyName("kursauspraegung")]
        public string? Kursauspraegung
        {
            get
            {
                return _kursauspraegung;
            }

            set
            {
                _kursauspraegung = value;
            }
        }

        [global::System.Text.Json.Serialization.JsonPropertyName("kursform")]
        public string? Kursform
        {
            get
            {
                return _kursform;
            }

            set
            {
                _kursform = value;
            }
        }

        /// <summary>
        /// Created and Updated use the serializer's default DateTimeOffset format. Both take part
        /// in Equals, so two instances differing only in Updated are unequal.
        /// </summary>
        [global::System.Text.Json.Serialization.JsonPropertyName("created")]
        public System.DateTimeOffset Created
        {
            get
            {
                return _created;
            }

            set
            {
                _created = value;
            }
        }

        [global::System.Text.Json.Serialization.JsonPropertyName("updated")]
        public System.DateTimeOffset Updated
        {
            get
            {
                return _updated;
            }

            set
            {
                _updated = value;
            }
        }

        /// <summary>
        /// This field is null until first use, and Equals compares it by reference.
        /// </summary>
        private System.Collections.Generic.IDictionary<string, object>? _additionalProperties;

        /// <summary>
        /// This collects unmatched JSON properties on read and writes them back on write.
        /// </summary>
        [global::System.Text.Json.Serialization.JsonExtensionData]
        public System.Collections.Generic.IDictionary<string, object> AdditionalProperties
        {
            // A read stores a new empty Dictionary when the field is null, and later reads return
            // the same instance.
            get { return _additionalProperties ?? (_additionalProperties = new System.Collections.Generic.Dictionary<string, object>()); }
            set { _additionalProperties = value; }
        }

        /// <inheritdoc />
        public override string ToString()
        {
            // This yields text of the form "Meldung { Id = ..., Status = ..., ...
            // AdditionalProperties = ... }", with a space always before the closing brace.
            var sb = new System.Text.StringBuilder();
            sb.Append("Meldung");
            sb.Append(" { ");
            if (PrintMembers(sb))
            {
                sb.Append(' ');
            }
        
            sb.Append('}');
            return sb.ToString();
        }
        
        /// <summary>
        /// Prints the members to a <see cref="System.Text.StringBuilder"/>.
        /// </summary>
        /// <param name="builder">The <see cref="System.Text.StringBuilder"/>.</param>
        /// <returns>
        /// <see langword="true"/> when there are members printed.
        /// </returns>
        protected virtual bool PrintMembers(System.Text.StringBuilder builder)
        {
            // This guards against stack exhaustion when printing recurses deeply.
            System.Runtime.CompilerServices.RuntimeHelpers.EnsureSufficientExecutionStack();
            builder.Append("Id = ");
            // A Guid prints as 32 hex digits in hyphenated groups. An unset Id prints as
            // 00000000-0000-0000-0000-000000000000.
            builder.Append(Id.ToString());
            builder.Append(", Status = ");
            builder.Append((object?)Status);
            builder.Append(", Art = ");
            builder.Append((object?)Art);
            builder.Append(", Kursnummer = ");
            builder.Append((object?)Kursnummer);
            builder.Append(", Kursbezeichnung = ");
            builder.Append((object?)Kursbezeichnung);
            builder.Append(", Meldedatum = ");
            builder.Append(Meldedatum.ToString());
            builder.Append(", Kursbeginn = ");
            builder.Append(Kursbeginn.ToString());
            builder.Append(", Kursende = ");
            builder.Append(Kursende.ToString());
            builder.Append(", Kursart = ");
            builder.Append((object?)Kursart);
            builder.Append(", Berufsfeld = ");
            builder.Append((object?)Berufsfeld);
            builder.Append(", Kursauspraegung = ");
            builder.Append((object?)Kursauspraegung);
            builder.Append(", Kursform = ");
            builder.Append((object?)Kursform);
            builder.Append(", Created = ");
            builder.Append(Created.ToString());
            builder.Append(", Updated = ");
            builder.Append(Updated.ToString());
            builder.Append(", AdditionalProperties = ");
            // Reading the property here creates the dictionary if needed. Its printed form is the
            // dictionary's type name, not its entries.
            builder.Append((object?)AdditionalProperties);
            return true;
        }
        
        /// <inheritdoc />
        public override int GetHashCode()
        {
            // The fold has sixteen terms, the contract plus fifteen fields, in the same order as
            // Equals, so equal instances always hash equally. Reordering the terms changes every
            // hash value.
            return ((((((((((((((global::System.Collections.Generic.EqualityComparer<System.Type>.Default.GetHashCode(EqualityContract) * -1521134295 + global::System.Collections.Generic.EqualityComparer<System.Guid>.Default.GetHashCode(_id)) * -1521134295 + global::System.Collections.Generic.EqualityComparer<string?>.Default.GetHashCode(_status)) * -1521134295 + global::System.Collections.Generic.EqualityComparer<string?>.Default.GetHashCode(_art)) * -1521134295 + global::System.Collections.Generic.EqualityComparer<string?>.Default.GetHashCode(_kursnummer)) * -1521134295 + global::System.Collections.Generic.EqualityComparer<string?>.Default.GetHashCode(_kursbezeichnung)) * -1521134295 + global::System.Collections.Generic.EqualityComparer<System.DateTimeOffset>.Default.GetHashCode(_meldedatum)) * -1521134295 + global::System.Collections.Generic.EqualityComparer<System.DateTimeOffset>.Default.GetHashCode(_kursbeginn)) * -1521134295 + global::System.Collections.Generic.EqualityComparer<System.DateTimeOffset>.Default.GetHashCode(_kursende)) * -1521134295 + global::System.Collections.Generic.EqualityComparer<string?>.Default.GetHashCode(_kursart)) * -1521134295 + global::System.Collections.Generic.EqualityComparer<string?>.Default.GetHashCode(_berufsfeld)) * -1521134295 + global::System.Collections.Generic.EqualityComparer<string?>.Default.GetHashCode(_kursauspraegung)) * -1521134295 + global::System.Collections.Generic.EqualityComparer<string?>.Default.GetHashCode(_kursform)) * -1521134295 + global::System.Collections.Generic.EqualityComparer<System.DateTimeOffset>.Default.GetHashCode(_created)) * -1521134295 + global::System.Collections.Generic.EqualityComparer<System.DateTimeOffset>.Default.GetHashCode(_updated)) * -1521134295 + global::System.Collections.Generic.EqualityComparer<System.Collections.Generic.IDictionary<string, object>?>.Default.GetHashCode(_additionalProperties);
        }
        
        /// <inheritdoc />
        public virtual bool Equals(Meldung? other)
        {
            // Every field must match: the Guid by value, strings ordinally, dates by instant, and
            // the dictionary by reference. A Meldung read from JSON and one built by hand with the
            // same values stay unequal unless both dictionaries are null or are the same instance.
            return (object)this == (object)other || (
                (object?)(this) != null && (object?)other != null && EqualityContract == other.EqualityContract && 
                global::System.Collections.Generic.EqualityComparer<System.Guid>.Default.Equals(_id, other._id) && 
                global::System.Collections.Generic.EqualityComparer<string?>.Default.Equals(_status, other._status) && 
                global::System.Collections.Generic.EqualityComparer<string?>.Default.Equals(_art, other._art) && 
                global::System.Collections.Generic.EqualityComparer<string?>.Default.Equals(_kursnummer, other._kursnummer) && 
                global::System.Collections.Generic.EqualityComparer<string?>.Default.Equals(_kursbezeichnung, other._kursbezeichnung) && 
                global::System.Collections.Generic.EqualityComparer<System.DateTimeOffset>.Default.Equals(_meldedatum, other._meldedatum) && 
                global::System.Collections.Generic.EqualityComparer<System.DateTimeOffset>.Default.Equals(_kursbeginn, other._kursbeginn) && 
                global::System.Collections.Generic.EqualityComparer<System.DateTimeOffset>.Default.Equals(_kursende, other._kursende) && 
                global::System.Collections.Generic.EqualityComparer<string?>.Default.Equals(_kursart, other._kursart) && 
                global::System.Collections.Generic.EqualityComparer<string?>.Default.Equals(_berufsfeld, other._berufsfeld) && 
                global::System.Collections.Generic.EqualityComparer<string?>.Default.Equals(_kursauspraegung, other._kursauspraegung) && 
                global::System.Collections.Generic.EqualityComparer<string?>.Default.Equals(_kursform, other._kursform) && 
                global::System.Collections.Generic.EqualityComparer<System.DateTimeOffset>.Default.Equals(_created, other._created) && 
                global::System.Collections.Generic.EqualityComparer<System.DateTimeOffset>.Default.Equals(_updated, other._updated) && 
                global::System.Collections.Generic.EqualityComparer<System.Collections.Generic.IDictionary<string, object>?>.Default.Equals(_additionalProperties, other._additionalProperties));
        }
        
        /// <inheritdoc />
        protected Meldung(global::Raldero.bamf.berd.kurse.Meldung original)
        {
            // with expressions call this constructor. It copies each field, and the copy shares
            // the AdditionalProperties dictionary with the original.
            _id = original._id;
            _status = original._status;
            _art = original._art;
            _kursnummer = original._kursnummer;
            _kursbezeichnung = original._kursbezeichnung;
            _meldedatum = original._meldedatum;
            _kursbeginn = original._kursbeginn;
            _kursende = original._kursende;
            _kursart = original._kursart;
            _berufsfeld = original._berufsfeld;
            _kursauspraegung = original._kursauspraegung;
            _kursform = original._kursform;
            _created = original._created;
            _updated = original._updated;
            _additionalProperties = original._additionalProperties;
        }
        
        /// <inheritdoc />
        public Meldung()
        {
        }

    }
}
