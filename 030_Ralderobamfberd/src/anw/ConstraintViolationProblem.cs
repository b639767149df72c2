namespace Raldero.bamf.berd.anw {
    using System = global::System;

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.6.3.0 (NJsonSchema v11.5.2.0 (Newtonsoft.Json v13.0.0.0))")]
    public record ConstraintViolationProblem : System.IEquatable<ConstraintViolationProblem>
    {
        private System.Uri _instance;
        private string _type;
        private System.Collections.Generic.IDictionary<string, object> _parameters;
        private string _title;
        private int _status;
        private string _detail;
        private System.Collections.Generic.ICollection<Violation> _violations;
        private System.Collections.Generic.IDictionary<string, object> _additionalProperties;

        protected virtual System.Type EqualityContract
        {
            get
            {
                return typeof(ConstraintViolationProblem);
            }
        }

        [System.Text.Json.Serialization.JsonPropertyName("instance")]
        public System.Uri Instance
        {
            get
            {
                return this._instance;
            }

            set
            {
                this._instance = value;
            }
        }

        [System.Text.Json.Serialization.JsonPropertyName("type")]
        public string Type
        {
            get
            {
                return this._type;
            }

            set
            {
                this._type = value;
            }
        }

        [System.Text.Json.Serialization.JsonPropertyName("parameters")]
        public System.Collections.Generic.IDictionary<string, object> Parameters
        {
            get
            {
                return this._parameters;
            }

            set
            {
                this._parameters = value;
            }
        }

        [System.Text.Json.Serialization.JsonPropertyName("title")]
        public string Title
        {
            get
            {
                return this._title;
            }

            set
            {
                this._title = value;
            }
        }

        [System.Text.Json.Serialization.JsonPropertyName("status")]
        public int Status
        {
            get
            {
                return this._status;
            }

            set
            {
                this._status = value;
            }
        }

        [System.Text.Json.Serialization.JsonPropertyName("detail")]
        public string Detail
        {
            get
            {
                return this._detail;
            }

            set
            {
                this._detail = value;
            }
        }

        [System.Text.Json.Serialization.JsonPropertyName("violations")]
        [System.ComponentModel.DataAnnotations.Required]
        public System.Collections.Generic.ICollection<Violation> Violations
        {
            get
            {
                return this._violations;
            }

            set
            {
                this._violations = value;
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
            _ = sb.Append("ConstraintViolationProblem");
            _ = sb.Append(" { ");
            if (this.PrintMembers(sb))
                _ = sb.Append(' ');
            _ = sb.Append('}');
            return sb.ToString();
        }

        protected virtual bool PrintMembers(System.Text.StringBuilder builder)
        {
            System.Runtime.CompilerServices.RuntimeHelpers.EnsureSufficientExecutionStack();

            _ = builder.Append("Instance = ");
            _ = builder.Append(this.Instance);
            _ = builder.Append(", Type = ");
            _ = builder.Append(this.Type);
            _ = builder.Append(", Parameters = ");
            _ = builder.Append(this.Parameters);
            _ = builder.Append(", Title = ");
            _ = builder.Append(this.Title);
            _ = builder.Append(", Status = ");
            _ = builder.Append(this.Status.ToString());
            _ = builder.Append(", Detail = ");
            _ = builder.Append(this.Detail);
            _ = builder.Append(", Violations = ");
            _ = builder.Append(this.Violations);
            _ = builder.Append(", AdditionalProperties = ");
            _ = builder.Append(this.AdditionalProperties);

            return true;
        }

        public override int GetHashCode()
        {
            return (((((((System.Collections.Generic.EqualityComparer<System.Type>.Default.GetHashCode(this.EqualityContract) * -1521134295 + System.Collections.Generic.EqualityComparer<System.Uri>.Default.GetHashCode(this._instance)) * -1521134295 + System.Collections.Generic.EqualityComparer<string>.Default.GetHashCode(this._type)) * -1521134295 + System.Collections.Generic.EqualityComparer<System.Collections.Generic.IDictionary<string, object>>.Default.GetHashCode(this._parameters)) * -1521134295 + System.Collections.Generic.EqualityComparer<string>.Default.GetHashCode(this._title)) * -1521134295 + System.Collections.Generic.EqualityComparer<int>.Default.GetHashCode(this._status)) * -1521134295 + System.Collections.Generic.EqualityComparer<string>.Default.GetHashCode(this._detail)) * -1521134295 + System.Collections.Generic.EqualityComparer<System.Collections.Generic.ICollection<Violation>>.Default.GetHashCode(this._violations)) * -1521134295 + System.Collections.Generic.EqualityComparer<System.Collections.Generic.IDictionary<string, object>>.Default.GetHashCode(this._additionalProperties);
        }

        public virtual bool Equals(ConstraintViolationProblem other)
        {
            return object.ReferenceEquals(this, other) || (other is not null && this.EqualityContract == other.EqualityContract && System.Collections.Generic.EqualityComparer<System.Uri>.Default.Equals(this._instance, other._instance) && System.Collections.Generic.EqualityComparer<string>.Default.Equals(this._type, other._type) && System.Collections.Generic.EqualityComparer<System.Collections.Generic.IDictionary<string, object>>.Default.Equals(this._parameters, other._parameters) && System.Collections.Generic.EqualityComparer<string>.Default.Equals(this._title, other._title) && System.Collections.Generic.EqualityComparer<int>.Default.Equals(this._status, other._status) && System.Collections.Generic.EqualityComparer<string>.Default.Equals(this._detail, other._detail) && System.Collections.Generic.EqualityComparer<System.Collections.Generic.ICollection<Violation>>.Default.Equals(this._violations, other._violations) && System.Collections.Generic.EqualityComparer<System.Collections.Generic.IDictionary<string, object>>.Default.Equals(this._additionalProperties, other._additionalProperties));
        }

        protected ConstraintViolationProblem(ConstraintViolationProblem original)
        {
            this._instance = original._instance;
            this._type = original._type;
            this._parameters = original._parameters;
            this._title = original._title;
            this._status = original._status;
            this._detail = original._detail;
            this._violations = original._violations;
            this._additionalProperties = original._additionalProperties;
        }

        public ConstraintViolationProblem()
        {
            this._violations = new System.Collections.ObjectModel.Collection<Violation>();
        }
    }
}
