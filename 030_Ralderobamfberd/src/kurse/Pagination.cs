/*
 * Describes the paging window of a list response: Offset is where the returned data starts and
 * Limit caps how much comes back, with unmapped JSON members kept in AdditionalProperties.
 * Equality, hashing, printing and cloning run over the three backing fields, and the range rules
 * apply only when a DataAnnotations validator checks the object.
 */
namespace Raldero.bamf.berd.kurse
{
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.6.3.0 (NJsonSchema v11.5.2.0 (Newtonsoft.Json v13.0.0.0))")]
    public record Pagination 
    {

        /// <summary>
        /// Range accepts 0 up to int.MaxValue, so only a negative offset fails validation; a new
        /// instance holds 0.
        /// </summary>
        private int _offset;

        /// <summary>
        /// start of the returned data
        /// </summary>
        [System.Text.Json.Serialization.JsonPropertyName("offset")]
        [System.ComponentModel.DataAnnotations.Range(0, 2147483647)]
        public int Offset { get => _offset; set => _offset = value; }

        /// <summary>
        /// Range is 1 to 100 inclusive: a new Pagination, or one read from JSON without a limit,
        /// holds 0 and fails validation, and 101 fails as well.
        /// </summary>
        private int _limit;

        /// <summary>
        /// limit of the returned data - maximum is 100
        /// </summary>
        [System.Text.Json.Serialization.JsonPropertyName("limit")]
        [System.ComponentModel.DataAnnotations.Range(1, 100)]
        public int Limit { get => _limit; set => _limit = value; }

        /// <summary>
        /// Null until AdditionalProperties is first read; Equals and GetHashCode use this field,
        /// not the property.
        /// </summary>
        private global::System.Collections.Generic.IDictionary<string, object> _additionalProperties;

        [System.Text.Json.Serialization.JsonExtensionData]
        public global::System.Collections.Generic.IDictionary<string, object> AdditionalProperties { get => _additionalProperties ?? (_additionalProperties = new global::System.Collections.Generic.Dictionary<string, object>()); set => _additionalProperties = value; }
    
        public override string ToString()
        {
            var builder = new System.Text.StringBuilder();
            builder.Append("Pagination");
            builder.Append(" { ");
            // For offset 20 and limit 10 this yields Pagination { Offset = 20, Limit = 10,
            // AdditionalProperties =
            // System.Collections.Generic.Dictionary`2[System.String,System.Object] }, with the
            // dictionary shown by its type name.
            if (PrintMembers(builder))
            {
                builder.Append(' ');
            }
            builder.Append('}');
            return builder.ToString();
        }

        protected virtual bool PrintMembers(System.Text.StringBuilder builder)
        {
            System.Runtime.CompilerServices.RuntimeHelpers.EnsureSufficientExecutionStack();
            builder.Append("Offset = ");
            builder.Append(Offset);
            builder.Append(", Limit = ");
            builder.Append(Limit);
            builder.Append(", AdditionalProperties = ");
            builder.Append(AdditionalProperties);
            return true;
        }
    
        public override int GetHashCode()
        {
            // With offset 20, limit 10 and no dictionary yet this is ((c * k + 20) * k + 10) * k +
            // 0, where c is the hash of EqualityContract and k is -1521134295, since an int hashes
            // to itself and null to 0.
            return ((((global::System.Collections.Generic.EqualityComparer<global::System.Type>.Default.GetHashCode(EqualityContract) * -1521134295 + global::System.Collections.Generic.EqualityComparer<int>.Default.GetHashCode(_offset)) * -1521134295 + global::System.Collections.Generic.EqualityComparer<int>.Default.GetHashCode(_limit)) * -1521134295 + global::System.Collections.Generic.EqualityComparer<global::System.Collections.Generic.IDictionary<string, object>>.Default.GetHashCode(_additionalProperties)));
        }

        public virtual bool Equals(Pagination other)
        {
            return this == (object)other || ((object)other != null && global::System.Collections.Generic.EqualityComparer<global::System.Type>.Default.Equals(EqualityContract, other.EqualityContract) && global::System.Collections.Generic.EqualityComparer<int>.Default.Equals(_offset, other._offset) && global::System.Collections.Generic.EqualityComparer<int>.Default.Equals(_limit, other._limit) && global::System.Collections.Generic.EqualityComparer<global::System.Collections.Generic.IDictionary<string, object>>.Default.Equals(_additionalProperties, other._additionalProperties));
        }

        /// <inheritdoc />
        protected Pagination(Pagination original)
        {
            // Shallow copy for with expressions: the clone shares the dictionary if one exists.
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
}
