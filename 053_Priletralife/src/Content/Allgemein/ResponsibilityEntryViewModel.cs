/*
 * Holds a designation and a person name, each from two alternative sources; the first non-null
 * value wins, with fixed text when no name is set.
 */
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.Content.Allgemein
{
    public class ResponsibilityEntryViewModel
	{
		public string Bezeichnung1;
		public string Bezeichnung2;
		public string Bezeichnung { get { return Bezeichnung1 ?? Bezeichnung2; } }

		public NameType Name1;
		public string Name2;

		public string Name { get { return Name1?.ToString(NameType.NameFormat.VornameNachname) ?? Name2 ?? "kein Mitarbeiter ausgewählt"; } }
	}
}
