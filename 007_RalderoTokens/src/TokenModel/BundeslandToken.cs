/*
 * Exposes a federal state's name, sports association number and key as sub-tokens and fetches the
 * Bundeslaender row on demand. The Land property serves the cached entity while its ID matches
 * PrimaryKeyInt. Otherwise, if a LandId is set, it runs LoadData synchronously, and LoadData
 * stores the id in PrimaryKey and replaces the cache. Every sub-token and ToString read through
 * Land, so the first access may hit the database.
 */
using Microsoft.EntityFrameworkCore;
using Raldero.Infrastructure.Helpers;
using Raldero.Types.Attributes;
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Versioning;
using System.Threading.Tasks;

namespace Raldero.Tokens.TokenModel
{
    /// <summary>
    /// Bundesland-Token
    /// </summary>
    [DataType("Bundesland", "Bundesländer")]
    public class BundeslandToken : TokenBase
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="BundeslandToken" /> class.
        /// </summary>
        /// <param name="Tokenizer">The Tokenizer object scans a template line for tokens</param>
        public BundeslandToken(Tokenizer Tokenizer) : base(Tokenizer)
        {
        }

        public BundeslandToken(Tokenizer Tokenizer, int? LandId) : this(Tokenizer)
        {
            this.LandId = LandId;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Cache filled only by LoadData; it may be null after a load that found nothing.
        /// </summary>
        Priletra.life.data.EntityClasses.Bundeslaender land;
        private int? LandId;

        private Priletra.life.data.EntityClasses.Bundeslaender Land
        {
            get
            {
                // Comparing the ID with PrimaryKeyInt stops a cached entity from being served once
                // the key no longer matches it.
                if (land is not null && land.ID == PrimaryKeyInt)
                {
                    return land;
                }

                if (LandId.HasValue)
                {
                    // Runs the async load on the thread pool and blocks until it ends. Without a
                    // LandId nothing is loaded, and the current cache, possibly null, is returned.
                    Task.Run(async () => await LoadData(LandId.Value)).Wait();
                }

                return land;
            }
        }

        [DontShowInReport]
        public override string PrimaryTokenname
        {
            get { return "Bundesland"; }
        }

        [DontShowInReport]
        public override ReferenceType PrimaryKeyType { get; set; } = ReferenceType.None;
        [DontShowInReport]
        public override bool SupportsLoadData => true;

        /// <summary>
        /// Gets a value indicating whether this token is the root of a token tree.
        /// </summary>
        [DontShowInReport]
        public override bool IsRootToken => false;

        [Description("Der offizielle Name des Bundeslandes.")]
        public TextToken Name => new(Land?.Name);

        [Description("Der Code, den der Landessportverband für das Bundesland verwendet.")]
        public ZahlToken<int> LsbNr => new(Land?.LsbNr);
        
        [Description("Der Schlüssel für das Bundesland, wie er bspw. bei Behörden verwendet wird, z.B. \"BY\" für Bayern.")]
        public TextToken Schlüssel => new(Land?.Schlüssel);

        #endregion

        #region Methods

        /// <summary>
        ///     Eigenschaften des Objektes.
        /// </summary>
        /// <param name="PrimaryKey"></param>
        /// <returns></returns>
        public override async Task LoadData(object PrimaryKey)
        {
            this.PrimaryKey = PrimaryKey;
            await using (var db = Tokenizer.NewDataContext.Invoke())
            {
                // PrimaryKey must box an int, or the cast throws; SingleOrDefaultAsync gives null
                // when the id is unknown.
                var Query = db.Bundeslaender.OfType<Priletra.life.data.EntityClasses.Bundeslaender>().Where(x => x.ID == (int)PrimaryKey);
                this.land = await Query.AsNoTracking().SingleOrDefaultAsync();
            }
        }

        public override string ToString()
        {
            return Land?.Name;
        }
        #endregion
    }
}
