/*
 * Declares attributes that mark token classes, interfaces and properties with a category, data
 * type names, a description with aliases, directory visibility, and ignore, lazy-loading and
 * obsolete flags. All of them except DirectoryVisibilityAttribute only store their constructor
 * arguments. DirectoryVisibilityAttribute decides, through IsTokenTypeVisible, whether a given
 * token type is shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;

	namespace Raldero.Tokens;

[AttributeUsage(AttributeTargets.Class | AttributeTargets.Property | AttributeTargets.Interface)]
public class CategoryAttribute(string Category = "") : Attribute
{
	public string Category { get; } = Category; 
}

[AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
public class DataTypeAttribute : Attribute
{
	/// <summary>
	/// With one name, that name fills DatatypeName and both short names; with two, the singular
	/// falls back to DatatypeName.
	/// </summary>
	public DataTypeAttribute(string DatatypeName) : this(DatatypeName, DatatypeName, DatatypeName) {	}
	public DataTypeAttribute(string DatatypeName, string ShortNamePlural) : this(DatatypeName, ShortNamePlural, DatatypeName) {	}

	public DataTypeAttribute(string DatatypeName, string ShortNamePlural, string ShortNameSingular)
	{
		this.DatatypeName = DatatypeName;
		this.ShortNameSingular = ShortNameSingular;
		this.ShortNamePlural = ShortNamePlural;
	}

	/// <summary>
	/// Sets only PrimitiveType and leaves all three names null.
	/// </summary>
	public DataTypeAttribute(Type PrimitiveType = null)
	{
		this.PrimitiveType = PrimitiveType;
	}


	public DataTypeAttribute(string DatatypeName = "", Type PrimitiveType = null) : this(DatatypeName, DatatypeName, PrimitiveType)
	{
	}



	/// <summary>
	/// Chains to the three-name constructor with the singular equal to DatatypeName, then adds
	/// PrimitiveType; the constructor above reaches here with the plural also equal to
	/// DatatypeName.
	/// </summary>
	public DataTypeAttribute(string DatatypeName, string ShortNamePlural, Type PrimitiveType = null) : this(DatatypeName, ShortNamePlural, DatatypeName)
	{
		this.PrimitiveType = PrimitiveType;
	}

	public string DatatypeName { get;  }
	public string ShortNameSingular { get; }
	public string ShortNamePlural { get; }
	/// <summary>
	/// Grundlegener Datentyp Für dieses Tokenobjekt
	/// </summary>
	public Type PrimitiveType { get; }
}

[AttributeUsage(AttributeTargets.Class | AttributeTargets.Property | AttributeTargets.Interface)]
public class DescriptionAttribute(string Description = "", params string[] Aliases) : Attribute
{
	public string Description { get; } = Description;
	public string[] Aliases { get; } = Aliases;
}


/// <summary>
/// Definiert, welche Tokens (basierend auf TokenTy) unterhalb einer Property gezeigt werden sollen.
/// </summary>
[AttributeUsage(AttributeTargets.Class | AttributeTargets.Property, AllowMultiple = false)]
public class DirectoryVisibilityAttribute : Attribute
{
	/// <summary>
	/// IsVisible defaults to true, so listing types alone shows exactly those types.
	/// </summary>
	public DirectoryVisibilityAttribute(params Type[] TokenType) : this(true, false, TokenType) { }

	public DirectoryVisibilityAttribute(bool IsVisible, bool AllowOverride = false, params Type[] TokenType)
	{
		TokenTypes = TokenType.ToHashSet();
		this.IsVisible = IsVisible;
		this.AllowOverride = AllowOverride;
	}

	public HashSet<Type> TokenTypes { get; }
	public bool IsVisible { get; }

	/// <summary>
	/// If True, derived classes are allowed to override IsVisible-Behavior
	/// </summary>
	public bool AllowOverride { get; }

	internal bool IncludesTokenType(Type instanceType) 
		=> TokenTypes.Any() && TokenTypes.Contains(instanceType);

	/// <summary>
	/// An empty set applies IsVisible to every type; otherwise listed types get IsVisible and
	/// unlisted types get its opposite. Example: IsVisible false with {A} hides A and shows B.
	/// Matching is by exact Type, so a subclass of a listed type counts as unlisted.
	/// </summary>
	internal bool IsTokenTypeVisible(Type instanceType)
	{
		return TokenTypes.Any() && !IncludesTokenType(instanceType) ? !IsVisible : IsVisible;
	}
}

[AttributeUsage(AttributeTargets.Property)]
public class IgnorePropertiesAttribute(bool AllowOverride = false) : Attribute
{
	public bool AllowOverride { get; } = AllowOverride;
}

[AttributeUsage(AttributeTargets.Property)]
public class LazyLoadingAttribute : Attribute;

[AttributeUsage(AttributeTargets.Property)]
public class ObsoleteAttribute(
	string Text = "Dieser Platzhalter ist veraltet und sollte nicht mehr verwendet werden.") : Attribute
{
	public string Text { get; set; } = Text;
}
