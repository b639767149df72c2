using DevExpress.Data.Filtering.Helpers;
using Raldero.Tokens.TokenModel;
using System;
using System.ComponentModel;

namespace Raldero.Tokens.Providers
{
    /// <summary>
    /// Evaluator context descriptor that unwraps the values of primitive tokens.
    /// </summary>
    public class TokenUnwrapEvaluatorContextDescriptor : EvaluatorContextDescriptorDefault
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TokenUnwrapEvaluatorContextDescriptor"/> class.
        /// </summary>
        public TokenUnwrapEvaluatorContextDescriptor(PropertyDescriptorCollection properties, Type reflectionType) : base(properties, reflectionType)
        {
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="TokenUnwrapEvaluatorContextDescriptor"/> class.
        /// </summary>
        public TokenUnwrapEvaluatorContextDescriptor(PropertyDescriptorCollection properties) : base(properties)
        {
        }

        /// <summary>
        /// Builds the descriptor from reflection on the given type alone.
        /// </summary>
        public TokenUnwrapEvaluatorContextDescriptor(Type reflectionType) : base(reflectionType)
        {
        }

        /// <summary>
        /// Takes the base lookup result and unwraps it, so a filter expression compares the token's
        /// underlying value rather than the token object.
        /// </summary>
        public override object GetPropertyValue(object source, EvaluatorProperty propertyPath)
        {
            object Value = base.GetPropertyValue(source, propertyPath);
            return this.GetTokenPropertyValue(Value);
        }

        private object GetTokenPropertyValue(object value)
        {
            // Values that are not primitive tokens, including null, are returned unchanged.
            PrimitiveTokenBase TokenValue = value as PrimitiveTokenBase;
            if (TokenValue != null)
            {
                return TokenValue.GetPropertyValue();
            }
            return value;
        }
    }
}
