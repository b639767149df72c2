/*
 * Carries one message record to and from JSON: its Guid id, course number, processing status and
 * type, the course title and kind fields, the submission and course dates, and the database insert
 * and update stamps. The rules in the DataAnnotations attributes take effect only when a validator
 * checks the object; the JSON serializer maps the names and does not check them. Equality,
 * hashing, printing and with-cloning run over the same fifteen backing fields in the same order,
 * so a new field has to be added to all four.
 */
namespace Raldero.bamf.berd.kurse
{
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.6.3.0 (NJsonSchema v11.5.2.0 (Newtonsoft.Json v13.0.0.0))")]
    public record MeldungResponse 
    {

        /// <summary>
        /// A Guid cannot be null, so Required passes for every value, Guid.Empty included, and an
        /// id missing from the JSON leaves Guid.Empty.
        /// </summary>
        private System.Guid _id;

        /// <summary>
        /// the unique identifier in the BERD database
        /// </summary>
        [System.Text.Json.Serialization.JsonPropertyName("id")]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public System.Guid Id { get => _id; set => _id = value; }

        /// <summary>
        /// Two shapes match: 20 followed by two digits, a dash and exactly five digits, as in
        /// 2023-00417; or five dash-separated digit runs where the first three have one to five
        /// digits and the last two any length, as in 12-345-6-7-89. The regex attribute treats null
        /// and empty as valid and Required with AllowEmptyStrings rejects only null, so an empty
        /// string passes both while null fails Required.
        /// </summary>
        private string _kursnummer;

        /// <summary>
        /// can be empty, if not set in the message-tree
        /// </summary>
        [System.Text.Json.Serialization.JsonPropertyName("kursnummer")]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        [System.ComponentModel.DataAnnotations.RegularExpression(@"^(20[0-9]{2}-[0-9]{5}|[0-9]{1,5}-[0-9]{1,5}-[0-9]{1,5}-[0-9]+-[0-9]+)$")]
        public string Kursnummer { get => _kursnummer; set => _kursnummer = value; }

        /// <summary>
        /// Held as free text: no attribute limits it to the states named above, so any string, even
        /// empty, passes validation and only null fails Required.
        /// </summary>
        private string _status;

        /// <summary>
        /// state: accepted(collected but not yet in 'Bearbeitung'), processing (currently being processed), error, done
        /// </summary>
        [System.Text.Json.Serialization.JsonPropertyName("status")]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Status { get => _status; set => _status = value; }

        /// <summary>
        /// Nothing on this property checks uniqueness within a list; it only has to be non-null to
        /// pass Required.
        /// </summary>
        private string _art;

        /// <summary>
        /// can be empty - must be unique (in the context of the message-list)
        /// </summary>
        [System.Text.Json.Serialization.JsonPropertyName("art")]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Art { get => _art; set => _art = value; }

        private string _kursbezeichnung;

        /// <summary>
        /// can be empty, if not set in the message-object
        /// </summary>
        [System.Text.Json.Serialization.JsonPropertyName("kursbezeichnung")]
        public string Kursbezeichnung { get => _kursbezeichnung; set => _kursbezeichnung = value; }

        /// <summary>
        /// With no converter this uses the serializer's own DateTimeOffset handling, which reads
        /// and writes ISO 8601 text; a member missing from the JSON leaves default(DateTimeOffset),
        /// year 1 at offset zero.
        /// </summary>
        private System.DateTimeOffset _meldedatum;

        /// <summary>
        /// submission date (must be a valid date)
        /// </summary>
        [System.Text.Json.Serialization.JsonPropertyName("meldedatum")]
        public System.DateTimeOffset Meldedatum { get => _meldedatum; set => _meldedatum = value; }

        /// <summary>
        /// DateFormatConverter decides the JSON text form of this date and of Kursende, so both
        /// follow its format rather than the one Meldedatum uses.
        /// </summary>
        private System.DateTimeOffset _kursbeginn;

        /// <summary>
        /// start date of the course (must be a valid date)
        /// </summary>
        [System.Text.Json.Serialization.JsonPropertyName("kursbeginn")]
        [System.Text.Json.Serialization.JsonConverter(typeof(global::Raldero.bamf.berd.kurse.DateFormatConverter))]
        public System.DateTimeOffset Kursbeginn { get => _kursbeginn; set => _kursbeginn = value; }

        private System.DateTimeOffset _kursende;

        /// <summary>
        /// end date of the course (must be a valid date)
        /// </summary>
        [System.Text.Json.Serialization.JsonPropertyName("kursende")]
        [System.Text.Json.Serialization.JsonConverter(typeof(global::Raldero.bamf.berd.kurse.DateFormatConverter))]
        public System.DateTimeOffset Kursende { get => _kursende; set => _kursende = value; }

        /// <summary>
        /// Null when the member is absent or JSON null; no attribute here checks the value, so an
        /// empty string is kept as given, and the same holds for the three string properties below.
        /// </summary>
        private string _kursart;

        /// <summary>
        /// can be nil, so optional - can not be empty
        /// </summary>
        [System.Text.Json.Serialization.JsonPropertyName("kursart")]
        public string Kursart { get => _kursart; set => _kursart = value; }

        private string _berufsfeld;

        /// <summary>
        /// can be nil, so optional - can not be empty
        /// </summary>
        [System.Text.Json.Serialization.JsonPropertyName("berufsfeld")]
        public string Berufsfeld { get => _berufsfeld; set => _berufsfeld = value; }

        private string _kursauspraegung;

        /// <summary>
        /// can be nil, so optional - can not be empty
        /// </summary>
        [System.Text.Json.Serialization.JsonPropertyName("kursauspraegung")]
        public string Kursauspraegung { get => _kursauspraegung; set => _kursauspraegung = value; }

        private string _kursform;

        /// <summary>
        /// can be nil, so optional - can not be empty
        /// </summary>
        [System.Text.Json.Serialization.JsonPropertyName("kursform")]
        public string Kursform { get => _kursform; set => _kursform = value; }

        private System.DateTimeOffset _created;

        /// <summary>
        /// the insert date in the BERD database
        /// </summary>
        [System.Text.Json.Serialization.JsonPropertyName("created")]
        public System.DateTimeOffset Created { get => _created; set => _created = value; }

        private System.DateTimeOffset _updated;

        /// <summary>
        /// the last update date in the BERD database
        /// </summary>
        [System.Text.Json.Serialization.JsonPropertyName("updated")]
        public System.DateTimeOffset Updated { get => _updated; set => _updated = value; }

        /// <summary>
        /// Lazily created on first read of AdditionalProperties; PrintMembers reads the property
        /// and so creates it, while Equals and GetHashCode read this field and see null until then.
        /// </summary>
        private global::System.Collections.Generic.IDictionary<string, object> _additionalProperties;

        /// <summary>
        /// On reading, JSON members with no matching property land here as JsonElement values; on
        /// writing, each entry goes back out as a top-level member.
        /// </summary>
        [System.Text.Json.Serialization.JsonExtensionData]
        public global::System.Collections.Generic.IDictionary<string, object> AdditionalProperties { get => _additionalProperties ?? (_additionalProperties = new global::System.Collections.Generic.Dictionary<string, object>()); set => _additionalProperties = value; }
    
        /// <summary>
        /// Yields MeldungResponse { Id = …, …, AdditionalProperties = … }: PrintMembers writes the
        /// middle and, because it returns true, a space goes before the closing brace.
        /// </summary>
        public override string ToString()
        {
            var builder = new System.Text.StringBuilder();
            builder.Append("MeldungResponse");
            builder.Append(" { ");
            if (PrintMembers(builder))
            {
                builder.Append(' ');
            }
            builder.Append('}');
            return builder.ToString();
        }

        protected virtual bool PrintMembers(System.Text.StringBuilder builder)
        {
            // Throws InsufficientExecutionStackException when the stack is nearly used up, so
            // printing deeply nested objects fails with that exception instead of overflowing the
            // stack.
            System.Runtime.CompilerServices.RuntimeHelpers.EnsureSufficientExecutionStack();
            builder.Append("Id = ");
            builder.Append(Id);
            builder.Append(", Kursnummer = ");
            builder.Append(Kursnummer);
            builder.Append(", Status = ");
            builder.Append(Status);
            builder.Append(", Art = ");
            builder.Append(Art);
            builder.Append(", Kursbezeichnung = ");
            builder.Append(Kursbezeichnung);
            builder.Append(", Meldedatum = ");
            // Guid and DateTimeOffset go through Append(object) and so through ToString, which
            // formats dates by the current culture; a null string appends nothing, leaving ",
            // Kursart = , Berufsfeld = ".
            builder.Append(Meldedatum);
            builder.Append(", Kursbeginn = ");
            builder.Append(Kursbeginn);
            builder.Append(", Kursende = ");
            builder.Append(Kursende);
            builder.Append(", Kursart = ");
            builder.Append(Kursart);
            builder.Append(", Berufsfeld = ");
            builder.Append(Berufsfeld);
            builder.Append(", Kursauspraegung = ");
            builder.Append(Kursauspraegung);
            builder.Append(", Kursform = ");
            builder.Append(Kursform);
            builder.Append(", Created = ");
            builder.Append(Created);
            builder.Append(", Updated = ");
            builder.Append(Updated);
            builder.Append(", AdditionalProperties = ");
            // The dictionary prints as its type name, not as its entries.
            builder.Append(AdditionalProperties);
            return true;
        }
    
        public override int GetHashCode()
        {
            // Folds each field into a running value h as h * -1521134295 + hash(field), starting
            // from the hash of EqualityContract; the multiplications are expected to overflow and
            // wrap in an unchecked context. Null strings and a null dictionary hash as 0, and two
            // DateTimeOffset values for the same instant hash alike, which keeps this in step with
            // Equals.
            return ((((((((((((((global::System.Collections.Generic.EqualityComparer<global::System.Type>.Default.GetHashCode(EqualityContract) * -1521134295 + global::System.Collections.Generic.EqualityComparer<System.Guid>.Default.GetHashCode(_id)) * -1521134295 + global::System.Collections.Generic.EqualityComparer<string>.Default.GetHashCode(_kursnummer)) * -1521134295 + global::System.Collections.Generic.EqualityComparer<string>.Default.GetHashCode(_status)) * -1521134295 + global::System.Collections.Generic.EqualityComparer<string>.Default.GetHashCode(_art)) * -1521134295 + global::System.Collections.Generic.EqualityComparer<string>.Default.GetHashCode(_kursbezeichnung)) * -1521134295 + global::System.Collections.Generic.EqualityComparer<System.DateTimeOffset>.Default.GetHashCode(_meldedatum)) * -1521134295 + global::System.Collections.Generic.EqualityComparer<System.DateTimeOffset>.Default.GetHashCode(_kursbeginn)) * -1521134295 + global::System.Collections.Generic.EqualityComparer<System.DateTimeOffset>.Default.GetHashCode(_kursende)) * -1521134295 + global::System.Collections.Generic.EqualityComparer<string>.Default.GetHashCode(_kursart)) * -1521134295 + global::System.Collections.Generic.EqualityComparer<string>.Default.GetHashCode(_berufsfeld)) * -1521134295 + global::System.Collections.Generic.EqualityComparer<string>.Default.GetHashCode(_kursauspraegung)) * -1521134295 + global::System.Collections.Generic.EqualityComparer<string>.Default.GetHashCode(_kursform)) * -1521134295 + global::System.Collections.Generic.EqualityComparer<System.DateTimeOffset>.Default.GetHashCode(_created)) * -1521134295 + global::System.Collections.Generic.EqualityComparer<System.DateTimeOffset>.Default.GetHashCode(_updated)) * -1521134295 + global::System.Collections.Generic.EqualityComparer<global::System.Collections.Generic.IDictionary<string, object>>.Default.GetHashCode(_additionalProperties);
        }

        public virtual bool Equals(MeldungResponse other)
        {
            // The same reference is equal at once; otherwise other must be non-null, have the same
            // runtime type through EqualityContract, and match field by field. DateTimeOffset
            // values compare by instant, so 10:00 +02:00 equals 08:00 +00:00, strings compare
            // ordinally and case-sensitively, and the Dictionary created here compares by
            // reference.
            return this == (object)other || ((object)other != null && global::System.Collections.Generic.EqualityComparer<global::System.Type>.Default.Equals(EqualityContract, other.EqualityContract) && global::System.Collections.Generic.EqualityComparer<System.Guid>.Default.Equals(_id, other._id) && global::System.Collections.Generic.EqualityComparer<string>.Default.Equals(_kursnummer, other._kursnummer) && global::System.Collections.Generic.EqualityComparer<string>.Default.Equals(_status, other._status) && global::System.Collections.Generic.EqualityComparer<string>.Default.Equals(_art, other._art) && global::System.Collections.Generic.EqualityComparer<string>.Default.Equals(_kursbezeichnung, other._kursbezeichnung) && global::System.Collections.Generic.EqualityComparer<System.DateTimeOffset>.Default.Equals(_meldedatum, other._meldedatum) && global::System.Collections.Generic.EqualityComparer<System.DateTimeOffset>.Default.Equals(_kursbeginn, other._kursbeginn) && global::System.Collections.Generic.EqualityComparer<System.DateTimeOffset>.Default.Equals(_kursende, other._kursende) && global::System.Collections.Generic.EqualityComparer<string>.Default.Equals(_kursart, other._kursart) && global::System.Collections.Generic.EqualityComparer<string>.Default.Equals(_berufsfeld, other._berufsfeld) && global::System.Collections.Generic.EqualityComparer<string>.Default.Equals(_kursauspraegung, other._kursauspraegung) && global::System.Collections.Generic.EqualityComparer<string>.Default.Equals(_kursform, other._kursform) && global::System.Collections.Generic.EqualityComparer<System.DateTimeOffset>.Default.Equals(_created, other._created) && global::System.Collections.Generic.EqualityComparer<System.DateTimeOffset>.Default.Equals(_updated, other._updated) && global::System.Collections.Generic.EqualityComparer<global::System.Collections.Generic.IDictionary<string, object>>.Default.Equals(_additionalProperties, other._additionalProperties));
        }

        /// <inheritdoc />
        protected MeldungResponse(MeldungResponse original)
        {
            // Used by with expressions: every field is copied as it is, so once the dictionary
            // exists the clone shares it, and an entry added through either object's
            // AdditionalProperties shows up in both.
            _id = original._id;
            _kursnummer = original._kursnummer;
            _status = original._status;
            _art = original._art;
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

        /// <summary>
        /// Initializes a new instance of the <see cref="MeldungResponse" /> class.
        /// </summary>
        public MeldungResponse()
        {
        }
    }
}
