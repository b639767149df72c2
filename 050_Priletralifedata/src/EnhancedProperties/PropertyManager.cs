/*
 * Converts property objects derived from EnhancedPropertiesBase to and from the JSON text kept in
 * an entity's Eigenschaften string, using one shared PropertyManager reached through Instance.
 * Reading stores the trimmed raw JSON on the object as originalJsonText. Writing serializes the
 * object and merges that output into the stored text, so properties that appear in the stored JSON
 * but not in the model's output are kept. The static helpers wrap Instance, and SetPropertyString
 * writes the result back to the entity.
 */
namespace Priletra.life.data.EnhancedProperties
{
    using Priletra.life.data.EntityClasses;

    using System;
    using System.IO;
    using System.Text.Json;

    public class PropertyManager
    {
        /// <summary>
        /// Instance creates the object lazily on first read, and this check makes any second
        /// construction throw.
        /// </summary>
        private PropertyManager()
        {
            if (_Instance != null)
                throw new InvalidOperationException("This class is singleton.");
        }
        /// <summary>
        /// These options are shared by reading and writing. With JsonIgnoreCondition.Never,
        /// null-valued model properties are still written, so during a merge a null overwrites the
        /// stored value instead of leaving it.
        /// </summary>
        JsonSerializerOptions JsonOptions = new()
        {
            DefaultIgnoreCondition = System.Text.Json.Serialization.JsonIgnoreCondition.Never,
            WriteIndented = true
        };

        private static PropertyManager? _Instance;
        public static PropertyManager Instance
        {
            get
            {
                if (_Instance == null)
                    _Instance = new PropertyManager();
                return _Instance;
            }
        }
        public string Serialize<T>(T EntryProperties) where T : EnhancedPropertiesBase
        {
            // When originalJsonText is null, as for an object built with new T(), the merge
            // returns this serialized text unchanged.
            string JsonString = JsonSerializer.Serialize(EntryProperties, this.JsonOptions);
            return MergeJsonString(EntryProperties.originalJsonText, JsonString);
        }

        public T? Deserialize<T>(string? Json) where T : EnhancedPropertiesBase, new ()
        {
            T? result;
            // Trailing NUL characters are ignored, so "{}\0\0" is parsed as "{}". Null, empty or
            // all-NUL input gives a fresh T with no original text.
            if (string.IsNullOrEmpty(Json?.TrimEnd('\0')))
                result = new T();
            else
            {
                Json = Json.TrimEnd('\0');
                result = JsonSerializer.Deserialize<T>(Json, this.JsonOptions);
            } // else
            if (result != null)
                result.originalJsonText = string.IsNullOrEmpty(Json?.TrimEnd('\0')) ? null : Json;
            return result;
        } // Deserialize<T>

        public T? Deserialize<T>(ISupportsEnhancedProperties DbItem, bool AvoidCreateNew = false) where T : EnhancedPropertiesBase, new()
        {
            // JsonSerializer returns null only when the stored text is the JSON literal null. In
            // that case AvoidCreateNew chooses between returning null and returning a fresh
            // object.
            T? Eigenschaften = Deserialize<T>(DbItem.Eigenschaften);
            if (Eigenschaften == null)
                Eigenschaften = (AvoidCreateNew ? default : new T());
            return Eigenschaften;
        }

        /// <summary>
        /// Static entry point that reads the entity's stored JSON through the shared instance.
        /// </summary>
        public static T GetEnhancedProperties<T>(ISupportsEnhancedProperties DbItem, bool AvoidCreateNew = false) where T : EnhancedPropertiesBase, new()
        {
            T? Eigenschaften = Instance.Deserialize<T>(DbItem);
            if (Eigenschaften == null)
                Eigenschaften = (AvoidCreateNew ? default : new T());
            return Eigenschaften!;
        }
        public static T GetEnhancedProperties<T>(string? JsonString, bool AvoidCreateNew = false) where T : EnhancedPropertiesBase, new()
        {
            T? Eigenschaften = Instance.Deserialize<T>(JsonString);
            if (Eigenschaften == null)
                Eigenschaften = (AvoidCreateNew ? default : new T());
            return Eigenschaften!;
        }
        public static void SetPropertyString<TEntity,TModel>(TEntity DbItem, TModel? Properties)
            where TEntity : ISupportsEnhancedProperties
            where TModel : EnhancedPropertiesBase, new()
        {
            // A null model clears the stored text. Otherwise the text is the serialized model
            // merged into its original JSON.
            string? NewString = (Properties == null ? null : GetPropertyString<TModel>(Properties));
            // The property is assigned only when the new text differs ordinally from the current
            // value, so unchanged properties are never written back.
            if (string.CompareOrdinal(DbItem.Eigenschaften, NewString) != 0) // micro optimization ;-)
                DbItem.Eigenschaften = NewString;
        }

        public static string GetPropertyString<TModel>(TModel Properties)
            where TModel : EnhancedPropertiesBase, new()
        {
            return Instance.Serialize<TModel>(Properties);
        } // GetPropertyString
        #region formerly used from Newtonsoft package
        /// <summary>
        ///  Merges two json strings and returns the combined json string. The originalJson should be the Original Json Text.
        /// </summary>
        private string MergeJsonString(string? originalJson, string? newContent)
        {
            // When one side is null, the other side is returned as it is and no parsing takes
            // place.
            string? TargetJson;
            if (newContent == null)
                TargetJson = originalJson;
            else if (originalJson == null)
                TargetJson = newContent;
            else
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    using (JsonDocument root1 = JsonDocument.Parse(originalJson))
                    using (JsonDocument root2 = JsonDocument.Parse(newContent))
                    using (Utf8JsonWriter jsonWriter = new Utf8JsonWriter(ms, new JsonWriterOptions { Indented = JsonOptions.WriteIndented }))
                    {
                        var root1Value = root1.RootElement;
                        var root2Value = root2.RootElement;

                        // The stored root must be an object or an array. A stored scalar such as
                        // "5" makes Serialize throw.
                        if (root1Value.ValueKind != JsonValueKind.Array &&
                              root1Value.ValueKind != JsonValueKind.Object)
                        {
                            throw new InvalidOperationException($"The original JSON document to merge new content into must be a container type. Instead it is {root1Value.ValueKind}.");
                        }
                        // When the root kinds differ, for example a stored array against a
                        // serialized object, the stored text is kept and the new content is
                        // dropped.
                        if (root1Value.ValueKind != root2Value.ValueKind)
                            return originalJson;
                        else
                        {
                            if (root1Value.ValueKind == JsonValueKind.Array)
                                MergeJsonArrays(jsonWriter, root1Value, root2Value);
                            else
                                MergeJsonObjects(jsonWriter, root1Value, root2Value);
                        }
                    }

                    // Disposing the writer at the end of the using block flushes it, so the stream
                    // holds all the output before it is rewound and read.
                    ms.Seek(0, SeekOrigin.Begin);
                    using (var sr = new StreamReader(ms))
                    {
                        TargetJson = sr.ReadToEnd();
                    }
                }
            }
            return TargetJson!;
        } // MergeJsonString

        // see also https://stackoverflow.com/questions/62860229/system-text-json-is-there-are-way-to-merge-json-from-two-to-four-different-json
        // and https://docs.microsoft.com/en-us/dotnet/standard/serialization/system-text-json-use-dom
        private static void MergeJsonObjects(Utf8JsonWriter jsonWriter, JsonElement root1, JsonElement root2)
        {
            // The stored document's property order is kept. A shared name takes the new value, and
            // nested objects or arrays are merged recursively. Example: stored
            // {"a":1,"b":{"x":1,"y":2}} with new {"b":{"x":5},"c":3} gives
            // {"a":1,"b":{"x":5,"y":2},"c":3}.
            jsonWriter.WriteStartObject();
            foreach (var property in root1.EnumerateObject())
            {
                var propertyName = property.Name;
                if (root2.TryGetProperty(propertyName, out var newValue))
                {
                    jsonWriter.WritePropertyName(propertyName);
                    var originalValue = property.Value;
                    var originalValueKind = originalValue.ValueKind;

                    if (newValue.ValueKind == JsonValueKind.Object && originalValueKind == JsonValueKind.Object)
                    {
                        MergeJsonObjects(jsonWriter, originalValue, newValue);
                    }
                    else if (newValue.ValueKind == JsonValueKind.Array && originalValueKind == JsonValueKind.Array)
                    {
                        MergeJsonArrays(jsonWriter, originalValue, newValue);
                    }
                    else
                    {
                        // Scalars, nulls and values whose kinds differ are replaced wholesale by
                        // the new value.
                        newValue.WriteTo(jsonWriter);
                    }
                }
                else
                {
                    property.WriteTo(jsonWriter);
                }
            }

            // Write all the properties of the second document that are unique to it.
            foreach (var property in root2.EnumerateObject())
            {
                // Properties found only in the new document are appended after all the stored
                // ones.
                if (!root1.TryGetProperty(property.Name, out _))
                {
                    property.WriteTo(jsonWriter);
                }
            }
            jsonWriter.WriteEndObject();
        } // MergeJsonObjects

        /// <summary>
        /// Array elements are not combined. The output holds exactly the new array's elements, so
        /// stored elements are not carried over.
        /// </summary>
        private static void MergeJsonArrays(Utf8JsonWriter jsonWriter, JsonElement root1, JsonElement root2)
        {
            jsonWriter.WriteStartArray();
            foreach (var property in root2.EnumerateArray())
            {
                property.WriteTo(jsonWriter);
            }
            jsonWriter.WriteEndArray();
        } // MergeJsonArray
        #endregion formerly used from Newtonsoft
    }
}
