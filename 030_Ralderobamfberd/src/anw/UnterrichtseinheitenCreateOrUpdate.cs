namespace Raldero.bamf.berd.anw {
    using System = global::System;

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.6.3.0 (NJsonSchema v11.5.2.0 (Newtonsoft.Json v13.0.0.0))")]
    public record UnterrichtseinheitenCreateOrUpdate : System.IEquatable<UnterrichtseinheitenCreateOrUpdate>
    {
        private System.DateTimeOffset _datum;
        private int _einheiten;
        private System.Collections.Generic.IDictionary<string, object> _additionalProperties;

        protected virtual System.Type EqualityContract
        {
            get
            {
                return typeof(UnterrichtseinheitenCreateOrUpdate);
            }
        }

        [System.Text.Json.Serialization.JsonPropertyName("datum")]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        [System.Text.Json.Serialization.JsonConverterAttribute(typeof(DateFormatConverter))]
        public System.DateTimeOffset Datum
        {
            get
            {
                return this._datum;
            }

            set
            {
                this._datum = value;
            }
        }

        [System.Text.Json.Serialization.JsonPropertyName("einheiten")]
        public int Einheiten
        {
            get
            {
                return this._einheiten;
            }

            set
            {
                this._einheiten = value;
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
            _ = sb.Append("UnterrichtseinheitenCreateOrUpdate");
            _ = sb.Append(" { ");
            if (this.PrintMembers(sb))
                _ = sb.Append(' ');
            _ = sb.Append('}');
            return sb.ToString();
        }

        protected virtual bool PrintMembers(System.Text.StringBuilder builder)
        {
            System.Runtime.CompilerServices.RuntimeHelpers.EnsureSufficientExecutionStack();

            _ = builder.Append("Datum = ");
            _ = builder.Append(this.Datum.ToString());
            _ = builder.Append(", Einheiten = ");
            _ = builder.Append(this.Einheiten.ToString());
            _ = builder.Append(", AdditionalProperties = ");
            _ = builder.Append(this.AdditionalProperties);

            return true;
        }

        public override int GetHashCode()
        {
            return ((System.Collections.Generic.EqualityComparer<System.Type>.Default.GetHashCode(this.EqualityContract) * -1521134295 + System.Collections.Generic.EqualityComparer<System.DateTimeOffset>.Default.GetHashCode(this._datum)) * -1521134295 + System.Collections.Generic.EqualityComparer<int>.Default.GetHashCode(this._einheiten)) * -1521134295 + System.Collections.Generic.EqualityComparer<System.Collections.Generic.IDictionary<string, object>>.Default.GetHashCode(this._additionalProperties);
        }

        public virtual bool Equals(UnterrichtseinheitenCreateOrUpdate other)
        {
            return object.ReferenceEquals(this, other) || (other is not null && this.EqualityContract == other.EqualityContract && System.Collections.Generic.EqualityComparer<System.DateTimeOffset>.Default.Equals(this._datum, other._datum) && System.Collections.Generic.EqualityComparer<int>.Default.Equals(this._einheiten, other._einheiten) && System.Collections.Generic.EqualityComparer<System.Collections.Generic.IDictionary<string, object>>.Default.Equals(this._additionalProperties, other._additionalProperties));
        }

        protected UnterrichtseinheitenCreateOrUpdate(UnterrichtseinheitenCreateOrUpdate original)
        {
            this._datum = original._datum;
            this._einheiten = original._einheiten;
            this._additionalProperties = original._additionalProperties;
        }

        public UnterrichtseinheitenCreateOrUpdate()
        {
        }
    }
}
