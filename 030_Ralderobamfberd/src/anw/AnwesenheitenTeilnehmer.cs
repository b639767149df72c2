#pragma warning disable 108 // Disable "CS0108 '{derivedDto}.ToString()' hides inherited member '{dtoBase}.ToString()'. Use the new keyword if hiding was intended."
#pragma warning disable 114 // Disable "CS0114 '{derivedDto}.RaisePropertyChanged(String)' hides inherited member 'dtoBase.RaisePropertyChanged(String)'. To make the current member override that implementation, add the override keyword. Otherwise add the new keyword."
#pragma warning disable 108 // Disable "CS0108 '{derivedDto}.ToString()' hides inherited member '{dtoBase}.ToString()'. Use the new keyword if hiding was intended."
#pragma warning disable 114 // Disable "CS0114 '{derivedDto}.RaisePropertyChanged(String)' hides inherited member 'dtoBase.RaisePropertyChanged(String)'. To make the current member override that implementation, add the override keyword. Otherwise add the new keyword."
#pragma warning disable 108 // Disable "CS0108 '{derivedDto}.ToString()' hides inherited member '{dtoBase}.ToString()'. Use the new keyword if hiding was intended."
#pragma warning disable 114 // Disable "CS0114 '{derivedDto}.RaisePropertyChanged(String)' hides inherited member 'dtoBase.RaisePropertyChanged(String)'. To make the current member override that implementation, add the override keyword. Otherwise add the new keyword."
#pragma warning disable  108 // Disable "CS0108 '{derivedDto}.ToString()' hides inherited member '{dtoBase}.ToString()'. Use the new keyword if hiding was intended."
#pragma warning disable  114 // Disable "CS0114 '{derivedDto}.RaisePropertyChanged(String)' hides inherited member 'dtoBase.RaisePropertyChanged(String)'. To make the current member override that implementation, add the override keyword. Otherwise add the new keyword."
namespace Raldero.bamf.berd.anw
{
    using System = global::System;

    /// <summary>
    /// Anwesenheiten-Objekt im Kontext der entsprechenden TN
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.6.3.0 (NJsonSchema v11.5.2.0 (Newtonsoft.Json v13.0.0.0))")]
    public record AnwesenheitenTeilnehmer : System.IEquatable<AnwesenheitenTeilnehmer>
    {
        private string _pkz;

        private System.Collections.Generic.ICollection<Anwesenheiten> _anwesenheiten;

        private System.Collections.Generic.IDictionary<string, object> _additionalProperties;

        protected virtual System.Type EqualityContract
        {
            get
            {
                return typeof(AnwesenheitenTeilnehmer);
            }
        }

        [System.Text.Json.Serialization.JsonPropertyName("pkz")]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        [System.ComponentModel.DataAnnotations.RegularExpression("^B[0-9]{7}$")]
        public string Pkz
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

        /// <summary>
        /// Anwesenheitseinträge / Anwesenheits-Zeitstempel
        /// </summary>
        [System.Text.Json.Serialization.JsonPropertyName("anwesenheiten")]
        [System.ComponentModel.DataAnnotations.Required]
        public System.Collections.Generic.ICollection<Anwesenheiten> Anwesenheiten
        {
            get
            {
                return _anwesenheiten;
            }
            set
            {
                _anwesenheiten = value;
            }
        }

        [System.Text.Json.Serialization.JsonExtensionData]
        public System.Collections.Generic.IDictionary<string, object> AdditionalProperties
        {
            get
            {
                return _additionalProperties ?? (_additionalProperties = new System.Collections.Generic.Dictionary<string, object>());
            }
            set
            {
                _additionalProperties = value;
            }
        }

        public override string ToString()
        {
            var builder = new System.Text.StringBuilder();
            builder.Append("AnwesenheitenTeilnehmer");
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
            System.Runtime.CompilerServices.RuntimeHelpers.EnsureSufficientExecutionStack();
            builder.Append("Pkz = ");
            builder.Append((object)Pkz);
            builder.Append(", Anwesenheiten = ");
            builder.Append((object)Anwesenheiten);
            builder.Append(", AdditionalProperties = ");
            builder.Append((object)AdditionalProperties);
            return true;
        }

        public override int GetHashCode()
        {
            return (((System.Collections.Generic.EqualityComparer<System.Type>.Default.GetHashCode(EqualityContract) * -1521134295 + System.Collections.Generic.EqualityComparer<string>.Default.GetHashCode(_pkz)) * -1521134295 + System.Collections.Generic.EqualityComparer<System.Collections.Generic.ICollection<Anwesenheiten>>.Default.GetHashCode(_anwesenheiten)) * -1521134295 + System.Collections.Generic.EqualityComparer<System.Collections.Generic.IDictionary<string, object>>.Default.GetHashCode(_additionalProperties));
        }

        public virtual bool Equals(AnwesenheitenTeilnehmer other)
        {
            return (this == (object)other || (other != null && 
                EqualityContract == other.EqualityContract && 
                System.Collections.Generic.EqualityComparer<string>.Default.Equals(_pkz, other._pkz) && 
                System.Collections.Generic.EqualityComparer<System.Collections.Generic.ICollection<Anwesenheiten>>.Default.Equals(_anwesenheiten, other._anwesenheiten) && 
                System.Collections.Generic.EqualityComparer<System.Collections.Generic.IDictionary<string, object>>.Default.Equals(_additionalProperties, other._additionalProperties)));
        }

        protected AnwesenheitenTeilnehmer(AnwesenheitenTeilnehmer original)
        {
            _pkz = original._pkz;
            _anwesenheiten = original._anwesenheiten;
            _additionalProperties = original._additionalProperties;
        }

        public AnwesenheitenTeilnehmer()
        {
            _anwesenheiten = new System.Collections.ObjectModel.Collection<Anwesenheiten>();
        }
    }

    /// <summary>
    /// Liste der eingelesenen Teilnehmer
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.6.3.0 (NJsonSchema v11.5.2.0 (Newtonsoft.Json v13.0.0.0))")]
    public record AnwesenheitenTeilnehmerList : System.IEquatable<AnwesenheitenTeilnehmerList>
    {
        private System.Collections.Generic.ICollection<AnwesenheitenTeilnehmer> _teilnehmer;

        private Pagination __pagination;

        private System.Collections.Generic.IDictionary<string, object> _additionalProperties;

        protected virtual System.Type EqualityContract
        {
            get
            {
                return typeof(AnwesenheitenTeilnehmerList);
            }
        }

        [System.Text.Json.Serialization.JsonPropertyName("teilnehmer")]
        [System.ComponentModel.DataAnnotations.Required]
        public System.Collections.Generic.ICollection<AnwesenheitenTeilnehmer> Teilnehmer
        {
            get
            {
                return _teilnehmer;
            }
            set
            {
                _teilnehmer = value;
            }
        }

        [System.Text.Json.Serialization.JsonPropertyName("_pagination")]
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

        [System.Text.Json.Serialization.JsonExtensionData]
        public System.Collections.Generic.IDictionary<string, object> AdditionalProperties
        {
            get
            {
                return _additionalProperties ?? (_additionalProperties = new System.Collections.Generic.Dictionary<string, object>());
            }
            set
            {
                _additionalProperties = value;
            }
        }

        public override string ToString()
        {
            var builder = new System.Text.StringBuilder();
            builder.Append("AnwesenheitenTeilnehmerList");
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
            System.Runtime.CompilerServices.RuntimeHelpers.EnsureSufficientExecutionStack();
            builder.Append("Teilnehmer = ");
            builder.Append((object)Teilnehmer);
            builder.Append(", _pagination = ");
            builder.Append((object)_pagination);
            builder.Append(", AdditionalProperties = ");
            builder.Append((object)AdditionalProperties);
            return true;
        }

        public override int GetHashCode()
        {
            return (((System.Collections.Generic.EqualityComparer<System.Type>.Default.GetHashCode(EqualityContract) * -1521134295 + System.Collections.Generic.EqualityComparer<System.Collections.Generic.ICollection<AnwesenheitenTeilnehmer>>.Default.GetHashCode(_teilnehmer)) * -1521134295 + System.Collections.Generic.EqualityComparer<Pagination>.Default.GetHashCode(__pagination)) * -1521134295 + System.Collections.Generic.EqualityComparer<System.Collections.Generic.IDictionary<string, object>>.Default.GetHashCode(_additionalProperties));
        }

        public virtual bool Equals(AnwesenheitenTeilnehmerList other)
        {
            return (this == (object)other || (other != null && 
                EqualityContract == other.EqualityContract && 
                System.Collections.Generic.EqualityComparer<System.Collections.Generic.ICollection<AnwesenheitenTeilnehmer>>.Default.Equals(_teilnehmer, other._teilnehmer) && 
                System.Collections.Generic.EqualityComparer<Pagination>.Default.Equals(__pagination, other.__pagination) && 
                System.Collections.Generic.EqualityComparer<System.Collections.Generic.IDictionary<string, object>>.Default.Equals(_additionalProperties, other._additionalProperties)));
        }

        protected AnwesenheitenTeilnehmerList(AnwesenheitenTeilnehmerList original)
        {
            _teilnehmer = original._teilnehmer;
            __pagination = original.__pagination;
            _additionalProperties = original._additionalProperties;
        }

        public AnwesenheitenTeilnehmerList()
        {
            _teilnehmer = new System.Collections.ObjectModel.Collection<AnwesenheitenTeilnehmer>();
        }
    }

    /// <summary>
    /// Liste der eingelesenen Lehrkräfte
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.6.3.0 (NJsonSchema v11.5.2.0 (Newtonsoft.Json v13.0.0.0))")]
    public record AnwesenheitenLehrkraefteList : System.IEquatable<AnwesenheitenLehrkraefteList>
    {
        private System.Collections.Generic.ICollection<AnwesenheitenLehrkraft> _lehrkraft;

        private Pagination __pagination;

        private System.Collections.Generic.IDictionary<string, object> _additionalProperties;

        protected virtual System.Type EqualityContract
        {
            get
            {
                return typeof(AnwesenheitenLehrkraefteList);
            }
        }

        [System.Text.Json.Serialization.JsonPropertyName("lehrkraft")]
        [System.ComponentModel.DataAnnotations.Required]
        public System.Collections.Generic.ICollection<AnwesenheitenLehrkraft> Lehrkraft
        {
            get
            {
                return _lehrkraft;
            }
            set
            {
                _lehrkraft = value;
            }
        }

        [System.Text.Json.Serialization.JsonPropertyName("_pagination")]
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

        [System.Text.Json.Serialization.JsonExtensionData]
        public System.Collections.Generic.IDictionary<string, object> AdditionalProperties
        {
            get
            {
                return _additionalProperties ?? (_additionalProperties = new System.Collections.Generic.Dictionary<string, object>());
            }
            set
            {
                _additionalProperties = value;
            }
        }

        public override string ToString()
        {
            var builder = new System.Text.StringBuilder();
            builder.Append("AnwesenheitenLehrkraefteList");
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
            System.Runtime.CompilerServices.RuntimeHelpers.EnsureSufficientExecutionStack();
            builder.Append("Lehrkraft = ");
            builder.Append((object)Lehrkraft);
            builder.Append(", _pagination = ");
            builder.Append((object)_pagination);
            builder.Append(", AdditionalProperties = ");
            builder.Append((object)AdditionalProperties);
            return true;
        }

        public override int GetHashCode()
        {
            return (((System.Collections.Generic.EqualityComparer<System.Type>.Default.GetHashCode(EqualityContract) * -1521134295 + System.Collections.Generic.EqualityComparer<System.Collections.Generic.ICollection<AnwesenheitenLehrkraft>>.Default.GetHashCode(_lehrkraft)) * -1521134295 + System.Collections.Generic.EqualityComparer<Pagination>.Default.GetHashCode(__pagination)) * -1521134295 + System.Collections.Generic.EqualityComparer<System.Collections.Generic.IDictionary<string, object>>.Default.GetHashCode(_additionalProperties));
        }

        public virtual bool Equals(AnwesenheitenLehrkraefteList other)
        {
            return (this == (object)other || (other != null && 
                EqualityContract == other.EqualityContract && 
                System.Collections.Generic.EqualityComparer<System.Collections.Generic.ICollection<AnwesenheitenLehrkraft>>.Default.Equals(_lehrkraft, other._lehrkraft) && 
                System.Collections.Generic.EqualityComparer<Pagination>.Default.Equals(__pagination, other.__pagination) && 
                System.Collections.Generic.EqualityComparer<System.Collections.Generic.IDictionary<string, object>>.Default.Equals(_additionalProperties, other._additionalProperties)));
        }

        protected AnwesenheitenLehrkraefteList(AnwesenheitenLehrkraefteList original)
        {
            _lehrkraft = original._lehrkraft;
            __pagination = original.__pagination;
            _additionalProperties = original._additionalProperties;
        }

        public AnwesenheitenLehrkraefteList()
        {
            _lehrkraft = new System.Collections.ObjectModel.Collection<AnwesenheitenLehrkraft>();
        }
    }

    /// <summary>
    /// Anwesenheiten-Objekt im Kontext der entsprechenden LK
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.6.3.0 (NJsonSchema v11.5.2.0 (Newtonsoft.Json v13.0.0.0))")]
    public record AnwesenheitenLehrkraft : System.IEquatable<AnwesenheitenLehrkraft>
    {
        private string _name;

        private string _vorname;

        private System.DateTimeOffset _geburtsdatum;

        private string _art;

        private System.Collections.Generic.ICollection<AnwesenheitenLk> _anwesenheiten;

        private System.Collections.Generic.IDictionary<string, object> _additionalProperties;

        protected virtual System.Type EqualityContract
        {
            get
            {
                return typeof(AnwesenheitenLehrkraft);
            }
        }

        [System.Text.Json.Serialization.JsonPropertyName("name")]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Name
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

        [System.Text.Json.Serialization.JsonPropertyName("vorname")]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Vorname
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

        [System.Text.Json.Serialization.JsonPropertyName("geburtsdatum")]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        [System.Text.Json.Serialization.JsonConverter(typeof(DateFormatConverter))]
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

        /// <summary>
        /// hauptberufliche[r/m] Lehrer/in
        /// </summary>
        [System.Text.Json.Serialization.JsonPropertyName("art")]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Art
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
        /// Anwesenheitseinträge / Anwesenheits-Zeitstempel
        /// </summary>
        [System.Text.Json.Serialization.JsonPropertyName("anwesenheiten")]
        [System.ComponentModel.DataAnnotations.Required]
        public System.Collections.Generic.ICollection<AnwesenheitenLk> Anwesenheiten
        {
            get
            {
                return _anwesenheiten;
            }
            set
            {
                _anwesenheiten = value;
            }
        }

        [System.Text.Json.Serialization.JsonExtensionData]
        public System.Collections.Generic.IDictionary<string, object> AdditionalProperties
        {
            get
            {
                return _additionalProperties ?? (_additionalProperties = new System.Collections.Generic.Dictionary<string, object>());
            }
            set
            {
                _additionalProperties = value;
            }
        }

        public override string ToString()
        {
            var builder = new System.Text.StringBuilder();
            builder.Append("AnwesenheitenLehrkraft");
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
            System.Runtime.CompilerServices.RuntimeHelpers.EnsureSufficientExecutionStack();
            builder.Append("Name = ");
            builder.Append((object)Name);
            builder.Append(", Vorname = ");
            builder.Append((object)Vorname);
            builder.Append(", Geburtsdatum = ");
            builder.Append(Geburtsdatum);
            builder.Append(", Art = ");
            builder.Append((object)Art);
            builder.Append(", Anwesenheiten = ");
            builder.Append((object)Anwesenheiten);
            builder.Append(", AdditionalProperties = ");
            builder.Append((object)AdditionalProperties);
            return true;
        }

        public override int GetHashCode()
        {
            return ((((((System.Collections.Generic.EqualityComparer<System.Type>.Default.GetHashCode(EqualityContract) * -1521134295 + System.Collections.Generic.EqualityComparer<string>.Default.GetHashCode(_name)) * -1521134295 + System.Collections.Generic.EqualityComparer<string>.Default.GetHashCode(_vorname)) * -1521134295 + System.Collections.Generic.EqualityComparer<System.DateTimeOffset>.Default.GetHashCode(_geburtsdatum)) * -1521134295 + System.Collections.Generic.EqualityComparer<string>.Default.GetHashCode(_art)) * -1521134295 + System.Collections.Generic.EqualityComparer<System.Collections.Generic.ICollection<AnwesenheitenLk>>.Default.GetHashCode(_anwesenheiten)) * -1521134295 + System.Collections.Generic.EqualityComparer<System.Collections.Generic.IDictionary<string, object>>.Default.GetHashCode(_additionalProperties));
        }

        public virtual bool Equals(AnwesenheitenLehrkraft other)
        {
            return (this == (object)other || (other != null && 
                EqualityContract == other.EqualityContract && 
                System.Collections.Generic.EqualityComparer<string>.Default.Equals(_name, other._name) && 
                System.Collections.Generic.EqualityComparer<string>.Default.Equals(_vorname, other._vorname) && 
                System.Collections.Generic.EqualityComparer<System.DateTimeOffset>.Default.Equals(_geburtsdatum, other._geburtsdatum) && 
                System.Collections.Generic.EqualityComparer<string>.Default.Equals(_art, other._art) && 
                System.Collections.Generic.EqualityComparer<System.Collections.Generic.ICollection<AnwesenheitenLk>>.Default.Equals(_anwesenheiten, other._anwesenheiten) && 
                System.Collections.Generic.EqualityComparer<System.Collections.Generic.IDictionary<string, object>>.Default.Equals(_additionalProperties, other._additionalProperties)));
        }

        protected AnwesenheitenLehrkraft(AnwesenheitenLehrkraft original)
        {
            _name = original._name;
            _vorname = original._vorname;
            _geburtsdatum = original._geburtsdatum;
            _art = original._art;
            _anwesenheiten = original._anwesenheiten;
            _additionalProperties = original._additionalProperties;
        }

        public AnwesenheitenLehrkraft()
        {
            _anwesenheiten = new System.Collections.ObjectModel.Collection<AnwesenheitenLk>();
        }
    }

    /// <summary>
    /// Anwesenheits-Zeitstempel für LK
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.6.3.0 (NJsonSchema v11.5.2.0 (Newtonsoft.Json v13.0.0.0))")]
    public record AnwesenheitenLk : System.IEquatable<AnwesenheitenLk>
    {
        private System.DateTimeOffset _datum;

        private string _status;

        private System.Collections.Generic.IDictionary<string, object> _additionalProperties;

        protected virtual System.Type EqualityContract
        {
            get
            {
                return typeof(AnwesenheitenLk);
            }
        }

        [System.Text.Json.Serialization.JsonPropertyName("datum")]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        [System.Text.Json.Serialization.JsonConverter(typeof(DateFormatConverter))]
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
        /// Status 'Anwesend'/'Abwesend'
        /// </summary>
        [System.Text.Json.Serialization.JsonPropertyName("status")]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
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

        [System.Text.Json.Serialization.JsonExtensionData]
        public System.Collections.Generic.IDictionary<string, object> AdditionalProperties
        {
            get
            {
                return _additionalProperties ?? (_additionalProperties = new System.Collections.Generic.Dictionary<string, object>());
            }
            set
            {
                _additionalProperties = value;
            }
        }

        public override string ToString()
        {
            var builder = new System.Text.StringBuilder();
            builder.Append("AnwesenheitenLk");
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
            System.Runtime.CompilerServices.RuntimeHelpers.EnsureSufficientExecutionStack();
            builder.Append("Datum = ");
            builder.Append(Datum);
            builder.Append(", Status = ");
            builder.Append((object)Status);
            builder.Append(", AdditionalProperties = ");
            builder.Append((object)AdditionalProperties);
            return true;
        }

        public override int GetHashCode()
        {
            return (((System.Collections.Generic.EqualityComparer<System.Type>.Default.GetHashCode(EqualityContract) * -1521134295 + System.Collections.Generic.EqualityComparer<System.DateTimeOffset>.Default.GetHashCode(_datum)) * -1521134295 + System.Collections.Generic.EqualityComparer<string>.Default.GetHashCode(_status)) * -1521134295 + System.Collections.Generic.EqualityComparer<System.Collections.Generic.IDictionary<string, object>>.Default.GetHashCode(_additionalProperties));
        }

        public virtual bool Equals(AnwesenheitenLk other)
        {
            return (this == (object)other || (other != null && 
                EqualityContract == other.EqualityContract && 
                System.Collections.Generic.EqualityComparer<System.DateTimeOffset>.Default.Equals(_datum, other._datum) && 
                System.Collections.Generic.EqualityComparer<string>.Default.Equals(_status, other._status) && 
                System.Collections.Generic.EqualityComparer<System.Collections.Generic.IDictionary<string, object>>.Default.Equals(_additionalProperties, other._additionalProperties)));
        }

        protected AnwesenheitenLk(AnwesenheitenLk original)
        {
            _datum = original._datum;
            _status = original._status;
            _additionalProperties = original._additionalProperties;
        }

        public AnwesenheitenLk()
        {
        }
    }

    /// <summary>
    /// Array mit Zeitstempeln zum Löschen
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.6.3.0 (NJsonSchema v11.5.2.0 (Newtonsoft.Json v13.0.0.0))")]
    public record AnwesenheitenDeleteList : System.IEquatable<AnwesenheitenDeleteList>
    {
        private System.Collections.Generic.ICollection<System.DateTimeOffset> _datum;

        private System.Collections.Generic.IDictionary<string, object> _additionalProperties;

        protected virtual System.Type EqualityContract
        {
            get
            {
                return typeof(AnwesenheitenDeleteList);
            }
        }

        /// <summary>
        /// Array mit Zeitstempeln zum Löschen
        /// </summary>
        [System.Text.Json.Serialization.JsonPropertyName("datum")]
        [System.ComponentModel.DataAnnotations.Required]
        public System.Collections.Generic.ICollection<System.DateTimeOffset> Datum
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

        [System.Text.Json.Serialization.JsonExtensionData]
        public System.Collections.Generic.IDictionary<string, object> AdditionalProperties
        {
            get
            {
                return _additionalProperties ?? (_additionalProperties = new System.Collections.Generic.Dictionary<string, object>());
            }
            set
            {
                _additionalProperties = value;
            }
        }

        public override string ToString()
        {
            var builder = new System.Text.StringBuilder();
            builder.Append("AnwesenheitenDeleteList");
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
            System.Runtime.CompilerServices.RuntimeHelpers.EnsureSufficientExecutionStack();
            builder.Append("Datum = ");
            builder.Append((object)Datum);
            builder.Append(", AdditionalProperties = ");
            builder.Append((object)AdditionalProperties);
            return true;
        }

        public override int GetHashCode()
        {
            return ((System.Collections.Generic.EqualityComparer<System.Type>.Default.GetHashCode(EqualityContract) * -1521134295 + System.Collections.Generic.EqualityComparer<System.Collections.Generic.ICollection<System.DateTimeOffset>>.Default.GetHashCode(_datum)) * -1521134295 + System.Collections.Generic.EqualityComparer<System.Collections.Generic.IDictionary<string, object>>.Default.GetHashCode(_additionalProperties));
        }

        public virtual bool Equals(AnwesenheitenDeleteList other)
        {
            return (this == (object)other || (other != null && 
                EqualityContract == other.EqualityContract && 
                System.Collections.Generic.EqualityComparer<System.Collections.Generic.ICollection<System.DateTimeOffset>>.Default.Equals(_datum, other._datum) && 
                System.Collections.Generic.EqualityComparer<System.Collections.Generic.IDictionary<string, object>>.Default.Equals(_additionalProperties, other._additionalProperties)));
        }

        protected AnwesenheitenDeleteList(AnwesenheitenDeleteList original)
        {
            _datum = original._datum;
            _additionalProperties = original._additionalProperties;
        }

        public AnwesenheitenDeleteList()
        {
            _datum = new System.Collections.ObjectModel.Collection<System.DateTimeOffset>();
        }
    }
}
