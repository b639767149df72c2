/*
 * Turns one version of an object into a flat list of name/value pairs. The source is either an XML
 * snapshot or a live entity read by reflection. The constructor that takes the data fills
 * Properties at once; the two-argument constructor leaves it null.
 */
using DevExpress.Mvvm;
using Raldero.Components.Helpers;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Raldero.Components.HistoryControl
{
	public class HistoryEntryViewModel : ViewModelBase
	{
		/// <summary>
		/// A property with one of these names is flattened into its sub-properties instead of being
		/// shown as one value.
		/// </summary>
		private string[] ValueTypeNames = new string[] { "TechDaten" };
		private string[] IgnoredPropertyNames = new string[] { "ChangeTracker" };
		public HistoryEntryViewModel(DateTime ChangeDate, string ObjectName)
		{
			Datum = ChangeDate;
			this.ObjectName = ObjectName;
		}

		public HistoryEntryViewModel(DateTime ChangeDate, string ObjectName, string XML) : this(ChangeDate, ObjectName) {
			XMLValue = XML;
			ProcessXmlProperties();
		}
		public HistoryEntryViewModel(DateTime ChangeDate, string ObjectName, Object EntityEntry) : this(ChangeDate, ObjectName) {
			this.EntityEntry = EntityEntry;
			ProcessEntityEntryProperties();
		}
		public string ObjectName { get; set; }
		public DateTime Datum { get; set; }
		public string XMLValue { get; private set; }
		public object EntityEntry { get; private set; }
		public int Version { get; set; }
		public string DisplayVersion => $"Version {Version}";
		public IEnumerable<HistoryEntryPropertyModel> Properties { get; private set; }
		public void ProcessXmlProperties()
		{
			var x = System.Xml.Linq.XDocument.Parse(XMLValue);
			// Expects a root element R with a child D; each attribute of D becomes one pair. For
			// <R><D A="1"/></R> the result is A = "1". The Select is lazy, so it runs again on
			// each enumeration.
			Properties = x.Element("R").Element("D").Attributes().Select(x => new HistoryEntryPropertyModel(x.Name.LocalName, x.Value));
		}
		public void ProcessEntityEntryProperties()
		{
			List<HistoryEntryPropertyModel> Model = new();
			var Props = EntityEntry.GetType().GetProperties();
			foreach (var Item in Props)
			{
				if(ValueTypeNames.Contains(Item.Name)) {
					var ValueTypeObject = Item.GetValue(EntityEntry);
					// Sub-property names are prefixed with the outer name: TechDaten with
					// sub-property Breite gives TechDatenBreite. When the value is null, the
					// declared type is used, so the names still appear, each with a null value.
					var r = (ValueTypeObject?.GetType() ?? Item.PropertyType).GetProperties().Select(x => new HistoryEntryPropertyModel(Item.Name + x.Name, ValueTypeObject == null ? null : x.GetValue(ValueTypeObject)?.ToString()));
					Model.AddRange(r);
				} else if(Item.GetType() is ICollection collection) {
					Model.Add(new HistoryEntryPropertyModel(Item.Name, Item.GetValue(EntityEntry)?.ToString()));
				} else if (!IgnoredPropertyNames.Contains(Item.Name))
					Model.Add(new HistoryEntryPropertyModel(Item.Name, Item.GetValue(EntityEntry)?.ToString()));
			}
			// Values are stored through ToString, so a null property gives a null Value.
			Properties = Model;
		}
	}
}
