/*
 * Holds one page of messages for JSON: the Meldungen collection, the paging window in _pagination
 * and any unmapped JSON members in AdditionalProperties. Equality, hashing, printing and
 * with-cloning are written out over the three backing fields, so a new field has to be added to
 * all four to take part.
 */
namespace Raldero.bamf.berd.kurse
{
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.6.3.0 (NJsonSchema v11.5.2.0 (Newtonsoft.Json v13.0.0.0))")]
    public record MeldungList 
    {
        /// <summary>
        /// The public constructor sets an empty Collection here, so a new list starts non-null;
        /// Required fails validation only on null, so an empty list passes.
        /// </summary>
        private System.Collections.Generic.ICollection<Meldung> _meldungen;

        /// <summary>
        /// A list of all messages
        /// </summary>
        [System.Text.Json.Serialization.JsonPropertyName("meldungen")]
        [System.ComponentModel.DataAnnotations.Required]
        public System.Collections.Generic.ICollection<Meldung> Meldungen { get => _meldungen; set => _meldungen = value; }

        private Pagination ___pagination;

        [System.Text.Json.Serialization.JsonPropertyName("_pagination")]

        public Pagination _pagination { get => ___pagination; set => ___pagination = value; }

        /// <summary>
        /// Null until AdditionalProperties is first read and its getter creates an empty
        /// Dictionary; Equals and GetHashCode read this field directly and so see null before that.
        /// </summary>
        private global::System.Collections.Generic.IDictionary<string, object> _additionalProperties;

        /// <summary>
        /// On reading JSON, members with no matching property are gathered here, and on writing
        /// they are put back as top-level members beside the known ones.
        /// </summary>
        [System.Text.Json.Serialization.JsonExtensionData]
        public global::System.Collections.Generic.IDictionary<string, object> AdditionalProperties { get => _additionalProperties ?? (_additionalProperties = new global::System.Collections.Generic.Dictionary<string, object>()); set => _additionalProperties = value; }
    
        public override string ToString()
        {
            var builder = new System.Text.StringBuilder();
            builder.Append("MeldungList");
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
            // printing that recurses through nested records fails with that exception instead of
            // overflowing the stack.
            System.Runtime.CompilerServices.RuntimeHelpers.EnsureSufficientExecutionStack();
            builder.Append("Meldungen = ");
            // Goes through Append(object) and so the collection's ToString, which gives its type
            // name rather than the messages; a null value appends nothing.
            builder.Append(Meldungen);
            builder.Append(", _pagination = ");
            builder.Append(_pagination);
            builder.Append(", AdditionalProperties = ");
            builder.Append(AdditionalProperties);
            return true;
        }
    
        public override int GetHashCode()
        {
            return ((((global::System.Collections.Generic.EqualityComparer<global::System.Type>.Default.GetHashCode(EqualityContract) * -1521134295 + global::System.Collections.Generic.EqualityComparer<System.Collections.Generic.ICollection<Meldung>>.Default.GetHashCode(_meldungen)) * -1521134295 + global::System.Collections.Generic.EqualityComparer<Pagination>.Default.GetHashCode(___pagination)) * -1521134295 + global::System.Collections.Generic.EqualityComparer<global::System.Collections.Generic.IDictionary<string, object>>.Default.GetHashCode(_additionalProperties)));
        }

        public virtual bool Equals(MeldungList other)
        {
            // The message collection and the dictionary use the default comparer, which for the
            // Collection and Dictionary created here means by reference: two lists holding the
            // same messages in separate collections are not equal.
            return this == (object)other || ((object)other != null && global::System.Collections.Generic.EqualityComparer<global::System.Type>.Default.Equals(EqualityContract, other.EqualityContract) && global::System.Collections.Generic.EqualityComparer<System.Collections.Generic.ICollection<Meldung>>.Default.Equals(_meldungen, other._meldungen) && global::System.Collections.Generic.EqualityComparer<Pagination>.Default.Equals(___pagination, other.___pagination) && global::System.Collections.Generic.EqualityComparer<global::System.Collections.Generic.IDictionary<string, object>>.Default.Equals(_additionalProperties, other._additionalProperties));
        }

        /// <inheritdoc />
        protected MeldungList(MeldungList original)
        {
            // Shallow copy for with expressions: the clone shares the message collection, so
            // adding to one list's Meldungen also changes the other.
            _meldungen = original._meldungen;
            ___pagination = original.___pagination;
            _additionalProperties = original._additionalProperties;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MeldungList" /> class.
        /// </summary>
        public MeldungList()
        {
            _meldungen = new System.Collections.ObjectModel.Collection<Meldung>();
        }
    }
}
