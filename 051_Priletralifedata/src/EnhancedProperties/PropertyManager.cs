/*
 * Reads and writes EnhancedPropertiesBase models as JSON text held in an entity's Eigenschaften,
 * keeping keys the model does not declare. Deserialize parses the text and stores it in
 * originalJsonText. Serialize writes the model and merges that output into the stored text: the
 * model's values win, nested objects merge key by key, arrays are replaced whole, and keys found
 * only in the stored text survive. The static GetEnhancedProperties, SetPropertyString and
 * GetPropertyString reach these through one shared instance. A model must come from Deserialize,
 * not a plain constructor, for unknown keys to survive a save.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Priletra.life.data.EnhancedProperties;

public class PropertyManager
{
    /// <summary>
    /// Set on the first read of Instance; the constructor refuses to build a second instance.
    /// </summary>
    private static PropertyManager? _Instance;


    /// <summary>
    /// JsonIgnoreCondition.Never writes null and default members too, so a null on the model
    /// replaces the stored value during the merge. No naming policy or converters are set, so keys
    /// are the C# property names, matched case-sensitively, and enums are written as numbers.
    /// </summary>
    private readonly JsonSerializerOptions JsonOptions = new()
    {
        DefaultIgnoreCondition = JsonIgnoreCondition.Never, WriteIndented = false
    };

    /// <summary>
    /// The check passes on the first call because Instance assigns _Instance only after
    /// construction; any later direct construction throws.
    /// </summary>
    private PropertyManager()
    {
        if (_Instance != null) throw new InvalidOperationException("This class is singleton.");
    }

    [SuppressMessage("ReSharper", "ConvertToNullCoalescingCompoundAssignment")]
    public static PropertyManager Instance => _Instance ?? (_Instance = new PropertyManager());

    /// <summary>
    /// The model's output is merged into originalJsonText, which itself is not updated, so every
    /// call merges into the text as first loaded. Example: stored {"A":1,"Old":2} and model output
    /// {"A":5} give {"A":5,"Old":2}.
    /// </summary>
    public string? Serialize<T>(T EntryProperties) where T : EnhancedPropertiesBase
    {
        var newContent = JsonSerializer.Serialize(EntryProperties, JsonOptions);
        return MergeJsonString(EntryProperties.originalJsonText, newContent);
    }

    /// <summary>
    /// Returns null only when the text parses to a JSON null; malformed JSON throws from
    /// JsonSerializer.
    /// </summary>
    public T? Deserialize<T>(string? Json) where T : EnhancedPropertiesBase, new()
    {
        T? rc;
        // Trailing NUL characters would make the parser fail, so they are cut first; the
        // trimmed text becomes the merge base. Null or empty input gives a new T instead of a
        // parse error.
        Json = Json?.TrimEnd('\0');
        if (string.IsNullOrEmpty(Json))
        {
            rc = new T();
        }
        else
        {
            // Keys without a matching property are skipped here but remain in the text kept below.
            rc = JsonSerializer.Deserialize<T>(Json.AsSpan(), JsonOptions);
        }

        // Set only on a non-null result. For null or empty input it stays null or empty, so a
        // later Serialize returns the model's JSON alone.
        if (rc != null) rc.originalJsonText = Json;
        return rc;
    }

    /// <summary>
    /// Empty text already yields a new T, so AvoidCreateNew matters only when Eigenschaften holds a
    /// JSON null: then null is returned instead of a fresh T. DebuggerStepThrough makes the
    /// debugger step over these wrappers.
    /// </summary>
    [DebuggerStepThrough]
    public T? Deserialize<T>(Priletra.life.data.EntityClasses.ISupportsEnhancedProperties DbItem,
        bool AvoidCreateNew = false) where T : EnhancedPropertiesBase, new()
    {
        return Deserialize<T>(DbItem.Eigenschaften) ?? (AvoidCreateNew ? null : new T());
    }

    /// <summary>
    /// Goes through the shared instance. With AvoidCreateNew true, a null result is passed through
    /// as null.
    /// </summary>
    [DebuggerStepThrough]
    public static T GetEnhancedProperties<T>(Priletra.life.data.EntityClasses.ISupportsEnhancedProperties<T> DbItem,
        bool AvoidCreateNew = false) where T : EnhancedPropertiesBase, new()
    {
        return Instance.Deserialize<T>(DbItem) ?? (AvoidCreateNew ? default(T) : new T());
    }

    /// <summary>
    /// Same path as the generic-interface overload, for entities typed only by the non-generic
    /// interface.
    /// </summary>
    [DebuggerStepThrough]
    public static T GetEnhancedProperties<T>(Priletra.life.data.EntityClasses.ISupportsEnhancedProperties DbItem,
        bool AvoidCreateNew = false) where T : EnhancedPropertiesBase, new()
    {
        return Instance.Deserialize<T>(DbItem) ?? (AvoidCreateNew ? default(T) : new T());
    }

    /// <summary>
    /// Same null and empty handling as Deserialize on a string: only a JSON null with
    /// AvoidCreateNew gives null.
    /// </summary>
    [DebuggerStepThrough]
    public static T GetEnhancedProperties<T>(string JsonString, bool AvoidCreateNew = false)
        where T : EnhancedPropertiesBase, new()
    {
        return Instance.Deserialize<T>(JsonString) ?? (AvoidCreateNew ? default : new T());
    }

    /// <summary>
    /// Null Properties sets Eigenschaften to null. The texts are compared ordinally and the
    /// property is assigned only when they differ. A model built without Deserialize has no
    /// originalJsonText, so its JSON replaces the stored text and drops keys the model lacks.
    /// </summary>
    [DebuggerStepThrough]
    public static void SetPropertyString<TEntity, TModel>(TEntity DbItem, TModel? Properties)
        where TEntity : Priletra.life.data.EntityClasses.ISupportsEnhancedProperties where TModel : EnhancedPropertiesBase, new()
    {
        var s = Properties == null ? null : GetPropertyString(Properties);

        if (string.CompareOrdinal(DbItem.Eigenschaften, s) != 0)
            DbItem.Eigenschaften = s;
    }

    /// <summary>
    /// Static entry to Serialize through the shared instance.
    /// </summary>
    public static string? GetPropertyString<TModel>(TModel? Properties) where TModel : EnhancedPropertiesBase, new()
    {
        return Instance.Serialize<TModel>(Properties);
    }

    /// <summary>
    /// Null new content keeps the original; a null or empty original takes the new. Otherwise both must share
    /// a container kind, or the original is returned and the new content dropped.
    /// </summary>
    private string MergeJsonString(string? originalJson, string? newContent)
    {
        using var stream = new MemoryStream();

        if (newContent is null)
            return originalJson;

        if (string.IsNullOrEmpty(originalJson))
            return newContent;


        // Malformed original or new text throws from JsonDocument.Parse.
        using (var originalJSonDocument = JsonDocument.Parse(originalJson))
        using (var newJsonDocument = JsonDocument.Parse(newContent))
        using (var jsonWriter = new Utf8JsonWriter(stream, new JsonWriterOptions()
               {
                   Indented = JsonOptions.WriteIndented
               }))
        {
            var root1 = originalJSonDocument.RootElement;
            var root2 = newJsonDocument.RootElement;

            // An original that is a scalar or a JSON null, e.g. 42 or null, throws
            // InvalidOperationException.
            if (root1.ValueKind != JsonValueKind.Array && root1.ValueKind != JsonValueKind.Object)
            {
                throw new InvalidOperationException(
                    $"The original JSON document to merge new content into must be a container type. Instead it is {root1.ValueKind}.");
            }

            if (root1.ValueKind != root2.ValueKind)
                return originalJson;

            if (root1.ValueKind == JsonValueKind.Array)
            {
                MergeJsonArrays(jsonWriter, root1, root2);
            }
            else
            {
                MergeJsonObjects(jsonWriter, root1, root2);
            }
        }

        // Runs after the using block has disposed the writer, which flushes its buffered UTF-8
        // output into the stream; seeking back to 0 lets the reader take the whole text.
        stream.Seek(0, SeekOrigin.Begin);
        using var reader = new StreamReader(stream);
        return reader.ReadToEnd();
    }

    /// <summary>
    /// Keeps root1's key order and then appends keys found only in root2. Example:
    /// {"a":1,"x":{"p":1,"q":2},"u":5} merged with {"a":2,"x":{"p":3},"b":[1]} gives
    /// {"a":2,"x":{"p":3,"q":2},"u":5,"b":[1]}.
    /// </summary>
    private static void MergeJsonObjects(Utf8JsonWriter jsonWriter, JsonElement root1, JsonElement root2)
    {
        jsonWriter.WriteStartObject();

        // Write all the properties of the first document.
        foreach (var property in root1.EnumerateObject())
        {
            var propertyName = property.Name;

            // A key missing from the model's output is copied verbatim; this is how unknown values
            // survive a save.
            if (!root2.TryGetProperty(propertyName, out var newValue))
            {
                property.WriteTo(jsonWriter);
            }
            else
            {
                jsonWriter.WritePropertyName(propertyName);
                var originalValue = property.Value;
                var originalValueKind = originalValue.ValueKind;
                var newValueKind = newValue.ValueKind;

                // Recurses only when both sides are objects, so unknown keys nested inside objects
                // survive as well.
                if (newValueKind == JsonValueKind.Object && originalValueKind == JsonValueKind.Object)
                {
                    MergeJsonObjects(jsonWriter, originalValue, newValue);
                }
                else if (newValueKind == JsonValueKind.Array && originalValueKind == JsonValueKind.Array)
                {
                    MergeJsonArrays(jsonWriter, originalValue, newValue);
                }
                else
                {
                    // On a kind mismatch or a scalar, the new value wins, including a JSON null.
                    newValue.WriteTo(jsonWriter);
                }
            }
        }

        // Write all the properties of the second document that are unique to it.
        foreach (var property in root2.EnumerateObject())
        {
            if (!root1.TryGetProperty(property.Name, out _))
            {
                property.WriteTo(jsonWriter);
            }
        }

        jsonWriter.WriteEndObject();
    }

    /// <summary>
    /// root1 is not read: the result is root2's elements, so [1,2,3] merged with [4] gives [4], and
    /// unknown keys inside array items are not kept.
    /// </summary>
    private static void MergeJsonArrays(Utf8JsonWriter jsonWriter, JsonElement root1, JsonElement root2)
    {
        jsonWriter.WriteStartArray();
        foreach (JsonElement element in root2.EnumerateArray())
        {
            element.WriteTo(jsonWriter);
        }

        jsonWriter.WriteEndArray();
    }
}
