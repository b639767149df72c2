/*
 * Declares attributes that attach token metadata to classes and properties: exclusion, lazy
 * loading, a category, datatype names with an optional primitive type, a description with aliases,
 * token-list visibility per token type and an obsolescence text. Only the visibility attribute has
 * logic; it decides for a given runtime type whether the marked member is shown.
 */
using System;
using System.Linq;

namespace Raldero.Tokens
{
	[AttributeUsage(AttributeTargets.Property)]
	public class IgnoreTokenPropertyAttribute : Attribute
	{
		public IgnoreTokenPropertyAttribute() { }
	}

	[AttributeUsage(AttributeTargets.Property)]
	public class PropertyLazyLoadingAttribute : Attribute
	{
		public PropertyLazyLoadingAttribute()
		{

		}

	}

	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Property)]
	public class TokenCategoryAttribute : Attribute
	{
		public string Category { get; }

		public TokenCategoryAttribute(string Category = "")
		{
			this.Category = Category;
		}

	}


	[AttributeUsage(AttributeTargets.Class)]
	public class TokenDatatypeAttribute : Attribute
	{
		public string DatatypeName { get; }
		public string ShortNameSingular { get; }
		public string ShortNamePlural { get; }

		public Type PrimitiveType { get; }

		/// <summary>
		/// With one name, the plural and singular short names both take the datatype name.
		/// </summary>
		public TokenDatatypeAttribute(string DatatypeName) : this(DatatypeName, DatatypeName, DatatypeName) { }

		/// <summary>
		/// Arguments after the datatype name come plural first, so here the singular falls back to
		/// DatatypeName.
		/// </summary>
		public TokenDatatypeAttribute(string DatatypeName, string ShortNamePlural) : this(DatatypeName, ShortNamePlural, DatatypeName) { }
		public TokenDatatypeAttribute(string DatatypeName, string ShortNamePlural, string ShortNameSingular)
		{
			this.DatatypeName = DatatypeName;
			this.ShortNameSingular = ShortNameSingular;
			this.ShortNamePlural = ShortNamePlural;
		}

		/// <summary>
		/// Sets only PrimitiveType, so all three names stay null.
		/// </summary>
		public TokenDatatypeAttribute(Type PrimitiveType = null)
		{
			this.PrimitiveType = PrimitiveType;
		}

		/// <summary>
		/// Goes through the plural-and-type constructor below, so all three names equal
		/// DatatypeName and PrimitiveType is kept.
		/// </summary>
		public TokenDatatypeAttribute(string DatatypeName = "", Type PrimitiveType = null) : this(DatatypeName, DatatypeName, PrimitiveType)
		{
		}

		public TokenDatatypeAttribute(string DatatypeName, string ShortNamePlural, Type PrimitiveType = null) : this(DatatypeName, ShortNamePlural, DatatypeName)
		{
			this.PrimitiveType = PrimitiveType;
		}
	}

	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Property)]
	public class TokenDescriptionAttribute : Attribute
	{

		public string Description { get; }

		public string[] Aliases { get; }

		/// <summary>
		/// Without aliases the params array is empty, not null.
		/// </summary>
		public TokenDescriptionAttribute(string Description = "", params string[] Aliases)
		{
			this.Description = Description;
			this.Aliases = Aliases;
		}
	}


	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Property)]
	public class TokenlistVisibleAttribute : Attribute
	{
		public Type[] TokenTypes { get; }
		public bool IsVisible { get; }

		public TokenlistVisibleAttribute(params Type[] TokenType) : this(true, TokenType)
		{
		}
		public TokenlistVisibleAttribute(bool IsVisible, params Type[] TokenType)
		{
			TokenTypes = TokenType;
			this.IsVisible = IsVisible;
		}

		/// <summary>
		/// True only for a non-empty list that names exactly this type; Contains compares Type
		/// objects by equality, so base or derived types do not match.
		/// </summary>
		internal bool IncludesTokenType(Type instanceType)
		{

			return TokenTypes.Any() && TokenTypes.Contains(instanceType);
		}

		/// <summary>
		/// An empty list applies IsVisible to every type; otherwise listed types get IsVisible and
		/// all others get the opposite. Example: TokenTypes {A} with IsVisible false hides A and
		/// shows B.
		/// </summary>
		internal bool IsTokenTypeVisible(Type instanceType)
		{
			if (TokenTypes.Any() && !IncludesTokenType(instanceType))
				return !IsVisible;
			return IsVisible;
		}
	}

	[AttributeUsage(AttributeTargets.Property)]
	public class TokenObsoleteAttribute : Attribute
	{
		public string Text { get; set; }
		/// <summary>
		/// Text is settable and, when omitted, holds a default German notice that the placeholder
		/// is outdated.
		/// </summary>
		public TokenObsoleteAttribute(string Text = "Dieser Platzhalter ist veraltet und sollte nicht mehr verwendet werden.")
		{
			this.Text = Text;
		}
	}

}
