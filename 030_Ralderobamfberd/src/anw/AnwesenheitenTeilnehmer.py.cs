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
        private string hm;

        private System.Collections.Generic.ICollection<Anwesenheiten> hn;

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
                return hm;
            }
            set
            {
                hm = value;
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
                return hn;
            }
            set
            {
                hn = value;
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
            return (((System.Collections.Generic.EqualityComparer<System.Type>.Default.GetHashCode(EqualityContract) * -1521134295 + System.Collections.Generic.EqualityComparer<string>.Default.GetHashCode(hm)) * -1521134295 + System.Collections.Generic.EqualityComparer<System.Collections.Generic.ICollection<Anwesenheiten>>.Default.GetHashCode(hn)) * -1521134295 + System.Collections.Generic.EqualityComparer<System.Collections.Generic.IDictionary<string, object>>.Default.GetHashCode(_additionalProperties));
        }

        public virtual bool Equals(AnwesenheitenTeilnehmer other)
        {
            return (this == (object)other || (other != null && 
                EqualityContract == other.EqualityContract && 
                System.Collections.Generic.EqualityComparer<string>.Default.Equals(hm, other.hm) && 
                System.Collections.Generic.EqualityComparer<System.Collections.Generic.ICollection<Anwesenheiten>>.Default.Equals(hn, other.hn) && 
                System.Collections.Generic.EqualityComparer<System.Collections.Generic.IDictionary<string, object>>.Default.Equals(_additionalProperties, other._additionalProperties)));
        }

        protected AnwesenheitenTeilnehmer(AnwesenheitenTeilnehmer original)
        {
            hm = original.hm;
            hn = original.hn;
            _additionalProperties = original._additionalProperties;
        }

        public AnwesenheitenTeilnehmer()
        {
            hn = new System.Collections.ObjectModel.Collection<Anwesenheiten>();
        }
    }

    /// <summary>
    /// Liste der eingelesenen Teilnehmer
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.6.3.0 (NJsonSchema v11.5.2.0 (Newtonsoft.Json v13.0.0.0))")]
    public record AnwesenheitenTeilnehmerList : System.IEquatable<AnwesenheitenTeilnehmerList>
    {
        private System.Collections.Generic.ICollection<AnwesenheitenTeilnehmer> ho;

        private Pagination hp;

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
                return ho;
            }
            set
            {
                ho = value;
            }
        }

        [System.Text.Json.Serialization.JsonPropertyName("_pagination")]
        public Pagination _pagination
        {
            get
            {
                return hp;
            }
            set
            {
                hp = value;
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
            return (((System.Collections.Generic.EqualityComparer<System.Type>.Default.GetHashCode(EqualityContract) * -1521134295 + System.Collections.Generic.EqualityComparer<System.Collections.Generic.ICollection<AnwesenheitenTeilnehmer>>.Default.GetHashCode(ho)) * -1521134295 + System.Collections.Generic.EqualityComparer<Pagination>.Default.GetHashCode(hp)) * -1521134295 + System.Collections.Generic.EqualityComparer<System.Collections.Generic.IDictionary<string, object>>.Default.GetHashCode(_additionalProperties));
        }

        public virtual bool Equals(AnwesenheitenTeilnehmerList other)
        {
            return (this == (object)other || (other != null && 
                EqualityContract == other.EqualityContract && 
                System.Collections.Generic.EqualityComparer<System.Collections.Generic.ICollection<AnwesenheitenTeilnehmer>>.Default.Equals(ho, other.ho) && 
                System.Collections.Generic.EqualityComparer<Pagination>.Default.Equals(hp, other.hp) && 
                System.Collections.Generic.EqualityComparer<System.Collections.Generic.IDictionary<string, object>>.Default.Equals(_additionalProperties, other._additionalProperties)));
        }

        protected AnwesenheitenTeilnehmerList(AnwesenheitenTeilnehmerList original)
        {
            ho = original.ho;
            hp = original.hp;
            _additionalProperties = original._additionalProperties;
        }

        public AnwesenheitenTeilnehmerList()
        {
            ho = new System.Collections.ObjectModel.Collection<AnwesenheitenTeilnehmer>();
        }
    }

    /// <summary>
    /// Liste der eingelesenen Lehrkräfte
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.6.3.0 (NJsonSchema v11.5.2.0 (Newtonsoft.Json v13.0.0.0))")]
    public record AnwesenheitenLehrkraefteList : System.IEquatable<AnwesenheitenLehrkraefteList>
    {
        private System.Collections.Generic.ICollection<AnwesenheitenLehrkraft> hq;

        private Pagination hr;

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
                return hq;
            }
            set
            {
                hq = value;
            }
        }

        [System.Text.Json.Serialization.JsonPropertyName("_pagination")]
        public Pagination _pagination
        {
            get
            {
                return hr;
            }
            set
            {
                hr = value;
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
            return (((System.Collections.Generic.EqualityComparer<System.Type>.Default.GetHashCode(EqualityContract) * -1521134295 + System.Collections.Generic.EqualityComparer<System.Collections.Generic.ICollection<AnwesenheitenLehrkraft>>.Default.GetHashCode(hq)) * -1521134295 + System.Collections.Generic.EqualityComparer<Pagination>.Default.GetHashCode(hr)) * -1521134295 + System.Collections.Generic.EqualityComparer<System.Collections.Generic.IDictionary<string, object>>.Default.GetHashCode(_additionalProperties));
        }

        public virtual bool Equals(AnwesenheitenLehrkraefteList other)
        {
            return (this == (object)other || (other != null && 
                EqualityContract == other.EqualityContract && 
                System.Collections.Generic.EqualityComparer<System.Collections.Generic.ICollection<AnwesenheitenLehrkraft>>.Default.Equals(hq, other.hq) && 
                System.Collections.Generic.EqualityComparer<Pagination>.Default.Equals(hr, other.hr) && 
                System.Collections.Generic.EqualityComparer<System.Collections.Generic.IDictionary<string, object>>.Default.Equals(_additionalProperties, other._additionalProperties)));
        }

        protected AnwesenheitenLehrkraefteList(AnwesenheitenLehrkraefteList original)
        {
            hq = original.hq;
            hr = original.hr;
            _additionalProperties = original._additionalProperties;
        }

        public AnwesenheitenLehrkraefteList()
        {
            hq = new System.Collections.ObjectModel.Collection<AnwesenheitenLehrkraft>();
        }
    }

    /// <summary>
    /// Anwesenheiten-Objekt im Kontext der entsprechenden LK
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.6.3.0 (NJsonSchema v11.5.2.0 (Newtonsoft.Json v13.0.0.0))")]
    public record AnwesenheitenLehrkraft : System.IEquatable<AnwesenheitenLehrkraft>
    {
        private string hs;

        private string ht;

        private System.DateTimeOffset hu;

        private string hv;

        private System.Collections.Generic.ICollection<AnwesenheitenLk> hw;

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
                return hs;
            }
            set
            {
                hs = value;
            }
        }

        [System.Text.Json.Serialization.JsonPropertyName("vorname")]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Vorname
        {
            get
            {
                return ht;
            }
            set
            {
                ht = value;
            }
        }

        [System.Text.Json.Serialization.JsonPropertyName("geburtsdatum")]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        [System.Text.Json.Serialization.JsonConverter(typeof(DateFormatConverter))]
        public System.DateTimeOffset Geburtsdatum
        {
            get
            {
                return hu;
            }
            set
            {
                hu = value;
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
                return hv;
            }
            set
            {
                hv = value;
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
                return hw;
            }
            set
            {
                hw = value;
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
            return ((((((System.Collections.Generic.EqualityComparer<System.Type>.Default.GetHashCode(EqualityContract) * -1521134295 + System.Collections.Generic.EqualityComparer<string>.Default.GetHashCode(hs)) * -1521134295 + System.Collections.Generic.EqualityComparer<string>.Default.GetHashCode(ht)) * -1521134295 + System.Collections.Generic.EqualityComparer<System.DateTimeOffset>.Default.GetHashCode(hu)) * -1521134295 + System.Collections.Generic.EqualityComparer<string>.Default.GetHashCode(hv)) * -1521134295 + System.Collections.Generic.EqualityComparer<System.Collections.Generic.ICollection<AnwesenheitenLk>>.Default.GetHashCode(hw)) * -1521134295 + System.Collections.Generic.EqualityComparer<System.Collections.Generic.IDictionary<string, object>>.Default.GetHashCode(_additionalProperties));
        }

        public virtual bool Equals(AnwesenheitenLehrkraft other)
        {
            return (this == (object)other || (other != null && 
                EqualityContract == other.EqualityContract && 
                System.Collections.Generic.EqualityComparer<string>.Default.Equals(hs, other.hs) && 
                System.Collections.Generic.EqualityComparer<string>.Default.Equals(ht, other.ht) && 
                System.Collections.Generic.EqualityComparer<System.DateTimeOffset>.Default.Equals(hu, other.hu) && 
                System.Collections.Generic.EqualityComparer<string>.Default.Equals(hv, other.hv) && 
                System.Collections.Generic.EqualityComparer<System.Collections.Generic.ICollection<AnwesenheitenLk>>.Default.Equals(hw, other.hw) && 
                System.Collections.Generic.EqualityComparer<System.Collections.Generic.IDictionary<string, object>>.Default.Equals(_additionalProperties, other._additionalProperties)));
        }

        protected AnwesenheitenLehrkraft(AnwesenheitenLehrkraft original)
        {
            hs = original.hs;
            ht = original.ht;
            hu = original.hu;
            hv = original.hv;
            hw = original.hw;
            _additionalProperties = original._additionalProperties;
        }

        public AnwesenheitenLehrkraft()
        {
            hw = new System.Collections.ObjectModel.Collection<AnwesenheitenLk>();
        }
    }

    /// <summary>
    /// Anwesenheits-Zeitstempel für LK
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.6.3.0 (NJsonSchema v11.5.2.0 (Newtonsoft.Json v13.0.0.0))")]
    public record AnwesenheitenLk : System.IEquatable<AnwesenheitenLk>
    {
        private System.DateTimeOffset hx;

        private string hy;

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
                return hx;
            }
            set
            {
                hx = value;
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
                return hy;
            }
            set
            {
                hy = value;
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
            return (((System.Collections.Generic.EqualityComparer<System.Type>.Default.GetHashCode(EqualityContract) * -1521134295 + System.Collections.Generic.EqualityComparer<System.DateTimeOffset>.Default.GetHashCode(hx)) * -1521134295 + System.Collections.Generic.EqualityComparer<string>.Default.GetHashCode(hy)) * -1521134295 + System.Collections.Generic.EqualityComparer<System.Collections.Generic.IDictionary<string, object>>.Default.GetHashCode(_additionalProperties));
        }

        public virtual bool Equals(AnwesenheitenLk other)
        {
            return (this == (object)other || (other != null && 
                EqualityContract == other.EqualityContract && 
                System.Collections.Generic.EqualityComparer<System.DateTimeOffset>.Default.Equals(hx, other.hx) && 
                System.Collections.Generic.EqualityComparer<string>.Default.Equals(hy, other.hy) && 
                System.Collections.Generic.EqualityComparer<System.Collections.Generic.IDictionary<string, object>>.Default.Equals(_additionalProperties, other._additionalProperties)));
        }

        protected AnwesenheitenLk(AnwesenheitenLk original)
        {
            hx = original.hx;
            hy = original.hy;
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
        private System.Collections.Generic.ICollection<System.DateTimeOffset> hz;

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
                return hz;
            }
            set
            {
                hz = value;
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
            return ((System.Collections.Generic.EqualityComparer<System.Type>.Default.GetHashCode(EqualityContract) * -1521134295 + System.Collections.Generic.EqualityComparer<System.Collections.Generic.ICollection<System.DateTimeOffset>>.Default.GetHashCode(hz)) * -1521134295 + System.Collections.Generic.EqualityComparer<System.Collections.Generic.IDictionary<string, object>>.Default.GetHashCode(_additionalProperties));
        }

        public virtual bool Equals(AnwesenheitenDeleteList other)
        {
            return (this == (object)other || (other != null && 
                EqualityContract == other.EqualityContract && 
                System.Collections.Generic.EqualityComparer<System.Collections.Generic.ICollection<System.DateTimeOffset>>.Default.Equals(hz, other.hz) && 
                System.Collections.Generic.EqualityComparer<System.Collections.Generic.IDictionary<string, object>>.Default.Equals(_additionalProperties, other._additionalProperties)));
        }

        protected AnwesenheitenDeleteList(AnwesenheitenDeleteList original)
        {
            hz = original.hz;
            _additionalProperties = original._additionalProperties;
        }

        public AnwesenheitenDeleteList()
        {
            hz = new System.Collections.ObjectModel.Collection<System.DateTimeOffset>();
        }
    }
}
