/*
 * Wraps one ProfilingTnErgebnisse1 record, the assessment for an analysis form, as a placeholder
 * token. It mirrors the overall assessment token, except that the competency is exposed as a full
 * KompetenzToken instead of a name. The record must be passed to the constructor, because LoadData
 * and Id throw NotSupportedException.
 */
using System;
using System.Threading.Tasks;

namespace Raldero.Tokens.TokenModel
{
    [DataType("SSA-Einschätzung", "SSA-Einschätzungen")]
    [Description("Hiermit können Einschätzung und Förderbedarf zum Analyseformular abrufen.")]
    public class ProfilingFormErgebnisToken : EntityTokenBase<Priletra.life.data.EntityClasses.ProfilingTnErgebnisse1>
    {
        public ProfilingFormErgebnisToken() : base() { }

        /// <summary>
        /// With a null record, every Entry?. property yields null or false, and ToString returns
        /// null.
        /// </summary>
        public ProfilingFormErgebnisToken(Tokenizer Tokenizer) : this(Tokenizer, null) { }

        public ProfilingFormErgebnisToken(Tokenizer Tokenizer, Priletra.life.data.EntityClasses.ProfilingTnErgebnisse1 Entry) : base(Tokenizer, Entry)
        {
            this.Entry = Entry;
        }

        public override string PrimaryTokenname => "ProfilingTnE1";
        public override ReferenceType PrimaryKeyType { get; set; }
        public override bool SupportsLoadData => false;

        public override Task LoadData(object PrimaryKey)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Returns the record's Name, or null when no record is set; it does not throw.
        /// </summary>
        public override string ToString()
        {
            return Entry?.Name;
        }

        [Description("Beinhaltet die Einschätzung zur Kompetenz")]
        public TextToken Einschätzung => new TextToken(Entry?.Bewertung);

        [Description("Beinhaltet den Förderbedarf, der sich aus der Einschätzung ergibt.")]
        public TextToken Förderbedarf => new TextToken(Entry?.Foerderbedarf);

        /// <summary>
        /// Both flags treat null, empty and whitespace-only text alike as absent, so "  " gives
        /// false.
        /// </summary>
        [Description("Gibt an, ob eine Einschätzung vorhanden ist.")]
        public BoolToken HatEinschätzung => new BoolToken(!string.IsNullOrWhiteSpace(Entry?.Bewertung));

        [Description("Gibt an, ob ein Förderbedarf vorhanden ist.")]
        public BoolToken HatFörderbedarf => new BoolToken(!string.IsNullOrWhiteSpace(Entry?.Foerderbedarf));

        /// <summary>
        /// Hands the related Kompetenz record to a KompetenzToken, so templates can read further
        /// into it; with no record the KompetenzToken gets null.
        /// </summary>
        [Description("Beinhaltet die Basiskompetenz bzw. Qualifizierungssequenz.")]
        public KompetenzToken Kompetenz => new(Tokenizer, Entry?.Kompetenz);

        /// <summary>
        /// Id is not available for this record type and throws NotSupportedException on access.
        /// </summary>
        [DirectoryVisibility(false, false)]
        public override ZahlToken<int> Id => throw new NotSupportedException();

        [DirectoryVisibility(false, false)]
        public override TechDatenToken DsInfo => new(Entry?.TechDaten);
    }
}
