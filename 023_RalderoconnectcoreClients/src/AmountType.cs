/*
 * Carries an amount together with its currency. Unlike the entity types beside it, it declares no
 * key, so it has no identity of its own. Both properties start null, and their setters accept any
 * value, including a negative amount or an empty currency string.
 */
using System;
using Microsoft.OData.Client;
using System.ComponentModel.DataAnnotations;

namespace Raldero.connect.core.Clients
{
    /// <summary>
    /// There are no comments for AmountType in the schema.
    /// </summary>
    #pragma warning disable 1591

    public class AmountType
    {
        /// <summary>
        /// Nullable decimal, so a missing amount stays distinct from an amount of 0.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<decimal> _Amount;

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Currency;

        public AmountType()
        {
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<decimal> Amount
        {
            get
            {
                return this._Amount;
            }
            set
            {
                this._Amount = value;
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Currency
        {
            get
            {
                return this._Currency;
            }
            set
            {
                this._Currency = value;
            }
        }
    }
    #pragma warning restore 1591
}
