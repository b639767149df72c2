namespace Raldero.bamf.berd.kurse {
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.6.3.0 (NJsonSchema v11.5.2.0 (Newtonsoft.Json v13.0.0.0))")]
    public record Zpe
    {
        private int _id;

        private string _pkz;

        private string _pruefungsversuch;

        private System.DateTimeOffset _pruefungsdatum;

        private string _ergebnis;

        private bool _uebermittelt;

        private int _lesen;

        private int _hoeren;

        private int _schreiben;

        private int _sprechen;

        private int _gesamt;

        private System.Collections.Generic.IDictionary<string, object> _additionalProperties;

        [System.Text.Json.Serialization.JsonPropertyName("id")]
        public int Id
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
            }
        }

        [System.Text.Json.Serialization.JsonPropertyName("pkz")]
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

        [System.Text.Json.Serialization.JsonPropertyName("pruefungsversuch")]
        public string Pruefungsversuch
        {
            get
            {
                return _pruefungsversuch;
            }
            set
            {
                _pruefungsversuch = value;
            }
        }

        [System.Text.Json.Serialization.JsonPropertyName("pruefungsdatum")]
        [System.Text.Json.Serialization.JsonConverter(typeof(DateFormatConverter))]
        public System.DateTimeOffset Pruefungsdatum
        {
            get
            {
                return _pruefungsdatum;
            }
            set
            {
                _pruefungsdatum = value;
            }
        }

        [System.Text.Json.Serialization.JsonPropertyName("ergebnis")]
        [System.ComponentModel.DataAnnotations.RegularExpression("^(BESTANDEN|NICHT_BESTANDEN|ENTSCHULDIGT|UNENTSCHULDIGT)$")]
        public string Ergebnis
        {
            get
            {
                return _ergebnis;
            }
            set
            {
                _ergebnis = value;
            }
        }

        [System.Text.Json.Serialization.JsonPropertyName("uebermittelt")]
        public bool Uebermittelt
        {
            get
            {
                return _uebermittelt;
            }
            set
            {
                _uebermittelt = value;
            }
        }

        [System.Text.Json.Serialization.JsonPropertyName("lesen")]
        [System.ComponentModel.DataAnnotations.Range(0, 100)]
        public int Lesen
        {
            get
            {
                return _lesen;
            }
            set
            {
                _lesen = value;
            }
        }

        [System.Text.Json.Serialization.JsonPropertyName("hoeren")]
        [System.ComponentModel.DataAnnotations.Range(0, 100)]
        public int Hoeren
        {
            get
            {
                return _hoeren;
            }
            set
            {
                _hoeren = value;
            }
        }

        [System.Text.Json.Serialization.JsonPropertyName("schreiben")]
        [System.ComponentModel.DataAnnotations.Range(0, 100)]
        public int Schreiben
        {
            get
            {
                return _schreiben;
            }
            set
            {
                _schreiben = value;
            }
        }

        [System.Text.Json.Serialization.JsonPropertyName("sprechen")]
        [System.ComponentModel.DataAnnotations.Range(0, 100)]
        public int Sprechen
        {
            get
            {
                return _sprechen;
            }
            set
            {
                _sprechen = value;
            }
        }

        [System.Text.Json.Serialization.JsonPropertyName("gesamt")]
        [System.ComponentModel.DataAnnotations.Range(0, 100)]
        public int Gesamt
        {
            get
            {
                return _gesamt;
            }
            set
            {
                _gesamt = value;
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
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.6.3.0 (NJsonSchema v11.5.2.0 (Newtonsoft.Json v13.0.0.0))")]
    public record ZpeList
    {
        private System.Collections.Generic.ICollection<Zpe> _zpe;

        private Pagination _paginationValue;

        private System.Collections.Generic.IDictionary<string, object> _additionalProperties;

        [System.Text.Json.Serialization.JsonPropertyName("zpe")]
        [System.ComponentModel.DataAnnotations.Required]
        public System.Collections.Generic.ICollection<Zpe> Zpe
        {
            get
            {
                return _zpe;
            }
            set
            {
                _zpe = value;
            }
        }

        [System.Text.Json.Serialization.JsonPropertyName("_pagination")]
        public Pagination _pagination
        {
            get
            {
                return _paginationValue;
            }
            set
            {
                _paginationValue = value;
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

        public ZpeList()
        {
            _zpe = new System.Collections.ObjectModel.Collection<Zpe>();
        }
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.6.3.0 (NJsonSchema v11.5.2.0 (Newtonsoft.Json v13.0.0.0))")]
    public record DokumentMetaResponse
    {
        private string _id;

        private string _originalDateiname;

        private string _dokumentTyp;

        private System.DateTimeOffset _erstelltAm;

        private System.Collections.Generic.IDictionary<string, object> _additionalProperties;

        [System.Text.Json.Serialization.JsonPropertyName("id")]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Id
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
            }
        }

        [System.Text.Json.Serialization.JsonPropertyName("original_dateiname")]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Original_dateiname
        {
            get
            {
                return _originalDateiname;
            }
            set
            {
                _originalDateiname = value;
            }
        }

        [System.Text.Json.Serialization.JsonPropertyName("dokument_typ")]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Dokument_typ
        {
            get
            {
                return _dokumentTyp;
            }
            set
            {
                _dokumentTyp = value;
            }
        }

        [System.Text.Json.Serialization.JsonPropertyName("erstellt_am")]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        [System.Text.Json.Serialization.JsonConverter(typeof(DateFormatConverter))]
        public System.DateTimeOffset Erstellt_am
        {
            get
            {
                return _erstelltAm;
            }
            set
            {
                _erstelltAm = value;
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
    }
}
