/*
 * Supplies localized text for a WPF UI by choosing one ResourceManager for the current UI culture
 * and turning bound values into display strings. At construction it scans its own assembly for
 * types whose full names match Localization.<lang>.Resources and maps each captured language name
 * to that type's static ResourceManager. UpdateLang picks an entry from that map, and only when
 * the choice changes does it raise LangChanged and refresh bindings. String lookups try the chosen
 * manager, then the German default, then a caller fallback or the key itself.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Resources;
using System.Text;
using System.Text.RegularExpressions;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Data;
using MarkupExtension = System.Windows.Markup.MarkupExtension;

#nullable enable

namespace Priletra.clip.Controller;

public class LocalizationController : Priletra.clip.Common.WeakBindingUpdater
{
    public record FormattedText(string Format, params string[] Errors);

    public class LocalizationStringConverter : IValueConverter
    {
        private LocalizationController locController;

        public LocalizationStringConverter(LocalizationController locController)
        {
            this.locController = locController;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is string textValue)
            {
                // GetString falls back to the key itself, so a null result isn't expected. A
                // string parameter serves as the format with the localized text as {0}, e.g.
                // "({0})" yields "(Text)".
                var result = locController.GetString(textValue)!;
                if (parameter is string text)
                {
                    result = string.Format(text, result);
                }
                return result;
            }

            if (value is FormattedText formattedTextValue)
            {
                var result = locController.GetString(formattedTextValue.Format)!;
                var errors = formattedTextValue.Errors;
                // The localized format's placeholders {0}, {1}, … are filled from Errors in order.
                result = string.Format(result, errors);
                return result;
            }

            if (value is Enum enumValue)
            {
                // An enum type Mode with value On is looked up as "Mode.On", and "On" is shown if
                // no resource has that key.
                return locController.GetString($"{enumValue.GetType().Name}.{value}", $"{value}")!;
            }

            if (value is DateTime dateValue)
            {
                // Interpolation formats with CurrentCulture's short date pattern, not with the
                // converter's culture argument.
                return $"{dateValue:d}";
            }

            if (value is DateTimeOffset dateTimeOffsetValue)
            {
                return $"{dateTimeOffsetValue.ToString("d")}";
            }

            // Any other type passes through unchanged.
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }


    private static readonly ResourceManager DefaultResMan = Priletra.clip.Localization.de.Resources.ResourceManager;
    /// <summary>
    /// Captures the text between "Localization" and "Resources", e.g.
    /// "Priletra.clip.Localization.de.Resources" gives "de".
    /// </summary>
    private static Regex TypeRegex = new Regex("Localization.(?<LangName>.+?).Resources", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant);

    private static LocalizationController? instance = null;
    public static LocalizationController Instance => instance ??= new LocalizationController();

    public KeyValuePair<string, ResourceManager> LangResource { get; private set; }
    public event EventHandler<KeyValuePair<string, ResourceManager>>? LangChanged;
    public string[] AvailableLangs() => LangDictionary.Keys.ToArray();
    public void UpdateLang(CultureInfo newCultureInfo)
    {
        // Da die Controls aus Priletra.connect noch das Current Culture verwenden
        CultureInfo.CurrentCulture = newCultureInfo;
        CultureInfo.CurrentUICulture = newCultureInfo;
        UpdateLang();
    }
    public void UpdateLang()
    {
        ResourceManager resMan;
        string langName = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
        // "de-AT" becomes "de_AT", the form a namespace segment can hold, because namespaces
        // cannot contain hyphens.
        string fullName = CultureInfo.CurrentUICulture.IetfLanguageTag.Replace('-', '_');

        LangDictionary.TryGetValue(fullName, out resMan);
        if (resMan == null)
            LangDictionary.TryGetValue(langName, out resMan);

        if (resMan == null)
            resMan = DefaultResMan;

        // This is a reference comparison. Returning here skips the event and the rebinding when
        // the culture maps to the current manager.
        if (LangResource.Value == resMan)
            return;

        // The key is recovered by value. If resMan isn't in the dictionary, this yields a pair
        // with a null key and value, and lookups then go through DefaultResMan.
        var newKV = LangDictionary.FirstOrDefault(x => x.Value == resMan);
        LangResource = newKV;
        LangChanged?.Invoke(this, newKV);
        UpdateBindings();
    }

    internal string? GetString(Expression<Func<Priletra.clip.Localization.de.Resources, object>> propertySelector)
    {   
        // Only a body that is a constant string, such as x => "Title", gives a key. Any other
        // body, such as a property access, returns null.
        if (propertySelector.Body is not ConstantExpression constant 
            || constant.Value is not string propertyName)
            return null;

        var langResString = LangResource.Value?.GetString(propertyName) ??
            DefaultResMan?.GetString(propertyName) ??
            propertyName;

        return langResString;
    }

    /// <summary>
    /// For id "Save" with no resource entry, this returns def if given, otherwise "Save".
    /// </summary>
    public string GetString(string id, string? def = null)
    {
        var langResString = LangResource.Value?.GetString(id) ??
            DefaultResMan?.GetString(id) ??
            def ??
            id;

        return langResString;
    }

    public LocalizationController()
    {
        // read all ResourceManagers from the Resources
        LangDictionary = AvailableResources().ToDictionary(x => x.Key, x => x.Value);
        // set initial language
        UpdateLang();
        // LangDictionary has to be filled before UpdateLang runs, because UpdateLang reads it.
        StringConverter = new LocalizationStringConverter(this);
    }

    private IEnumerable<KeyValuePair<string, ResourceManager>> AvailableResources()
    {
        foreach (var type in GetType().Assembly.GetTypes().OfType<TypeInfo>())
        {
            var match = TypeRegex.Match(type.FullName ?? string.Empty);
            if (match.Success)
            {
                // The static property is read with a null target. If two types yield the same
                // language name, ToDictionary in the constructor throws.
                if (type.GetDeclaredProperty("ResourceManager")?.GetValue(null) is ResourceManager resMan)
                    yield return new KeyValuePair<string, ResourceManager>(match.Groups["LangName"].Value, resMan);
            }
        }
    }

    public LocalizationStringConverter StringConverter { get; }

    private readonly Dictionary<string, ResourceManager> LangDictionary;
}
