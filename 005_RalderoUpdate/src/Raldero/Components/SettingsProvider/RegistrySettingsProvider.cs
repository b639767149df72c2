/*
 * Stores .NET application settings in the current user's registry. Loads go through
 * GetPropertyValues into GetRegistryValue, and saves go through SetPropertyValues into
 * SetRegistryValue. Each one uses the Common key or the group key, depending on whether the
 * property is marked roaming. Scalars become single values, dictionaries and non-serializable
 * lists become a subkey of values, and serializable collections are kept in the framework's
 * serialized form. The two open keys are shared state set up by InitializeRegistryKeys, so the
 * AppName constructor or the Group setter must run before any load or save.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.Linq;
using System.Security;
using System.Windows;
using Microsoft.Win32;
using Raldero.Infrastructure.Collections;

namespace Raldero.Components.SettingsProvider
{
    public class RegistrySettingsProvider : System.Configuration.SettingsProvider
    {
        /// <summary>
        /// Both names go into the key path only when the keys are opened. Changing them afterwards
        /// has no effect until Group is assigned again, because only the AppName constructor and
        /// the Group setter reopen the keys.
        /// </summary>
        public string CompanyName = "Examplesoft";
        public string AppName = "App";

        /// <summary>
        /// Settings, that will be deleted when saved.
        /// </summary>
        private string[] ObsoleteSettings = Array.Empty<string>();
        /// <summary>
        /// Settings, that will only be saved in Internal Mode.
        /// </summary>
        private string[] InternalSettings = Array.Empty<string>();

        /// <summary>
        /// Replaces the whole list rather than appending to it. Names are matched exactly and
        /// case-sensitively against each setting name on save.
        /// </summary>
        public void SetObsoleteSettings(params string[] ObsoleteSettings)
        {
            this.ObsoleteSettings = ObsoleteSettings;
        }
        public void SetInternalSettings(params string[] InternalSettings)
        {
            this.InternalSettings = InternalSettings;
        }

        /// <summary>
        /// When true, every load returns the property defaults and never reads the registry; saving
        /// is unaffected.
        /// </summary>
        public bool SuppressLoadingSettings;

        /// <summary>
        /// Names in InternalSettings are written only when this is true. Otherwise they are skipped
        /// on save, neither written nor deleted.
        /// </summary>
        public bool IsInternalMode;
        /// <summary>
        /// Both keys are opened writable under HKEY_CURRENT_USER. RoamingRegKey is the same object
        /// as CommonRegKey when Group is empty.
        /// </summary>
        private RegistryKey CommonRegKey;
        private RegistryKey RoamingRegKey;

        private string _Group = string.Empty;
        [System.ComponentModel.Browsable(true)]
        public string Group
        {
            get => _Group;
            // Every assignment, even of the same value, closes and reopens both keys, so the group
            // subkey is created on first assignment.
            set
            {
                _Group = value;

                InitializeRegistryKeys();
            }
        }
        /// <summary>
        /// Opens no keys, so the key fields stay null until Group is assigned; this must happen
        /// before any load or save.
        /// </summary>
        public RegistrySettingsProvider()
        {
        }
        public RegistrySettingsProvider(string AppName)
        {
            this.AppName = AppName;

            InitializeRegistryKeys();
        }
        /// <summary>
        /// Example: AppName "App" with Group "Alpha" gives
        /// SOFTWARE\&lt;CompanyName&gt;\App\Settings\Common and
        /// SOFTWARE\&lt;CompanyName&gt;\App\Settings\Alpha under HKEY_CURRENT_USER. Opening first
        /// and creating only on null keeps existing values; a null from both calls means neither
        /// worked.
        /// </summary>
        private void InitializeRegistryKeys()
        {
            // The previous handles are closed first, so reassigning Group does not leave old keys
            // open.
            if (CommonRegKey != null)
                CommonRegKey.Close();
            if (RoamingRegKey != null)
                RoamingRegKey.Close();

            string CommonKeyName = "SOFTWARE\\" + CompanyName + "\\" + AppName + "\\Settings\\Common";
            string RoamingKeyName = "SOFTWARE\\" + CompanyName + "\\" + AppName + "\\Settings\\" + this.Group;

            CommonRegKey = Registry.CurrentUser.OpenSubKey(CommonKeyName, true) ??
                Registry.CurrentUser.CreateSubKey(CommonKeyName);
            if (CommonRegKey == null)
                throw new Exception("Der Registry-Schlüssel '" + CommonKeyName + "' konnte nicht erstellt bzw. geöffnet werden. Das Laden und Speichern von Einstellungen ist nicht vollständig möglich."); ;

            if (string.IsNullOrEmpty(this.Group))
            {
                RoamingRegKey = CommonRegKey;
            }
            else
            {
                RoamingRegKey = Registry.CurrentUser.OpenSubKey(RoamingKeyName, true) ??
                    Registry.CurrentUser.CreateSubKey(RoamingKeyName);
                if (RoamingRegKey == null)
                    throw new Exception("Der Registry-Schlüssel '" + RoamingKeyName + "' konnte nicht erstellt bzw. geöffnet werden. Das Laden und Speichern von Einstellungen ist nicht vollständig möglich."); ;
            }
        }

        public void SetGroupSettingsAsDefault()
        {
        }

        public override void Initialize(string name, NameValueCollection config)
        {
            // Passes ApplicationName as the provider name to the base; the name argument is not
            // used.
            base.Initialize(this.ApplicationName, config);
        }

        public override string ApplicationName
        {
            // Colons become dots, e.g. "Tool:Beta" gives "Tool.Beta". The setter discards
            // assignments, so this name always follows AppName.
            get { return this.AppName.Replace(":", "."); }
            set { }
        }

        public override string Name
        {
            get { return "ExamplesoftRegistryProvider"; }
        }

        /// <summary>
        /// Each value starts with Deserialized true and IsDirty false, so the framework uses
        /// PropertyValue as filled in here and does not treat it as changed. A property with no
        /// SettingsManageabilityAttribute, or a non-roaming one, is read from the Common key.
        /// </summary>
        public override SettingsPropertyValueCollection GetPropertyValues(SettingsContext context, SettingsPropertyCollection collection)
        {
            var values = new SettingsPropertyValueCollection();
            foreach (SettingsProperty setting in collection)
            {
                var value = new SettingsPropertyValue(setting) { IsDirty = false, Deserialized = true };
                this.GetRegistryValue(value, value.Property.PropertyType, setting.Name,
                    value.Property.Attributes.Values
                        .OfType<SettingsManageabilityAttribute>()
                        .Select(x => x.Manageability == SettingsManageability.Roaming)
                        .DefaultIfEmpty(false)
                        .FirstOrDefault(),
                    value.Property.DefaultValue
                    );
                values.Add(value);
            }
            return values;
        }

        public override void SetPropertyValues(SettingsContext context, SettingsPropertyValueCollection collection)
        {
            // Outcome per name: an obsolete one is deleted from its key, an internal one outside
            // internal mode is left untouched, and anything else is written.
            foreach (SettingsPropertyValue value in collection)
            {
                bool IsRoaming = value.Property.Attributes.Values
                        .OfType<SettingsManageabilityAttribute>()
                        .Select(x => x.Manageability == SettingsManageability.Roaming)
                        .DefaultIfEmpty(false)
                        .FirstOrDefault();

                if (!ObsoleteSettings.Contains(value.Name))
                {
                    if (IsInternalMode || !InternalSettings.Contains(value.Name))
                    {
                        this.SetRegistryValue(value.Property.PropertyType, value, value.Name, IsRoaming, value.Property.DefaultValue);
                        continue;
                    }
                }

                if (ObsoleteSettings.Contains(value.Name))
                {
                    DeleteRegKey(value.Name, IsRoaming);
                }
            }
        }

        /// <summary>
        /// Removes only the named value, not a subkey of the same name. Because throwOnMissingValue
        /// is false, it does not throw when the value is absent.
        /// </summary>
        private void DeleteRegKey(string KeyName, bool IsRoaming)
        {
            var RegKeyToUse = IsRoaming ? RoamingRegKey : CommonRegKey;
            if (RegKeyToUse != null)
                RegKeyToUse.DeleteValue(KeyName, false);
        }

        /// <summary>
        /// Chooses one of six paths by type, checked in this order: NestedStringDictionary,
        /// StringDictionary, any IDictionary, serializable collection, other collection, then
        /// scalar. The order matters: StringDictionary is enumerable but not an IDictionary, and
        /// NestedStringDictionary must be caught before the general checks.
        /// </summary>
        private void GetRegistryValue(SettingsPropertyValue Value, Type DataType, string KeyName, bool IsRoaming, object DefaultValue)
        {
            // Defaults arrive as the property's DefaultValue and are converted by the same rules
            // as the missing-value case below. A null default leaves PropertyValue unset.
            if (SuppressLoadingSettings)
            {
                if (DefaultValue != null)
                {
                    if (DataType.IsEnum)
                        Value.PropertyValue = Enum.Parse(DataType, (string)DefaultValue);
                    else
                    if (DataType == typeof(GridLength))
                        Value.PropertyValue = new GridLength(double.Parse(DefaultValue.ToString()));
                    else
                        Value.PropertyValue = Convert.ChangeType(DefaultValue, DataType);
                }
                return;
            }
            var RegKeyToUse = IsRoaming ? RoamingRegKey : CommonRegKey;

            // string implements IEnumerable but is handled as a scalar, hence the exclusion.
            bool IsEnumerable = DataType != typeof(string) && DataType.GetInterfaces().Contains(typeof(IEnumerable));
            bool IsDictionary = DataType != typeof(string) && DataType.GetInterfaces().Contains(typeof(IDictionary));
            bool IsStringDict = DataType == typeof(StringDictionary);
            bool IsNestedStringDict = DataType == typeof(NestedStringDictionary);
            bool IsSerializable = DataType.IsSerializable;

            object Serialized_RegKeyValue = null;

            // The layout is one subkey per outer key, each holding one value per inner key; e.g.
            // subkey Colors with value Back becomes nsd.Add("Colors", "Back", value). A missing or
            // empty key still yields an empty dictionary.
            if (IsNestedStringDict)
            {
                NestedStringDictionary nsd = new NestedStringDictionary();
                Value.PropertyValue = nsd;
                var RegKey = RegKeyToUse.OpenSubKey(KeyName);
                if (RegKey == null)
                    return;

                var SubKeyNames = RegKey.GetSubKeyNames();
                if (!SubKeyNames.Any())
                    return;

                foreach (var subKeyName in SubKeyNames)
                {
                    var subRegKey = RegKey.OpenSubKey(subKeyName);
                    var ValueNames = subRegKey.GetValueNames();

                    foreach (var valueName in ValueNames)
                    {
                        nsd.Add(subKeyName, valueName, GetValueFromRegistry(subRegKey, valueName));
                    }
                }
                Value.PropertyValue = nsd;
                return;
            }

            // Unlike the nested case, a missing key or a key without values leaves PropertyValue
            // unset rather than empty, and the default is not applied. The dictionary and list
            // branches below behave the same way.
            if (IsStringDict)
            {
                RegistryKey RegKey = RegKeyToUse.OpenSubKey(KeyName);
                if (RegKey == null)
                    return;

                var ValueNames = RegKey.GetValueNames();
                if (!ValueNames.Any())
                    return;

                StringDictionary DictionaryX = new StringDictionary();
                foreach (var ValueName in ValueNames)
                    DictionaryX.Add(ValueName, GetValueFromRegistry(RegKey, ValueName)?.ToString());

                Value.PropertyValue = DictionaryX;
                return;
            }
            if (IsDictionary)
            {
                RegistryKey RegKey = RegKeyToUse.OpenSubKey(KeyName);
                if (RegKey == null)
                    return;

                var ValueNames = RegKey.GetValueNames();
                if (!ValueNames.Any())
                    return;

                // DataType needs a parameterless constructor and must implement
                // IDictionary<string, object>, or the cast throws.
                IDictionary<string, object> Dictioinary = (IDictionary<string, object>)Activator.CreateInstance(DataType);
                foreach (var ValueName in ValueNames)
                {
                    Dictioinary.Add(ValueName, GetValueFromRegistry(RegKey, ValueName));
                }
                Value.PropertyValue = Dictioinary;
            }
            else if (IsEnumerable && IsSerializable)
            {
                // The stored value must be a string or null. It is handed over as SerializedValue
                // with Deserialized false, so SettingsPropertyValue deserializes it on first
                // access to PropertyValue. When the value is absent, DefaultValue is handed over
                // the same way.
                Serialized_RegKeyValue = GetValueFromRegistry(RegKeyToUse, KeyName);
                string SerializedString = (string)Serialized_RegKeyValue;
                if (SerializedString != null)
                {
                    Value.Deserialized = false;
                    Value.SerializedValue = SerializedString;
                    return;
                }
                Value.Deserialized = false;
                Value.SerializedValue = DefaultValue;
            }
            else if (IsEnumerable && !IsSerializable)
            {
                RegistryKey RegKey = RegKeyToUse.OpenSubKey(KeyName);
                if (RegKey == null)
                    return;

                var ValueNames = RegKey.GetValueNames();
                if (!ValueNames.Any())
                    return;

                // DataType must have a parameterless constructor and implement IList. Items are
                // added in the order GetValueNames returns them, and the value names themselves
                // are ignored.
                System.Collections.IList Liste = (System.Collections.IList)Activator.CreateInstance(DataType);
                foreach (var ValueName in ValueNames)
                {
                    Liste.Add(GetValueFromRegistry(RegKey, ValueName));
                }

                Value.PropertyValue = Liste;
            }
            else
            {
                Serialized_RegKeyValue = GetValueFromRegistry(RegKeyToUse, KeyName);

                // A missing value falls back to the default: enums parse the default's text,
                // GridLength parses it as a double in the current culture, and other types go
                // through Convert.ChangeType.
                if (Serialized_RegKeyValue == null)
                {
                    if (DefaultValue != null)
                    {
                        if (DataType.IsEnum)
                            Value.PropertyValue = Enum.Parse(DataType, (string)DefaultValue);
                        else
                        if (DataType == typeof(GridLength))
                            Value.PropertyValue = new GridLength(double.Parse(DefaultValue.ToString()));
                        else
                            Value.PropertyValue = Convert.ChangeType(DefaultValue, DataType);
                    }

                    return;
                }

                // Enums are stored as their names (see GetRegistryType), so they are parsed from
                // text. A blank, non-string or unknown value leaves PropertyValue unset without an
                // error.
                if (DataType.IsEnum)
                {
                    try
                    {
                        if (!string.IsNullOrWhiteSpace((string)Serialized_RegKeyValue))
                        {
                            Value.PropertyValue = Enum.Parse(DataType, (string)Serialized_RegKeyValue);
                        }
                    }
                    catch (Exception)
                    {
                    }
                    return;
                }

                if (DataType == typeof(GridLength))
                {
                    try
                    {
                        // The text must parse as a double in the current culture; a failure is
                        // swallowed and PropertyValue stays unset.
                        Value.PropertyValue = new GridLength(double.Parse(Serialized_RegKeyValue.ToString()));
                    }
                    catch (Exception)
                    {
                    }
                    return;
                }

                try
                {
                    // Converts the raw registry type to the property type, e.g. a DWord read as
                    // int 1 becomes true for a bool property. Any conversion failure leaves
                    // PropertyValue unset.
                    Value.PropertyValue = Convert.ChangeType(Serialized_RegKeyValue, DataType);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Returns null when the value does not exist. Access failures are rethrown with the key
        /// name in the message, and SecurityException is mapped to UnauthorizedAccessException so
        /// callers see one type for denied access.
        /// </summary>
        private object GetValueFromRegistry(RegistryKey RegKeyToUse, string KeyName)
        {
            try
            {
                return RegKeyToUse.GetValue(KeyName);
            }
            catch (UnauthorizedAccessException e)
            {
                throw new UnauthorizedAccessException(
                    "Der Zugriff auf den Registry-Schlüssel " + RegKeyToUse.Name + " wurde verweigert.", e);
            }
            catch (SecurityException e)
            {
                throw new UnauthorizedAccessException(
                    "Der Zugriff auf den Registry-Schlüssel " + RegKeyToUse.Name +
                    " wurde verweigert. Der Benutzer hat keine ausreichenden Berechtigungen für diese Operation.", e);
            }
            catch (System.IO.IOException e)
            {
                throw new System.IO.IOException("Der Wert " + KeyName +
                                                " im Registry-Schlüssel " + RegKeyToUse.Name + " kann nicht gelesen werden, da er für die Löschung markiert wurde.", e);
            }
        }

        /// <summary>
        /// Collects RegistryItem targets first and writes them afterwards in one loop, so choosing
        /// the layout stays separate from handling write errors.
        /// </summary>
        private void SetRegistryValue(Type DataType, SettingsPropertyValue value, string KeyName, bool IsRoaming, object DefaultValue)
        {
            // An empty name would address the key's default value, so it is rejected up front.
            if (String.IsNullOrEmpty(KeyName))
                throw new ArgumentNullException("KeyName");

            var due = value.PropertyValue;
            var RegKeyToUse = IsRoaming ? RoamingRegKey : CommonRegKey;

            bool IsEnumerable = DataType != typeof(string) && DataType.GetInterfaces().Contains(typeof(IEnumerable));
            bool IsDictionary = DataType != typeof(string) && DataType.GetInterfaces().Contains(typeof(IDictionary));
            bool IsGeneric = DataType.IsGenericType;
            // StringDictionary is excluded so that it is stored as a subkey of values rather than
            // as serialized data, matching how GetRegistryValue reads it.
            bool IsSerializable = DataType.IsSerializable && DataType != typeof(StringDictionary);
            bool IsNestedStringDict = DataType == typeof(NestedStringDictionary);
            RegistryValueKind RegistryType = RegistryValueKind.Unknown;

            // For generic collections the first type argument picks the value kind, e.g. List<int>
            // gives DWord. For non-generic ones the first non-null element decides, e.g. a
            // StringDictionary yields DictionaryEntry, which maps to Unknown.
            if (IsEnumerable && IsGeneric)
            {
                DataType = DataType.GenericTypeArguments[0];
            }
            else
            if (IsEnumerable)
            {
                var enumerator = (due as IEnumerable)?.GetEnumerator();
                while (enumerator != null && enumerator.MoveNext())
                {
                    if (enumerator.Current != null)
                    {
                        DataType = enumerator.Current.GetType();
                        break;
                    }
                }
            }
            RegistryType = GetRegistryType(DataType, due, RegistryType);

            var RegItems = new List<RegistryItem>();

            // Deleting and recreating the subkey tree drops entries removed since the last save.
            // Inner entries with null values are skipped, and each kind comes from the value's own
            // runtime type.
            if (IsNestedStringDict)
            {
                var dp = RegKeyToUse.OpenSubKey(KeyName);
                if (dp != null)
                    RegKeyToUse.DeleteSubKeyTree(KeyName);

                dp = RegKeyToUse.CreateSubKey(KeyName);
                if (due != null)
                {
                    int j = 1;
                    if (due is NestedStringDictionary)
                    {
                        foreach (var s in (due as NestedStringDictionary))
                        {
                            var regKey = dp.CreateSubKey(s.Key);
                            foreach (var v in s.Value.Where(x => x.Value != null))
                            {
                                RegItems.Add(new RegistryItem()
                                {
                                    Key = regKey,
                                    Kind = GetRegistryType(v.Value.GetType(), v.Value, RegistryType),
                                    Name = v.Key,
                                    Value = v.Value
                                });

                                j++;
                            }
                        }
                    }
                }
            }
            else
            if (IsEnumerable && IsSerializable && !IsDictionary)
            {
                // Stores the framework's SerializedValue under KeyName with kind Unknown, so
                // RegistryKey.SetValue infers the kind from its runtime type. A null PropertyValue
                // writes nothing and leaves any stored value in place.
                var sss = value.SerializedValue;
                if (due != null)
                {
                    RegItems.Add(new RegistryItem() { Key = RegKeyToUse, Kind = RegistryValueKind.Unknown, Name = KeyName, Value = sss });
                }
            }
            else
                if ((IsEnumerable && !IsSerializable) || IsDictionary)
            {
                // The subkey is rebuilt from scratch, as in the nested case, so stale entries do
                // not survive.
                var dx = RegKeyToUse.OpenSubKey(KeyName);
                if (dx != null)
                    RegKeyToUse.DeleteSubKeyTree(KeyName);

                dx = RegKeyToUse.CreateSubKey(KeyName);
                if (due != null)
                {
                    int i = 1;
                    if (due is StringDictionary)
                    {
                        foreach (DictionaryEntry estring in due as StringDictionary)
                        {
                            RegItems.Add(new RegistryItem() { Key = dx, Kind = RegistryType, Name = (string)estring.Key, Value = estring.Value });
                            i++;
                        }
                    }
                    else
                    if (due is IDictionary)
                    {
                        foreach (var value_obj in due as IDictionary<string, object>)
                        {
                            RegItems.Add(new RegistryItem() { Key = dx, Kind = RegistryType, Name = value_obj.Key, Value = value_obj.Value });
                            i++;
                        }
                    }
                    else
                    {
                        // List items get synthetic names made of the element type plus a 1-based
                        // index, e.g. a List<int> writes System.Int321 and System.Int322; reading
                        // ignores these names.
                        foreach (var due2 in (IEnumerable)due)
                        {
                            RegItems.Add(new RegistryItem() { Key = dx, Kind = RegistryType, Name = DataType.ToString() + i.ToString(), Value = due2 });
                            i++;
                        }
                    }
                }
            }
            else
            {
                // A scalar becomes one value named after the setting on the chosen key.
                RegItems.Add(new RegistryItem() { Key = RegKeyToUse, Kind = RegistryType, Name = KeyName, Value = due });
            }

            foreach (var Reg in RegItems)
            {
                if (Reg.Value != DefaultValue)
                    if (Reg.Value == null)
                    {
                        // A null value is written as an empty string with the chosen kind.
                        Reg.Key.SetValue(Reg.Name, string.Empty, Reg.Kind);
                    }
                    else
                    {
                        try
                        {
                            Reg.Key.SetValue(Reg.Name, Reg.Value, Reg.Kind);
                        }
                        catch (ArgumentException e)
                        {
                            // SetValue rejects values that do not fit the requested kind; the
                            // rethrow names the value type, the value name and the kind.
                            throw new ArgumentException(
                                string.Format("The type '{0}' is not supported to store in registry key '{1}' as '{2}'.",
                                    Reg.Value.GetType().ToString(), Reg.Name, Reg.Kind), e);
                        }
                        catch (UnauthorizedAccessException e)
                        {
                            throw new UnauthorizedAccessException(
                                "Der Zugriff auf den Registry-Schlüssel " + Reg.Key.Name + " ist schreibgeschützt.",
                                e);
                        }
                        catch (SecurityException e)
                        {
                            throw new UnauthorizedAccessException(
                                "Der Zugriff auf den Registry-Schlüssel " + Reg.Key.Name +
                                " wurde verweigert. Der Benutzer hat keine ausreichenden Berechtigungen für diese Operation.",
                                e);
                        }
                        catch (Exception e)
                        {
                            throw new Exception(
                                "Es trat ein Fehler beim Schreiben in den Registry-Schlüssel " + Reg.Key.Name +
                                " auf.", e);
                        }
                    }
                else
                {
                    try
                    {
                        Reg.Key.DeleteValue(KeyName, false);
                    }
                    catch (ArgumentException e)
                    {
                        throw new ArgumentException(
                            "This key " + Reg.Name + " does not exists in registry " + Reg.Key.Name + ".",
                            e);
                    }
                    catch (UnauthorizedAccessException e)
                    {
                        throw new UnauthorizedAccessException(
                            "Der Zugriff auf den Registry-Schlüssel " + Reg.Key.Name + " ist schreibgeschützt.",
                            e);
                    }
                    catch (SecurityException e)
                    {
                        throw new UnauthorizedAccessException(
                            "Der Zugriff auf den Registry-Schlüssel " + Reg.Key.Name +
                            " wurde verweigert. Der Benutzer hat keine ausreichenden Berechtigungen für diese Operation.",
                            e);
                    }
                }
            }
        }

        /// <summary>
        /// Maps a type code to a registry kind: bool, byte and sbyte become DWord, long becomes
        /// QWord, and floating-point or decimal numbers are stored as text. An enum reports its
        /// underlying type code, so an Int32-based enum is stored as String, which SetValue writes
        /// as the member name. Any other type code returns the caller's default.
        /// </summary>
        private static RegistryValueKind GetRegistryType(Type DataType, object Value, RegistryValueKind DefaultRegistryType)
        {
            switch (Type.GetTypeCode(DataType))
            {
                case TypeCode.Int32:
                    return !(Value is Enum) ? RegistryValueKind.DWord : RegistryValueKind.String;
                case TypeCode.Boolean:
                    return RegistryValueKind.DWord;
                case TypeCode.Int64:
                    return RegistryValueKind.QWord;
                case TypeCode.Single:
                case TypeCode.Double:
                case TypeCode.Decimal:
                case TypeCode.String:
                    return RegistryValueKind.String;
                case TypeCode.Byte:
                case TypeCode.SByte:
                    return RegistryValueKind.DWord;
                default:
                    return DefaultRegistryType;
            }
        }
    }
}
