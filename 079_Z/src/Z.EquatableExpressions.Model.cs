/*
 * Locates and reads the three Entity Framework model texts for a DbContext: conceptual (.csdl),
 * mapping (.msl) and storage (.ssdl). GetModelNames picks the model names. It tries a stored name,
 * then a name factory, then the metadata workspace, then the connection string. The Concat methods
 * append an extension to each name and read each one through the matching Read method. The three
 * Read methods search in the same order: EntityFrameworkManager.MemoryResources whenever it has
 * entries, then a file path, then the context's own assembly, then every loaded assembly. The
 * FileName and Stream helpers work the resource name out of the entity connection string instead.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Core.Metadata.Edm;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Z.EntityFramework.Extensions;
using Z.EntityFramework.Extensions.Core.Infrastructure;
using Z.EntityFramework.Extensions.Core.SchemaObjectModel;

#region Z.EntityFramework.Extensions

/// <summary>
/// Static extension methods on DbContext. The three model kinds use near-identical helpers, so a
/// change to one kind's name parsing or lookup order usually has to be copied to the other two.
/// </summary>
internal static class DbContextModelExtensions
{
    /// <summary>
    /// Get the SchemaEntityType for the given table/schema or entity name.
    /// </summary>
    internal static SchemaEntityType FindConceptualEntityType(this DbContext @this, string tableName)
    {
        // The entity set is looked up by tableName; on a miss the model is refreshed once and the
        // lookup is retried against a freshly fetched model before giving up with an exception.
        SchemaEntityType schemaEntityType;

        // Look if the table exists
        if (!DbContextExtensions.GetModel(@this).ConceptualModel.EntitySets.TryGetValue(tableName, out schemaEntityType))
        {
            // If it doesn't refresh the available table
            DbContextExtensions.RefreshModel(@this);

            // Check again if the table exists
            if (!DbContextExtensions.GetModel(@this).ConceptualModel.EntitySets.TryGetValue(tableName, out schemaEntityType))
            {
                // Sorry, this table doesn't exists
                throw new Exception(string.Format(ExceptionMessages.EntityTypeNotFoundMessage, tableName));
            }
        }

        // Only reached after a successful TryGetValue, so the returned value is the found entry
        // and never the default left by a failed lookup.
        return schemaEntityType;
    }

    /// <summary>
    /// Build the model from the edmx document.
    /// </summary>
    internal static DbModel BuildDbModel(this DbContext @this)
    {
        var model = new DbModel();
        // Reads the context's model as an EDMX XML document; the code below then addresses its
        // Runtime, ConceptualModels and StorageModels sections by name.
        var xlinq = BulkMappingExtensions.ToEdmxDocument(@this);

        // XName strings in LINQ to XML take the "{namespace}local" form, so the root's default
        // namespace is wrapped in braces and prefixed to each element name.
        var ns = "{" + xlinq.Root.Attribute("xmlns").Value + "}";
        // The pattern matches xmlns, xsi, p0–p9 and customannotation attribute declarations, with
        // or without a prefix, so that Regex.Replace with "" strips them from the serialized first
        // child element.
        string xmlnsexp = @"xmlns(:\w+)?=""([^""]+)""|xsi(:\w+)?=""([^""]+)""|p[0-9](:\w+)?=""([^""]+)""|customannotation(:\w+)?=""([^""]+)""";
        var cmelements = Regex.Replace(xlinq.Root.Element(ns + "Runtime").Element(ns + "ConceptualModels").Elements().ElementAt(0).ToString(), xmlnsexp, "").Replace(" annotation:", " ");
        var smelements = Regex.Replace(xlinq.Root.Element(ns + "Runtime").Element(ns + "StorageModels").Elements().ElementAt(0).ToString(), xmlnsexp, "").Replace(" store:", " ");

        return model;
    }

    /// <summary>
    /// Get the csdl resource name
    /// </summary>
    internal static string GetConceptualModelFileName(this DbContext @this)
    {
        // The entity connection's string carries the metadata resource paths, so the resource name
        // is parsed straight out of it.
        var connection = ((DbConnection)DatabaseExtensions2.GetEntityConnection(@this.Database)).ConnectionString;
        var index = connection.IndexOf(".csdl", StringComparison.InvariantCulture);
        if (index == -1)
            return null;
        index += 4;

        // The search is limited to text before the extension, so the start is just after the
        // nearest preceding slash. In the example the slash is at 16, so the start is 17.
        var indexStart = connection.Substring(0, index).LastIndexOf("/", StringComparison.InvariantCulture) + 1;
        // The length is index - indexStart + 1 so the final "l" is included: 27 - 17 + 1 = 11
        // gives "Model1.csdl".
        return connection.Substring(indexStart, index - indexStart + 1);
    }

    /// <summary>
    /// Get the csdl stream
    /// </summary>
    internal static Stream GetConceptualModelStream(this DbContext @this)
    {
        // Same name parsing as GetConceptualModelFileName, repeated inline here.
        var connection = ((DbConnection)DatabaseExtensions2.GetEntityConnection(@this.Database)).ConnectionString;
        var index = connection.IndexOf(".csdl", StringComparison.InvariantCulture);
        if (index == -1)
            return null;
        index += 4;

        var indexStart = connection.Substring(0, index).LastIndexOf("/", StringComparison.InvariantCulture) + 1;
        var cSpaceResourceName = connection.Substring(indexStart, index - indexStart + 1);
        // Only the context type's own assembly is searched; GetManifestResourceStream returns null
        // when no such resource exists, and the caller owns and must dispose any stream returned.
        var cSpaceResourceStream = @this.GetType().Assembly.GetManifestResourceStream(cSpaceResourceName); // Get the embedded resource from the entity assembly
        return cSpaceResourceStream;
    }

    /// <summary>
    /// Get the csdl content based on multiple resource names
    /// </summary>
    internal static string ConcatConceptualModels(this DbContext @this, List<string> names, string separator)
    {
        // For names ["A", "B"] the result is the text of A.csdl, the separator with a newline,
        // then the text of B.csdl. An empty list gives an empty string.
        var sb = new StringBuilder();

        // The flag puts the separator only between entries, never before the first or after the
        // last.
        var first = true;
        foreach (var name in names)
        {
            var cs = ReadConceptualModelText(@this, name + ".csdl");
            if (!first)
                sb.AppendLine(separator);
            first = false;
            sb.Append(cs);
        }
        var result = sb.ToString();

        return result;
    }

    /// <summary>
    /// Get the csdl content based on the resource name
    /// </summary>
    internal static string ReadConceptualModelText(this DbContext @this, string name)
    {
        // Once MemoryResources has any entry, it is the only source consulted; file, assembly and
        // AppDomain lookups are skipped entirely for every name.
        if (!Z.EntityFramework.Classic.EntityFrameworkManager.MemoryResources.IsEmpty)
        {
            var mr = Z.EntityFramework.Classic.EntityFrameworkManager.MemoryResources[name];

            // Remove encoding preamble to avoid declaration error later
            var encodingPreamble = Encoding.UTF8.GetString(Encoding.UTF8.GetPreamble());
            // The UTF-8 preamble decodes to the single character U+FEFF, so only one such leading
            // character is removed.
            if (mr.StartsWith(encodingPreamble))
                mr = mr.Remove(0, encodingPreamble.Length);

            return mr;
        }

        // A backslash marks the name as a file path, for example one produced from a
        // SourceLocation by GetModelNamesFromMetadata; when the file is missing, the search falls
        // through to resources.
        if (name.Contains(@"\"))
            if (File.Exists(name))
                return File.ReadAllText(name);

        // Exceptions from the context's assembly are swallowed so the AppDomain-wide search below
        // still runs.
        try
        {
            using (var stream = @this.GetType().Assembly.GetManifestResourceStream(name))
            {
                if (stream != null)
                    using (var sr = new StreamReader(stream))
                        return sr.ReadToEnd();
            }
        }
        catch (Exception)
        {
        }

        // Ok, we haven't found the stream yet, let's look at all the assemblies in the current domain
        var assemblies = AppDomain.CurrentDomain.GetAssemblies();
        // Assemblies are tried in the order AppDomain reports them and the first one holding the
        // resource wins; each assembly's exceptions are swallowed, since some assemblies, such as
        // dynamic ones, throw instead of returning null.
        for (var i = 0; i < assemblies.Length; i++)
        {
            try
            {
                var assembly = assemblies[i];
                using (var stream = assembly.GetManifestResourceStream(name))
                {
                    if (stream != null)
                        using (var sr = new StreamReader(stream))
                            return sr.ReadToEnd();
                }
            }
            catch (Exception)
            {
            }
        }

        // Reached only when neither the file nor any assembly yields the resource.
        throw new Exception("Stream not found (Conceptual).");
    }

    public static void UpdateConceptualModel(DbModel cdbModel, XDocument xlinq) => UpdateConceptualModelCore(null, cdbModel, xlinq);

    internal static void UpdateConceptualModelCore(DbContext c, DbModel cdbModel, XDocument xlinq = null)
    {
    }

    public static void UpdateStorageModel(DbModel cdbModel, XDocument xlinq) => UpdateStorageModelCore(null, cdbModel, xlinq);

    internal static void UpdateStorageModelCore(DbContext c, DbModel cdbModel, XDocument xlinq = null)
    {
    }

    /// <summary>
    /// Create a new model
    /// </summary>
    internal static DbModel CreateModel(this DbContext @this) => new DbModel();

    /// <summary>
    /// Get the msl resource name
    /// </summary>
    internal static string GetMappingModelFileName(this DbContext @this)
    {
        // Mapping counterpart of GetConceptualModelFileName. ".msl" is one character shorter, so 3
        // is added instead of 4 to land on its final "l".
        var connection = ((DbConnection)DatabaseExtensions2.GetEntityConnection(@this.Database)).ConnectionString;
        var index = connection.IndexOf(".msl", StringComparison.InvariantCulture);
        if (index == -1)
            return null;
        index += 3;

        var indexStart = connection.Substring(0, index).LastIndexOf("/", StringComparison.InvariantCulture) + 1;
        return connection.Substring(indexStart, index - indexStart + 1);
    }

    /// <summary>
    /// Get the msl stream
    /// </summary>
    internal static Stream GetMappingModelStream(this DbContext @this)
    {
        // Reads only from the context type's assembly; returns null if ".msl" is absent from the
        // connection string or the resource is missing.
        var connection = ((DbConnection)DatabaseExtensions2.GetEntityConnection(@this.Database)).ConnectionString;
        var index = connection.IndexOf(".msl", StringComparison.InvariantCulture);
        if (index == -1)
            return null;
        index += 3;

        var indexStart = connection.Substring(0, index).LastIndexOf("/", StringComparison.InvariantCulture) + 1;
        var cSpaceResourceName = connection.Substring(indexStart, index - indexStart + 1);
        var cSpaceResourceStream = @this.GetType().Assembly.GetManifestResourceStream(cSpaceResourceName); // Get the embedded resource from the entity assembly
        return cSpaceResourceStream;
    }

    /// <summary>
    /// Get the msl content based on multiple resource names
    /// </summary>
    internal static string ConcatMappingModels(this DbContext @this, List<string> names, string separator)
    {
        // Same joining rule as ConcatConceptualModels, with ".msl" appended to each name before
        // reading.
        var sb = new StringBuilder();

        var first = true;
        foreach (var name in names)
        {
            var cs = ReadMappingModelText(@this, name + ".msl");
            if (!first)
                sb.AppendLine(separator);
            first = false;
            sb.Append(cs);
        }
        var result = sb.ToString();

        return result;
    }

    /// <summary>
    /// Get the msl content based on the resource name
    /// </summary>
    internal static string ReadMappingModelText(this DbContext @this, string name)
    {
        // The lookup order matches ReadConceptualModelText: memory resources exclusively when
        // present, then a file path, the context assembly, and finally every loaded assembly.
        if (!Z.EntityFramework.Classic.EntityFrameworkManager.MemoryResources.IsEmpty)
        {
            var mr = Z.EntityFramework.Classic.EntityFrameworkManager.MemoryResources[name];

            // Remove encoding preamble to avoid declaration error later
            var encodingPreamble = Encoding.UTF8.GetString(Encoding.UTF8.GetPreamble());
            if (mr.StartsWith(encodingPreamble))
                mr = mr.Remove(0, encodingPreamble.Length);

            return mr;
        }

        // The file branch applies only to names containing a backslash; otherwise resource lookups
        // follow.
        if (name.Contains(@"\"))
            if (File.Exists(name))
                return File.ReadAllText(name);

        try
        {
            using (var stream = @this.GetType().Assembly.GetManifestResourceStream(name))
            {
                if (stream != null)
                    using (var sr = new StreamReader(stream))
                        return sr.ReadToEnd();
            }
        }
        catch (Exception)
        {
        }

        // Ok, we haven't found the stream yet, let's look at all the assemblies in the current domain
        var assemblies = AppDomain.CurrentDomain.GetAssemblies();
        // The first loaded assembly that returns a non-null stream supplies the text; per-assembly
        // failures are ignored.
        for (var i = 0; i < assemblies.Length; i++)
        {
            try
            {
                var assembly = assemblies[i];
                using (var stream = assembly.GetManifestResourceStream(name))
                {
                    if (stream != null)
                        using (var sr = new StreamReader(stream))
                            return sr.ReadToEnd();
                }
            }
            catch (Exception)
            {
            }
        }

        // The message tag "(Mapping)" separates this failure from the conceptual and storage
        // readers, which throw the same way.
        throw new Exception("Stream not found (Mapping).");
    }

    /// <summary>
    /// Get specific model name
    /// </summary>
    internal static string GetModelFileName(this DbContext @this)
    {
        // Returns the bare model name without any extension, unlike the FileName helpers above.
        var connection = ((DbConnection)DatabaseExtensions2.GetEntityConnection(@this.Database)).ConnectionString;
        // Subtracting 1 lands on the last character before ".msl". A missing ".msl" gives -2, and
        // ".msl" at position 0 gives -1; both return null.
        var index = connection.IndexOf(".msl", StringComparison.InvariantCulture) - 1;
        if (index < 0)
            return null;

        // First looks for a "|.\" marker before the name. For "...|.\Model1.msl" with the "|" at
        // p, index is p+8.
        var indexStart = connection.Substring(0, index).LastIndexOf(@"|.\", StringComparison.InvariantCulture);
        if (indexStart != -1)
        {
            // Starting after the three-character marker with length index - indexStart - 2 takes
            // exactly the name: Substring(p+3, 6) yields "Model1".
            var modelName = connection.Substring(indexStart + 3, index - indexStart - 2).Trim();
            // The marker result is used only when it is a plain name; anything with a space or a
            // path separator falls back to slash parsing.
            if (!modelName.Contains(" ") && !modelName.Contains(@"\") && !modelName.Contains("/"))
                return modelName;
        }

        indexStart = connection.Substring(0, index).LastIndexOf("/", StringComparison.InvariantCulture) + 1;
        return connection.Substring(indexStart, index - indexStart + 1);
    }

    /// <summary>
    /// Get the model names
    /// </summary>
    internal static List<string> GetModelNames(this DbContext @this)
    {
        // We store it
        if (!string.IsNullOrEmpty(EntityFrameworkManager.ModelName))
            return new List<string> { EntityFrameworkManager.ModelName };

        // The factory's result is used only when non-empty; null or "" lets detection continue.
        if (EntityFrameworkManager.ModelNameFactory != null)
        {
            var result = EntityFrameworkManager.ModelNameFactory.Invoke(@this);
            if (!string.IsNullOrEmpty(result))
                return new List<string> { result };
        }

        // Metadata inspection is tried first. If it throws, the connection string is parsed, and
        // only when that also throws does the caller get the model-name exception.
        try
        {
            return GetModelNamesFromMetadata(@this);
        }
        catch
        {
            try
            {
                var conn = GetModelFileName(@this);
                return new List<string> { conn };
            }
            catch
            {
                throw new Exception(ExceptionMessages.ModelNameNotFoundMessage);
            }
        }
    }

    /// <summary>
    /// Get the model names from the metadata workspace
    /// </summary>
    internal static List<string> GetModelNamesFromMetadata(this DbContext @this)
    {
        // CSSpace items are the conceptual-to-storage mappings; each is expected to expose a
        // SourceLocation naming the .msl it was loaded from.
        IList<GlobalItem> xx = DataExportExtensions.GetObjectContext(@this).MetadataWorkspace.GetItems(DataSpace.CSSpace).ToList();

        // When forced to a single database-first model with several mappings, only mappings whose
        // Identity equals the context type's short name are kept; if none match, all are kept.
        if (EntityFrameworkManager.TmpForceDatabaseFirstSingleModel)
        {
            if (xx.Count > 1)
            {
                var temp = new List<GlobalItem>();

                var selfname = @this.GetType().Name;

                foreach (var p in xx)
                {
                    // Identity is read by reflection including non-public members.
                    var identity2 = (string)p.GetType().GetProperty("Identity", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy).GetValue(p, null);

                    if (selfname == identity2)
                        temp.Add(p);
                }

                if (temp.Count > 0)
                    xx = temp;
            }
        }

        var result = new List<string>();

        foreach (var xxx in xx)
        {
            // SourceLocation is read by reflection; items without the property, or with a null
            // value, add no name.
            var propertyInfo = xxx.GetType().GetProperty("SourceLocation", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy);
            if (propertyInfo == null)
                continue;

            var value = (string)propertyInfo.GetValue(xxx, null);
            if (value == null)
                continue;

            // Change directly the directive
            if (!Z.EntityFramework.Classic.EntityFrameworkManager.MemoryResources.IsEmpty)
            {
                if (value.Contains("/"))
                {
                    if (!value.Contains("Version=") && !value.Contains("PublicKeyToken="))
                    {
                        var index2 = value.LastIndexOf("/");
                        value = value.Substring(0, index2 + 1) + value.Substring(index2 + 1).Replace(".msl", "");
                        result.Add(value);
                        continue;
                    }
                }
            }

            // A file-system location keeps its directory: "C:\m\Model1.msl" becomes "C:\m\Model1",
            // which the readers later open as a file after appending an extension.
            if (value.Contains(@"\"))
            {
                if (!value.Contains("Version=") && !value.Contains("PublicKeyToken="))
                {
                    var index2 = value.LastIndexOf(@"\");
                    value = value.Substring(0, index2 + 1) + value.Substring(index2 + 1).Replace(".msl", "");
                    result.Add(value);
                    continue;
                }
            }

            var index = value.LastIndexOf("/");
            value = value.Substring(index + 1).Replace(".msl", "");
            result.Add(value);
        }

        return result;
    }

    /// <summary>
    /// Get the ssdl resource name
    /// </summary>
    internal static string GetStorageModelFileName(this DbContext @this)
    {
        // Storage counterpart of GetConceptualModelFileName; ".ssdl" has the same length as
        // ".csdl", so 4 is added to reach its final "l".
        var connection = ((DbConnection)DatabaseExtensions2.GetEntityConnection(@this.Database)).ConnectionString;
        var index = connection.IndexOf(".ssdl", StringComparison.InvariantCulture);
        if (index == -1)
            return null;
        index += 4;

        var indexStart = connection.Substring(0, index).LastIndexOf("/", StringComparison.InvariantCulture) + 1;
        return connection.Substring(indexStart, index - indexStart + 1);
    }

    /// <summary>
    /// Get the ssdl stream
    /// </summary>
    internal static Stream GetStorageModelStream(this DbContext @this)
    {
        // Same parsing as GetStorageModelFileName; the stream comes only from the context type's
        // assembly and may be null.
        var connection = ((DbConnection)DatabaseExtensions2.GetEntityConnection(@this.Database)).ConnectionString;
        var index = connection.IndexOf(".ssdl", StringComparison.InvariantCulture);
        if (index == -1)
            return null;
        index += 4;

        var indexStart = connection.Substring(0, index).LastIndexOf("/", StringComparison.InvariantCulture) + 1;
        var cSpaceResourceName = connection.Substring(indexStart, index - indexStart + 1);
        var cSpaceResourceStream = @this.GetType().Assembly.GetManifestResourceStream(cSpaceResourceName); // Get the embedded resource from the entity assembly
        return cSpaceResourceStream;
    }

    /// <summary>
    /// Get the ssdl content based on multiple resource names
    /// </summary>
    internal static string ConcatStorageModels(this DbContext @this, List<string> names, string separator)
    {
        // Joins the ".ssdl" texts, with the separator line placed only between entries.
        var sb = new StringBuilder();

        var first = true;
        foreach (var name in names)
        {
            var cs = ReadStorageModelText(@this, name + ".ssdl");
            if (!first)
                sb.AppendLine(separator);
            first = false;
            sb.Append(cs);
        }
        var result = sb.ToString();

        return result;
    }

    /// <summary>
    /// Get the ssdl content based on the resource name
    /// </summary>
    internal static string ReadStorageModelText(this DbContext @this, string name)
    {
        // Memory resources, when present, are the only source, and a leading U+FEFF is stripped as
        // in the other readers.
        if (!Z.EntityFramework.Classic.EntityFrameworkManager.MemoryResources.IsEmpty)
        {
            var mr = Z.EntityFramework.Classic.EntityFrameworkManager.MemoryResources[name];

            // Remove encoding preamble to avoid declaration error later
            var encodingPreamble = Encoding.UTF8.GetString(Encoding.UTF8.GetPreamble());
            if (mr.StartsWith(encodingPreamble))
                mr = mr.Remove(0, encodingPreamble.Length);

            return mr;
        }

        // A name with a backslash is first tried as a file path before any resource lookup.
        if (name.Contains(@"\"))
            if (File.Exists(name))
                return File.ReadAllText(name);

        try
        {
            using (var stream = @this.GetType().Assembly.GetManifestResourceStream(name))
            {
                if (stream != null)
                    using (var sr = new StreamReader(stream))
                        return sr.ReadToEnd();
            }
        }
        catch (Exception)
        {
        }

        // Ok, we haven't found the stream yet, let's look at all the assemblies in the current domain
        var assemblies = AppDomain.CurrentDomain.GetAssemblies();
        // Scans every loaded assembly; the first non-null stream is read fully and returned.
        for (var i = 0; i < assemblies.Length; i++)
        {
            try
            {
                var assembly = assemblies[i];
                using (var stream = assembly.GetManifestResourceStream(name))
                {
                    if (stream != null)
                        using (var sr = new StreamReader(stream))
                            return sr.ReadToEnd();
                }
            }
            catch (Exception)
            {
            }
        }

        throw new Exception("Stream not found (Storage).");
    }

    /// <summary>
    /// Check if a resource exists
    /// </summary>
    internal static bool ConceptualModelExists(this DbContext @this, string modelName)
    {
        // Existence check only: memory resources and file paths are not consulted, so this can
        // return false for a model that ReadConceptualModelText would still find.
        var name = modelName + ".csdl";

        try
        {
            using (var stream = @this.GetType().Assembly.GetManifestResourceStream(name))
            {
                if (stream != null)
                    return true;
            }
        }
        catch (Exception)
        {
        }

        // Ok, we haven't found the stream yet, let's look at all the assemblies in the current domain
        var assemblies = AppDomain.CurrentDomain.GetAssemblies();
        // Each stream is disposed as soon as it proves the resource exists; per-assembly
        // exceptions are ignored.
        for (var i = 0; i < assemblies.Length; i++)
        {
            try
            {
                var assembly = assemblies[i];
                using (var stream = assembly.GetManifestResourceStream(name))
                {
                    if (stream != null)
                        return true;
                }
            }
            catch (Exception)
            {
            }
        }

        // No assembly in the AppDomain holds the resource under this exact name.
        return false;
    }

    public static void UpdateMappingModel(DbModel cdbModel, XDocument xlinq) => UpdateMappingModelCore(null, cdbModel, xlinq);

    internal static void UpdateMappingModelCore(DbContext c, DbModel cdbModel, XDocument xlinq = null)
    {
    }
}

#endregion
