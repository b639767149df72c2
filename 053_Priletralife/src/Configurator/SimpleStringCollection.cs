/*
 * Observable list of strings whose display text is a fixed label instead of its items or type
 * name.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Priletra.life.Configurator
{
	public class SimpleStringCollection : ObservableCollection<string>
	{
		public SimpleStringCollection()
		{
		}

		public SimpleStringCollection(IEnumerable<string> collection) : base(collection)
		{
		}

		public override string ToString()
		{
			return "Einträge";
		}
	}
}
