namespace Raldero.bamf.berd.kurse
{
    #pragma warning disable 108 // Disable "CS0108 '{derivedDto}.ToJson()' hides inherited member '{dtoBase}.ToJson()'. Use the new keyword if hiding was intended."
    #pragma warning disable 114 // Disable "CS0114 '{derivedDto}.RaisePropertyChanged(String)' hides inherited member 'dtoBase.RaisePropertyChanged(String)'. To make the current member override that implementation, add the override keyword. Otherwise add the new keyword."
    #pragma warning disable 472 // Disable "CS0472 The result of the expression is always 'false' since a value of type 'Int32' is never equal to 'null' of type 'Int32?'
    #pragma warning disable 1573 // Disable "CS1573: Parameter '...' has no matching param tag in the XML comment for ...
    #pragma warning disable 1591 // Disable "CS1591 Missing XML comment for publicly visible type or member"
    #pragma warning disable 8073 // Disable "CS8073 The result of the expression is always 'false' since a value of type 'Int32' is never equal to 'null' of type 'Int32?'
    #pragma warning disable 3016 // Disable "CS3016 Arrays as attribute arguments is not CLS-compliant"
    #pragma warning disable 8603 // Disable "CS8603 Possible null reference return"
    #pragma warning disable 8714 // Disable "CS8714 The type cannot be used as type parameter because of the nullability attribute."
    #pragma warning disable 8601 // Disable "CS8601 Possible null reference assignment"
    #pragma warning disable 8602 // Disable "CS8602 Possible null reference argument for parameter"

    using System = global::System;

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.6.3.0 (NJsonSchema v11.5.2.0 (Newtonsoft.Json v13.0.0.0))")]
    public record MeldungCreateResponse : System.IEquatable<MeldungCreateResponse>
    {
        private System.Guid _meldung_id = default!;
    
        [System.Text.Json.Serialization.JsonPropertyName("meldung_id")]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public System.Guid Meldung_id { get { return _meldung_id; } set { _meldung_id = value; } }
    
        private System.Collections.Generic.IDictionary<string, object> _additionalProperties;
    
        [System.Text.Json.Serialization.JsonExtensionData]
        public System.Collections.Generic.IDictionary<string, object> AdditionalProperties { get { return _additionalProperties ?? (_additionalProperties = new System.Collections.Generic.Dictionary<string, object>()); } set { _additionalProperties = value; } }

        /// <inheritdoc />
        public override string ToString()
        {
            var builder = new System.Text.StringBuilder();
            builder.Append("MeldungCreateResponse");
            builder.Append(" { ");
            if (PrintMembers(builder)) {
                builder.Append(' ');
            }
            builder.Append('}');
            return builder.ToString();
        }
    
        /// <inheritdoc />
        protected virtual bool PrintMembers(System.Text.StringBuilder builder)
        {
            System.Runtime.CompilerServices.RuntimeHelpers.EnsureSufficientExecutionStack();
    
            builder.Append("Meldung_id = ");
            builder.Append(this.Meldung_id);
            builder.Append(", AdditionalProperties = ");
            builder.Append(this.AdditionalProperties);
            return true;
        }
    
        /// <inheritdoc />
        public override int GetHashCode()
        {
            return (System.Collections.Generic.EqualityComparer<System.Type>.Default.GetHashCode(this.EqualityContract) * -1521134295 + System.Collections.Generic.EqualityComparer<System.Guid>.Default.GetHashCode(this._meldung_id)) * -1521134295 + System.Collections.Generic.EqualityComparer<System.Collections.Generic.IDictionary<string, object>>.Default.GetHashCode(this._additionalProperties);
        }
    
        /// <inheritdoc />
        public virtual bool Equals(MeldungCreateResponse other)
        {
            return (object)this == (object)other || (
                (object)other != null && 
                this.EqualityContract == other.EqualityContract && 
                System.Collections.Generic.EqualityComparer<System.Guid>.Default.Equals(this._meldung_id, other._meldung_id) &&
                System.Collections.Generic.EqualityComparer<System.Collections.Generic.IDictionary<string, object>>.Default.Equals(this._additionalProperties, other._additionalProperties));
        }
    
        /// <inheritdoc />
        protected MeldungCreateResponse(MeldungCreateResponse original)
        {
            this._meldung_id = original._meldung_id;
            this._additionalProperties = original._additionalProperties;
        }
    
        /// <inheritdoc />
        public MeldungCreateResponse()
        {
        }
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.6.3.0 (NJsonSchema v11.5.2.0 (Newtonsoft.Json v13.0.0.0))")]
    public record Problem : System.IEquatable<Problem>
    {
        private System.Uri _instance = default!;

        [System.Text.Json.Serialization.JsonPropertyName("instance")]
        public System.Uri Instance { get { return _instance; } set { _instance = value; } }

        private string _type = default!;

        [System.Text.Json.Serialization.JsonPropertyName("type")]
        public string Type { get { return _type; } set { _type = value; } }

        private System.Collections.Generic.IDictionary<string, object> _parameters = default!;

        [System.Text.Json.Serialization.JsonPropertyName("parameters")]
        public System.Collections.Generic.IDictionary<string, object> Parameters { get { return _parameters; } set { _parameters = value; } }

        private string _title = default!;

        [System.Text.Json.Serialization.JsonPropertyName("title")]
        public string Title { get { return _title; } set { _title = value; } }

        private int _status = default!;

        [System.Text.Json.Serialization.JsonPropertyName("status")]
        public int Status { get { return _status; } set { _status = value; } }

        private string _detail = default!;

        [System.Text.Json.Serialization.JsonPropertyName("detail")]
        public string Detail { get { return _detail; } set { _detail = value; } }

        private System.Collections.Generic.IDictionary<string, object> _additionalProperties;
    
        [System.Text.Json.Serialization.JsonExtensionData]
        public System.Collections.Generic.IDictionary<string, object> AdditionalProperties { get { return _additionalProperties ?? (_additionalProperties = new System.Collections.Generic.Dictionary<string, object>()); } set { _additionalProperties = value; } }

        /// <inheritdoc />
        public override string ToString()
        {
            var builder = new System.Text.StringBuilder();
            builder.Append("Problem");
            builder.Append(" { ");
            if (PrintMembers(builder)) {
                builder.Append(' ');
            }
            builder.Append('}');
            return builder.ToString();
        }
    
        /// <inheritdoc />
        protected virtual bool PrintMembers(System.Text.StringBuilder builder)
        {
            System.Runtime.CompilerServices.RuntimeHelpers.EnsureSufficientExecutionStack();
    
            builder.Append("Instance = ");
            builder.Append(this.Instance);
            builder.Append(", Type = ");
            builder.Append(this.Type);
            builder.Append(", Parameters = ");
            builder.Append(this.Parameters);
            builder.Append(", Title = ");
            builder.Append(this.Title);
            builder.Append(", Status = ");
            builder.Append(this.Status);
            builder.Append(", Detail = ");
            builder.Append(this.Detail);
            builder.Append(", AdditionalProperties = ");
            builder.Append(this.AdditionalProperties);
            return true;
        }
    
        /// <inheritdoc />
        public override int GetHashCode()
        {
            return ((((((System.Collections.Generic.EqualityComparer<System.Type>.Default.GetHashCode(this.EqualityContract) * -1521134295 + System.Collections.Generic.EqualityComparer<System.Uri>.Default.GetHashCode(this._instance)) * -1521134295 + System.Collections.Generic.EqualityComparer<string>.Default.GetHashCode(this._type)) * -1521134295 + System.Collections.Generic.EqualityComparer<System.Collections.Generic.IDictionary<string, object>>.Default.GetHashCode(this._parameters)) * -1521134295 + System.Collections.Generic.EqualityComparer<string>.Default.GetHashCode(this._title)) * -1521134295 + System.Collections.Generic.EqualityComparer<int>.Default.GetHashCode(this._status)) * -1521134295 + System.Collections.Generic.EqualityComparer<string>.Default.GetHashCode(this._detail)) * -1521134295 + System.Collections.Generic.EqualityComparer<System.Collections.Generic.IDictionary<string, object>>.Default.GetHashCode(this._additionalProperties);
        }
    
        /// <inheritdoc />
        public virtual bool Equals(Problem other)
        {
            return (object)this == (object)other || (
                (object)other != null && 
                this.EqualityContract == other.EqualityContract && 
                System.Collections.Generic.EqualityComparer<System.Uri>.Default.Equals(this._instance, other._instance) &&
                System.Collections.Generic.EqualityComparer<string>.Default.Equals(this._type, other._type) &&
                System.Collections.Generic.EqualityComparer<System.Collections.Generic.IDictionary<string, object>>.Default.Equals(this._parameters, other._parameters) &&
                System.Collections.Generic.EqualityComparer<string>.Default.Equals(this._title, other._title) &&
                System.Collections.Generic.EqualityComparer<int>.Default.Equals(this._status, other._status) &&
                System.Collections.Generic.EqualityComparer<string>.Default.Equals(this._detail, other._detail) &&
                System.Collections.Generic.EqualityComparer<System.Collections.Generic.IDictionary<string, object>>.Default.Equals(this._additionalProperties, other._additionalProperties));
        }
    
        /// <inheritdoc />
        protected Problem(Problem original)
        {
            this._instance = original._instance;
            this._type = original._type;
            this._parameters = original._parameters;
            this._title = original._title;
            this._status = original._status;
            this._detail = original._detail;
            this._additionalProperties = original._additionalProperties;
        }
    
        /// <inheritdoc />
        public Problem()
        {
        }
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.6.3.0 (NJsonSchema v11.5.2.0 (Newtonsoft.Json v13.0.0.0))")]
    public record ConstraintViolationProblem : System.IEquatable<ConstraintViolationProblem>
    {
        private System.Uri _instance = default!;

        [System.Text.Json.Serialization.JsonPropertyName("instance")]
        public System.Uri Instance { get { return _instance; } set { _instance = value; } }

        private string _type = default!;

        [System.Text.Json.Serialization.JsonPropertyName("type")]
        public string Type { get { return _type; } set { _type = value; } }

        private System.Collections.Generic.IDictionary<string, object> _parameters = default!;

        [System.Text.Json.Serialization.JsonPropertyName("parameters")]
        public System.Collections.Generic.IDictionary<string, object> Parameters { get { return _parameters; } set { _parameters = value; } }

        private string _title = default!;

        [System.Text.Json.Serialization.JsonPropertyName("title")]
        public string Title { get { return _title; } set { _title = value; } }

        private int _status = default!;

        [System.Text.Json.Serialization.JsonPropertyName("status")]
        public int Status { get { return _status; } set { _status = value; } }

        private string _detail = default!;

        [System.Text.Json.Serialization.JsonPropertyName("detail")]
        public string Detail { get { return _detail; } set { _detail = value; } }

        private System.Collections.Generic.ICollection<Violation> _violations = default!;

        [System.Text.Json.Serialization.JsonPropertyName("violations")]
        [System.ComponentModel.DataAnnotations.Required]
        public System.Collections.Generic.ICollection<Violation> Violations { get { return _violations; } set { _violations = value; } }

        private System.Collections.Generic.IDictionary<string, object> _additionalProperties;
    
        [System.Text.Json.Serialization.JsonExtensionData]
        public System.Collections.Generic.IDictionary<string, object> AdditionalProperties { get { return _additionalProperties ?? (_additionalProperties = new System.Collections.Generic.Dictionary<string, object>()); } set { _additionalProperties = value; } }

        /// <inheritdoc />
        public override string ToString()
        {
            var builder = new System.Text.StringBuilder();
            builder.Append("ConstraintViolationProblem");
            builder.Append(" { ");
            if (PrintMembers(builder)) {
                builder.Append(' ');
            }
            builder.Append('}');
            return builder.ToString();
        }
    
        /// <inheritdoc />
        protected virtual bool PrintMembers(System.Text.StringBuilder builder)
        {
            System.Runtime.CompilerServices.RuntimeHelpers.EnsureSufficientExecutionStack();
    
            builder.Append("Instance = ");
            builder.Append(this.Instance);
            builder.Append(", Type = ");
            builder.Append(this.Type);
            builder.Append(", Parameters = ");
            builder.Append(this.Parameters);
            builder.Append(", Title = ");
            builder.Append(this.Title);
            builder.Append(", Status = ");
            builder.Append(this.Status);
            builder.Append(", Detail = ");
            builder.Append(this.Detail);
            builder.Append(", Violations = ");
            builder.Append(this.Violations);
            builder.Append(", AdditionalProperties = ");
            builder.Append(this.AdditionalProperties);
            return true;
        }
    
        /// <inheritdoc />
        public override int GetHashCode()
        {
            return (((((((System.Collections.Generic.EqualityComparer<System.Type>.Default.GetHashCode(this.EqualityContract) * -1521134295 + System.Collections.Generic.EqualityComparer<System.Uri>.Default.GetHashCode(this._instance)) * -1521134295 + System.Collections.Generic.EqualityComparer<string>.Default.GetHashCode(this._type)) * -1521134295 + System.Collections.Generic.EqualityComparer<System.Collections.Generic.IDictionary<string, object>>.Default.GetHashCode(this._parameters)) * -1521134295 + System.Collections.Generic.EqualityComparer<string>.Default.GetHashCode(this._title)) * -1521134295 + System.Collections.Generic.EqualityComparer<int>.Default.GetHashCode(this._status)) * -1521134295 + System.Collections.Generic.EqualityComparer<string>.Default.GetHashCode(this._detail)) * -1521134295 + System.Collections.Generic.EqualityComparer<System.Collections.Generic.ICollection<Violation>>.Default.GetHashCode(this._violations)) * -1521134295 + System.Collections.Generic.EqualityComparer<System.Collections.Generic.IDictionary<string, object>>.Default.GetHashCode(this._additionalProperties);
        }
    
        /// <inheritdoc />
        public virtual bool Equals(ConstraintViolationProblem other)
        {
            return (object)this == (object)other || (
                (object)other != null && 
                this.EqualityContract == other.EqualityContract && 
                System.Collections.Generic.EqualityComparer<System.Uri>.Default.Equals(this._instance, other._instance) &&
                System.Collections.Generic.EqualityComparer<string>.Default.Equals(this._type, other._type) &&
                System.Collections.Generic.EqualityComparer<System.Collections.Generic.IDictionary<string, object>>.Default.Equals(this._parameters, other._parameters) &&
                System.Collections.Generic.EqualityComparer<string>.Default.Equals(this._title, other._title) &&
                System.Collections.Generic.EqualityComparer<int>.Default.Equals(this._status, other._status) &&
                System.Collections.Generic.EqualityComparer<string>.Default.Equals(this._detail, other._detail) &&
                System.Collections.Generic.EqualityComparer<System.Collections.Generic.ICollection<Violation>>.Default.Equals(this._violations, other._violations) &&
                System.Collections.Generic.EqualityComparer<System.Collections.Generic.IDictionary<string, object>>.Default.Equals(this._additionalProperties, other._additionalProperties));
        }
    
        /// <inheritdoc />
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
    
        /// <inheritdoc />
        public ConstraintViolationProblem()
        {
            this._violations = new System.Collections.ObjectModel.Collection<Violation>();
        }
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.6.3.0 (NJsonSchema v11.5.2.0 (Newtonsoft.Json v13.0.0.0))")]
    public record Violation : System.IEquatable<Violation>
    {
        private string _field = default!;

        [System.Text.Json.Serialization.JsonPropertyName("field")]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Field { get { return _field; } set { _field = value; } }

        private string _message = default!;

        [System.Text.Json.Serialization.JsonPropertyName("message")]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Message { get { return _message; } set { _message = value; } }

        private System.Collections.Generic.IDictionary<string, object> _additionalProperties;
    
        [System.Text.Json.Serialization.JsonExtensionData]
        public System.Collections.Generic.IDictionary<string, object> AdditionalProperties { get { return _additionalProperties ?? (_additionalProperties = new System.Collections.Generic.Dictionary<string, object>()); } set { _additionalProperties = value; } }

        /// <inheritdoc />
        public override string ToString()
        {
            var builder = new System.Text.StringBuilder();
            builder.Append("Violation");
            builder.Append(" { ");
            if (PrintMembers(builder)) {
                builder.Append(' ');
            }
            builder.Append('}');
            return builder.ToString();
        }
    
        /// <inheritdoc />
        protected virtual bool PrintMembers(System.Text.StringBuilder builder)
        {
            System.Runtime.CompilerServices.RuntimeHelpers.EnsureSufficientExecutionStack();
    
            builder.Append("Field = ");
            builder.Append(this.Field);
            builder.Append(", Message = ");
            builder.Append(this.Message);
            builder.Append(", AdditionalProperties = ");
            builder.Append(this.AdditionalProperties);
            return true;
        }
    
        /// <inheritdoc />
        public override int GetHashCode()
        {
            return ((System.Collections.Generic.EqualityComparer<System.Type>.Default.GetHashCode(this.EqualityContract) * -1521134295 + System.Collections.Generic.EqualityComparer<string>.Default.GetHashCode(this._field)) * -1521134295 + System.Collections.Generic.EqualityComparer<string>.Default.GetHashCode(this._message)) * -1521134295 + System.Collections.Generic.EqualityComparer<System.Collections.Generic.IDictionary<string, object>>.Default.GetHashCode(this._additionalProperties);
        }
    
        /// <inheritdoc />
        public virtual bool Equals(Violation other)
        {
            return (object)this == (object)other || (
                (object)other != null && 
                this.EqualityContract == other.EqualityContract && 
                System.Collections.Generic.EqualityComparer<string>.Default.Equals(this._field, other._field) &&
                System.Collections.Generic.EqualityComparer<string>.Default.Equals(this._message, other._message) &&
                System.Collections.Generic.EqualityComparer<System.Collections.Generic.IDictionary<string, object>>.Default.Equals(this._additionalProperties, other._additionalProperties));
        }
    
        /// <inheritdoc />
        protected Violation(Violation original)
        {
            this._field = original._field;
            this._message = original._message;
            this._additionalProperties = original._additionalProperties;
        }
    
        /// <inheritdoc />
        public Violation()
        {
        }
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.6.3.0 (NJsonSchema v11.5.2.0 (Newtonsoft.Json v13.0.0.0))")]
    public record MeldungCreate : System.IEquatable<MeldungCreate>
    {
        private string _art = default!;
    
        [System.Text.Json.Serialization.JsonPropertyName("art")]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Art { get { return _art; } set { _art = value; } }
    
        private System.Collections.Generic.IDictionary<string, object> _additionalProperties;
    
        [System.Text.Json.Serialization.JsonExtensionData]
        public System.Collections.Generic.IDictionary<string, object> AdditionalProperties { get { return _additionalProperties ?? (_additionalProperties = new System.Collections.Generic.Dictionary<string, object>()); } set { _additionalProperties = value; } }

        /// <inheritdoc />
        public override string ToString()
        {
            var builder = new System.Text.StringBuilder();
            builder.Append("MeldungCreate");
            builder.Append(" { ");
            if (PrintMembers(builder)) {
                builder.Append(' ');
            }
            builder.Append('}');
            return builder.ToString();
        }
    
        /// <inheritdoc />
        protected virtual bool PrintMembers(System.Text.StringBuilder builder)
        {
            System.Runtime.CompilerServices.RuntimeHelpers.EnsureSufficientExecutionStack();
    
            builder.Append("Art = ");
            builder.Append(this.Art);
            builder.Append(", AdditionalProperties = ");
            builder.Append(this.AdditionalProperties);
            return true;
        }
    
        /// <inheritdoc />
        public override int GetHashCode()
        {
            return (System.Collections.Generic.EqualityComparer<System.Type>.Default.GetHashCode(this.EqualityContract) * -1521134295 + System.Collections.Generic.EqualityComparer<string>.Default.GetHashCode(this._art)) * -1521134295 + System.Collections.Generic.EqualityComparer<System.Collections.Generic.IDictionary<string, object>>.Default.GetHashCode(this._additionalProperties);
        }
    
        /// <inheritdoc />
        public virtual bool Equals(MeldungCreate other)
        {
            return (object)this == (object)other || (
                (object)other != null && 
                this.EqualityContract == other.EqualityContract && 
                System.Collections.Generic.EqualityComparer<string>.Default.Equals(this._art, other._art) &&
                System.Collections.Generic.EqualityComparer<System.Collections.Generic.IDictionary<string, object>>.Default.Equals(this._additionalProperties, other._additionalProperties));
        }
    
        /// <inheritdoc />
        protected MeldungCreate(MeldungCreate original)
        {
            this._art = original._art;
            this._additionalProperties = original._additionalProperties;
        }
    
        /// <inheritdoc />
        public MeldungCreate()
        {
        }
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.6.3.0 (NJsonSchema v11.5.2.0 (Newtonsoft.Json v13.0.0.0))")]
    public record TransitionResponse : System.IEquatable<TransitionResponse>
    {
        private System.Guid _meldung_id = default!;

        [System.Text.Json.Serialization.JsonPropertyName("meldung_id")]
        public System.Guid Meldung_id { get { return _meldung_id; } set { _meldung_id = value; } }

        private System.Collections.Generic.IDictionary<string, object> _additionalProperties;
    
        [System.Text.Json.Serialization.JsonExtensionData]
        public System.Collections.Generic.IDictionary<string, object> AdditionalProperties { get { return _additionalProperties ?? (_additionalProperties = new System.Collections.Generic.Dictionary<string, object>()); } set { _additionalProperties = value; } }

        /// <inheritdoc />
        public override string ToString()
        {
            var builder = new System.Text.StringBuilder();
            builder.Append("TransitionResponse");
            builder.Append(" { ");
            if (PrintMembers(builder)) {
                builder.Append(' ');
            }
            builder.Append('}');
            return builder.ToString();
        }
    
        /// <inheritdoc />
        protected virtual bool PrintMembers(System.Text.StringBuilder builder)
        {
            System.Runtime.CompilerServices.RuntimeHelpers.EnsureSufficientExecutionStack();
    
            builder.Append("Meldung_id = ");
            builder.Append(this.Meldung_id);
            builder.Append(", AdditionalProperties = ");
            builder.Append(this.AdditionalProperties);
            return true;
        }
    
        /// <inheritdoc />
        public override int GetHashCode()
        {
            return (System.Collections.Generic.EqualityComparer<System.Type>.Default.GetHashCode(this.EqualityContract) * -1521134295 + System.Collections.Generic.EqualityComparer<System.Guid>.Default.GetHashCode(this._meldung_id)) * -1521134295 + System.Collections.Generic.EqualityComparer<System.Collections.Generic.IDictionary<string, object>>.Default.GetHashCode(this._additionalProperties);
        }
    
        /// <inheritdoc />
        public virtual bool Equals(TransitionResponse other)
        {
            return (object)this == (object)other || (
                (object)other != null && 
                this.EqualityContract == other.EqualityContract && 
                System.Collections.Generic.EqualityComparer<System.Guid>.Default.Equals(this._meldung_id, other._meldung_id) &&
                System.Collections.Generic.EqualityComparer<System.Collections.Generic.IDictionary<string, object>>.Default.Equals(this._additionalProperties, other._additionalProperties));
        }
    
        /// <inheritdoc />
        protected TransitionResponse(TransitionResponse original)
        {
            this._meldung_id = original._meldung_id;
            this._additionalProperties = original._additionalProperties;
        }
    
        /// <inheritdoc />
        public TransitionResponse()
        {
        }
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.6.3.0 (NJsonSchema v11.5.2.0 (Newtonsoft.Json v13.0.0.0))")]
    public record TransitionCreate : System.IEquatable<TransitionCreate>
    {
        private string _art = default!;
    
        [System.Text.Json.Serialization.JsonPropertyName("art")]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Art { get { return _art; } set { _art = value; } }
    
        private System.Collections.Generic.IDictionary<string, object> _additionalProperties;
    
        [System.Text.Json.Serialization.JsonExtensionData]
        public System.Collections.Generic.IDictionary<string, object> AdditionalProperties { get { return _additionalProperties ?? (_additionalProperties = new System.Collections.Generic.Dictionary<string, object>()); } set { _additionalProperties = value; } }

        /// <inheritdoc />
        public override string ToString()
        {
            var builder = new System.Text.StringBuilder();
            builder.Append("TransitionCreate");
            builder.Append(" { ");
            if (PrintMembers(builder)) {
                builder.Append(' ');
            }
            builder.Append('}');
            return builder.ToString();
        }
    
        /// <inheritdoc />
        protected virtual bool PrintMembers(System.Text.StringBuilder builder)
        {
            System.Runtime.CompilerServices.RuntimeHelpers.EnsureSufficientExecutionStack();
    
            builder.Append("Art = ");
            builder.Append(this.Art);
            builder.Append(", AdditionalProperties = ");
            builder.Append(this.AdditionalProperties);
            return true;
        }
    
        /// <inheritdoc />
        public override int GetHashCode()
        {
            return (System.Collections.Generic.EqualityComparer<System.Type>.Default.GetHashCode(this.EqualityContract) * -1521134295 + System.Collections.Generic.EqualityComparer<string>.Default.GetHashCode(this._art)) * -1521134295 + System.Collections.Generic.EqualityComparer<System.Collections.Generic.IDictionary<string, object>>.Default.GetHashCode(this._additionalProperties);
        }
    
        /// <inheritdoc />
        public virtual bool Equals(TransitionCreate other)
        {
            return (object)this == (object)other || (
                (object)other != null && 
                this.EqualityContract == other.EqualityContract && 
                System.Collections.Generic.EqualityComparer<string>.Default.Equals(this._art, other._art) &&
                System.Collections.Generic.EqualityComparer<System.Collections.Generic.IDictionary<string, object>>.Default.Equals(this._additionalProperties, other._additionalProperties));
        }
    
        /// <inheritdoc />
        protected TransitionCreate(TransitionCreate original)
        {
            this._art = original._art;
            this._additionalProperties = original._additionalProperties;
        }
    
        /// <inheritdoc />
        public TransitionCreate()
        {
        }
    }
}

#pragma warning restore  108
#pragma warning restore  114
#pragma warning restore  472
#pragma warning restore 1573
#pragma warning restore 1591
#pragma warning restore 8073
#pragma warning restore 3016
#pragma warning restore 8603
#pragma warning restore 8714
#pragma warning restore 8601
#pragma warning restore 8602
