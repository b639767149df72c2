/*
 * Holds display names for data model items, stored in serializable dictionaries keyed first by
 * LCID and then by original name. The localization dictionary groups five such lists; tables and
 * identifiers escape their keys before storing them, while the others store keys as given.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using evrilix.Reporting.AdhocDesign.Utils;
using System.ComponentModel;
#pragma warning disable 0618

namespace evrilix.Reporting.AdhocDesign.ObjectModel
{
    [Serializable]
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public class SerializableTranslationList : Dictionary<int, SerializableStringMapping>, ITranslationList
    {
        public bool UseEscapedKeys { get; set; }

        /// <summary>
        /// Uses LCID 0 when none is given.
        /// </summary>
        void ITranslationList.Add(string originalName, string displayName) => ((ITranslationList)this).Add(originalName, displayName, 0);

        void ITranslationList.Add(string originalName, string displayName, int lcid)
        {
            // A display name containing '.' is rejected before anything is stored.
            if (displayName.Contains("."))
                throw new ArgumentException("The translated name must not contain the '.' character.", nameof(displayName));

            // Escaping runs before the lookup, so later lookups must use escaped keys as well.
            if (this.UseEscapedKeys)
                originalName = Validation.EscapeTableNameOrFullIdentifier(originalName);

            // Creates the inner map for an LCID on its first use.
            if (!this.TryGetValue(lcid, out var dictionary))
            {
                dictionary = new SerializableStringMapping();
                this.Add(lcid, dictionary);
            }

            // Dictionary.Add throws ArgumentException when the same original name is added twice
            // for one LCID.
            dictionary.Add(originalName, displayName);
        }
    }

    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public class SerializableLocalizationDictionary : ILocalizationDictionary
    {
        public ITranslationList Tables { get; private set; } = new SerializableTranslationList() { UseEscapedKeys = true };

        public ITranslationList Identifiers { get; private set; } = new SerializableTranslationList() { UseEscapedKeys = true };

        public ITranslationList Relations { get; private set; } = new SerializableTranslationList() { UseEscapedKeys = false };

        public ITranslationList SortOrders { get; private set; } = new SerializableTranslationList() { UseEscapedKeys = false };

        /// <summary>
        /// Left out of Json.NET serialization, unlike the other four lists.
        /// </summary>
        [JsonIgnore]
        public ITranslationList StaticTexts { get; private set; } = new SerializableTranslationList() { UseEscapedKeys = false };
    }


    [Serializable]
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public class SerializableStringMapping : Dictionary<string, string>
    {
    }
}
