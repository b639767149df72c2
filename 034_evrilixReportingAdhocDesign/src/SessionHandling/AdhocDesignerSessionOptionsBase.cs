/*
 * Settings shared by all designer sessions: data source, default project type and title, owner,
 * language, logger and a dispose callback. The constructor sets defaults: the Unknown project
 * type, the current thread's culture and an empty translation dictionary. The session base
 * constructor calls Validate, which rejects options lacking a designer title, a data source or a
 * known default project type. Subclasses can extend these checks by overriding
 * ValidateCustomOptions.
 */
using evrilix.Reporting.AdhocDesign.ObjectModel;
using evrilix.Reporting.AdhocDesign.Designs;
using evrilix.Reporting.DataProviders;
using System;
using System.ComponentModel;
using System.Globalization;
using System.Threading;


namespace evrilix.Reporting.AdhocDesign.SessionHandling;


public abstract class AdhocDesignerSessionOptionsBase
{
	#region Session

	public Action OnDisposeCallback { get; set; }

	public ILlLogger Logger { get; set; }

	#endregion

	#region Data

	public IDataProvider DataSource { get; set; }

	#endregion

	#region Designer

	public string DefaultProjectTitle { get; set; }

	public AdhocProjectType DefaultProjectType { get; set; }

	public string LicensingInfo { get; set; }

	public string DesignerTitle { get; set; }

	/// <summary>
	/// Write-only from outside; callers read it through GetDesignProvider, which falls back to the
	/// static default when none is set.
	/// </summary>
	[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
	public IAdhocDesignProvider DesignProvider { private get; set; }

	/// <summary>
	/// Null or empty leaves sessions open to any user; CheckAccessFor applies the comparison.
	/// </summary>
	public string Owner { get; set; }

	public CultureInfo Language { get; set; }

	#endregion

	public ILocalizationDictionary Translations { get; private set; }


	public AdhocDesignerSessionOptionsBase()
	{
		DefaultProjectType = AdhocProjectType.Unknown;
		Language = Thread.CurrentThread.CurrentCulture;
		Translations = new SerializableLocalizationDictionary();
	}

	[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
	public IAdhocDesignProvider GetDesignProvider()
	{
		return DesignProvider ?? DefaultAdhocDesignProvider.GetStaticInstance();
	}

	internal void Validate()
	{
		ValidateCustomOptions();
	}

	/// <summary>
	/// A derived options class that overrides this should call the base method to keep these three
	/// checks.
	/// </summary>
	protected virtual void ValidateCustomOptions()
	{
		if (string.IsNullOrEmpty(DesignerTitle))
		{
			throw new ArgumentException("DesignerTitle must be specified in the session options.");
		}
		if (DataSource == null)
		{
			throw new ArgumentException("DataSource must be specified in the session options.");
		}
		if (DefaultProjectType == AdhocProjectType.Unknown)
		{
			throw new ArgumentException("DefaultProjectType must be specified in the session options.");
		}
	}
}
