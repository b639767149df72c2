/*
 * Resolves a Berufsfeld id into its display name and loads the entity lazily the first time the
 * text is needed. A token built with an id keeps it in BerufsfeldId. GetValue calls LoadData with
 * that id only while no entity is cached, and ToString and GetListItemDisplayText both wait
 * synchronously on GetValue.
 */
using Microsoft.EntityFrameworkCore;
using Raldero.Infrastructure.Helpers;
using Raldero.Types.Attributes;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Raldero.Tokens.TokenModel
{
    /// <summary>
    /// Zeigt an, in welcher Sparten eine Stelle angeboten wird.
    /// </summary>
    [DataType("Berufsfeld", "Berufsfelder")]
    public class BerufsfeldToken : TokenBase, ISupportsListToken
    {
        #region Fields

        private int? BerufsfeldId;
        private Priletra.life.data.EntityClasses.Berufsfelder Berufsfeld;

        #endregion

        #region Constructors

        public BerufsfeldToken(Tokenizer Tokenizer) : base(Tokenizer)
        {
        }

        public BerufsfeldToken(Tokenizer Tokenizer, int? BerufsfeldId) : this(Tokenizer)
        {
            this.BerufsfeldId = BerufsfeldId;
        }
        #endregion

        #region Properties

        [DontShowInReport]
        public override string PrimaryTokenname
        {
            get { return "Berufsfeld"; }
        }

        [DontShowInReport]
        public override ReferenceType PrimaryKeyType { get; set; } = ReferenceType.None;
        [DontShowInReport]
        public override bool SupportsLoadData => false;
        [DontShowInReport]
        public override bool IsRootToken => false;
        #endregion

        #region Methods

        public override async Task LoadData(object PrimaryKey)
        {
            await using (var db = Tokenizer.NewDataContext.Invoke())
            {
                // PrimaryKey must be a boxed int, or the cast throws. Deleted entries are filtered
                // out, and SingleOrDefaultAsync leaves Berufsfeld null when no row matches.
                var Query = db.Berufsfelder.Where(x => x.ID == (int)PrimaryKey && x.TechDaten.Geloescht == false);
                this.Berufsfeld = await Query.AsNoTracking().SingleOrDefaultAsync();
            }
        }

        /// <summary>
        /// Gibt den Inhalt zurück.
        /// </summary>
        public async Task<string> GetValue()
        {
            // A token without an id returns null without touching the database.
            if (Berufsfeld is null && BerufsfeldId.HasValue)
            {
                await LoadData(BerufsfeldId.Value);
            }
            return this.Berufsfeld?.Bezeichnung;
        }

        public override string ToString()
        {
            // Blocks the calling thread until GetValue, including any load it starts, has
            // completed.
            return AsyncHelper.RunSync(GetValue);
        }

        public string GetListItemDisplayText()
        {
            return this.ToString();
        }
        #endregion
    }
}
