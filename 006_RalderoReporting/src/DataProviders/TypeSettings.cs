using Raldero.Infrastructure.Extensions;
using Raldero.Tokens;
using Raldero.Tokens.TokenModel;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Versioning;

namespace Raldero.Reporting.DataProviders
{
    /// <summary>
    /// Holds information about various Families and Classes of Tokens and their used values
    /// </summary>
    [SupportedOSPlatform("windows")]
    public class TypeSettings
    {
        /// <summary>
        /// Holds Settings for all used types (Token, PrimitiveToken, ITokenList as well as Parameterized are separately checked)
        /// </summary>
        private static readonly Dictionary<Type, TypeSettings> TypeSettingsDictionary = new Dictionary<Type, TypeSettings>();

        /// <summary>
        /// Is this a token?
        /// </summary>
        public bool IsToken { get; set; }

        /// <summary>
        /// Is this a primitive token?
        /// </summary>
        public bool IsPrimitiveToken { get; set; }
        /// <summary>
        /// Is this a ReferenceDateToken?
        /// </summary>
        public bool IsReferenceDateToken { get; set; }

        /// <summary>
        /// Implements this Token an ITokenList interface?
        /// </summary>
        public bool ImplementsITokenList { get; set; }

        /// <summary>
        /// Implements this Token a Parameterized interface?
        /// </summary>
        public bool ImplementsIParameterized { get; set; }

        /// <summary>
        /// For Parameterized tokens, the amount of parameters it is expecting
        /// </summary>
        public bool ParamsCount { get; set; }

        /// <summary>
        /// For ITokenList, the underlying used data type
        /// </summary>
        public Type[] ITokenListArguments { get; set; }

        /// <summary>
        /// For IParameterized, the underlying used data types for parameters
        /// </summary>
        public Type[] IParameterizedArguments { get; set; }

        /// <summary>
        /// Flag: Is the underlying Token a ListToken?
        /// </summary>
        public bool IsListToken { get; set; }

        /// <summary>
        /// For ListToken and ItokenList, the type stored in the underlying list
        /// </summary>
        public Type ListTokenType { get; set; }

        /// <summary>
        /// For primitive tokens, the type that is used to store the underlying value
        /// </summary>
        public Type PrimitiveType { get; set; }
        /// <summary>
        /// For ReferenceDateToken wrapped around a primitive token, the type of the underlying token.
        /// </summary>
        public TypeSettings ReferenceDateTokenSettings { get; set; }

        /// <summary>
        /// The current type
        /// </summary>
        public Type Type { get; set; }
        /// <summary>
        /// Flag: Is the current type an entity based ValueType?
        /// </summary>
        public bool IsEntityValueType { get; set; }
        /// <summary>
        /// The Token type as registered in the <see cref="DataTypeAttribute"/>
        /// </summary>
        public string DatatypeName { get; set; }
        /// <summary>
        /// The (german) Description as registered in the <see cref="DescriptionAttribute"/>
        /// </summary>
        public string Description { get; set; }
        /// <summary>
        /// Flag: Is the current type entity based?
        /// </summary>
        public bool IsEntity { get; set; }

        /// <summary>
        /// Gets the settings for a given Type, either from cache or by composing it
        /// </summary>
        /// <param name="Type">The current type</param>
        /// <returns></returns>
        public static TypeSettings Get(Type Type)
        {
            // The cache key below is the type itself, so a null type is rejected before any
            // lookup.
            if (Type == null)
                throw new ArgumentNullException(nameof(Type));

            // The factory runs only when the type is not yet cached; each type is analysed once
            // per process and the result is shared by all providers.
            Func<TypeSettings> factoryMethod = () =>
            {
                // A type can match several flags at once, so the order in which
                // CreateDataStructure tests them decides how it is mapped.
                TypeSettings typeSettings = new TypeSettings
                {
                    Type = Type,
                    IsToken = typeof(TokenBase).IsAssignableFrom(Type),
                    IsPrimitiveToken = !typeof(EnumToken).IsAssignableFrom(Type) && typeof(PrimitiveTokenBase).IsAssignableFrom(Type),
                    PrimitiveType = Type.GetCustomAttributes<DataTypeAttribute>(true).FirstOrDefault()?.PrimitiveType,
                    IsReferenceDateToken = typeof(IReferenceDateToken).IsAssignableFrom(Type),
                    ReferenceDateTokenSettings = Type.IsGenericType && typeof(IReferenceDateToken).IsAssignableFrom(Type)
                    ? Get(Type.GenericTypeArguments[0])
                    : null,
                    DatatypeName = Type.GetCustomAttributes<DataTypeAttribute>(true).FirstOrDefault()?.ShortNamePlural ?? Type.Name,
                    Description = Type.GetCustomAttributes<DescriptionAttribute>(false).FirstOrDefault()?.Description,
                    IsEntityValueType = Type.IsSubclassOf(typeof(CommonValueTypeBase)),
                    IsEntity = Type.IsSubclassOf(typeof(CommonEntityBase)),
                    IsListToken = Type.IsGenericType && typeof(ListToken).IsAssignableFrom(Type.GetGenericTypeDefinition())
                };

                // SingleOrDefault throws if a type implements ITokenList<> for more than one
                // argument, so such a type cannot be mapped.
                System.Type iTokenList = Type.GetInterfaces().SingleOrDefault(x => x.IsGenericType && x.GetGenericTypeDefinition() == typeof(ITokenList<>));
                if (iTokenList != null)
                {
                    typeSettings.ImplementsITokenList = true;
                    typeSettings.ITokenListArguments = iTokenList.GetGenericArguments();
                }
                // ListTokenType relies on the generic list token having exactly one type argument;
                // Single throws otherwise.
                if (typeSettings.IsListToken)
                {
                    typeSettings.ListTokenType = Type.GetGenericArguments().Single();
                }

                // Any interface derived from IStringParameter0 counts as parameterized; more than
                // one such interface makes SingleOrDefault throw.
                System.Type iParameterized = Type.GetInterfaces().SingleOrDefault(x => x != typeof(IStringParameter0) && typeof(IStringParameter0).IsAssignableFrom(x));
                if (iParameterized != null)
                {
                    typeSettings.ImplementsIParameterized = true;
                    typeSettings.IParameterizedArguments = iParameterized.GetGenericArguments();
                }

                return typeSettings;
            };

            // The nested Get call for a ReferenceDateToken argument runs inside this factory, so
            // the inner type is cached before the outer one.
            return TypeSettingsDictionary.GetOrAdd(Type, factoryMethod);
        }
    }
}
