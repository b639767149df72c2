#pragma warning disable 108 // Disable "CS0108 '{derivedDto}.ToJson()' hides inherited member '{dtoBase}.ToJson()'. Use the new keyword if hiding was intended."
#pragma warning disable 114 // Disable "CS0114 '{derivedDto}.RaisePropertyChanged(String)' hides inherited member 'dtoBase.RaisePropertyChanged(String)'. To make the current member override that implementation, add the override keyword. Otherwise add the new keyword."
#pragma warning disable 472 // Disable "CS0472 The result of the expression is always 'false' since a value of type 'Int32' is never equal to 'null' of type 'Int32?'
#pragma warning disable 612 // Disable "CS0612 '...' is obsolete"
#pragma warning disable 1573 // Disable "CS1573 Parameter '...' has no matching param tag in the XML comment for ...
#pragma warning disable 1591 // Disable "CS1591 Missing XML comment for publicly visible type or member ..."
#pragma warning disable 8073 // Disable "CS8073 The result of the expression is always 'false' since a value of type 'Int32' is never equal to 'null' of type 'Int32?'"
#pragma warning disable 3016 // Disable "CS3016 Arrays as attribute arguments is not CLS-compliant"
#pragma warning disable 8603 // Disable "CS8603 Possible null reference return"

namespace Raldero.bamf.berd.kurse
{
    using System = global::System;

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.6.3.0 (NJsonSchema v11.5.2.0 (Newtonsoft.Json v13.0.0.0))")]
    public record TeilnehmerCreateResponse : System.IEquatable<TeilnehmerCreateResponse>
    {
        private string teilnehmer_id;

        protected virtual System.Type EqualityContract => typeof(TeilnehmerCreateResponse);

        [System.Text.Json.Serialization.JsonPropertyName("teilnehmer_id")]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Teilnehmer_id
        {
            get { return teilnehmer_id; }
            set { teilnehmer_id = value; }
        }

        private System.Collections.Generic.IDictionary<string, object> _additionalProperties;

        [System.Text.Json.Serialization.JsonExtensionData]
        public System.Collections.Generic.IDictionary<string, object> AdditionalProperties
        {
            get { return _additionalProperties ?? (_additionalProperties = new System.Collections.Generic.Dictionary<string, object>()); }
            set { _additionalProperties = value; }
        }

        /// <inheritdoc />
        public override string ToString()
        {
            var sb = new System.Text.StringBuilder();
            sb.Append("TeilnehmerCreateResponse");
            sb.Append(" { ");
            if (PrintMembers(sb))
                sb.Append(' ');
            sb.Append('}');
            return sb.ToString();
        }

        /// <returns>True when any members were printed to <paramref name="builder" />, false otherwise.</returns>
        protected virtual bool PrintMembers(System.Text.StringBuilder builder)
        {
            System.Runtime.CompilerServices.RuntimeHelpers.EnsureSufficientExecutionStack();

            builder.Append("Teilnehmer_id = ");
            builder.Append((object?)Teilnehmer_id);
            builder.Append(", AdditionalProperties = ");
            builder.Append((object?)AdditionalProperties);

            return true;
        }

        /// <inheritdoc />
        public override int GetHashCode()
            => (System.Collections.Generic.EqualityComparer<System.Type>.Default.GetHashCode(EqualityContract) * -1521134295 + System.Collections.Generic.EqualityComparer<string>.Default.GetHashCode(teilnehmer_id)) * -1521134295 + System.Collections.Generic.EqualityComparer<System.Collections.Generic.IDictionary<string, object>>.Default.GetHashCode(_additionalProperties);

        /// <inheritdoc />
        public virtual bool Equals(TeilnehmerCreateResponse? other)
            => (object)this == other || (
          other is not null &&
          EqualityContract == other.EqualityContract &&
          System.Collections.Generic.EqualityComparer<string>.Default.Equals(teilnehmer_id, other.teilnehmer_id) &&
          System.Collections.Generic.EqualityComparer<System.Collections.Generic.IDictionary<string, object>>.Default.Equals(_additionalProperties, other._additionalProperties)
        );

        /// <inheritdoc />
        protected TeilnehmerCreateResponse(TeilnehmerCreateResponse original)
        {
            teilnehmer_id = original.teilnehmer_id;
            _additionalProperties = original._additionalProperties;
        }

        /// <summary>Initializes a new instance of <see cref="TeilnehmerCreateResponse" />.</summary>
        public TeilnehmerCreateResponse()
        {
        }
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.6.3.0 (NJsonSchema v11.5.2.0 (Newtonsoft.Json v13.0.0.0))")]
    public record TeilnehmerCreate : System.IEquatable<TeilnehmerCreate>
    {
        private string pkz;
        private string kundennummer;
        private string name;
        private string vorname;
        private string berechtigungskennung;
        private string berechtigung;
        private string sprachniveau;
        private string isced;
        private bool kostenbeitragszahler;
        private string beschaeftigungsart;
        private System.DateTimeOffset geburtsdatum;
        private System.DateTimeOffset anmeldedatum;

        protected virtual System.Type EqualityContract => typeof(TeilnehmerCreate);

        /// <summary>
        /// PKZ (Personenkennzahl) des Teilnehmers  Eine gültige PKZ ist ein „B“ gefolgt von 7 Ziffern, z.B. B3700012
        /// </summary>
        [System.Text.Json.Serialization.JsonPropertyName("pkz")]
        [System.ComponentModel.DataAnnotations.RegularExpression(@"^B[0-9]{7}$")]
        public string Pkz
        {
            get { return pkz; }
            set { pkz = value; }
        }

        [System.Text.Json.Serialization.JsonPropertyName("kundennummer")]
        public string Kundennummer
        {
            get { return kundennummer; }
            set { kundennummer = value; }
        }

        [System.Text.Json.Serialization.JsonPropertyName("name")]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        [System.Text.Json.Serialization.JsonPropertyName("vorname")]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Vorname
        {
            get { return vorname; }
            set { vorname = value; }
        }

        [System.Text.Json.Serialization.JsonPropertyName("berechtigungskennung")]
        public string Berechtigungskennung
        {
            get { return berechtigungskennung; }
            set { berechtigungskennung = value; }
        }

        [System.Text.Json.Serialization.JsonPropertyName("berechtigung")]
        public string Berechtigung
        {
            get { return berechtigung; }
            set { berechtigung = value; }
        }

        [System.Text.Json.Serialization.JsonPropertyName("sprachniveau")]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Sprachniveau
        {
            get { return sprachniveau; }
            set { sprachniveau = value; }
        }

        [System.Text.Json.Serialization.JsonPropertyName("isced")]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Isced
        {
            get { return isced; }
            set { isced = value; }
        }

        [System.Text.Json.Serialization.JsonPropertyName("kostenbeitragszahler")]
        public bool Kostenbeitragszahler
        {
            get { return kostenbeitragszahler; }
            set { kostenbeitragszahler = value; }
        }

        [System.Text.Json.Serialization.JsonPropertyName("beschaeftigungsart")]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Beschaeftigungsart
        {
            get { return beschaeftigungsart; }
            set { beschaeftigungsart = value; }
        }

        [System.Text.Json.Serialization.JsonPropertyName("geburtsdatum")]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        [System.Text.Json.Serialization.JsonConverter(typeof(DateFormatConverter))]
        public System.DateTimeOffset Geburtsdatum
        {
            get { return geburtsdatum; }
            set { geburtsdatum = value; }
        }

        [System.Text.Json.Serialization.JsonPropertyName("anmeldedatum")]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        [System.Text.Json.Serialization.JsonConverter(typeof(DateFormatConverter))]
        public System.DateTimeOffset Anmeldedatum
        {
            get { return anmeldedatum; }
            set { anmeldedatum = value; }
        }

        private System.Collections.Generic.IDictionary<string, object> _additionalProperties;

        [System.Text.Json.Serialization.JsonExtensionData]
        public System.Collections.Generic.IDictionary<string, object> AdditionalProperties
        {
            get { return _additionalProperties ?? (_additionalProperties = new System.Collections.Generic.Dictionary<string, object>()); }
            set { _additionalProperties = value; }
        }

        /// <inheritdoc />
        public override string ToString()
        {
            var sb = new System.Text.StringBuilder();
            sb.Append("TeilnehmerCreate");
            sb.Append(" { ");
            if (PrintMembers(sb))
                sb.Append(' ');
            sb.Append('}');
            return sb.ToString();
        }

        /// <returns>True when any members were printed to <paramref name="builder" />, false otherwise.</returns>
        protected virtual bool PrintMembers(System.Text.StringBuilder builder)
        {
            System.Runtime.CompilerServices.RuntimeHelpers.EnsureSufficientExecutionStack();

            builder.Append("Pkz = ");
            builder.Append((object?)Pkz);
            builder.Append(", Kundennummer = ");
            builder.Append((object?)Kundennummer);
            builder.Append(", Name = ");
            builder.Append((object?)Name);
            builder.Append(", Vorname = ");
            builder.Append((object?)Vorname);
            builder.Append(", Berechtigungskennung = ");
            builder.Append((object?)Berechtigungskennung);
            builder.Append(", Berechtigung = ");
            builder.Append((object?)Berechtigung);
            builder.Append(", Sprachniveau = ");
            builder.Append((object?)Sprachniveau);
            builder.Append(", Isced = ");
            builder.Append((object?)Isced);
            builder.Append(", Kostenbeitragszahler = ");
            builder.Append(Kostenbeitragszahler);
            builder.Append(", Beschaeftigungsart = ");
            builder.Append((object?)Beschaeftigungsart);
            builder.Append(", Geburtsdatum = ");
            builder.Append(Geburtsdatum);
            builder.Append(", Anmeldedatum = ");
            builder.Append(Anmeldedatum);
            builder.Append(", AdditionalProperties = ");
            builder.Append((object?)AdditionalProperties);

            return true;
        }

        /// <inheritdoc />
        public override int GetHashCode()
            => ((((((((((((System.Collections.Generic.EqualityComparer<System.Type>.Default.GetHashCode(EqualityContract) * -1521134295 + System.Collections.Generic.EqualityComparer<string>.Default.GetHashCode(pkz)) * -1521134295 + System.Collections.Generic.EqualityComparer<string>.Default.GetHashCode(kundennummer)) * -1521134295 + System.Collections.Generic.EqualityComparer<string>.Default.GetHashCode(name)) * -1521134295 + System.Collections.Generic.EqualityComparer<string>.Default.GetHashCode(vorname)) * -1521134295 + System.Collections.Generic.EqualityComparer<string>.Default.GetHashCode(berechtigungskennung)) * -1521134295 + System.Collections.Generic.EqualityComparer<string>.Default.GetHashCode(berechtigung)) * -1521134295 + System.Collections.Generic.EqualityComparer<string>.Default.GetHashCode(sprachniveau)) * -1521134295 + System.Collections.Generic.EqualityComparer<string>.Default.GetHashCode(isced)) * -1521134295 + System.Collections.Generic.EqualityComparer<bool>.Default.GetHashCode(kostenbeitragszahler)) * -1521134295 + System.Collections.Generic.EqualityComparer<string>.Default.GetHashCode(beschaeftigungsart)) * -1521134295 + System.Collections.Generic.EqualityComparer<System.DateTimeOffset>.Default.GetHashCode(geburtsdatum)) * -1521134295 + System.Collections.Generic.EqualityComparer<System.DateTimeOffset>.Default.GetHashCode(anmeldedatum)) * -1521134295 + System.Collections.Generic.EqualityComparer<System.Collections.Generic.IDictionary<string, object>>.Default.GetHashCode(_additionalProperties);

        /// <inheritdoc />
        public virtual bool Equals(TeilnehmerCreate? other)
            => (object)this == other || (
          other is not null &&
          EqualityContract == other.EqualityContract &&
          System.Collections.Generic.EqualityComparer<string>.Default.Equals(pkz, other.pkz) &&
          System.Collections.Generic.EqualityComparer<string>.Default.Equals(kundennummer, other.kundennummer) &&
          System.Collections.Generic.EqualityComparer<string>.Default.Equals(name, other.name) &&
          System.Collections.Generic.EqualityComparer<string>.Default.Equals(vorname, other.vorname) &&
          System.Collections.Generic.EqualityComparer<string>.Default.Equals(berechtigungskennung, other.berechtigungskennung) &&
          System.Collections.Generic.EqualityComparer<string>.Default.Equals(berechtigung, other.berechtigung) &&
          System.Collections.Generic.EqualityComparer<string>.Default.Equals(sprachniveau, other.sprachniveau) &&
          System.Collections.Generic.EqualityComparer<string>.Default.Equals(isced, other.isced) &&
          System.Collections.Generic.EqualityComparer<bool>.Default.Equals(kostenbeitragszahler, other.kostenbeitragszahler) &&
          System.Collections.Generic.EqualityComparer<string>.Default.Equals(beschaeftigungsart, other.beschaeftigungsart) &&
          System.Collections.Generic.EqualityComparer<System.DateTimeOffset>.Default.Equals(geburtsdatum, other.geburtsdatum) &&
          System.Collections.Generic.EqualityComparer<System.DateTimeOffset>.Default.Equals(anmeldedatum, other.anmeldedatum) &&
          System.Collections.Generic.EqualityComparer<System.Collections.Generic.IDictionary<string, object>>.Default.Equals(_additionalProperties, other._additionalProperties)
        );

        /// <inheritdoc />
        protected TeilnehmerCreate(TeilnehmerCreate original)
        {
            pkz = original.pkz;
            kundennummer = original.kundennummer;
            name = original.name;
            vorname = original.vorname;
            berechtigungskennung = original.berechtigungskennung;
            berechtigung = original.berechtigung;
            sprachniveau = original.sprachniveau;
            isced = original.isced;
            kostenbeitragszahler = original.kostenbeitragszahler;
            beschaeftigungsart = original.beschaeftigungsart;
            geburtsdatum = original.geburtsdatum;
            anmeldedatum = original.anmeldedatum;
            _additionalProperties = original._additionalProperties;
        }

        /// <summary>Initializes a new instance of <see cref="TeilnehmerCreate" />.</summary>
        public TeilnehmerCreate()
        {
        }
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.6.3.0 (NJsonSchema v11.5.2.0 (Newtonsoft.Json v13.0.0.0))")]
    public record BesonderheitCreateResponse : System.IEquatable<BesonderheitCreateResponse>
    {
        private int besonderheit_id;

        protected virtual System.Type EqualityContract => typeof(BesonderheitCreateResponse);

        [System.Text.Json.Serialization.JsonPropertyName("besonderheit_id")]
        public int Besonderheit_id
        {
            get { return besonderheit_id; }
            set { besonderheit_id = value; }
        }

        private System.Collections.Generic.IDictionary<string, object> _additionalProperties;

        [System.Text.Json.Serialization.JsonExtensionData]
        public System.Collections.Generic.IDictionary<string, object> AdditionalProperties
        {
            get { return _additionalProperties ?? (_additionalProperties = new System.Collections.Generic.Dictionary<string, object>()); }
            set { _additionalProperties = value; }
        }

        /// <inheritdoc />
        public override string ToString()
        {
            var sb = new System.Text.StringBuilder();
            sb.Append("BesonderheitCreateResponse");
            sb.Append(" { ");
            if (PrintMembers(sb))
                sb.Append(' ');
            sb.Append('}');
            return sb.ToString();
        }

        /// <returns>True when any members were printed to <paramref name="builder" />, false otherwise.</returns>
        protected virtual bool PrintMembers(System.Text.StringBuilder builder)
        {
            System.Runtime.CompilerServices.RuntimeHelpers.EnsureSufficientExecutionStack();

            builder.Append("Besonderheit_id = ");
            builder.Append(Besonderheit_id);
            builder.Append(", AdditionalProperties = ");
            builder.Append((object?)AdditionalProperties);

            return true;
        }

        /// <inheritdoc />
        public override int GetHashCode()
            => (System.Collections.Generic.EqualityComparer<System.Type>.Default.GetHashCode(EqualityContract) * -1521134295 + System.Collections.Generic.EqualityComparer<int>.Default.GetHashCode(besonderheit_id)) * -1521134295 + System.Collections.Generic.EqualityComparer<System.Collections.Generic.IDictionary<string, object>>.Default.GetHashCode(_additionalProperties);

        /// <inheritdoc />
        public virtual bool Equals(BesonderheitCreateResponse? other)
            => (object)this == other || (
          other is not null &&
          EqualityContract == other.EqualityContract &&
          System.Collections.Generic.EqualityComparer<int>.Default.Equals(besonderheit_id, other.besonderheit_id) &&
          System.Collections.Generic.EqualityComparer<System.Collections.Generic.IDictionary<string, object>>.Default.Equals(_additionalProperties, other._additionalProperties)
        );

        /// <inheritdoc />
        protected BesonderheitCreateResponse(BesonderheitCreateResponse original)
        {
            besonderheit_id = original.besonderheit_id;
            _additionalProperties = original._additionalProperties;
        }

        /// <summary>Initializes a new instance of <see cref="BesonderheitCreateResponse" />.</summary>
        public BesonderheitCreateResponse()
        {
        }
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.6.3.0 (NJsonSchema v11.5.2.0 (Newtonsoft.Json v13.0.0.0))")]
    public record BesonderheitCreate : System.IEquatable<BesonderheitCreate>
    {
        private System.DateTimeOffset datum;
        private string besonderheit;

        protected virtual System.Type EqualityContract => typeof(BesonderheitCreate);

        [System.Text.Json.Serialization.JsonPropertyName("datum")]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        [System.Text.Json.Serialization.JsonConverter(typeof(DateFormatConverter))]
        public System.DateTimeOffset Datum
        {
            get { return datum; }
            set { datum = value; }
        }

        [System.Text.Json.Serialization.JsonPropertyName("besonderheit")]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Besonderheit
        {
            get { return besonderheit; }
            set { besonderheit = value; }
        }

        private System.Collections.Generic.IDictionary<string, object> _additionalProperties;

        [System.Text.Json.Serialization.JsonExtensionData]
        public System.Collections.Generic.IDictionary<string, object> AdditionalProperties
        {
            get { return _additionalProperties ?? (_additionalProperties = new System.Collections.Generic.Dictionary<string, object>()); }
            set { _additionalProperties = value; }
        }

        /// <inheritdoc />
        public override string ToString()
        {
            var sb = new System.Text.StringBuilder();
            sb.Append("BesonderheitCreate");
            sb.Append(" { ");
            if (PrintMembers(sb))
                sb.Append(' ');
            sb.Append('}');
            return sb.ToString();
        }

        /// <returns>True when any members were printed to <paramref name="builder" />, false otherwise.</returns>
        protected virtual bool PrintMembers(System.Text.StringBuilder builder)
        {
            System.Runtime.CompilerServices.RuntimeHelpers.EnsureSufficientExecutionStack();

            builder.Append("Datum = ");
            builder.Append(Datum);
            builder.Append(", Besonderheit = ");
            builder.Append((object?)Besonderheit);
            builder.Append(", AdditionalProperties = ");
            builder.Append((object?)AdditionalProperties);

            return true;
        }

        /// <inheritdoc />
        public override int GetHashCode()
            => ((System.Collections.Generic.EqualityComparer<System.Type>.Default.GetHashCode(EqualityContract) * -1521134295 + System.Collections.Generic.EqualityComparer<System.DateTimeOffset>.Default.GetHashCode(datum)) * -1521134295 + System.Collections.Generic.EqualityComparer<string>.Default.GetHashCode(besonderheit)) * -1521134295 + System.Collections.Generic.EqualityComparer<System.Collections.Generic.IDictionary<string, object>>.Default.GetHashCode(_additionalProperties);

        /// <inheritdoc />
        public virtual bool Equals(BesonderheitCreate? other)
            => (object)this == other || (
          other is not null &&
          EqualityContract == other.EqualityContract &&
          System.Collections.Generic.EqualityComparer<System.DateTimeOffset>.Default.Equals(datum, other.datum) &&
          System.Collections.Generic.EqualityComparer<string>.Default.Equals(besonderheit, other.besonderheit) &&
          System.Collections.Generic.EqualityComparer<System.Collections.Generic.IDictionary<string, object>>.Default.Equals(_additionalProperties, other._additionalProperties)
        );

        /// <inheritdoc />
        protected BesonderheitCreate(BesonderheitCreate original)
        {
            datum = original.datum;
            besonderheit = original.besonderheit;
            _additionalProperties = original._additionalProperties;
        }

        /// <summary>Initializes a new instance of <see cref="BesonderheitCreate" />.</summary>
        public BesonderheitCreate()
        {
        }
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.6.3.0 (NJsonSchema v11.5.2.0 (Newtonsoft.Json v13.0.0.0))")]
    public record DokumentCreateResponse : System.IEquatable<DokumentCreateResponse>
    {
        private string id;

        protected virtual System.Type EqualityContract => typeof(DokumentCreateResponse);

        [System.Text.Json.Serialization.JsonPropertyName("id")]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Id
        {
            get { return id; }
            set { id = value; }
        }

        private System.Collections.Generic.IDictionary<string, object> _additionalProperties;

        [System.Text.Json.Serialization.JsonExtensionData]
        public System.Collections.Generic.IDictionary<string, object> AdditionalProperties
        {
            get { return _additionalProperties ?? (_additionalProperties = new System.Collections.Generic.Dictionary<string, object>()); }
            set { _additionalProperties = value; }
        }

        /// <inheritdoc />
        public override string ToString()
        {
            var sb = new System.Text.StringBuilder();
            sb.Append("DokumentCreateResponse");
            sb.Append(" { ");
            if (PrintMembers(sb))
                sb.Append(' ');
            sb.Append('}');
            return sb.ToString();
        }

        /// <returns>True when any members were printed to <paramref name="builder" />, false otherwise.</returns>
        protected virtual bool PrintMembers(System.Text.StringBuilder builder)
        {
            System.Runtime.CompilerServices.RuntimeHelpers.EnsureSufficientExecutionStack();

            builder.Append("Id = ");
            builder.Append((object?)Id);
            builder.Append(", AdditionalProperties = ");
            builder.Append((object?)AdditionalProperties);

            return true;
        }

        /// <inheritdoc />
        public override int GetHashCode()
            => (System.Collections.Generic.EqualityComparer<System.Type>.Default.GetHashCode(EqualityContract) * -1521134295 + System.Collections.Generic.EqualityComparer<string>.Default.GetHashCode(id)) * -1521134295 + System.Collections.Generic.EqualityComparer<System.Collections.Generic.IDictionary<string, object>>.Default.GetHashCode(_additionalProperties);

        /// <inheritdoc />
        public virtual bool Equals(DokumentCreateResponse? other)
            => (object)this == other || (
          other is not null &&
          EqualityContract == other.EqualityContract &&
          System.Collections.Generic.EqualityComparer<string>.Default.Equals(id, other.id) &&
          System.Collections.Generic.EqualityComparer<System.Collections.Generic.IDictionary<string, object>>.Default.Equals(_additionalProperties, other._additionalProperties)
        );

        /// <inheritdoc />
        protected DokumentCreateResponse(DokumentCreateResponse original)
        {
            id = original.id;
            _additionalProperties = original._additionalProperties;
        }

        /// <summary>Initializes a new instance of <see cref="DokumentCreateResponse" />.</summary>
        public DokumentCreateResponse()
        {
        }
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.6.3.0 (NJsonSchema v11.5.2.0 (Newtonsoft.Json v13.0.0.0))")]
    public record DokumentCreate : System.IEquatable<DokumentCreate>
    {
        private string original_dateiname;
        private byte[] data;
        private string dokument_typ;

        protected virtual System.Type EqualityContract => typeof(DokumentCreate);

        [System.Text.Json.Serialization.JsonPropertyName("original_dateiname")]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Original_dateiname
        {
            get { return original_dateiname; }
            set { original_dateiname = value; }
        }

        /// <summary>
        /// Dokument als base64-codierter String
        /// </summary>
        [System.Text.Json.Serialization.JsonPropertyName("data")]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        [System.ComponentModel.DataAnnotations.StringLength(838900)]
        public byte[] Data
        {
            get { return data; }
            set { data = value; }
        }

        [System.Text.Json.Serialization.JsonPropertyName("dokument_typ")]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Dokument_typ
        {
            get { return dokument_typ; }
            set { dokument_typ = value; }
        }

        private System.Collections.Generic.IDictionary<string, object> _additionalProperties;

        [System.Text.Json.Serialization.JsonExtensionData]
        public System.Collections.Generic.IDictionary<string, object> AdditionalProperties
        {
            get { return _additionalProperties ?? (_additionalProperties = new System.Collections.Generic.Dictionary<string, object>()); }
            set { _additionalProperties = value; }
        }

        /// <inheritdoc />
        public override string ToString()
        {
            var sb = new System.Text.StringBuilder();
            sb.Append("DokumentCreate");
            sb.Append(" { ");
            if (PrintMembers(sb))
                sb.Append(' ');
            sb.Append('}');
            return sb.ToString();
        }

        /// <returns>True when any members were printed to <paramref name="builder" />, false otherwise.</returns>
        protected virtual bool PrintMembers(System.Text.StringBuilder builder)
        {
            System.Runtime.CompilerServices.RuntimeHelpers.EnsureSufficientExecutionStack();

            builder.Append("Original_dateiname = ");
            builder.Append((object?)Original_dateiname);
            builder.Append(", Data = ");
            builder.Append((object?)Data);
            builder.Append(", Dokument_typ = ");
            builder.Append((object?)Dokument_typ);
            builder.Append(", AdditionalProperties = ");
            builder.Append((object?)AdditionalProperties);

            return true;
        }

        /// <inheritdoc />
        public override int GetHashCode()
            => (((System.Collections.Generic.EqualityComparer<System.Type>.Default.GetHashCode(EqualityContract) * -1521134295 + System.Collections.Generic.EqualityComparer<string>.Default.GetHashCode(original_dateiname)) * -1521134295 + System.Collections.Generic.EqualityComparer<byte[]>.Default.GetHashCode(data)) * -1521134295 + System.Collections.Generic.EqualityComparer<string>.Default.GetHashCode(dokument_typ)) * -1521134295 + System.Collections.Generic.EqualityComparer<System.Collections.Generic.IDictionary<string, object>>.Default.GetHashCode(_additionalProperties);

        /// <inheritdoc />
        public virtual bool Equals(DokumentCreate? other)
            => (object)this == other || (
          other is not null &&
          EqualityContract == other.EqualityContract &&
          System.Collections.Generic.EqualityComparer<string>.Default.Equals(original_dateiname, other.original_dateiname) &&
          System.Collections.Generic.EqualityComparer<byte[]>.Default.Equals(data, other.data) &&
          System.Collections.Generic.EqualityComparer<string>.Default.Equals(dokument_typ, other.dokument_typ) &&
          System.Collections.Generic.EqualityComparer<System.Collections.Generic.IDictionary<string, object>>.Default.Equals(_additionalProperties, other._additionalProperties)
        );

        /// <inheritdoc />
        protected DokumentCreate(DokumentCreate original)
        {
            original_dateiname = original.original_dateiname;
            data = original.data;
            dokument_typ = original.dokument_typ;
            _additionalProperties = original._additionalProperties;
        }

        /// <summary>Initializes a new instance of <see cref="DokumentCreate" />.</summary>
        public DokumentCreate()
        {
        }
    }
}
