/*
 * Stores the session's project in a file on disk. The constructor reads an existing file once to
 * learn the project type and cache the ad-hoc content; when the file does not exist, it uses the
 * default type from the options. LoadProject hands out the cached content the first time and reads
 * the file again afterwards. SaveProject overwrites the file with the serialized project as UTF-16
 * with a byte order mark.
 */
using evrilix.Reporting.AdhocDesign.ObjectModel;
using evrilix.Reporting.AdhocDesign.Utils;
using System;
using System.IO;
using System.Text;


namespace evrilix.Reporting.AdhocDesign.SessionHandling;

public class AdhocDesignerSessionFileBased : AdhocDesignerSessionBase
{
	private readonly string _projectFile;
	private readonly string _projectType;
	private string _cachedProjectContent;

	internal AdhocDesignerSessionFileBased(string projectFile, AdhocDesignerSessionOptionsBase options)
		: base(options)
	{
		if (string.IsNullOrEmpty(projectFile))
		{
			throw new ArgumentNullException(nameof(projectFile));
		}

		// A missing file counts as a new project, while an existing file without an [AdhocProject]
		// section throws.
		if (!File.Exists(projectFile))
		{
			_projectType = options.DefaultProjectType.ToString();
		}
		else
		{
			using var stream = File.OpenRead(projectFile);
			var readResult = ProjectMergeUtil.ExtractAdhocProjectDataFromClassicProject(stream, Encoding.Unicode);
			if (readResult == null)
			{
				throw new ListLabelException("The specified file does not contain an Ad-hoc Designer project.");
			}
			_projectType = readResult.ProjectType;
			_cachedProjectContent = readResult.ProjectContent;
		}

		_projectFile = projectFile;
	}

	public override void SaveProject(string serializedProject, SaveProjectContext context)
	{
		// File.Create truncates an existing file, so the whole previous content is replaced.
		using var stream = File.Create(_projectFile);
		byte[] content = Encoding.Unicode.GetBytes(serializedProject);
		byte[] preamble = Encoding.Unicode.GetPreamble();
		stream.Write(preamble, 0, preamble.Length);
		stream.Write(content, 0, content.Length);
	}

	protected override string GetProjectType()
	{
		return _projectType;
	}

	/// <summary>
	/// The cache is cleared after its first use, so only the first load skips reading the file. An
	/// empty file returns null, which makes GetProject build a new project.
	/// </summary>
	protected override string LoadProject()
	{
		if (_cachedProjectContent != null)
		{
			string result = _cachedProjectContent;
			_cachedProjectContent = null;
			return result;
		}
		if (!File.Exists(_projectFile))
		{
			return null;
		}

		using var stream = File.OpenRead(_projectFile);
		if (stream.Length > 0)
		{
			var readResult = ProjectMergeUtil.ExtractAdhocProjectDataFromClassicProject(stream, Encoding.Unicode);
			return readResult.ProjectContent;
		}
		return null;
	}
}
