/*
 * Abstract base for tokens that wrap one database entity of type TEntity, which must derive from
 * CommonEntityBase. Subclasses supply the Id and DsInfo tokens. The base keeps the wrapped entity
 * in Entry, reports that data can be loaded by key and that the token is not a root token, and
 * gives list displays the token's own ToString text.
 */
using Raldero.Tokens.Abstract;
using Raldero.Tokens.Attributes;
using Priletra.life.data.EntityClasses;


using Raldero.Types.Attributes;

namespace Raldero.Tokens.TokenModel
{
    [DataType("Basis für einen Eintrag im Datenbestand")]
    public abstract class EntityTokenBase<TEntity> : TokenBase, ISupportsListToken
        where TEntity : CommonEntityBase
    {
        /// <summary>
        /// Die interne ID des Datensatzes.
        /// </summary>
        [Description("Die interne ID des Datensatzes.")]
        [DirectoryVisibility(false, false)]
        public abstract ZahlToken<int> Id { get; }

        /// <summary>
        /// Stellt allgemeine Angaben zum Datensatz zur Verfügung.
        /// </summary>
        [Description("Stellt allgemeine Angaben zum Datensatz zur Verfügung.")]
        [DirectoryVisibility(false, false)]
        public abstract TechDatenToken DsInfo { get; }

        protected EntityTokenBase() { }

        /// <summary>
        /// Entry stays at its default value, null for a class, when the caller passes no entity.
        /// </summary>
        protected EntityTokenBase(Tokenizer Tokenizer, TEntity Entry = default) : base(Tokenizer)
        {
            this.Entry = Entry;
        }

        [DontShowInReport]
        public override bool SupportsLoadData => true;

        [DontShowInReport]
        public override bool IsRootToken => false;

        [IgnoreProperties]
        [DirectoryVisibility(false, false)]
        public TEntity Entry { get; set; }

        public string GetListItemDisplayText()
        {
            return ToString();
        }

    }
}
