/*
 * Exposes the extended properties of an AGH billing profile as report tokens. Three text tokens
 * read fields of the profile, and four lazy product tokens resolve product ids stored in the
 * profile. Each product getter keeps its own cached ProduktToken field and passes it to
 * LoadProductToken, which reuses that token while the id still matches and otherwise builds and
 * loads a new one synchronously. Data is inherited from the generic EnhancedPropsToken base, which
 * the constructors fill from a properties object, from a JSON string, or not at all.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using NLog;
using Raldero.Types.Attributes;
using Priletra.life.data.EnhancedProperties;

namespace Raldero.Tokens.TokenModel
{
    [DataType("Weitere Eigenschaften für eine AGH-Abrechnung", "AghAbrEigenschaften")]
    public class AghAbrEnhancedPropsToken : EnhancedPropsToken<AghAbrechnungEnhancedProperties>
    {
        [DontShowInReport]
        public override string PrimaryTokenname => "AGH-Abr.-Eigenschaften";
   
        public AghAbrEnhancedPropsToken(Tokenizer Tokenizer) : base(Tokenizer)
        {
        }

        public AghAbrEnhancedPropsToken(AghAbrechnungEnhancedProperties Properties, Tokenizer Tokenizer) : base(Properties, Tokenizer)
        {
        }

        public AghAbrEnhancedPropsToken(string JsonPropertyString, Tokenizer Tokenizer) : base(JsonPropertyString, Tokenizer)
        {
        }

        [Description("Der Kurzname des AGH-Abrechnungsprofils.")]
        public TextToken Profil => new(Data?.Profile.FieldName);

        [Description("Der Name des AGH-Abrechnungsprofils.")]
        public TextToken Profilname => new(Data?.Profile.Name);

        [Description("Eine Anmerkung zum AGH-Abrechnungsprofil.")]
        public TextToken Bemerkung => new(Data?.Profile.Note);

        private ProduktToken rt;

        [LazyLoading, Description("Das Produkt, das für die Darstellung der Fahrkosten verwendet wird.")]
        public ProduktToken ProduktFk
        {
            get
            {
                // The is-null test covers both a missing Data and a profile with no travel-cost
                // product id. In either case the getter returns null and leaves the cached field
                // as it was.
                if (Data?.Profile.ProduktFahrkostenId is null)
                {
                    return null;
                }
                // Writing the result back to rt keeps the loaded token, so a later read with the
                // same id returns that instance without another database load.
                return rt = LoadProductToken(rt, Data.Profile.ProduktFahrkostenId.Value);
            }
        }

        private ProduktToken ru;

        [LazyLoading, Description("Das Produkt, das für die Darstellung der Mehraufwandsentschädigung verwendet wird.")]
        public ProduktToken ProduktMaE
        {
            get
            {
                if (Data?.Profile.ProduktMaeId is null)
                {
                    return null;
                }
                return ru = LoadProductToken(ru, Data.Profile.ProduktMaeId.Value);
            }
        }

        private ProduktToken rv;

        [LazyLoading, Description("Das Produkt, das für die Darstellung der Maßnahmekostenpauschale verwendet wird.")]
        public ProduktToken ProduktMkp
        {
            get
            {
                if (Data?.Profile.ProduktMkpId is null)
                {
                    return null;
                }
                return rv = LoadProductToken(rv, Data.Profile.ProduktMkpId.Value);
            }
        }

        private ProduktToken rw;

        [LazyLoading, Description("Das Produkt, das für die Darstellung der Vorauszahlung verwendet wird.")]
        public ProduktToken ProduktVz
        {
            get
            {
                if (Data?.Profile.ProduktVzId is null)
                {
                    return null;
                }
                return rw = LoadProductToken(rw, Data.Profile.ProduktVzId.Value);
            }
        }

        /// <summary>
        /// The cache is matched by comparing PrimaryKeyInt with the requested id. If the cache
        /// holds product 12 and the profile now names 15, a fresh token is built and loaded.
        /// Task.Run(...).Wait() blocks the caller until LoadData completes, and a failure in the
        /// load surfaces wrapped in an AggregateException.
        /// </summary>
        private ProduktToken LoadProductToken(ProduktToken CacheObject, Int32 ProductId)
        {
            if (CacheObject != null && CacheObject.PrimaryKeyInt == ProductId)
            {
                return CacheObject;
            }

            CacheObject = new ProduktToken(Tokenizer);
            Task.Run(async () => await CacheObject.LoadData(ProductId)).Wait();
            return CacheObject;
        }
    }
}
