namespace Raldero.bamf.berd.anw {
    using System = global::System;

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.6.3.0 (NJsonSchema v11.5.2.0 (Newtonsoft.Json v13.0.0.0))")]
    public record AnwesenheitTeilnehmerCreateOrUpdate : System.IEquatable<AnwesenheitTeilnehmerCreateOrUpdate>
    {
        private string _pkz;
        private string _montag;
        private string _dienstag;
        private string _mittwoch;
        private string _donnerstag;
        private string _freitag;
        private string _samstag;
        private System.Collections.Generic.IDictionary<string, object> _additionalProperties;

        protected virtual System.Type EqualityContract
        {
            get
            {
                return typeof(AnwesenheitTeilnehmerCreateOrUpdate);
            }
        }

        [System.Text.Json.Serialization.JsonPropertyName("pkz")]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        [System.ComponentModel.DataAnnotations.RegularExpression(@"^B[0-9]{7}$")]
        public string Pkz
        {
            get
            {
                return this._pkz;
            }

            set
            {
                this._pkz = value;
            }
        }

        [System.Text.Json.Serialization.JsonPropertyName("montag")]
        public string Montag
        {
            get
            {
                return this._montag;
            }

            set
            {
                this._montag = value;
            }
        }

        [System.Text.Json.Serialization.JsonPropertyName("dienstag")]
        public string Dienstag
        {
            get
            {
                return this._dienstag;
            }

            set
            {
                this._dienstag = value;
            }
        }

        [System.Text.Json.Serialization.JsonPropertyName("mittwoch")]
        public string Mittwoch
        {
            get
            {
                return this._mittwoch;
            }

            set
            {
                this._mittwoch = value;
            }
        }

        [System.Text.Json.Serialization.JsonPropertyName("donnerstag")]
        public string Donnerstag
        {
            get
            {
                return this._donnerstag;
            }

            set
            {
                this._donnerstag = value;
            }
        }

        [System.Text.Json.Serialization.JsonPropertyName("freitag")]
        public string Freitag
        {
            get
            {
                return this._freitag;
            }

            set
            {
                this._freitag = value;
            }
        }

        [System.Text.Json.Serialization.JsonPropertyName("samstag")]
        public string Samstag
        {
            get
            {
                return this._samstag;
            }

            set
            {
                this._samstag = value;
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
            _ = sb.Append("AnwesenheitTeilnehmerCreateOrUpdate");
            _ = sb.Append(" { ");
            if (this.PrintMembers(sb))
                _ = sb.Append(' ');
            _ = sb.Append('}');
            return sb.ToString();
        }

        protected virtual bool PrintMembers(System.Text.StringBuilder builder)
        {
            System.Runtime.CompilerServices.RuntimeHelpers.EnsureSufficientExecutionStack();

            _ = builder.Append("Pkz = ");
            _ = builder.Append(this.Pkz);
            _ = builder.Append(", Montag = ");
            _ = builder.Append(this.Montag);
            _ = builder.Append(", Dienstag = ");
            _ = builder.Append(this.Dienstag);
            _ = builder.Append(", Mittwoch = ");
            _ = builder.Append(this.Mittwoch);
            _ = builder.Append(", Donnerstag = ");
            _ = builder.Append(this.Donnerstag);
            _ = builder.Append(", Freitag = ");
            _ = builder.Append(this.Freitag);
            _ = builder.Append(", Samstag = ");
            _ = builder.Append(this.Samstag);
            _ = builder.Append(", AdditionalProperties = ");
            _ = builder.Append(this.AdditionalProperties);

            return true;
        }

        public override int GetHashCode()
        {
            return (((((((System.Collections.Generic.EqualityComparer<System.Type>.Default.GetHashCode(this.EqualityContract) * -1521134295 + System.Collections.Generic.EqualityComparer<string>.Default.GetHashCode(this._pkz)) * -1521134295 + System.Collections.Generic.EqualityComparer<string>.Default.GetHashCode(this._montag)) * -1521134295 + System.Collections.Generic.EqualityComparer<string>.Default.GetHashCode(this._dienstag)) * -1521134295 + System.Collections.Generic.EqualityComparer<string>.Default.GetHashCode(this._mittwoch)) * -1521134295 + System.Collections.Generic.EqualityComparer<string>.Default.GetHashCode(this._donnerstag)) * -1521134295 + System.Collections.Generic.EqualityComparer<string>.Default.GetHashCode(this._freitag)) * -1521134295 + System.Collections.Generic.EqualityComparer<string>.Default.GetHashCode(this._samstag)) * -1521134295 + System.Collections.Generic.EqualityComparer<System.Collections.Generic.IDictionary<string, object>>.Default.GetHashCode(this._additionalProperties);
        }

        public virtual bool Equals(AnwesenheitTeilnehmerCreateOrUpdate other)
        {
            return object.ReferenceEquals(this, other) || (other is not null && this.EqualityContract == other.EqualityContract && System.Collections.Generic.EqualityComparer<string>.Default.Equals(this._pkz, other._pkz) && System.Collections.Generic.EqualityComparer<string>.Default.Equals(this._montag, other._montag) && System.Collections.Generic.EqualityComparer<string>.Default.Equals(this._dienstag, other._dienstag) && System.Collections.Generic.EqualityComparer<string>.Default.Equals(this._mittwoch, other._mittwoch) && System.Collections.Generic.EqualityComparer<string>.Default.Equals(this._donnerstag, other._donnerstag) && System.Collections.Generic.EqualityComparer<string>.Default.Equals(this._freitag, other._freitag) && System.Collections.Generic.EqualityComparer<string>.Default.Equals(this._samstag, other._samstag) && System.Collections.Generic.EqualityComparer<System.Collections.Generic.IDictionary<string, object>>.Default.Equals(this._additionalProperties, other._additionalProperties));
        }

        protected AnwesenheitTeilnehmerCreateOrUpdate(AnwesenheitTeilnehmerCreateOrUpdate original)
        {
            this._pkz = original._pkz;
            this._montag = original._montag;
            this._dienstag = original._dienstag;
            this._mittwoch = original._mittwoch;
            this._donnerstag = original._donnerstag;
            this._freitag = original._freitag;
            this._samstag = original._samstag;
            this._additionalProperties = original._additionalProperties;
        }

        public AnwesenheitTeilnehmerCreateOrUpdate()
        {
        }
    }
}
