/*
 * Stores the session's project as a repository item. With a null item id, the constructor creates
 * a new list project item and uses the default project type. With an id, it checks that the item
 * exists and is a project; for an empty item it uses the default type, otherwise it loads the item
 * and extracts the ad-hoc type and content. LoadProject returns the content cached by the
 * constructor once, then reloads from the repository. SaveProject updates the item's empty flag,
 * timestamp and display name, then writes the serialized project back.
 */
using evrilix.Reporting.AdhocDesign.ObjectModel;
using evrilix.Reporting.AdhocDesign.Utils;
using evrilix.Reporting.DataProviders;
using evrilix.Reporting.Repository;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;


namespace evrilix.Reporting.AdhocDesign.SessionHandling;

public class AdhocDesignerSessionRepositoryBased : AdhocDesignerSessionBase
{
	private readonly RepositoryItem _repoItem;
	private readonly IRepository _repository;
	private readonly string _projectType;
	private string _cachedProjectContent;

	internal AdhocDesignerSessionRepositoryBased(string repositoryItemId, IRepository repository, AdhocDesignerSessionOptionsBase options)
		: base(options)
	{
		_repository = repository ?? throw new ArgumentNullException(nameof(repository));

		// A null id means a new project; the created item's id is then available through
		// RepositoryItemId.
		if (repositoryItemId == null)
		{
			// new project
			using (var repoUtil = new RepositoryImportUtil(repository))
			{
				//NOTE: might customise root path and language code...
				string itemId = repoUtil.CreateNewProject(LlProject.List, null, "", null);
				_repoItem = repository.GetItem(itemId);
			}
			_projectType = options.DefaultProjectType.ToString();
		}
		else
		{
			// The format check runs before the existence lookup, so a malformed id fails with an
			// ArgumentException that names the parameter.
			if (!RepositoryItem.IsValidItemId(repositoryItemId))
			{
				throw new ArgumentException("The specified item id is invalid.", nameof(repositoryItemId));
			}
			if (!repository.ContainsItem(repositoryItemId))
			{
				throw new ArgumentException("The specified item does not exist in the repository. To create a new item, specify null for the item id and use the RepositoryItemId property to get the created id.");
			}
			_repoItem = repository.GetItem(repositoryItemId);

			if (!RepositoryItemType.IsProjectType(_repoItem.Type, false))
			{
				throw new ListLabelException("The specified repository item is not a project.");
			}

			// An empty item has no stored content yet, so the default type from the options is
			// used and LoadProject later returns null.
			if (_repoItem.IsEmpty)
			{
				_projectType = options.DefaultProjectType.ToString();
			}
			else
			{
				// Loads the whole item into memory so the extractor can seek backwards through it.
				using var stream = new MemoryStream();
				repository.LoadItem(repositoryItemId, stream, CancellationToken.None);
				stream.Seek(0, SeekOrigin.Begin);

				var projectContentResult = ProjectMergeUtil.ExtractAdhocProjectDataFromClassicProject(stream, Encoding.Unicode);
				if (projectContentResult == null)
				{
					throw new ListLabelException("The specified repository item does not contain an Ad-hoc Designer project.");
				}
				_projectType = projectContentResult.ProjectType;
				_cachedProjectContent = projectContentResult.ProjectContent;
			}
		}
	}

	/// <summary>
	/// Uses the same one-shot cache as the file-based session: the first call returns the content
	/// read in the constructor and clears it, and later calls reload from the repository.
	/// </summary>
	protected override string LoadProject()
	{
		if (_cachedProjectContent != null)
		{
			string result = _cachedProjectContent;
			_cachedProjectContent = null;
			return result;
		}

		if (_repoItem.IsEmpty)
		{
			return null;
		}
		using (var stream = new MemoryStream())
		{
			_repository.LoadItem(RepositoryItemId, stream, CancellationToken.None);
			if (stream.Length == 0)
			{
				return null;
			}

			stream.Seek(0, SeekOrigin.Begin);
			return ProjectMergeUtil.ExtractAdhocProjectDataFromClassicProject(stream, Encoding.Unicode).ProjectContent;
		}
	}

	public string RepositoryItemId => _repoItem.InternalID;

	public override void SaveProject(string serializedProject, SaveProjectContext context)
	{
		// IsEmpty is cleared so that later LoadProject calls read the item instead of returning
		// null.
		_repoItem.IsEmpty = false;
		_repoItem.LastModificationUTC = DateTime.UtcNow;

		// The display name at descriptor index 0 follows the project title, so renaming the
		// project in the designer renames the repository item on save.
		var descriptor = RepositoryItemDescriptor.LoadFromDescriptorString(_repoItem.Descriptor);
		descriptor.SetUIName(0, context.Project.Title);
		_repoItem.Descriptor = descriptor.SerializeToString();

		var projectBytes = Encoding.Unicode.GetBytes(serializedProject);
		byte[] preamble = Encoding.Unicode.GetPreamble();

		// The capacity covers the two-byte BOM plus the UTF-16 bytes; for example, a 10-character
		// ASCII project string needs 2 + 20 bytes.
		using (var stream = new MemoryStream(preamble.Length + projectBytes.Length))
		{
			stream.Write(preamble, 0, preamble.Length);
			stream.Write(projectBytes, 0, projectBytes.Length);
			// Rewound so the repository reads the content from the beginning.
			stream.Seek(0, SeekOrigin.Begin);
			_repository.CreateOrUpdateItem(_repoItem, null, stream);
		}
	}

	protected override string GetProjectType()
	{
		return _projectType;
	}
}
