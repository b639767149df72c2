/*
 * Defines the JSON data records for a signature-list document upload, a document list, paging
 * info, lesson units and their list, and attendance entries, each mapped to JSON through
 * System.Text.Json property names. Every record keeps its values in private fields behind plain
 * get/set properties, so the DataAnnotations ranges and Required marks are checked only when a
 * validator runs, never on assignment. JSON properties with no matching member are kept in
 * AdditionalProperties and written back out on serialization. Each record also spells out its own
 * ToString, PrintMembers, GetHashCode, Equals and copy constructor, and all of these work on the
 * same private fields.
 */
using System;
using System.Collections.Generic;

namespace Raldero.bamf.berd.anw
{
    #pragma warning disable // Disable all warnings

    /// <summary>
    ///  (version: 1.0.1.1006)
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.6.3.0 (NJsonSchema v11.5.2.0 (Newtonsoft.Json v13.0.0.0))")]
    public record SignaturlisteDokumentCreate : System.IEquatable<SignaturlisteDokumentCreate>
    {
        /// <summary>
        /// These non-nullable fields are set to null with the null-forgiving default, so a newly
        /// constructed instance has a null Dateiname and a null Data until a setter or the
        /// deserializer fills them.
        /// </summary>
        private string _dateiname = default!;
        private byte[] _data = default!;
        /// <summary>
        /// Both fields start at 0, which is outside the declared Jahr range of 2016 to 2099 and the
        /// Kw range of 1 to 53, so a new instance fails validation until both are set.
        /// </summary>
        private int _jahr;
        private int _kw;
        /// <summary>
        /// Stays null until the AdditionalProperties getter is first read; Equals and GetHashCode
        /// use this field, not the getter, so they see the null.
        /// </summary>
        private global::System.Collections.Generic.IDictionary<string, object> _additionalProperties;

        /// <summary>
        /// Equals checks this first, so an instance is never equal to an instance of a derived
        /// record type, even if every field matches; derived records override this to return their
        /// own type.
        /// </summary>
        protected virtual System.Type EqualityContract => typeof(SignaturlisteDokumentCreate);

        /// <summary>
        /// Required with AllowEmptyStrings rejects only null, so an empty file name passes
        /// validation.
        /// </summary>
        [global::System.Text.Json.Serialization.JsonPropertyName("dateiname")]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Dateiname
        {
            get
            {
                return _dateiname;
            }

            set
            {
                _dateiname = value;
            }
        }

        /// <summary>
        /// System.Text.Json writes a byte array as a Base64 string and reads it back from one.
        /// Required rejects only a null array here, because AllowEmptyStrings applies to strings
        /// alone, so an empty array passes.
        /// </summary>
        [global::System.Text.Json.Serialization.JsonPropertyName("data")]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public byte[] Data
        {
            get
            {
                return _data;
            }

            set
            {
                _data = value;
            }
        }

        /// <summary>
        /// The Range attribute is only checked by a DataAnnotations validator; the setter below
        /// accepts any int, including 0 or a negative year.
        /// </summary>
        [global::System.Text.Json.Serialization.JsonPropertyName("jahr")]
        [System.ComponentModel.DataAnnotations.Range(2016, 2099)]
        public int Jahr
        {
            get
            {
                return _jahr;
            }

            set
            {
                _jahr = value;
            }
        }

        /// <summary>
        /// Kw allows 1 to 53, which leaves room for years that have a 53rd week; like Jahr, the
        /// setter itself stores any value.
        /// </summary>
        [global::System.Text.Json.Serialization.JsonPropertyName("kw")]
        [System.ComponentModel.DataAnnotations.Range(1, 53)]
        public int Kw
        {
            get
            {
                return _kw;
            }

            set
            {
                _kw = value;
            }
        }

        /// <summary>
        /// During deserialization, JSON properties that match no named member are collected here.
        /// On serialization they are written out again beside the named ones, so unknown fields
        /// survive a read-and-write round trip.
        /// </summary>
        [global::System.Text.Json.Serialization.JsonExtensionData]
        public global::System.Collections.Generic.IDictionary<string, object> AdditionalProperties
        {
            get
            {
                // Creates an empty dictionary on the first read and stores it in the field. From
                // then on the field is no longer null, which changes what Equals and GetHashCode
                // see for this instance.
                return _additionalProperties ?? (_additionalProperties = new global::System.Collections.Generic.Dictionary<string, object>());
            }

            set
            {
                _additionalProperties = value;
            }
        }

        /// <inheritdoc />
        public override string ToString()
        {
            // Produces "SignaturlisteDokumentCreate { members }". The space before the closing
            // brace is added only when PrintMembers returns true, and it always does here.
            var builder = new System.Text.StringBuilder();
            builder.Append("SignaturlisteDokumentCreate");
            builder.Append(" { ");
            if (PrintMembers(builder))
            {
                builder.Append(' ');
            }
            builder.Append('}');
            return builder.ToString();
        }

        /// <summary>
        /// Used to produce the output for <see cref="ToString" />.
        /// </summary>
        /// <param name="builder">The output builder.</param>
        /// <remarks>The sequence's exact form is subject to change.</remarks>
        protected virtual bool PrintMembers(System.Text.StringBuilder builder)
        {
            // Throws InsufficientExecutionStackException when the stack is close to running out,
            // so printing a deeply nested object graph fails with an exception instead of
            // overflowing the stack.
            System.Runtime.CompilerServices.RuntimeHelpers.EnsureSufficientExecutionStack();
            builder.Append("Dateiname = ");
            builder.Append((object)Dateiname);
            builder.Append(", Data = ");
            // StringBuilder.Append(object) calls the array's ToString, which gives its type name
            // "System.Byte[]" and not the bytes. A null array appends nothing.
            builder.Append((object)Data);
            builder.Append(", Jahr = ");
            builder.Append(Jahr);
            builder.Append(", Kw = ");
            builder.Append(Kw);
            builder.Append(", AdditionalProperties = ");
            // Reading the property, not the field, creates the dictionary if it was null, so
            // calling ToString can change later Equals results for this instance. The dictionary
            // prints as its type name, not its entries.
            builder.Append((object)AdditionalProperties);
            return true;
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            // Starts from the hash of the runtime type, then for each field in declaration order
            // multiplies by -1521134295 and adds that field's hash. Overflow wraps in the default
            // unchecked context.
            int hash = EqualityComparer<Type>.Default.GetHashCode(EqualityContract);
            hash = hash * -1521134295 + EqualityComparer<string>.Default.GetHashCode(_dateiname);
            // The default comparer for a byte array hashes the reference, so two arrays with equal
            // contents usually give different hashes.
            hash = hash * -1521134295 + EqualityComparer<byte[]>.Default.GetHashCode(_data);
            hash = hash * -1521134295 + EqualityComparer<int>.Default.GetHashCode(_jahr);
            hash = hash * -1521134295 + EqualityComparer<int>.Default.GetHashCode(_kw);
            hash = hash * -1521134295 + EqualityComparer<global::System.Collections.Generic.IDictionary<string, object>>.Default.GetHashCode(_additionalProperties);
            return hash;
        }

        /// <inheritdoc />
        public virtual bool Equals(SignaturlisteDokumentCreate? other)
        {
            // Returns true at once for the same reference, then false for null, then compares the
            // runtime type and each field in order, stopping at the first mismatch. Data and
            // AdditionalProperties are compared by reference, so equal bytes in separate arrays
            // make two records unequal, and so does a null dictionary set against an empty one.
            return (object)this == (object)other || (object)other != null && EqualityContract == other.EqualityContract && EqualityComparer<string>.Default.Equals(_dateiname, other._dateiname) && EqualityComparer<byte[]>.Default.Equals(_data, other._data) && EqualityComparer<int>.Default.Equals(_jahr, other._jahr) && EqualityComparer<int>.Default.Equals(_kw, other._kw) && EqualityComparer<global::System.Collections.Generic.IDictionary<string, object>>.Default.Equals(_additionalProperties, other._additionalProperties);
        }

        /// <inheritdoc />
        protected SignaturlisteDokumentCreate(SignaturlisteDokumentCreate original)
        {
            // Used by `with` expressions. References are copied as they are, so the copy shares
            // the same Data array and AdditionalProperties dictionary, and changing either one
            // through the copy shows through the original too.
            _dateiname = original._dateiname;
            _data = original._data;
            _jahr = original._jahr;
            _kw = original._kw;
            _additionalProperties = original._additionalProperties;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SignaturlisteDokumentCreate" /> class.
        /// </summary>

        public SignaturlisteDokumentCreate()
        {
        }
    }

    /// <summary>
    /// DokumentenListe
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.6.3.0 (NJsonSchema v11.5.2.0 (Newtonsoft.Json v13.0.0.0))")]
    public record DokumentenListe : System.IEquatable<DokumentenListe>
    {
#nullable disable
        /// <summary>
        /// Has no initializer and no Required mark, so Dokumente is null on a new instance and
        /// stays null after deserializing JSON that leaves out "dokumente".
        /// </summary>
        private global::System.Collections.Generic.ICollection<DokumentMetaDataDto> _dokumente;
#nullable enable
        private global::System.Collections.Generic.IDictionary<string, object> _additionalProperties;

        /// <summary>
        /// Keeps a DokumentenListe from ever equalling an instance of a derived record type.
        /// </summary>
        protected virtual System.Type EqualityContract => typeof(DokumentenListe);

        /// <summary>
        /// Nullable warnings are switched off around this property because its value can be null;
        /// callers must check it before enumerating.
        /// </summary>
        [global::System.Text.Json.Serialization.JsonPropertyName("dokumente")]
#nullable disable
        public global::System.Collections.Generic.ICollection<DokumentMetaDataDto> Dokumente
        {
            get
            {
                return _dokumente;
            }

            set
            {
                _dokumente = value;
            }
        }
#nullable enable

        [global::System.Text.Json.Serialization.JsonExtensionData]
        public global::System.Collections.Generic.IDictionary<string, object> AdditionalProperties
        {
            get
            {
                // Creates and stores an empty dictionary on first read; the same lazy pattern and
                // its effect on equality apply as in the other records.
                return _additionalProperties ?? (_additionalProperties = new global::System.Collections.Generic.Dictionary<string, object>());
            }

            set
            {
                _additionalProperties = value;
            }
        }

        /// <inheritdoc />
        public override string ToString()
        {
            // Produces "DokumentenListe { Dokumente = ..., AdditionalProperties = ... }" from the
            // members printed below.
            var builder = new System.Text.StringBuilder();
            builder.Append("DokumentenListe");
            builder.Append(" { ");
            if (PrintMembers(builder))
            {
                builder.Append(' ');
            }
            builder.Append('}');
            return builder.ToString();
        }

        /// <summary>
        /// Used to produce the output for <see cref="ToString" />.
        /// </summary>
        /// <param name="builder">The output builder.</param>
        /// <remarks>The sequence's exact form is subject to change.</remarks>
        protected virtual bool PrintMembers(System.Text.StringBuilder builder)
        {
            System.Runtime.CompilerServices.RuntimeHelpers.EnsureSufficientExecutionStack();
            builder.Append("Dokumente = ");
            // The collection is appended through its own ToString, which for the usual collection
            // types gives the type name, not the elements; a null collection appends nothing.
            builder.Append((object)Dokumente);
            builder.Append(", AdditionalProperties = ");
            builder.Append((object)AdditionalProperties);
            return true;
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            // Uses the same multiply-and-add combine as the other records. The collection adds its
            // reference hash, not one built from its elements.
            int hash = EqualityComparer<Type>.Default.GetHashCode(EqualityContract);
            hash = hash * -1521134295 + EqualityComparer<global::System.Collections.Generic.ICollection<DokumentMetaDataDto>>.Default.GetHashCode(_dokumente);
            hash = hash * -1521134295 + EqualityComparer<global::System.Collections.Generic.IDictionary<string, object>>.Default.GetHashCode(_additionalProperties);
            return hash;
        }

        /// <inheritdoc />
        public virtual bool Equals(DokumentenListe? other)
        {
            // The two document collections are compared by reference, so two lists holding equal
            // elements in separate collection objects are not equal.
            return (object)this == (object)other || (object)other != null && EqualityContract == other.EqualityContract && EqualityComparer<global::System.Collections.Generic.ICollection<DokumentMetaDataDto>>.Default.Equals(_dokumente, other._dokumente) && EqualityComparer<global::System.Collections.Generic.IDictionary<string, object>>.Default.Equals(_additionalProperties, other._additionalProperties);
        }

        /// <inheritdoc />
        protected DokumentenListe(DokumentenListe original)
        {
            // Shallow copy: the copy and the original share one document collection and one
            // extension dictionary.
            _dokumente = original._dokumente;
            _additionalProperties = original._additionalProperties;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DokumentenListe" /> class.
        /// </summary>
#nullable disable
        public DokumentenListe()
        {
        }
#nullable enable
    }

    /// <summary>
    /// Antwort Paginierung
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.6.3.0 (NJsonSchema v11.5.2.0 (Newtonsoft.Json v13.0.0.0))")]
    public record Pagination : System.IEquatable<Pagination>
    {
        /// <summary>
        /// Both ints start at 0; that suits the Offset range, but a Limit of 0 falls below its
        /// minimum of 1.
        /// </summary>
        private int _offset;
        private int _limit;
        private global::System.Collections.Generic.IDictionary<string, object> _additionalProperties;

        protected virtual System.Type EqualityContract => typeof(Pagination);

        /// <summary>
        /// Range 0 to 2147483647 is the full non-negative int range, so validation rejects only
        /// negative offsets.
        /// </summary>
        [global::System.Text.Json.Serialization.JsonPropertyName("offset")]
        [System.ComponentModel.DataAnnotations.Range(0, 2147483647)]
        public int Offset
        {
            get
            {
                return _offset;
            }

            set
            {
                _offset = value;
            }
        }

        /// <summary>
        /// Allows 1 to 100 items per page when validated. The setter stores anything, and a new
        /// instance keeps 0 until set.
        /// </summary>
        [global::System.Text.Json.Serialization.JsonPropertyName("limit")]
        [System.ComponentModel.DataAnnotations.Range(1, 100)]
        public int Limit
        {
            get
            {
                return _limit;
            }

            set
            {
                _limit = value;
            }
        }

        [global::System.Text.Json.Serialization.JsonExtensionData]
        public global::System.Collections.Generic.IDictionary<string, object> AdditionalProperties
        {
            get
            {
                // Creates and stores an empty dictionary on first read, which also happens
                // whenever ToString runs.
                return _additionalProperties ?? (_additionalProperties = new global::System.Collections.Generic.Dictionary<string, object>());
            }

            set
            {
                _additionalProperties = value;
            }
        }

        /// <inheritdoc />
        public override string ToString()
        {
            // Example: with Offset 0 and Limit 20 the result is "Pagination { Offset = 0, Limit =
            // 20, AdditionalProperties = " followed by the dictionary's type name and " }".
            var builder = new System.Text.StringBuilder();
            builder.Append("Pagination");
            builder.Append(" { ");
            if (PrintMembers(builder))
            {
                builder.Append(' ');
            }
            builder.Append('}');
            return builder.ToString();
        }

        /// <summary>
        /// Used to produce the output for <see cref="ToString" />.
        /// </summary>
        /// <param name="builder">The output builder.</param>
        /// <remarks>The sequence's exact form is subject to change.</remarks>
        protected virtual bool PrintMembers(System.Text.StringBuilder builder)
        {
            System.Runtime.CompilerServices.RuntimeHelpers.EnsureSufficientExecutionStack();
            builder.Append("Offset = ");
            builder.Append(Offset);
            builder.Append(", Limit = ");
            builder.Append(Limit);
            builder.Append(", AdditionalProperties = ");
            builder.Append((object)AdditionalProperties);
            return true;
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            // Both ints hash to their own value, so the result depends on the type hash, the
            // offset, the limit and the dictionary reference, combined in that order.
            int hash = EqualityComparer<Type>.Default.GetHashCode(EqualityContract);
            hash = hash * -1521134295 + EqualityComparer<int>.Default.GetHashCode(_offset);
            hash = hash * -1521134295 + EqualityComparer<int>.Default.GetHashCode(_limit);
            hash = hash * -1521134295 + EqualityComparer<global::System.Collections.Generic.IDictionary<string, object>>.Default.GetHashCode(_additionalProperties);
            return hash;
        }

        /// <inheritdoc />
        public virtual bool Equals(Pagination? other)
        {
            // Offset and Limit compare by value. The dictionary still compares by reference, so
            // two paging records read from the same JSON are equal only when both dictionaries are
            // still null.
            return (object)this == (object)other || (object)other != null && EqualityContract == other.EqualityContract && EqualityComparer<int>.Default.Equals(_offset, other._offset) && EqualityComparer<int>.Default.Equals(_limit, other._limit) && EqualityComparer<global::System.Collections.Generic.IDictionary<string, object>>.Default.Equals(_additionalProperties, other._additionalProperties);
        }

        /// <inheritdoc />
        protected Pagination(Pagination original)
        {
            // The ints are copied by value, so changing a copy's Offset or Limit leaves the
            // original untouched; the dictionary is shared.
            _offset = original._offset;
            _limit = original._limit;
            _additionalProperties = original._additionalProperties;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Pagination" /> class.
        /// </summary>

        public Pagination()
        {
        }
    }

    /// <summary>
    /// Unterrichtseinheit
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.6.3.0 (NJsonSchema v11.5.2.0 (Newtonsoft.Json v13.0.0.0))")]
    public record Unterrichtseinheit : System.IEquatable<Unterrichtseinheit>
    {
        /// <summary>
        /// Datum starts at the default DateTimeOffset, the three flags at false and Einheiten at 0;
        /// none of these fields is nullable.
        /// </summary>
        private System.DateTimeOffset _datum;
        private int _einheiten;
        private bool _unterbrechung;
        private bool _gekuerzt;
        private bool _gekuerzt_lk;
        private global::System.Collections.Generic.IDictionary<string, object> _additionalProperties;

        protected virtual System.Type EqualityContract => typeof(Unterrichtseinheit);

        /// <summary>
        /// Reading and writing Datum in JSON goes through DateFormatConverter instead of the
        /// default DateTimeOffset handling. Required never fails for this value type, because it
        /// can't be null.
        /// </summary>
        [global::System.Text.Json.Serialization.JsonPropertyName("datum")]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
#nullable disable
        [global::System.Text.Json.Serialization.JsonConverter(typeof(DateFormatConverter))]
#nullable enable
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
        /// No Range is declared, so any int, negative included, is accepted and passes validation.
        /// </summary>
        [global::System.Text.Json.Serialization.JsonPropertyName("einheiten")]
        public int Einheiten
        {
            get
            {
                return _einheiten;
            }

            set
            {
                _einheiten = value;
            }
        }

        [global::System.Text.Json.Serialization.JsonPropertyName("unterbrechung")]
        public bool Unterbrechung
        {
            get
            {
                return _unterbrechung;
            }

            set
            {
                _unterbrechung = value;
            }
        }

        [global::System.Text.Json.Serialization.JsonPropertyName("gekuerzt")]
        public bool Gekuerzt
        {
            get
            {
                return _gekuerzt;
            }

            set
            {
                _gekuerzt = value;
            }
        }

        /// <summary>
        /// The JSON name "gekuerzt_lk" matches the property name exactly, underscore and all.
        /// </summary>
        [global::System.Text.Json.Serialization.JsonPropertyName("gekuerzt_lk")]
        public bool Gekuerzt_lk
        {
            get
            {
                return _gekuerzt_lk;
            }

            set
            {
                _gekuerzt_lk = value;
            }
        }

        [global::System.Text.Json.Serialization.JsonExtensionData]
        public global::System.Collections.Generic.IDictionary<string, object> AdditionalProperties
        {
            get
            {
                return _additionalProperties ?? (_additionalProperties = new global::System.Collections.Generic.Dictionary<string, object>());
            }

            set
            {
                _additionalProperties = value;
            }
        }

        /// <inheritdoc />
        public override string ToString()
        {
            var builder = new System.Text.StringBuilder();
            builder.Append("Unterrichtseinheit");
            builder.Append(" { ");
            if (PrintMembers(builder))
            {
                builder.Append(' ');
            }
            builder.Append('}');
            return builder.ToString();
        }

        /// <summary>
        /// Used to produce the output for <see cref="ToString" />.
        /// </summary>
        /// <param name="builder">The output builder.</param>
        /// <remarks>The sequence's exact form is subject to change.</remarks>
        protected virtual bool PrintMembers(System.Text.StringBuilder builder)
        {
            System.Runtime.CompilerServices.RuntimeHelpers.EnsureSufficientExecutionStack();
            builder.Append("Datum = ");
            // No StringBuilder.Append overload takes a DateTimeOffset, so the value is boxed and
            // appended through its ToString, which uses the current culture's format.
            builder.Append(Datum);
            builder.Append(", Einheiten = ");
            builder.Append(Einheiten);
            builder.Append(", Unterbrechung = ");
            // Bools are appended as "True" or "False".
            builder.Append(Unterbrechung);
            builder.Append(", Gekuerzt = ");
            builder.Append(Gekuerzt);
            builder.Append(", Gekuerzt_lk = ");
            builder.Append(Gekuerzt_lk);
            builder.Append(", AdditionalProperties = ");
            builder.Append((object)AdditionalProperties);
            return true;
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            int hash = EqualityComparer<Type>.Default.GetHashCode(EqualityContract);
            // DateTimeOffset equality and hashing go by the UTC instant, so two values for the
            // same moment with different offsets hash alike and compare equal.
            hash = hash * -1521134295 + EqualityComparer<System.DateTimeOffset>.Default.GetHashCode(_datum);
            hash = hash * -1521134295 + EqualityComparer<int>.Default.GetHashCode(_einheiten);
            hash = hash * -1521134295 + EqualityComparer<bool>.Default.GetHashCode(_unterbrechung);
            hash = hash * -1521134295 + EqualityComparer<bool>.Default.GetHashCode(_gekuerzt);
            hash = hash * -1521134295 + EqualityComparer<bool>.Default.GetHashCode(_gekuerzt_lk);
            hash = hash * -1521134295 + EqualityComparer<global::System.Collections.Generic.IDictionary<string, object>>.Default.GetHashCode(_additionalProperties);
            return hash;
        }

        /// <inheritdoc />
        public virtual bool Equals(Unterrichtseinheit? other)
        {
            // Every field except the extension dictionary compares by value; the dictionary
            // compares by reference, as in the other records.
            return (object)this == (object)other || (object)other != null && EqualityContract == other.EqualityContract && EqualityComparer<System.DateTimeOffset>.Default.Equals(_datum, other._datum) && EqualityComparer<int>.Default.Equals(_einheiten, other._einheiten) && EqualityComparer<bool>.Default.Equals(_unterbrechung, other._unterbrechung) && EqualityComparer<bool>.Default.Equals(_gekuerzt, other._gekuerzt) && EqualityComparer<bool>.Default.Equals(_gekuerzt_lk, other._gekuerzt_lk) && EqualityComparer<global::System.Collections.Generic.IDictionary<string, object>>.Default.Equals(_additionalProperties, other._additionalProperties);
        }

        /// <inheritdoc />
        protected Unterrichtseinheit(Unterrichtseinheit original)
        {
            // Apart from the shared extension dictionary, every field is a value type, so changes
            // to the copy's date, count or flags stay local to the copy.
            _datum = original._datum;
            _einheiten = original._einheiten;
            _unterbrechung = original._unterbrechung;
            _gekuerzt = original._gekuerzt;
            _gekuerzt_lk = original._gekuerzt_lk;
            _additionalProperties = original._additionalProperties;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Unterrichtseinheit" /> class.
        /// </summary>

        public Unterrichtseinheit()
        {
        }
    }

    /// <summary>
    /// UnterrichtseinheitenList
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.6.3.0 (NJsonSchema v11.5.2.0 (Newtonsoft.Json v13.0.0.0))")]
    public record UnterrichtseinheitenList : System.IEquatable<UnterrichtseinheitenList>
    {
#nullable disable
        /// <summary>
        /// Filled with an empty collection by the public constructor, so it is null only if it is
        /// set to null or the JSON carries an explicit null.
        /// </summary>
        private global::System.Collections.Generic.ICollection<Unterrichtseinheit> _unterrichtseinheit;
#nullable enable
        /// <summary>
        /// The doubled underscore keeps this field apart from the _pagination property below; it
        /// starts null and has no initializer.
        /// </summary>
        private Pagination __pagination;
        private global::System.Collections.Generic.IDictionary<string, object> _additionalProperties;

        protected virtual System.Type EqualityContract => typeof(UnterrichtseinheitenList);

        /// <summary>
        /// Required here rejects only null; an empty collection passes validation.
        /// </summary>
        [global::System.Text.Json.Serialization.JsonPropertyName("unterrichtseinheit")]
#nullable disable
        [System.ComponentModel.DataAnnotations.Required]
        public global::System.Collections.Generic.ICollection<Unterrichtseinheit> Unterrichtseinheit
        {
            get
            {
                return _unterrichtseinheit;
            }

            set
            {
                _unterrichtseinheit = value;
            }
        }
#nullable enable

        /// <summary>
        /// The leading underscore in both the property name and the JSON name "_pagination" is part
        /// of the name as it stands.
        /// </summary>
        [global::System.Text.Json.Serialization.JsonPropertyName("_pagination")]
        public Pagination _pagination
        {
            get
            {
                return __pagination;
            }

            set
            {
                __pagination = value;
            }
        }

        [global::System.Text.Json.Serialization.JsonExtensionData]
        public global::System.Collections.Generic.IDictionary<string, object> AdditionalProperties
        {
            get
            {
                return _additionalProperties ?? (_additionalProperties = new global::System.Collections.Generic.Dictionary<string, object>());
            }

            set
            {
                _additionalProperties = value;
            }
        }

        /// <inheritdoc />
        public override string ToString()
        {
            var builder = new System.Text.StringBuilder();
            builder.Append("UnterrichtseinheitenList");
            builder.Append(" { ");
            if (PrintMembers(builder))
            {
                builder.Append(' ');
            }
            builder.Append('}');
            return builder.ToString();
        }

        /// <summary>
        /// Used to produce the output for <see cref="ToString" />.
        /// </summary>
        /// <param name="builder">The output builder.</param>
        /// <remarks>The sequence's exact form is subject to change.</remarks>
        protected virtual bool PrintMembers(System.Text.StringBuilder builder)
        {
            // Printing the nested Pagination calls its ToString and PrintMembers, which run this
            // stack check again one level deeper.
            System.Runtime.CompilerServices.RuntimeHelpers.EnsureSufficientExecutionStack();
            builder.Append("Unterrichtseinheit = ");
            builder.Append((object)Unterrichtseinheit);
            builder.Append(", _pagination = ");
            // Appends Pagination's own ToString text, with braces and all, inside this output; a
            // null value appends nothing.
            builder.Append((object)_pagination);
            builder.Append(", AdditionalProperties = ");
            builder.Append((object)AdditionalProperties);
            return true;
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            int hash = EqualityComparer<Type>.Default.GetHashCode(EqualityContract);
            hash = hash * -1521134295 + EqualityComparer<global::System.Collections.Generic.ICollection<Unterrichtseinheit>>.Default.GetHashCode(_unterrichtseinheit);
            // The default comparer uses Pagination's GetHashCode, so this part follows
            // Pagination's field values, not its reference.
            hash = hash * -1521134295 + EqualityComparer<Pagination>.Default.GetHashCode(__pagination);
            hash = hash * -1521134295 + EqualityComparer<global::System.Collections.Generic.IDictionary<string, object>>.Default.GetHashCode(_additionalProperties);
            return hash;
        }

        /// <inheritdoc />
        public virtual bool Equals(UnterrichtseinheitenList? other)
        {
            // Pagination compares through its own Equals, field by field, but the lesson
            // collection compares by reference. Equal paging info alone never makes two lists
            // equal.
            return (object)this == (object)other || (object)other != null && EqualityContract == other.EqualityContract && EqualityComparer<global::System.Collections.Generic.ICollection<Unterrichtseinheit>>.Default.Equals(_unterrichtseinheit, other._unterrichtseinheit) && EqualityComparer<Pagination>.Default.Equals(__pagination, other.__pagination) && EqualityComparer<global::System.Collections.Generic.IDictionary<string, object>>.Default.Equals(_additionalProperties, other._additionalProperties);
        }

        /// <inheritdoc />
        protected UnterrichtseinheitenList(UnterrichtseinheitenList original)
        {
            // Shallow copy: the copy and the original share the lesson collection and the
            // Pagination instance, so changing the nested paging record through the copy shows
            // through the original.
            _unterrichtseinheit = original._unterrichtseinheit;
            __pagination = original.__pagination;
            _additionalProperties = original._additionalProperties;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UnterrichtseinheitenList" /> class.
        /// </summary>
#nullable disable
        public UnterrichtseinheitenList()
        {
            // An empty list is set here so a new instance can be added to at once; deserialization
            // replaces it whenever the JSON carries "unterrichtseinheit".
            _unterrichtseinheit = new global::System.Collections.ObjectModel.Collection<Unterrichtseinheit>();
        }
#nullable enable
    }

    /// <summary>
    /// Anwesenheiten
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.6.3.0 (NJsonSchema v11.5.2.0 (Newtonsoft.Json v13.0.0.0))")]
    public record Anwesenheiten : System.IEquatable<Anwesenheiten>
    {
        /// <summary>
        /// Datum starts at the default DateTimeOffset and Status at null.
        /// </summary>
        private System.DateTimeOffset _datum;
#nullable disable
        private string _status;
#nullable enable
        private global::System.Collections.Generic.IDictionary<string, object> _additionalProperties;

        protected virtual System.Type EqualityContract => typeof(Anwesenheiten);

        [global::System.Text.Json.Serialization.JsonPropertyName("datum")]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
#nullable disable
        [global::System.Text.Json.Serialization.JsonConverter(typeof(DateFormatConverter))]
#nullable enable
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
        /// Required with AllowEmptyStrings rejects only a null status; any string passes, empty
        /// included, because no set of allowed values is declared.
        /// </summary>
        [global::System.Text.Json.Serialization.JsonPropertyName("status")]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
#nullable disable
        public string Status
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
#nullable enable

        [global::System.Text.Json.Serialization.JsonExtensionData]
        public global::System.Collections.Generic.IDictionary<string, object> AdditionalProperties
        {
            get
            {
                return _additionalProperties ?? (_additionalProperties = new global::System.Collections.Generic.Dictionary<string, object>());
            }

            set
            {
                _additionalProperties = value;
            }
        }

        /// <inheritdoc />
        public override string ToString()
        {
            var builder = new System.Text.StringBuilder();
            builder.Append("Anwesenheiten");
            builder.Append(" { ");
            if (PrintMembers(builder))
            {
                builder.Append(' ');
            }
            builder.Append('}');
            return builder.ToString();
        }

        /// <summary>
        /// Used to produce the output for <see cref="ToString" />.
        /// </summary>
        /// <param name="builder">The output builder.</param>
        /// <remarks>The sequence's exact form is subject to change.</remarks>
        protected virtual bool PrintMembers(System.Text.StringBuilder builder)
        {
            System.Runtime.CompilerServices.RuntimeHelpers.EnsureSufficientExecutionStack();
            builder.Append("Datum = ");
            builder.Append(Datum);
            builder.Append(", Status = ");
            // A null status appends nothing after "Status = ".
            builder.Append((object)Status);
            builder.Append(", AdditionalProperties = ");
            builder.Append((object)AdditionalProperties);
            return true;
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            int hash = EqualityComparer<Type>.Default.GetHashCode(EqualityContract);
            hash = hash * -1521134295 + EqualityComparer<System.DateTimeOffset>.Default.GetHashCode(_datum);
            hash = hash * -1521134295 + EqualityComparer<string>.Default.GetHashCode(_status);
            hash = hash * -1521134295 + EqualityComparer<global::System.Collections.Generic.IDictionary<string, object>>.Default.GetHashCode(_additionalProperties);
            return hash;
        }

        /// <inheritdoc />
        public virtual bool Equals(Anwesenheiten? other)
        {
            // The default string comparer is ordinal and case-sensitive, so statuses that differ
            // only in letter case make two entries unequal.
            return (object)this == (object)other || (object)other != null && EqualityContract == other.EqualityContract && EqualityComparer<System.DateTimeOffset>.Default.Equals(_datum, other._datum) && EqualityComparer<string>.Default.Equals(_status, other._status) && EqualityComparer<global::System.Collections.Generic.IDictionary<string, object>>.Default.Equals(_additionalProperties, other._additionalProperties);
        }

        /// <inheritdoc />
        protected Anwesenheiten(Anwesenheiten original)
        {
            // The date and the string reference are copied as they are; strings can't be changed
            // in place, so only the extension dictionary is really shared with the original.
            _datum = original._datum;
            _status = original._status;
            _additionalProperties = original._additionalProperties;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Anwesenheiten" /> class.
        /// </summary>
#nullable disable
        public Anwesenheiten()
        {
        }
#nullable enable
    }
}
