/*
 * Reads and writes an ad-hoc project stored as a trailing section of a classic project text. The
 * writer appends an [AdhocProject] header followed by version, type and a length-prefixed Base64
 * of the UTF-8 content. The reader scans the stream backwards in 4096-byte chunks for the last
 * such header, then parses those lines and decodes the content. Both sides depend on the exact key
 * strings, including their leading space.
 */
using System;
using System.IO;
using System.Text;
using evrilix.Reporting.AdhocDesign.Utils;
using Newtonsoft.Json;

namespace evrilix.Reporting.AdhocDesign.Utils;

[System.ComponentModel.Browsable(false), System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
public static class ProjectMergeUtil
{
	private const string HEADER_ADHOC_SECTION = "[AdhocProject]";

	private const string PROPERTY_VERSION = " AdhocVersion=";

	private const string PROPERTY_PROJECTTYPE = " AdhocProjectType=";

	private const string PROPERTY_PROJECT_CONTENT = " AdhocProjectContent=";

	public static void ExtendClassicProjectWithAdhocProject(TextWriter existingClassicProject, string adhocProjectType, string adhocProjectContent)
	{
		// Base64 keeps the content on one line whatever characters it holds; for example, "ab"
		// becomes "YWI=" and is written as " AdhocProjectContent=4:YWI=".
		string project = Convert.ToBase64String(Encoding.UTF8.GetBytes(adhocProjectContent));

		existingClassicProject.WriteLine(HEADER_ADHOC_SECTION);

		existingClassicProject.WriteLine(PROPERTY_VERSION + 1.ToString()); // version number: 1, when more data is written to the file use this number to determine detailed format check

		existingClassicProject.Write(PROPERTY_PROJECTTYPE);
		existingClassicProject.WriteLine(adhocProjectType);

		existingClassicProject.Write(PROPERTY_PROJECT_CONTENT);
		existingClassicProject.Write(project.Length.ToString() + ":");
		existingClassicProject.WriteLine(project);
	}

	internal static AdhocProjectFileInfo ExtractAdhocProjectDataFromClassicProject(Stream stream, Encoding encoding)
	{
		// Starts with the last 4096 bytes, or the whole stream if it is shorter; for example, a
		// 10000-byte stream starts at offset 5904.
		long offset = stream.Length - Math.Min(stream.Length, 4096L);
		_ = stream.Seek(offset, SeekOrigin.Begin);
		var buffer = new byte[4096];
		int length;
		long projectFileOffset = -1;
		int projectContentOffsetInBuffer = -1;
		bool eof = false;

		while (true)
		{
			// eof records whether this chunk starts at the beginning of the stream, meaning no
			// earlier bytes remain to search.
			eof = stream.Position == 0;
			length = stream.Read(buffer, 0, buffer.Length);
			// LastIndexOf picks the last header within the chunk, so a later section wins over an
			// earlier one. The index counts decoded characters, not bytes.
			projectContentOffsetInBuffer = encoding.GetString(buffer, 0, length).LastIndexOf(HEADER_ADHOC_SECTION);

			if (projectContentOffsetInBuffer != -1)
			{
				// Remembers where this chunk began so the tail can be re-read and decoded from the
				// same byte, which keeps the character index valid.
				projectFileOffset = stream.Position - length;
				break;
			}

			if (eof)
			{
				break;
			}

			// Moves back over the chunk just read plus up to 4096 more bytes. For 10000 bytes the
			// position goes from 10000 back 8192 to 1808, then from 5904 back 5904 to 0, so the
			// final chunk covers the start and overlaps the previous one.
			_ = stream.Seek(-length - Math.Min(4096, stream.Position - length), SeekOrigin.Current);
		}
		if (projectFileOffset == -1)
		{
			return null;
		}

		buffer = new byte[stream.Length - projectFileOffset];
		_ = stream.Seek(projectFileOffset, SeekOrigin.Begin);

		length = stream.Read(buffer, 0, buffer.Length);
		// Decodes from the chunk start to the end of the stream and drops the characters before
		// the header.
		string projectFileContent = encoding.GetString(buffer, 0, length).Substring(projectContentOffsetInBuffer);

		int versionIndex = projectFileContent.IndexOf(PROPERTY_VERSION) + PROPERTY_VERSION.Length;
		// The version text runs up to the next carriage return; versions above 1 are rejected as
		// newer than this reader.
		int version = int.Parse(projectFileContent.Substring(versionIndex, projectFileContent.IndexOf('\r', versionIndex) - versionIndex));
		if (version > 1)
		{
			throw new ListLabelException("The project in the specified file was created with a newer version of the Ad-hoc Designer. Please update your List & Label installation.");
		}

#pragma warning disable S1481 // Unused local variables should be removed
#pragma warning disable CA1804 // Remove unused locals
#pragma warning disable IDE0059 // Unnecessary assignment of a value
		int projectTypeIndex = projectFileContent.IndexOf(PROPERTY_PROJECTTYPE, versionIndex) + PROPERTY_PROJECTTYPE.Length;
		string projectTypeAdhoc = projectFileContent.Substring(projectTypeIndex, projectFileContent.IndexOf('\r', projectTypeIndex) - projectTypeIndex);

		int projectIndex = projectFileContent.IndexOf(PROPERTY_PROJECT_CONTENT, projectTypeIndex) + PROPERTY_PROJECT_CONTENT.Length;
		int lengthIndex = projectFileContent.IndexOf(':', projectIndex);
		// The number before the colon gives the exact Base64 length, so the content is taken by
		// count rather than by line end.
		int countLength = int.Parse(projectFileContent.Substring(projectIndex, lengthIndex - projectIndex));
		string projectBase64 = projectFileContent.Substring(lengthIndex + 1, countLength);
#pragma warning restore CA1804 // Remove unused locals
#pragma warning restore S1481 // Unused local variables should be removed

		string project = Encoding.UTF8.GetString(Convert.FromBase64String(projectBase64));
		return new AdhocProjectFileInfo
		{
			Version = version,
			ProjectType = projectTypeAdhoc,
			ProjectContent = project
		};
	}
}
