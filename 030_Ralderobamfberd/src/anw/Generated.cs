namespace Raldero.bamf.berd.anw
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "14.6.3.0 (NJsonSchema v11.5.2.0 (Newtonsoft.Json v13.0.0.0))")]
    public record AnwesenheitenTeilnehmerCreateOrUpdate
    {
        private System.Collections.Generic.ICollection<Raldero.bamf.berd.anw.AnwesenheitTeilnehmerCreateOrUpdate>? _anwesenheiten;
        private System.Collections.Generic.IDictionary<string, object?>? _additionalProperties;

        /// <summary>Anwesenheiten für Teilnehmende</summary>
        [System.Text.Json.Serialization.JsonPropertyName("anwesenheiten")]
        [System.ComponentModel.DataAnnotations.Required]
        public System.Collections.Generic.ICollection<Raldero.bamf.berd.anw.AnwesenheitTeilnehmerCreateOrUpdate>? Anwesenheiten
        {
            get { return _anwesenheiten; }
            set { _anwesenheiten = value; }
        }

        [System.Text.Json.Serialization.JsonExtensionData]
        public System.Collections.Generic.IDictionary<string, object?> AdditionalProperties
        {
            get { return _additionalProperties ?? (_additionalProperties = new System.Collections.Generic.Dictionary<string, object?>()); }
            set { _additionalProperties = value; }
        }

        public AnwesenheitenTeilnehmerCreateOrUpdate()
        {
            _anwesenheiten = new System.Collections.ObjectModel.Collection<Raldero.bamf.berd.anw.AnwesenheitTeilnehmerCreateOrUpdate>();
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "14.6.3.0 (NJsonSchema v11.5.2.0 (Newtonsoft.Json v13.0.0.0))")]
    public record AnwesenheitLehrkraftCreateOrUpdate
    {
        private string _name;
        private string _vorname;
        private System.DateTimeOffset _geburtsdatum;
        private string _art;
        private string? _montag;
        private string? _dienstag;
        private string? _mittwoch;
        private string? _donnerstag;
        private string? _freitag;
        private string? _samstag;
        private System.Collections.Generic.IDictionary<string, object?>? _additionalProperties;

        /// <summary>Familienname der Lehrkraft</summary>
        [System.Text.Json.Serialization.JsonPropertyName("name")]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>Vorname der Lehrkraft</summary>
        [System.Text.Json.Serialization.JsonPropertyName("vorname")]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Vorname
        {
            get { return _vorname; }
            set { _vorname = value; }
        }

        /// <summary>Geburtsdatum der Lehrkraft (Beispiel: 2025-07-21)</summary>
        [System.Text.Json.Serialization.JsonPropertyName("geburtsdatum")]
        [System.Text.Json.Serialization.JsonConverter(typeof(Raldero.bamf.berd.anw.DateFormatConverter))]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public System.DateTimeOffset Geburtsdatum
        {
            get { return _geburtsdatum; }
            set { _geburtsdatum = value; }
        }

        /// <summary>Beschreibung, ob die Lehrkraft selbstständig oder fest angestellt arbeitet. Der Wert muss aus der Liste der verfügbaren Arbeitsarten gewäljt werden.</summary>
        [System.Text.Json.Serialization.JsonPropertyName("art")]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Art
        {
            get { return _art; }
            set { _art = value; }
        }

        /// <summary>Stundenangabe des Montag-Termins oder keine Angabe, sofern nicht vorhanden (Beispiel 9-12 Uhr, 1 Stunde Pause, 13-15:30 Uhr).</summary>
        [System.Text.Json.Serialization.JsonPropertyName("montag")]
        public string? Montag
        {
            get { return _montag; }
            set { _montag = value; }
        }

        /// <summary>Stundenangabe des Dienstag-Termins oder keine Angabe, sofern nicht vorhanden (Beispiel 9-12 Uhr, 1 Stunde Pause, 13-15:30 Uhr).</summary>
        [System.Text.Json.Serialization.JsonPropertyName("dienstag")]
        public string? Dienstag
        {
            get { return _dienstag; }
            set { _dienstag = value; }
        }

        /// <summary>Stundenangabe des Mittwoch-Termins oder keine Angabe, sofern nicht vorhanden (Beispiel 9-12 Uhr, 1 Stunde Pause, 13-15:30 Uhr).</summary>
        [System.Text.Json.Serialization.JsonPropertyName("mittwoch")]
        public string? Mittwoch
        {
            get { return _mittwoch; }
            set { _mittwoch = value; }
        }

        /// <summary>Stundenangabe des Donnerstag-Termins oder keine Angabe, sofern nicht vorhanden (Beispiel 9-12 Uhr, 1 Stunde Pause, 13-15:30 Uhr).</summary>
        [System.Text.Json.Serialization.JsonPropertyName("donnerstag")]
        public string? Donnerstag
        {
            get { return _donnerstag; }
            set { _donnerstag = value; }
        }

        /// <summary>Stundenangabe des Freitag-Termins oder keine Angabe, sofern nicht vorhanden (Beispiel 9-12 Uhr, 1 Stunde Pause, 13-15:30 Uhr).</summary>
        [System.Text.Json.Serialization.JsonPropertyName("freitag")]
        public string? Freitag
        {
            get { return _freitag; }
            set { _freitag = value; }
        }

        /// <summary>Stundenangabe des Samstag-Termins oder keine Angabe, sofern nicht vorhanden (Beispiel 9-12 Uhr, 1 Stunde Pause, 13-15:30 Uhr).</summary>
        [System.Text.Json.Serialization.JsonPropertyName("samstag")]
        public string? Samstag
        {
            get { return _samstag; }
            set { _samstag = value; }
        }

        [System.Text.Json.Serialization.JsonExtensionData]
        public System.Collections.Generic.IDictionary<string, object?> AdditionalProperties
        {
            get { return _additionalProperties ?? (_additionalProperties = new System.Collections.Generic.Dictionary<string, object?>()); }
            set { _additionalProperties = value; }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "14.6.3.0 (NJsonSchema v11.5.2.0 (Newtonsoft.Json v13.0.0.0))")]
    public record AnwesenheitenLehrkraefteCreateOrUpdate
    {
        private System.Collections.Generic.ICollection<Raldero.bamf.berd.anw.AnwesenheitLehrkraftCreateOrUpdate>? _anwesenheiten;
        private System.Collections.Generic.IDictionary<string, object?>? _additionalProperties;

        /// <summary>Anwesenheitsangaben der Lehrkräfte</summary>
        [System.Text.Json.Serialization.JsonPropertyName("anwesenheiten")]
        [System.ComponentModel.DataAnnotations.Required]
        public System.Collections.Generic.ICollection<Raldero.bamf.berd.anw.AnwesenheitLehrkraftCreateOrUpdate>? Anwesenheiten
        {
            get { return _anwesenheiten; }
            set { _anwesenheiten = value; }
        }

        [System.Text.Json.Serialization.JsonExtensionData]
        public System.Collections.Generic.IDictionary<string, object?> AdditionalProperties
        {
            get { return _additionalProperties ?? (_additionalProperties = new System.Collections.Generic.Dictionary<string, object?>()); }
            set { _additionalProperties = value; }
        }

        public AnwesenheitenLehrkraefteCreateOrUpdate()
        {
            _anwesenheiten = new System.Collections.ObjectModel.Collection<Raldero.bamf.berd.anw.AnwesenheitLehrkraftCreateOrUpdate>();
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "14.6.3.0 (NJsonSchema v11.5.2.0 (Newtonsoft.Json v13.0.0.0))")]
    public record DokumentMetaDataDto
    {
        private System.DateTimeOffset _erstellt_am;
        private string _dateiname;
        private string _id;
        private string _besitzer;
        private System.Collections.Generic.IDictionary<string, object?>? _additionalProperties;

        /// <summary>Gibt das Datum an, an dem das Dokument erstellt wurde</summary>
        [System.Text.Json.Serialization.JsonPropertyName("erstellt_am")]
        public System.DateTimeOffset Erstellt_am
        {
            get { return _erstellt_am; }
            set { _erstellt_am = value; }
        }

        /// <summary>Der ursprüngliche Dateiname des Dokument</summary>
        [System.Text.Json.Serialization.JsonPropertyName("dateiname")]
        public string Dateiname
        {
            get { return _dateiname; }
            set { _dateiname = value; }
        }

        /// <summary>Eindeutige ID des Dokuments.</summary>
        [System.Text.Json.Serialization.JsonPropertyName("id")]
        public string Id
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>Gruppe, welcher dieses Dokument zugeordnet ist.</summary>
        [System.Text.Json.Serialization.JsonPropertyName("besitzer")]
        public string Besitzer
        {
            get { return _besitzer; }
            set { _besitzer = value; }
        }

        [System.Text.Json.Serialization.JsonExtensionData]
        public System.Collections.Generic.IDictionary<string, object?> AdditionalProperties
        {
            get { return _additionalProperties ?? (_additionalProperties = new System.Collections.Generic.Dictionary<string, object?>()); }
            set { _additionalProperties = value; }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "14.6.3.0 (NJsonSchema v11.5.2.0 (Newtonsoft.Json v13.0.0.0))")]
    public record UnterschriftenverprobungDokumentCreate
    {
        private string _dateiname;
        private byte[] _data;
        private System.Collections.Generic.IDictionary<string, object?>? _additionalProperties;

        /// <summary>Der Dateiname, welcher für das Dokument vergeben wird. Dieser Name wird zusätzlich mit einer UUID versehen, um jegliche Namenskollisionen zu verhindern.
        ///Der ursprünglich hochgeladene Dateiname kann über den GET-Endpoint aus dem Dokumentenmetadaten abgerufen werden.</summary>
        [System.Text.Json.Serialization.JsonPropertyName("dateiname")]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Dateiname
        {
            get { return _dateiname; }
            set { _dateiname = value; }
        }

        /// <summary>Binärkodierte Daten des Dokumentes. Neben Word werden Sonderformatierungen wie TIF, JPG, PNG, etc. unterstützt. 
        ///Diese werden bei der Unterschriftenverprobung in das GER Dokument eingebunden, sofern vorhanden.</summary>
        [System.Text.Json.Serialization.JsonPropertyName("data")]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public byte[] Data
        {
            get { return _data; }
            set { _data = value; }
        }

        [System.Text.Json.Serialization.JsonExtensionData]
        public System.Collections.Generic.IDictionary<string, object?> AdditionalProperties
        {
            get { return _additionalProperties ?? (_additionalProperties = new System.Collections.Generic.Dictionary<string, object?>()); }
            set { _additionalProperties = value; }
        }
    }
}
