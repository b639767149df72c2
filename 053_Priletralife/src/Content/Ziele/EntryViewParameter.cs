/*
 * Names the entry entity type a view shows, along with its title; the factories preset
 * MassnahmeplanungTn with "Ablaufplanung / Ziele" and Feinziele with "Feinziele".
 */
using Priletra.life.data.EntityClasses;

namespace Priletra.life.Content.Ziele;

public class EntryViewParameter
{
	public static EntryViewParameter CreateAblaufplanungParameter()
	{
		return new EntryViewParameter
		{
			EntryType = typeof(MassnahmeplanungTn),
			Title = "Ablaufplanung / Ziele"
		};
	}

	public static EntryViewParameter CreateFeinzieleParameter()
	{
		return new EntryViewParameter
		{
			EntryType = typeof(Feinziele),
			Title = "Feinziele"
		};
	}

	public Type? EntryType { get; set; }

	public string? Title { get; set; }
}
