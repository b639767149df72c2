/*
 * Turns an object, or a PropertyDefinitionDescriptor that wraps one, into the rows a property grid
 * binds to. Convert unwraps a descriptor: with no PropertyDescriptor it uses the descriptor's
 * Data, and otherwise it reads that property's value from Data. A non-string enumerable value
 * becomes one indexed descriptor per item. Any other reference object becomes one descriptor per
 * browsable property, whose allowed values come from an AllowedToolValuesAttribute or the enum's
 * members. PropertyEditorAttribute supplies a template key and whether edits post on every value
 * change.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Threading;
using Raldero.Infrastructure;
using Priletra.life.Configurator.Helpers;

namespace Priletra.life.Configurator
{
	public  class PropertyDefinitionsSourceConverter : MarkupExtension, IValueConverter
	{
		/// <summary>
		/// Every constructor call overwrites this field, so Instance returns the most recently
		/// created converter, including ones created from XAML.
		/// </summary>
		private static PropertyDefinitionsSourceConverter _Instance;

		public PropertyDefinitionsSourceConverter()
		{
			_Instance = this;
		}

		/// <summary>
		/// A new converter is created here only if none has been constructed yet.
		/// </summary>
		public static PropertyDefinitionsSourceConverter Instance => _Instance ??= new PropertyDefinitionsSourceConverter();
		public override object ProvideValue(IServiceProvider serviceProvider)
		{
			return this;
		}

		public object Convert(object OrgValue, Type TargetType, object Parameter, CultureInfo Culture)
		{
			var Descriptor = OrgValue as PropertyDefinitionDescriptor;
			var Value      = OrgValue;
			if (Descriptor != null)
			{
				if (Descriptor.PropertyDescriptor == null)
				{
					Value = Descriptor.Data;
				}
				else
				{
					Value = Descriptor.PropertyDescriptor.GetValue(Descriptor.Data);
					// Strings are enumerable over their chars, but they are treated as single
					// values here.
					if (Value is IEnumerable enumerable && !(Value is string))
					{
						// Marks the incoming descriptor itself as a collection, changing the
						// object that was passed in.
						Descriptor.IsCollection = true;

						int                               i      = 0;
						var List = new System.Collections.Generic.List<PropertyDefinitionDescriptor>();
						foreach (object item in enumerable)
						{
							// Example: a list of three items yields paths "[0]", "[1]" and "[2]".
							// Each wraps its item with no PropertyDescriptor, so converting such a
							// child later takes the Data branch.
							List.Add(new PropertyDefinitionDescriptor {Path = $"[{i}]", Data = item, IsCollection = false });
							i++;
						}

						Log.Debug($"Returned {List.Count} property discriptors");


						return List;
					}
				}
			}
			if (Value == null)
			{
				return null;
			}

			var Type = Value?.GetType();
			if (Type != null)
			{
				if (Value is DispatcherObject) return null; // Avoid endless recursion on UI binding example ColumnChooserForm
				// Primitives, value types and non-public types produce no property rows, so the
				// grid shows them as leaves.
				if (Type.IsPrimitive || Type.IsNotPublic || Type.IsValueType) return null;
				if (Value is DateTime) return null;
				if (Value is string) return null;
			}

			// Properties marked Browsable(false) are dropped. The query is lazy, so it runs again
			// for the Count in the log call and again each time the result is enumerated.
			var Descriptors = TypeDescriptor.GetProperties(Value)
				.Cast<PropertyDescriptor>()
				.Where(x => !x.Attributes.OfType<BrowsableAttribute>().Any(a => !a.Browsable))
				.Select(x => new PropertyDefinitionDescriptor
				{
					PostOnEditValueChanged = x.Attributes.OfType<PropertyEditorAttribute>().SingleOrDefault()?.PostOnEditValueChanged ?? true,
					PropertyDescriptor = x,
					Data = Value,
					Path = x.Name,
					IsCollection = x.PropertyType.GetInterface("IEnumerable") != null && x.PropertyType != typeof(string),
					AllowedValues = this.GetAllowedValues(x.PropertyType, x.Attributes.OfType<AllowedToolValuesAttribute>(), Descriptor?.Data.GetType())?.ToArray()
				});

			Log.Debug($"Returned {Descriptors.Count()} property discriptors for OrgValue {OrgValue?.ToString()} with data {Value?.ToString()}.");

			return Descriptors;
		}

		/// <summary>
		/// Looks first for an attribute naming the exact tool type, then for one naming its direct
		/// base type, and finally falls back to all enum members. Returns null for a non-enum
		/// property with no matching attribute. SingleOrDefault throws if two attributes name the
		/// same tool type.
		/// </summary>
		private IEnumerable<object>? GetAllowedValues(Type PropertyType, IEnumerable<AllowedToolValuesAttribute> validationAttributes, Type ToolType)
		{
			var Values = validationAttributes.Where(a => a.ToolType == ToolType)
												 .SingleOrDefault()?.Values;
			if (Values == null)
				Values = validationAttributes.Where(a => a.ToolType == ToolType?.BaseType)
												 .SingleOrDefault()?.Values;
			if (Values == null)
			{
				if (PropertyType.IsEnum)
					Values = EnumHelper.GetValues(PropertyType).ToArray();
			}

			return Values;
		}

		/// <summary>
		/// The conversion is one-way, so binding back throws.
		/// </summary>
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}

	/// <summary>
	/// The one-argument constructor defaults PostOnEditValueChanged to true, matching the default
	/// Convert uses when the attribute is absent.
	/// </summary>
	public class PropertyEditorAttribute : Attribute
	{
		private string _TemplateKey;
		private bool _PostOnEditValueChanged;

		public PropertyEditorAttribute(string TemplateKey) : this(TemplateKey, true)
		{
		}

		public PropertyEditorAttribute(string TemplateKey, bool PostOnEditValueChanged)
		{
			this.TemplateKey = TemplateKey;
			this.PostOnEditValueChanged = PostOnEditValueChanged;
		}

		public string TemplateKey { get => _TemplateKey; set => _TemplateKey = value; }
		public bool PostOnEditValueChanged { get => _PostOnEditValueChanged; set => _PostOnEditValueChanged = value; }
	}
}
