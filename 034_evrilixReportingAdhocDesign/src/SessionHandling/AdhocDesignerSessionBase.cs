/*
 * Holds one ad-hoc designer session: its id, validated options, a lazily built job processor, a
 * cached database schema and an optional temp directory. Subclasses supply the project type and
 * the stored project text, and they decide how saving works. GetProject asks the subclass for the
 * stored text; when there is none, it builds an empty project of the session's type and serializes
 * it to JSON. The schema, project, access and options members check the disposed flag first and
 * throw ObjectDisposedException after Dispose. Dispose releases the job processor only if it was
 * ever created, and deletes the temp directory if one was made.
 */
using evrilix.Reporting.AdhocDesign.Converter;
using evrilix.Reporting.AdhocDesign.Designs;
using evrilix.Reporting.AdhocDesign.ObjectModel;
using evrilix.Reporting.AdhocDesign.Utils;
using evrilix.Reporting.DataProviders;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;


namespace evrilix.Reporting.AdhocDesign.SessionHandling;

public abstract class AdhocDesignerSessionBase : IAdhocDesignerSession, IDisposable
{
	private readonly string _sessionId;
	/// <summary>
	/// Created on the first GetJobProcessor call. ExecutionAndPublication means concurrent first
	/// calls run InitDesignerJobProcessor once and all share the same instance.
	/// </summary>
	private readonly Lazy<IAdhocDesignJobProcessor> _jobProcessor;
	private readonly AdhocDesignerSessionOptionsBase _options;
	/// <summary>
	/// Filled once by GetDataSchema under _loadDatasourcesLock and returned unchanged afterwards,
	/// so later changes to TablesWithPreloadedSchema or the data source are not picked up.
	/// </summary>
	private DbStructure _cachedDbStructure;
	private string _projectType;
	/// <summary>
	/// Null until GetSessionSpecificTempDirectory is first called; Dispose deletes the folder only
	/// when this is set.
	/// </summary>
	private string _sessionTempDirectory;

	/// <summary>
	/// The generated id uses the GUID "D" format (36 characters with hyphens), which matches the
	/// pattern Validation.EnsureValidGuid accepts.
	/// </summary>
	public AdhocDesignerSessionBase(AdhocDesignerSessionOptionsBase options)
		: this(Guid.NewGuid().ToString("D"), options)
	{
	}

	private readonly object _loadDatasourcesLock = new object();

	public AdhocDesignerSessionBase(string sessionId, AdhocDesignerSessionOptionsBase options)
	{
		if (options == null)
		{
			throw new ArgumentNullException(nameof(options));
		}
		// Validation runs before anything is stored, so invalid options throw from the constructor
		// and no session object results.
		options.Validate();

		_sessionId = sessionId;
		_options = options;
		_jobProcessor = new Lazy<IAdhocDesignJobProcessor>(InitDesignerJobProcessor, LazyThreadSafetyMode.ExecutionAndPublication);
	}

	public string SessionId => _sessionId;

	public string ProjectType
	{
		get
		{
			// Computed on first read and kept; the subclass method runs again only while it
			// returns null.
			_projectType ??= GetProjectType();
			return _projectType;
		}
	}

	public virtual bool CheckAccessFor(System.Security.Principal.IPrincipal user)
	{
		if (disposedValue)
		{
			throw new ObjectDisposedException("AdhocDesignerSessionBase");
		}
		// A null or empty Owner opens the session to every caller. Otherwise the user must be
		// authenticated, and the identity name must equal Owner under ordinal, case-sensitive
		// string comparison.
		if (string.IsNullOrEmpty(Options.Owner))
		{
			return true;
		}
		return user.Identity.IsAuthenticated && Options.Owner == user.Identity.Name;
	}

	/// <summary>
	/// Read only when the schema is first loaded: listed tables get their columns eagerly, while
	/// all other tables load lazily.
	/// </summary>
	[System.ComponentModel.Browsable(false), System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public HashSet<string> TablesWithPreloadedSchema { get; set; }

	public virtual DbStructure GetDataSchema()
	{
		if (disposedValue)
		{
			throw new ObjectDisposedException("AdhocDesignerSessionBase");
		}
		// The lock makes concurrent first calls build the schema once; later calls return the
		// cached instance from inside the lock.
		lock (_loadDatasourcesLock)
		{
			if (_cachedDbStructure != null)
			{
				return _cachedDbStructure;
			}

			var dbParser = new DbStructureAnalyzer((ITable table, Exception exception) =>
			{
				// optional error handler, triggered when reading a table failes during schema loading -> we return TRUE to continue loading the DbStructure
				return true;
			})
			{
				SuppressBinaryColumns = false,	// we WANT to show binary columns in ad-hoc -> should be perfectly handled by js component
				LazyLoadColumns = true,
				TablesWithoutLazyLoading = TablesWithPreloadedSchema
			};

			_cachedDbStructure = dbParser.ExtendDbModelFromDataProvider(null, Options.DataSource);
		}
		return _cachedDbStructure;
	}

	/// <summary>
	/// Factory for the lazy job processor; derived sessions can override it to supply a different
	/// processor. The default copies license info, language and logger from the options.
	/// </summary>
	protected virtual IAdhocDesignJobProcessor InitDesignerJobProcessor()
	{
		if (disposedValue)
		{
			throw new ObjectDisposedException("AdhocDesignerSessionBase");
		}

		return new AdhocDesignJobProcessor(Options.DataSource, new AdhocProcessorOptions
		{
			LicenseInfo = Options.LicensingInfo,
			Language = Options.Language,
			Logger = Options.Logger
		});
	}

	public virtual string GetProject()
	{
		if (disposedValue)
		{
			throw new ObjectDisposedException("AdhocDesignerSessionBase");
		}
		string result = LoadProject();
		// Null and empty text are both treated as no saved project, such as a missing file or a
		// blank repository item.
		if (result == null || result.Length == 0)
		{
			var newProject = InitializeNewProject();
			result = AdhocObjectJsonSerializer.Instance.EncodeJson(newProject);
		}
		return result;
	}

	protected virtual AdhocProject InitializeNewProject()
	{
		if (disposedValue)
		{
			throw new ObjectDisposedException("AdhocDesignerSessionBase");
		}
		AdhocProject project;
		// The switch compares against enum member names, so ProjectType must be exactly
		// "SimpleTable" or "SimpleChart"; any other text, including "Unknown", throws. Table
		// projects start with the page-X page-number format.
		switch (ProjectType)
		{
			case nameof(AdhocProjectType.SimpleTable):
				project = new SimpleTableProject();
				((TableProjectLayout)project.Layout).PageNumberFormat = PageNumberFormatTypes.Format_Page_X;
				break;
			case nameof(AdhocProjectType.SimpleChart):
				project = new SimpleChartProject();
				break;
			default:
				throw new NotImplementedException("Cannot create unknown project type: " + ProjectType);
		}
		project.Title = Options.DefaultProjectTitle;
		return project;
	}

	protected abstract string GetProjectType();
	protected abstract string LoadProject();
	public abstract void SaveProject(string serializedProject, SaveProjectContext context);

	public AdhocDesignerSessionOptionsBase Options
	{
		get
		{
			if (disposedValue)
			{
				throw new ObjectDisposedException("AdhocDesignerSessionBase");
			}
			return _options;
		}
	}

	public IAdhocDesignJobProcessor GetJobProcessor()
	{
		return _jobProcessor.Value;
	}

	#region IDisposable Support

	protected bool disposedValue = false;

	protected virtual void Dispose(bool disposing)
	{
		if (!disposedValue)
		{
			// IsValueCreated is checked so that disposing never creates a processor just to
			// dispose it.
			if (disposing)
			{
				// dispose managed state (managed objects)
				if (_jobProcessor.IsValueCreated)
				{
					(_jobProcessor.Value as IDisposable)?.Dispose();
				}

				// cleanup session specific temp directory
				if (_sessionTempDirectory != null)
				{
					// A failed delete is logged as a warning and swallowed, so disposal continues
					// and the flag is still set.
					try
					{
						Directory.Delete(_sessionTempDirectory, true);
					}
					catch (Exception ex)
					{
						_ = AdhocDesignLog.For(this).Warn(LogCategory.Infrastructure, "AdhocDesigner: Could not delete temp directory ({0}): {1}", _sessionTempDirectory, ex.Message);
					}

					_options.OnDisposeCallback?.Invoke();
				}

				disposedValue = true;
			}
		}
	}

	public void Dispose()
	{
		// Do not change this code. Put cleanup code in Dispose(bool disposing) above.
		Dispose(true);
		GC.SuppressFinalize(this);
	}
	#endregion

	/// <summary>
	/// Lazily creates a folder named by the session id under the base temp directory.
	/// CreateDirectory does nothing if the folder already exists, so two sessions with the same id
	/// share one folder.
	/// </summary>
	public virtual string GetSessionSpecificTempDirectory()
	{
		if (_sessionTempDirectory == null)
		{
			_sessionTempDirectory = Path.Combine(AdhocDesignerBaseConfiguration.BaseTempDirectory, SessionId);
			_ = Directory.CreateDirectory(_sessionTempDirectory);
		}
		return _sessionTempDirectory;
	}
}
