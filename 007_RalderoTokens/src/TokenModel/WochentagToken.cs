/*
 * Primitive token that holds a single weekday as a WochentagEnum in Tag. The creating code sets
 * Tag, for example WochentagListToken when it fills missing days. The token declares int as its
 * property type, returns Tag as its property value and renders as the enum name. It cannot load
 * data, and it can serve as a list element.
 */
using Raldero.Infrastructure;
using Raldero.Tokens.Dependencies;
using Raldero.Types;
using Raldero.Types.Attributes;
using Raldero.Types.Enums;
using System;
using System.Threading.Tasks;

namespace Raldero.Tokens.TokenModel
{
    /// <summary>
    /// Stellt ein Token dar, welches das Wochentag eines Datums beinhaltet.
    /// </summary>
    [DataType("Wochentag", "Wochentage", typeof(int))]
    public class WochentagToken : PrimitiveTokenBase, ISupportsListToken
    {
        #region public overrides

        #region reporting
        [DontShowInReport]
        public override string PrimaryTokenname => "Wochentag";
        [DontShowInReport]
        public override ReferenceType PrimaryKeyType { get; set; }
        [DontShowInReport]
        public override bool SupportsLoadData => false;
        [DontShowInReport]
        public override bool IsRootToken => false;
        [DontShowInReport]
        public override Type PropertyType => typeof(int);
        #endregion

        #endregion

        #region public implementstions

        /// <summary>
        /// Returns Tag boxed as object.
        /// </summary>
        public override object GetPropertyValue() => Tag;
        #endregion

        /// <summary>
        /// Virtual so derived weekday tokens can override it. If never set, it holds enum value 0.
        /// </summary>
        internal virtual WochentagEnum Tag { get; set; }

        public override Task LoadData(object PrimaryKey) => throw new NotSupportedException();

        public override string ToString()
        {
            // Gives the enum member name, or the number when the value has no named member.
            return Tag.ToString();
        }

        /// <summary>
        /// List entries use the same text as ToString.
        /// </summary>
        public string GetListItemDisplayText() => ToString();
    }
}
