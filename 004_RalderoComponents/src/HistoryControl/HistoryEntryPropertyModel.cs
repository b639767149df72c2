/*
 * One name/value pair of a history snapshot; Value is fixed at construction, while Name stays
 * writable.
 */
namespace Raldero.Components.HistoryControl
{
	public class HistoryEntryPropertyModel
	{
		public HistoryEntryPropertyModel(string Name, string Value)
		{
			this.Name = Name;
			this.Value = Value;
		}
		public string Name { get; set; }
		public string Value { get; private set; }
	}
}
