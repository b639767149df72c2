/*
 * Serializable version number held as four nullable parts, with a private System.Version cache
 * that UpdateInternalVersion rebuilds from them. ToString and each operator rebuild the cache
 * before use, so their results follow the current part values. The Version constructor fills the
 * parts and the cache directly. The operators compare two VersionType values, or a VersionType
 * with a Version, through Version's own operators.
 */
using ServiceDatabase.ValueTypeClasses;
using System.Runtime.Serialization;

namespace ServiceDatabase.ValueTypeClasses;

[DataContract(IsReference = true)]
[Serializable]
public class VersionType : CommonValueTypeBase
{
	[DataMember]
	public int? Major { get; set; }

	[DataMember]
	public int? Minor { get; set; }

	[DataMember]
	public int? Revision { get; set; }

	[DataMember]
	public int? Build { get; set; }

	/// <summary>
	/// This cache is not a data member, so it is never serialized and must be rebuilt before use.
	/// </summary>
	private Version? InternalVersion { get; set; }

	public VersionType()
	{
		UpdateInternalVersion();
	}

	/// <summary>
	/// Version.Parse throws on malformed text. For example, "1.2.3" gives Build 3 and Revision -1.
	/// </summary>
	public VersionType(string VersionString)
		: this(Version.Parse(VersionString))
	{ }

	public VersionType(Version Version)
	{
		Major = Version.Major;
		Minor = Version.Minor;
		Revision = Version.Revision;
		Build = Version.Build;

		InternalVersion = Version;
	}

	public void UpdateInternalVersion()
	{
		// When all four parts are null there is no version, so the cache is cleared instead of
		// becoming 0.0.0.0.
		if (Major == null && Minor == null && Revision == null && Build == null)
		{
			InternalVersion = null;
			return;
		}

		// Version orders its parts as major.minor.build.revision, so Build goes before Revision
		// here; null parts count as 0, e.g. Major 2 and Minor 5 alone give 2.5.0.0; missing parts (-1) stay
		// missing, so "1.2" gives 1.2 again.
		InternalVersion = new Version(string.Join(".", new[] { Major ?? 0, Minor ?? 0, Build ?? 0, Revision ?? 0 }.TakeWhile(p => p >= 0)));
	}

	/// <summary>
	/// Equals and GetHashCode keep object identity, while == compares version values. So two
	/// instances with equal parts are == but not Equals.
	/// </summary>
	public override int GetHashCode()
	{
		return base.GetHashCode();
	}

	public override bool Equals(object? obj)
	{
		return base.Equals(obj);
	}

	/// <summary>
	/// The cache is rebuilt first, so for example Major 1 and Minor 4 alone print 1.4.0.0.
	/// </summary>
	public override string? ToString()
	{
		UpdateInternalVersion();

		return InternalVersion.ToString();
	}

	/// <summary>
	/// Version compares major, minor, build and then revision. So Minor 10 ranks above Minor 9 when
	/// Major matches.
	/// </summary>
	public static bool operator ==(VersionType Value1, VersionType Value2)
	{
		Value1.UpdateInternalVersion();
		Value2.UpdateInternalVersion();

		return Value1.InternalVersion == Value2.InternalVersion;
	}

	public static bool operator !=(VersionType Value1, VersionType Value2)
	{
		Value1.UpdateInternalVersion();
		Value2.UpdateInternalVersion();

		return Value1.InternalVersion != Value2.InternalVersion;
	}

	public static bool operator <(VersionType Value1, VersionType Value2)
	{
		Value1.UpdateInternalVersion();
		Value2.UpdateInternalVersion();

		return Value1.InternalVersion < Value2.InternalVersion;
	}

	public static bool operator >(VersionType Value1, VersionType Value2)
	{
		Value1.UpdateInternalVersion();
		Value2.UpdateInternalVersion();

		return Value1.InternalVersion > Value2.InternalVersion;
	}

	public static bool operator <=(VersionType Value1, VersionType Value2)
	{
		Value1.UpdateInternalVersion();
		Value2.UpdateInternalVersion();

		return Value1.InternalVersion <= Value2.InternalVersion;
	}

	public static bool operator >=(VersionType Value1, VersionType Value2)
	{
		Value1.UpdateInternalVersion();
		Value2.UpdateInternalVersion();

		return Value1.InternalVersion >= Value2.InternalVersion;
	}

	/// <summary>
	/// Two nulls are equal, and a null VersionType is unequal to a non-null Version. A VersionType
	/// whose parts are all null equals a null Version, because its cache is cleared.
	/// </summary>
	public static bool operator ==(VersionType Value1, Version Value2)
	{
		if (Value1 is null && Value2 is null)
			return true;

		if (Value1 is null)
			return false;

		Value1.UpdateInternalVersion();

		return Value1.InternalVersion == Value2;
	}

	public static bool operator !=(VersionType Value1, Version Value2)
	{
		Value1.UpdateInternalVersion();

		return Value1.InternalVersion != Value2;
	}

	/// <summary>
	/// Only the VersionType side is rebuilt; the Version operand is used as given.
	/// </summary>
	public static bool operator <(VersionType Value1, Version Value2)
	{
		Value1.UpdateInternalVersion();

		return Value1.InternalVersion < Value2;
	}

	public static bool operator >(VersionType Value1, Version Value2)
	{
		Value1.UpdateInternalVersion();

		return Value1.InternalVersion > Value2;
	}

	public static bool operator <=(VersionType Value1, Version Value2)
	{
		Value1.UpdateInternalVersion();

		return Value1.InternalVersion <= Value2;
	}

	public static bool operator >=(VersionType Value1, Version Value2)
	{
		Value1.UpdateInternalVersion();

		return Value1.InternalVersion >= Value2;
	}
}
