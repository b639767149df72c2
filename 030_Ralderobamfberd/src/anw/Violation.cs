namespace Raldero.bamf.berd.anw {
    using System = global::System;

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.6.3.0 (NJsonSchema v11.5.2.0 (Newtonsoft.Json v13.0.0.0))")]
    public record Violation : System.IEquatable<Violation>
    {
        private string _field;
        private string _message;
        private System.Collections.Generic.IDictionary<string, object> _additionalProperties;

        protected virtual System.Type EqualityContract
        {
            get
            {
                return typeof(Violation);
            }
        }

        [System.Text.Json.Serialization.JsonPropertyName("field")]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Field
        {
            get
            {
                return this._field;
            }

            set
            {
                this._field = value;
            }
        }

        [System.Text.Json.Serialization.JsonPropertyName("message")]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Message
        {
            get
            {
                return this._message;
            }

            set
            {
                this._message = value;
            }
        }

        [System.Text.Json.Serialization.JsonExtensionData]
        public System.Collections.Generic.IDictionary<string, object> AdditionalProperties
        {
            get
            {
                return this._additionalProperties ?? (this._additionalProperties = new System.Collections.Generic.Dictionary<string, object>());
            }

            set
            {
                this._additionalProperties = value;
            }
        }

        public override string ToString()
        {
            var sb = new System.Text.StringBuilder();
            _ = sb.Append("Violation");
            _ = sb.Append(" { ");
            if (this.PrintMembers(sb))
                _ = sb.Append(' ');
            _ = sb.Append('}');
            return sb.ToString();
        }

        protected virtual bool PrintMembers(System.Text.StringBuilder builder)
        {
            System.Runtime.CompilerServices.RuntimeHelpers.EnsureSufficientExecutionStack();

            _ = builder.Append("Field = ");
            _ = builder.Append(this.Field);
            _ = builder.Append(", Message = ");
            _ = builder.Append(this.Message);
            _ = builder.Append(", AdditionalProperties = ");
            _ = builder.Append(this.AdditionalProperties);

            return true;
        }

        public override int GetHashCode()
        {
            return ((System.Collections.Generic.EqualityComparer<System.Type>.Default.GetHashCode(this.EqualityContract) * -1521134295 + System.Collections.Generic.EqualityComparer<string>.Default.GetHashCode(this._field)) * -1521134295 + System.Collections.Generic.EqualityComparer<string>.Default.GetHashCode(this._message)) * -1521134295 + System.Collections.Generic.EqualityComparer<System.Collections.Generic.IDictionary<string, object>>.Default.GetHashCode(this._additionalProperties);
        }

        public virtual bool Equals(Violation other)
        {
            return object.ReferenceEquals(this, other) || (other is not null && this.EqualityContract == other.EqualityContract && System.Collections.Generic.EqualityComparer<string>.Default.Equals(this._field, other._field) && System.Collections.Generic.EqualityComparer<string>.Default.Equals(this._message, other._message) && System.Collections.Generic.EqualityComparer<System.Collections.Generic.IDictionary<string, object>>.Default.Equals(this._additionalProperties, other._additionalProperties));
        }

        protected Violation(Violation original)
        {
            this._field = original._field;
            this._message = original._message;
            this._additionalProperties = original._additionalProperties;
        }

        public Violation()
        {
        }
    }
}
