using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace Raldero.Tokens.TokenModel
{
    /// <summary>
    /// Display data for one token, built from its metadata. DisplayName starts equal to
    /// FullTokenname and can be changed afterwards without affecting FullTokenname.
    /// </summary>
    public class TokenDisplayModel
    {
        public TokenDisplayModel(string ParentTokenname, Type ParentTokenType, string Tokenname, string FullTokenname,string Description, string TokenTypeDescription, Type TokenType,
           string TokenTypeName, bool SupportsLoadData, bool IsObsolete, bool IsVisible)
        {
            this.ParentTokenname = ParentTokenname;
            this.ParentTokenType = ParentTokenType;
            this.Tokenname = Tokenname;
            this.FullTokenname = FullTokenname;
            // DisplayName is a separate copy of the full name, so later edits to it leave
            // FullTokenname as it was.
            this.DisplayName = FullTokenname;
            this.Description = Description;
            this.TokenTypeDescription = TokenTypeDescription;
            this.TokenType = TokenType;
            this.TokenTypeName = TokenTypeName;
            this.SupportsLoadData = SupportsLoadData;
            this.IsObsolete = IsObsolete;
            this.IsVisible = IsVisible;
        }

        /// <summary>
        /// Liefert oder belegt den Tokennamen ohne Namensteile.
        /// </summary>
        public string Tokenname { get; set; }
        /// <summary>
        /// Liefert oder belegt den vollen Tokennamen.
        /// </summary>
        public string FullTokenname { get; set; }
        /// <summary>
        /// Liefert oder belegt den Namen des Parent-Tokens.
        /// </summary>
        /// <value>The name of the parent.</value>
        public string ParentTokenname { get; set; }
        /// <summary>
        /// Liefert oder belegt den Typ des Parent-Tokens.
        /// </summary>
        /// <value>The type of the parent.</value>
        public Type ParentTokenType { get; set; }

        /// <summary>
        /// Angezeigter Name des Token
        /// </summary>
        /// <value>The name of the display.</value>
        public string DisplayName { get; set; }

        public string AliasNames { get; set; }

        /// <summary>
        /// Gets/sets the description of the token.
        /// </summary>
        public string Description { get; set; }
        /// <summary>
        /// Liefert oder belegt die Beschreibung des Tokentypes.
        /// </summary>
        /// <value>The token type description.</value>
        public string TokenTypeDescription { get; set; }

        /// <summary>
        /// Gets the type of the token.
        /// </summary>
        /// <value>The type of the token.</value>
		public Type TokenType { get; private set; }
        /// <summary>
        /// Gets/sets the token type name.
        /// </summary>
        public string TokenTypeName { get; set; }

        /// <summary>
        /// Settable only through the constructor or from within this class.
        /// </summary>
        public bool SupportsLoadData { get; private set; }

        /// <summary>
        /// Liefert oder belegt ein Flag, ob das Element obsolet ist.
        /// </summary>
        public bool IsObsolete { get; set; }

        /// <summary>
        /// Liefert oder belegt ein Flag, ob das Element sichtbar ist.
        /// </summary>
        public bool IsVisible { get; set; }

        private void DetermineAdditionalTokenInfo()
        {
            IEnumerable<Type> interfaces = this.TokenType.GetInterfaces().Where(x => x.IsGenericType);
            if (interfaces.Any(x => x.GetGenericTypeDefinition() == typeof(IStringParameter0)))
            {
                this.DisplayName += "(Parameter 1)";
            }
            else if (interfaces.Any(x => x.GetGenericTypeDefinition() == typeof(IStringParameter0)))
            {
                this.DisplayName += "(Parameter 1, Parameter 2)";
            }
            else if (interfaces.Any(x => x.GetGenericTypeDefinition() == typeof(IStringParameter0)))
            {
                this.DisplayName += "(Parameter 1, Parameter 2, Parameter 3)";
            }
        }

        /// <summary>
        /// Yields TokenType first, then each base type in turn up to System.Object. If TokenType is
        /// null, nothing is yielded.
        /// </summary>
        public IEnumerable<Type> GetTokenBaseTypes()
        {
            Type CurrentType = this.TokenType;
            while (CurrentType != null)
            {
                yield return CurrentType;
                CurrentType = CurrentType.BaseType;
            }
        }

        public IEnumerable<string> GetNamedTokenBaseTypes()
        {
            // Reversed so the walk runs from the most general type to the most specific one.
            IEnumerable<Type> TokenTypes = GetTokenBaseTypes().Reverse();
            foreach (Type TokenType in TokenTypes)
            {
                // Types without a DataTypeAttribute are skipped, so only named levels appear in
                // the result.
                DataTypeAttribute Attribute = TokenType.GetCustomAttribute<DataTypeAttribute>();
                if (Attribute != null)
                {
                    yield return Attribute.DatatypeName;
                }
            }
        }

        public string GetTokenTypeNameHierarchy()
        {
            // Example: if a base type is named "A" and the derived token type is named "B", the
            // result is "A->B". The result is an empty string when no level carries a
            // DataTypeAttribute.
            return string.Join("->", this.GetNamedTokenBaseTypes());
        }
    }
}
