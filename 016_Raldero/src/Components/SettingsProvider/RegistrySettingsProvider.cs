using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.Linq;
using System.Runtime.Versioning;

using Microsoft.Win32;

using Raldero.Infrastructure.Collections;

namespace Raldero.Components.SettingsProvider
{
	/// <summary>
	/// Registry access through Microsoft.Win32 is Windows only, so the whole provider is marked for
	/// that platform.
	/// </summary>
	[SupportedOSPlatform("windows")]
	public class RegistrySettingsProvider : System.Configuration.SettingsProvider
	{
		/// <summary>
		/// Company and application names form the key path
		/// SOFTWARE\{CompanyName}\{AppName}\Settings, so changing either moves where settings are
		/// read and written.
		/// </summary>
		public string CompanyName = "Seltania GmbH";
		public string AppName = "App";
		/// <summary>
		/// Names listed here are deleted from the registry on save and never written again.
		/// </summary>
		private string[] ObsoleteSettings = new string[0];
		/// <summary>
		/// Names listed here are written on save only when IsInternalMode is true.
		/// </summary>
		private string[] InternalSettings = new string[0];

		/// <summary>
		///   Suppress loading values from registry and set them only to default values.
		///   This is used to reset everthing to default before save..
		/// </summary>
		public bool SuppressLoadingSettings;
		/// <summary>
		///   Default value is false.
		///   In normal release mode it is not allowed to read/write settings which only used for debug reasons.
		/// </summary>
		public bool IsInternalMode;

		[System.ComponentModel.Browsable(true)]
		public string Group
		{
			get { return _Group; }
			set
			{
				// Setting the group reopens both keys right away, so later reads and writes go to
				// Settings\{Group}.
				_Group = value;
				InitializeRegistryKeys();
			}
		}

		public void SetObsoleteSettings(params string[] ObsoleteSettings)
		{
			this.ObsoleteSettings = ObsoleteSettings;
		}

		public void SetInternalSettings(params string[] InternalSettings)
		{
			this.InternalSettings = InternalSettings;
		}

		private string _Group = string.Empty;

		// The keys that store all the data.
		// A setting is saved to one of these two keys depending on the SettingsManageability.
		// If a setting is roaming, its value is stored in the group key,
		// otherwise it is stored in the common key.
		private RegistryKey CommonRegKey, RoamingRegKey;

		/// <summary>
		/// Constructor
		/// </summary>
		public RegistrySettingsProvider()
		{
		}

		/// <summary>
		/// Only this constructor opens the keys; after the parameterless one, Group has to be set
		/// before any read or write, or the key fields stay null.
		/// </summary>
		public RegistrySettingsProvider(string AppName) : base()
		{
			this.AppName = AppName;
			InitializeRegistryKeys();
		}

		/// Initialize the registry keys for the common and group keys.
		/// The common key is opened, and created if needed, in the current user hive
		/// under the company key, then the application key, then Settings\Common.
		/// The group key is opened, and created if needed, the same way under Settings\{Group}.
		/// Without a group the common key is used for both.
		private void InitializeRegistryKeys()
		{			
			// Clean up incase something happened earlier.
			if (CommonRegKey != null) CommonRegKey.Close();
			if (RoamingRegKey != null) RoamingRegKey.Close();

			// Build the common and roaming keys
			var common = $@"SOFTWARE\{CompanyName}\{AppName}\Settings\Common";
			// With an empty group this path ends in "Settings\", but it is only used when a group
			// is set.
			var roaming = $@"SOFTWARE\{CompanyName}\{AppName}\Settings\{Group}";

			// Open the keys
			CommonRegKey = Registry.CurrentUser.OpenSubKey(common, true);//.LocalMachine doesn't work correctly anymore

			// If it doesn't exist, try to create it
			if (CommonRegKey == null)
			{
				CommonRegKey = Registry.CurrentUser.CreateSubKey(common);//.LocalMachine doesn't work correctly anymore
			}

			// If it still doesn't exist, blow up since the common key is required.
			if (CommonRegKey == null) throw new Exception($"Der Registry-Schlüssel '{common}' konnte nicht erstellt bzw. geöffnet werden. Das Laden und Speichern von Einstellungen ist nicht vollständig möglich.");

			// Without a group, roaming and common settings share one key, so the two kinds can
			// overwrite each other under the same name.
			if (string.IsNullOrEmpty(Group))
			{
				// With no group both fields point at one key object, so the next call closes it
				// twice; Close on a closed key does nothing.
				RoamingRegKey = CommonRegKey;
				return;
			}
		
				RoamingRegKey = Registry.CurrentUser.OpenSubKey(roaming, true);
				if (RoamingRegKey == null)
				{
					RoamingRegKey = Registry.CurrentUser.CreateSubKey(roaming);
				}

				if (RoamingRegKey == null) throw new Exception($"Der Registry-Schlüssel '{roaming}' konnte nicht erstellt bzw. geöffnet werden. Das Laden und Speichern von Einstellungen ist nicht vollständig möglich.");		
		}

		public void SetGroupSettingsAsDefault()
		{
		}

		/// <summary>
		/// Initialize provider
		/// </summary>
		/// <param name="name"></param>
		/// <param name="config"></param>
		public override void Initialize(string name, NameValueCollection config)
		{
			// Initialize base class
			base.Initialize(this.ApplicationName, config);
		}

		public override string ApplicationName
		{
			get
			{
				// A colon in AppName becomes a dot, e.g. "App:Main" gives "App.Main".
				return this.AppName.Replace(":", ".");
			}
			// The setter ignores its value; the name always comes from AppName.
			set
			{
			}
		}

		public override string Name
		{
			get
			{
				return "SeltaniaRegistryProvider";
			}
		}

		public override SettingsPropertyValueCollection GetPropertyValues(SettingsContext context, SettingsPropertyCollection collection)
		{
			// Collection that will be returned.
			var newCollection = new SettingsPropertyValueCollection();
			foreach (SettingsProperty property in collection)
			{
				SettingsPropertyValue value = new SettingsPropertyValue(property);

				value.IsDirty = false;
				value.Deserialized = true;

				// A property is roaming only when it carries SettingsManageability.Roaming;
				// without that attribute it goes to the common key.
				var isRoaming = value.Property.Attributes.Values.OfType<SettingsManageabilityAttribute>().Select(x => { return x.Manageability == System.Configuration.SettingsManageability.Roaming; }).DefaultIfEmpty(false).FirstOrDefault();
				GetRegistryValue(value, value.Property.PropertyType, property.Name, isRoaming, value.Property.DefaultValue);
				newCollection.Add(value);
			}
			return newCollection;
		}

		public override void SetPropertyValues(SettingsContext context, SettingsPropertyValueCollection collection)
		{
			foreach (SettingsPropertyValue value in collection)
			{
				var isRoaming = value.Property.Attributes.Values.OfType<SettingsManageabilityAttribute>().Select(x => { return x.Manageability == System.Configuration.SettingsManageability.Roaming; }).DefaultIfEmpty(false).FirstOrDefault();
				// Obsolete names are deleted instead of written. Internal names are skipped
				// outside internal mode, which leaves their stored values as they are.
				if (!ObsoleteSettings.Contains(value.Name) && ((!IsInternalMode && !InternalSettings.Contains(value.Name))
					|| IsInternalMode))
					SetRegistryValue(value.Property.PropertyType, value, value.Name, isRoaming, value.Property.DefaultValue);
				else if (ObsoleteSettings.Contains(value.Name))
					DeleteRegKey(value.Name, isRoaming);
			}
		}

		private void DeleteRegKey(string KeyName, bool IsRoaming)
		{
			// Which key to use depends upon where the writing should happen
			RegistryKey RegKeyToUse = IsRoaming ? RoamingRegKey : CommonRegKey;
			// Passing false to DeleteValue means a missing value is not an error.
			RegKeyToUse?.DeleteValue(KeyName, false);
		}

		/// <summary>
		/// Read a setting from registry
		/// </summary>
		/// <param name="DataType">The datatype</param>
		/// <param name="KeyName">The keyname, which needs to be unique</param>
		/// <param name="IsRoaming">Should the setting be stored user or machine wise</param>
		/// <param name="DefaultValue">The default value</param>
		private void GetRegistryValue(SettingsPropertyValue Value, Type DataType, string KeyName, bool IsRoaming, object DefaultValue)
		{
			// In this mode the registry is not read. With no default value, PropertyValue is left
			// to the framework's own default handling.
			if (SuppressLoadingSettings)
			{
				if (DefaultValue != null)
				{
					if (DataType.IsEnum)
						Value.PropertyValue = Enum.Parse(DataType, (string)DefaultValue);
					else
                    {
						// Default values come as strings, so WPF layout types are parsed from
						// text; GridLength takes a pixel count, e.g. "120" gives 120 pixels.
						if (DataType == typeof(System.Windows.GridLength))
							Value.PropertyValue = new System.Windows.GridLength(double.Parse(DefaultValue.ToString()));
						else if (DataType == typeof(System.Windows.Rect))
							Value.PropertyValue = ConvertToRect(DefaultValue.ToString());
						else if (DataType == typeof(System.Windows.Size))
							Value.PropertyValue = ConvertToSize(DefaultValue.ToString());
						else
							Value.PropertyValue = Convert.ChangeType(DefaultValue, DataType);
                    }
                }
				return;
			}
			object RetValue = null;
			// Which key to use depends upon where the writing should happen
			RegistryKey RegKeyToUse = IsRoaming ? RoamingRegKey : CommonRegKey;

			// Determine if this is an IEnumerable, Serialized or String type
			var isIEnumerableType = DataType != typeof(string) && DataType.GetInterfaces().Contains(typeof(IEnumerable));
			// The dictionary check must not claim types already caught by the more specific string
			// dictionary checks above; NestedStringDictionary and StringDictionary are tested
			// first for that reason.
			var isIDictionaryType = DataType != typeof(string) && DataType.GetInterfaces().Contains(typeof(IDictionary));
			var isStringDictionaryType = DataType == typeof(StringDictionary);
			var isNestedStringDictionaryType = DataType == typeof(NestedStringDictionary);


			var isGenericType = DataType.IsGenericType;
			var isSerializedType = DataType.IsDefined(typeof(SerializableAttribute), false);

			// A nested dictionary is one subkey per outer key, with one value per inner key, below
			// the key named after the setting.
			if (isNestedStringDictionaryType)
			{
				var dictionary = new NestedStringDictionary();

				// An empty dictionary is assigned first, so a missing or empty key still loads as
				// an empty dictionary rather than the default.
				Value.PropertyValue = dictionary;
				//Retrieves the name of each subkey. If the RegistryKey represents a key without subkeys, this returns an empty array. 
				var rootKey = RegKeyToUse.OpenSubKey(KeyName);
				if (rootKey == null)
				{
					return;
				}

				var keyNames = rootKey.GetSubKeyNames();
				if (!keyNames.Any())
				{
					return;
				}

				foreach (var sub in keyNames)
				{
					var key = rootKey.OpenSubKey(sub);
					var valueNames = key.GetValueNames();
					foreach (var value in valueNames)
					{
						dictionary.Add(sub, value, GetValueFromRegistry(key, value));
					}
				}

				Value.PropertyValue = dictionary;
				return;
			}

			// A missing or empty subkey returns with PropertyValue untouched, so the setting falls
			// back to its configured default.
			if (isStringDictionaryType)
			{
				//Retrieves the name of each subkey. If the RegistryKey represents a key without subkeys, this returns an empty array. 
				var rootKey = RegKeyToUse.OpenSubKey(KeyName);
				if (rootKey == null)
				{
					return;
				}

				var valueNames = rootKey.GetValueNames();
				if (!valueNames.Any())
				{
					return;
				}
				var dict = new StringDictionary();

				foreach (var value in valueNames)
				{
					dict.Add(value, GetValueFromRegistry(rootKey, value)?.ToString());
				}
				Value.PropertyValue = dict;
				return;
			}

			if (isIDictionaryType)
			{
				//Retrieves the name of each subkey. If the RegistryKey represents a key without subkeys, this returns an empty array. 
				var rootKey = RegKeyToUse.OpenSubKey(KeyName);
				if (rootKey == null)
				{
					return;
				}

				var valueNames = rootKey.GetValueNames();
				if (!valueNames.Any())
				{
					return;
				}
				// The concrete type needs a parameterless constructor and must implement
				// IDictionary<string, object>, or the cast throws.
				IDictionary<string, object> dict = (IDictionary<string, object>)Activator.CreateInstance(DataType);

				foreach (var value in valueNames)
				{
					dict.Add(value, GetValueFromRegistry(rootKey, value));
				}
				Value.PropertyValue = dict;
			    return;
			}
			// Serializable collections are stored as one serialized string and handed back
			// unparsed for the framework to deserialize. If there is no value, the default is.
			if (isIEnumerableType && isSerializedType)
			{
				RetValue = GetValueFromRegistry(RegKeyToUse, KeyName);
				var stringValue = (string)RetValue;
				if (stringValue != null)
				{
					Value.Deserialized = false;
					Value.SerializedValue = stringValue;
					return;
				}
				Value.Deserialized = false;
				Value.SerializedValue = DefaultValue;
			}
			else if (isIEnumerableType && !isSerializedType)
			{
				//Retrieves the name of each subkey. If the RegistryKey represents a key without subkeys, this returns an empty array. 
				var key = RegKeyToUse.OpenSubKey(KeyName);
				if (key == null)
				{
					return;
				}
				var names = key.GetValueNames();
				if (!names.Any())
				{
					return;
				}
				// The list is filled in GetValueNames order; the type needs a parameterless
				// constructor and must implement IList.
				var col = (IList)Activator.CreateInstance(DataType);
				foreach (var value in names)
				{
					col.Add(GetValueFromRegistry(key, value));
				}
				Value.PropertyValue = col;
				return;
			}
			else
			{
				RetValue = GetValueFromRegistry(RegKeyToUse, KeyName);
				// A missing value uses the default, parsed the same way as in the suppressed
				// loading path above.
				if (RetValue == null)
				{
					if(DefaultValue != null)
                    {
						if (DataType.IsEnum)
							Value.PropertyValue = Enum.Parse(DataType, (string)DefaultValue);
						else
						{
							if (DataType == typeof(System.Windows.GridLength))
								Value.PropertyValue = new System.Windows.GridLength(double.Parse(DefaultValue.ToString()));
							else if (DataType == typeof(System.Windows.Rect))
								Value.PropertyValue = ConvertToRect(DefaultValue.ToString());
							else if (DataType == typeof(System.Windows.Size))
								Value.PropertyValue = ConvertToSize(DefaultValue.ToString());
							else

								Value.PropertyValue = Convert.ChangeType(DefaultValue, DataType);
						}
                    }
					
                    return;
				}
				// Values that do not parse are dropped silently, leaving PropertyValue unset, so
				// one bad entry does not stop loading.
				if (DataType.IsEnum)
				{
					try
					{
						if (!string.IsNullOrWhiteSpace((string)RetValue))
							Value.PropertyValue = Enum.Parse(DataType, (string)RetValue);
					}
					catch (Exception)
					{
						// cannot be logged, because there is an infinite loop
					}
				}
				else if (DataType == typeof(System.Windows.GridLength))
				{
					try
					{
						Value.PropertyValue = new System.Windows.GridLength(double.Parse(RetValue.ToString()));
					}
					catch (Exception)
					{
						// cannot be logged, because there is an infinite loop
					}
				}
				else if (DataType == typeof(System.Windows.Rect))
				{
					try
					{
						Value.PropertyValue = ConvertToRect(RetValue.ToString());
					}
					catch (Exception)
					{
						// cannot be logged, because there is an infinite loop
					}
				}
				else if (DataType == typeof(System.Windows.Size))
				{
					try
					{
						Value.PropertyValue = ConvertToSize(RetValue.ToString());
					}
					catch (Exception)
					{
						// cannot be logged, because there is an infinite loop
					}
				}
				else
				{
					try
					{
						Value.PropertyValue = Convert.ChangeType(RetValue, DataType);
					}
					catch (Exception)
					{
						// cannot be logged, because there is an infinite loop
					}
				}
			}
		}

		System.Windows.Rect ConvertToRect(string Value)
        {
			if (Value == null)
				return new System.Windows.Rect();

			// Either ";" or "," separates the numbers. For example, "10;20;300;200" gives a Rect
			// at (10,20) of size 300 by 200. Parts that do not parse count as 0.
			var seperator = Value.Contains(";") ? ";" : ",";
			var vals = Value.Split(seperator).Select(x =>
			 {
				 var val = 0.0;
				 if (double.TryParse(x, out val))
					 return val;
				 return 0;
			 }).ToArray();

			// Any other count of parts gives an empty Rect.
			if (vals.Length != 4)
				return new System.Windows.Rect();
			return new System.Windows.Rect(vals[0], vals[1], vals[2], vals[3]);

		}

		System.Windows.Size ConvertToSize(string Value)
		{
			if (Value == null)
				return new System.Windows.Size();

			var seperator = Value.Contains(";") ? ";" : ",";
			var vals = Value.Split(seperator).Select(x =>
			{
				var val = 0.0;
				if (double.TryParse(x, out val))
					return val;
				return 0;
			}).ToArray();

			// Exactly two parts are needed. For example, "800,600" gives an 800 by 600 Size.
			if (vals.Length != 2)
				return new System.Windows.Size();
			return new System.Windows.Size(vals[0], vals[1]);

		}

		private object GetValueFromRegistry(RegistryKey RegKeyToUse, string KeyName)
		{
			object RetValue;
			try
			{
				// GetValue returns null for a missing value, and callers treat that as "not
				// stored".
				RetValue = RegKeyToUse.GetValue(KeyName);
			}
			catch (UnauthorizedAccessException ex)
			{
				throw new UnauthorizedAccessException("Der Zugriff auf den Registry-Schlüssel " + RegKeyToUse.Name + " wurde verweigert.", ex);
			}
			catch (System.Security.SecurityException ex)
			{
				throw new UnauthorizedAccessException("Der Zugriff auf den Registry-Schlüssel " + RegKeyToUse.Name + " wurde verweigert. Der Benutzer hat keine ausreichenden Berechtigungen für diese Operation.", ex);
			}
			catch (System.IO.IOException ex)
			{
				throw new System.IO.IOException($"Der Wert {KeyName} im Registry-Schlüssel {RegKeyToUse.Name} kann nicht gelesen werden, da er für die Löschung markiert wurde.", ex);
			}
			return RetValue;
		}

		/// <summary>
		/// Set the registry value
		/// </summary>
		/// <param name="DataType">The datatype</param>
		/// <param name="value">the value to set</param>
		/// <param name="KeyName">The keyname, which needs to be unique</param>
		/// <param name="IsRoaming">Should the setting be stored user or machine wise</param>
		/// <param name="DefaultValue">The default value</param>
		private void SetRegistryValue(Type DataType, SettingsPropertyValue value, string KeyName, bool IsRoaming, object DefaultValue)
		{
			if (string.IsNullOrEmpty(KeyName))
				throw new ArgumentNullException("KeyName");

			var propertyValue = value.PropertyValue;
			// Which key to use depends upon where the writing should happen
			RegistryKey RegKeyToUse = IsRoaming ? RoamingRegKey : CommonRegKey;

			// Determine if this is an IEnumerable, Serialized or String type
			var isIEnumerableType = DataType != typeof(string) && DataType.GetInterfaces().Contains(typeof(IEnumerable));
			var isIDictionaryType = DataType != typeof(string) && DataType.GetInterfaces().Contains(typeof(IDictionary));
			var isGenericType = DataType.IsGenericType;

			// StringDictionary is excluded from the serialized path so that it is written as one
			// registry value per entry.
			var isSerializedType = DataType != typeof(StringDictionary) && DataType.IsDefined(typeof(SerializableAttribute), false);

			var isNestedStringDictionaryType = DataType == typeof(NestedStringDictionary);

			RegistryValueKind registryType = RegistryValueKind.Unknown;

			// For a generic collection the registry kind comes from its first type argument, e.g.
			// List<int> becomes DWord.
			if (isIEnumerableType && isGenericType)
			{
				DataType = DataType.GenericTypeArguments[0];
			}
			else if (isIEnumerableType)
			{
				// For a non-generic collection the kind comes from the type of its first non-null
				// element.
				var enumerator = (propertyValue as IEnumerable)?.GetEnumerator();
				while (enumerator is not null && enumerator.MoveNext())
				{
					if (enumerator.Current is not null)
					{
						DataType = enumerator.Current.GetType();
						break;
					}
				}
			}

			registryType = GetRegistryType(DataType, propertyValue, registryType);

			var regItems = new List<RegistryItem>();


			if (isNestedStringDictionaryType)
			{
				var key = RegKeyToUse.OpenSubKey(KeyName);
				if (key != null)
				{
					// The subkey tree is deleted and rebuilt, so entries removed from the
					// collection do not survive a save.
					RegKeyToUse.DeleteSubKeyTree(KeyName);
				}
				key = RegKeyToUse.CreateSubKey(KeyName);

				if (propertyValue != null)
				{
					// numVals starts at 1 and is counted but never read in this branch.
					int numVals = 1;
					if (propertyValue is NestedStringDictionary)
					{
						foreach (var LvItem in propertyValue as NestedStringDictionary)
						{
							var retkey = key.CreateSubKey(LvItem.Key);

							foreach (var item in LvItem.Value.Where((x => x.Value != null)))
							{
								regItems.Add(new RegistryItem() { Key = retkey, Kind = GetRegistryType(item.Value.GetType(), item.Value, registryType), Name = item.Key, Value = item.Value });
								numVals++;
							}
						}
					}
				}
			}
			else if (isIEnumerableType && isSerializedType && !isIDictionaryType)
			{
				var stringValue = value.SerializedValue;
				if (propertyValue != null)
				{
					regItems.Add(new RegistryItem() { Key = RegKeyToUse, Kind = RegistryValueKind.Unknown, Name = KeyName, Value = stringValue });
				}
			}
			else if ((isIEnumerableType && !isSerializedType) || isIDictionaryType)
			{
				var key = RegKeyToUse.OpenSubKey(KeyName);
				if (key != null)
				{
					RegKeyToUse.DeleteSubKeyTree(KeyName);
				}
				key = RegKeyToUse.CreateSubKey(KeyName);

				if (propertyValue != null)
				{
					int numVals = 1;
					if (propertyValue is StringDictionary)
					{
						foreach (DictionaryEntry item in propertyValue as StringDictionary)
						{
							regItems.Add(new RegistryItem() { Key = key, Kind = registryType, Name = (string)item.Key, Value = item.Value });
							numVals++;
						}
					}
					else if (propertyValue is IDictionary)
					{
						foreach (var item in propertyValue as IDictionary<string, object>)
						{
							regItems.Add(new RegistryItem() { Key = key, Kind = registryType, Name = (string)item.Key, Value = item.Value });
							numVals++;
						}
					}
					else
					{
						foreach (var val in (IEnumerable)propertyValue)
						{
							// List entries are named by element type plus a running index, e.g.
							// "System.Int321", "System.Int322"; loading reads them back in
							// value-name order.
							regItems.Add(new RegistryItem() { Key = key, Kind = registryType, Name = DataType.ToString() + numVals.ToString(), Value = val });
							numVals++;
						}
					}
				}
			}
			else
			{
				regItems.Add(new RegistryItem() { Key = RegKeyToUse, Kind = registryType, Name = KeyName, Value = propertyValue });
			}

			foreach (var regItem in regItems)
			{
				// This compares references, so a value counts as default only when it is the same
				// object as DefaultValue. Boxed value types and strings that are equal but
				// separate objects are still written.
				if (regItem.Value != DefaultValue)
				{
					if (regItem.Value == null)
					{
						//Setting to null does not work.
						regItem.Key.SetValue(regItem.Name, GetDefaultValueByKind(regItem.Kind), regItem.Kind);
					}
					else
					{
						try
						{
							regItem.Key.SetValue(regItem.Name, regItem.Value, regItem.Kind);
						}
						catch (ArgumentException ex)
						{
							throw new ArgumentException($"The type '{regItem.Value.GetType().ToString()}' is not supported to store in registry key '{regItem.Name}' as '{regItem.Kind}'.", ex);
						}
						catch (UnauthorizedAccessException ex)
						{
							throw new UnauthorizedAccessException("Der Zugriff auf den Registry-Schlüssel " + regItem.Key.Name + " ist schreibgeschützt.", ex);
						}
						catch (System.Security.SecurityException ex)
						{
							throw new UnauthorizedAccessException("Der Zugriff auf den Registry-Schlüssel " + regItem.Key.Name + " wurde verweigert. Der Benutzer hat keine ausreichenden Berechtigungen für diese Operation.", ex);
						}
						catch (Exception ex)
						{
							throw new Exception("Es trat ein Fehler beim Schreiben in den Registry-Schlüssel " + regItem.Key.Name + " auf.", ex);
						}
					}
				}
				else
				{
					try
					{
						// This deletes by the setting name, not by item name, so for collection
						// entries it targets a value on the subkey that has the setting's name.
						regItem.Key.DeleteValue(KeyName, false);
					}
					catch (ArgumentException ex)
					{
						throw new ArgumentException($"This key {regItem.Name} does not exists in registry {regItem.Key.Name}.", ex);
					}
					catch (UnauthorizedAccessException ex)
					{
						throw new UnauthorizedAccessException("Der Zugriff auf den Registry-Schlüssel " + regItem.Key.Name + " ist schreibgeschützt.", ex);
					}
					catch (System.Security.SecurityException ex)
					{
						throw new UnauthorizedAccessException("Der Zugriff auf den Registry-Schlüssel " + regItem.Key.Name + " wurde verweigert. Der Benutzer hat keine ausreichenden Berechtigungen für diese Operation.", ex);
					}
				}
			}
		}

		/// <summary>
		/// Returns default value by registry kind.
		/// </summary>
		/// <param name="valueKind"></param>
		/// <returns></returns>
		private object GetDefaultValueByKind(RegistryValueKind valueKind)
		{
			object value;
			switch (valueKind)
			{
				case RegistryValueKind.String: { value = string.Empty; break; }
				case RegistryValueKind.ExpandString: { value = string.Empty; break; }
				case RegistryValueKind.MultiString: { value = Array.Empty<string>(); break; }
				case RegistryValueKind.DWord: { value = (int)0; break; }
				case RegistryValueKind.QWord: { value = (long)0; break; }
				case RegistryValueKind.Binary: { value = Array.Empty<byte>(); break; }
				case RegistryValueKind.None: { value = Array.Empty<byte>(); break; }
				default: { value = string.Empty; break; }
			}

			return value;
		}

		/// <summary>
		/// Returns <see cref="RegistryValueKind"/> according to datatype and values.
		/// </summary>
		/// <param name="DataType">Datatype of the given value</param>
		/// <param name="Value">The value</param>
		/// <param name="DefaultRegistryType">The default value</param>
		/// <returns></returns>
		private static RegistryValueKind GetRegistryType(Type DataType, object Value, RegistryValueKind DefaultRegistryType)
		{
			switch (Type.GetTypeCode(DataType))
			{
				// Enums report Int32 as their TypeCode, but they are stored as their name string.
				case TypeCode.Int32: return (Value is Enum) ? RegistryValueKind.String : RegistryValueKind.DWord;
				// Booleans are stored as DWord.
				case TypeCode.Boolean: return RegistryValueKind.DWord;
				case TypeCode.Int64: return RegistryValueKind.QWord;
				case TypeCode.String:
				// Floating point and decimal values are stored as text.
				case TypeCode.Double:
				case TypeCode.Single:
				case TypeCode.Decimal: return RegistryValueKind.String;
				case TypeCode.Byte:
				case TypeCode.SByte: return RegistryValueKind.DWord;
				// Other types keep the kind passed in; on the first call that is Unknown.
				default: return DefaultRegistryType;
			}
		}

	}


	/// <summary>
	/// One pending registry write: target key, value name, kind and value.
	/// </summary>
	internal class RegistryItem
	{
		internal RegistryKey Key;
		internal string Name;
		internal RegistryValueKind Kind;
		internal object Value;
	}
}
