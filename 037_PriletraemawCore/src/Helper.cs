/*
 * Static helpers: a process-wide XmlSerializer cache, builders that turn every value of the
 * user-friendly termination and remain enums into display models, and lookups that map event types
 * and names through Strings.EmawNamenDictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Priletra.emaw.Core.emaw218;

namespace Priletra.emaw.Core
{
	public static class Helper
	{
		/// <summary>
		/// Keyed by Type.GetHashCode rather than by the Type itself, and guarded by locking the
		/// dictionary.
		/// </summary>
		private static Dictionary<long, XmlSerializer> XmlSerializerCache = [];

		private static bool synclockExtreme;

		public static XmlSerializer GetXmlSerializer<T>()
		{
			return GetXmlSerializer(typeof(T));
		}

		public static XmlSerializer GetXmlSerializer(Type Type)
		{
			int hashCode = Type.GetHashCode();
			lock (XmlSerializerCache)
			{
				if (synclockExtreme) return GetXmlSerializer(Type);
				synclockExtreme = true;
				if (XmlSerializerCache.ContainsKey(hashCode))
				{
					synclockExtreme = false;
					return XmlSerializerCache[hashCode];
				}
				else
				{
					XmlSerializer xmlSerializer;
					try
					{
						// If FromTypes throws, the finally block clears the flag and nothing is
						// cached.
						xmlSerializer = XmlSerializer.FromTypes([Type])[0];
						XmlSerializerCache.Add(hashCode, xmlSerializer);
					}
					finally
					{
						synclockExtreme = false;
					}
					return xmlSerializer;
				}
			}
		}
		public static List<BeendigungsgrundModel> GetBeendigungsgründe()
		{
			var result = new List<BeendigungsgrundModel>();
			foreach (var item in Raldero.Infrastructure.EnumHelper<BeendigungTypUserFriendly>.GetValues())
			{
				result.Add(new BeendigungsgrundModel(item));
			}
			return result;
		}
		public static List<VerbleibsgrundModel> GetVerbleibsgründe()
		{
			var result = new List<VerbleibsgrundModel>();
			foreach (var item in Raldero.Infrastructure.EnumHelper<VerbleibTypUserFriendly>.GetValues())
			{
				result.Add(new VerbleibsgrundModel(item));
			}
			return result;
		}
		public static string EreignisName<T>() where T : EreignisTyp, new()
		{
			var Type = typeof(T);
			// SingleOrDefault throws if two entries map to T. If none does, the default pair's
			// null Key triggers the NotImplementedException.
			return Strings.EmawNamenDictionary.SingleOrDefault(x => x.Value.Item3 == Type).Key ??
				   throw new NotImplementedException($"Type {Type} not found in dictionary.");
		}
		public static bool IsAnmeldung(string EreignisArt, bool IncludeAnmeldungKontakt = false)
		{
			EreignisArtTyp Name = Raldero.Infrastructure.EnumHelper<EreignisArtTyp>.GetFromName(EreignisArt);
			// The dictionary indexer throws KeyNotFoundException for an unknown EreignisArt.
			// AnmeldungKontakt counts only when IncludeAnmeldungKontakt is set.
			return typeof(AnmeldungBeiTraegerTyp).IsAssignableFrom(Strings.EmawNamenDictionary[EreignisArt].Item3) || Name == EreignisArtTyp.AGHAnmeldung || (IncludeAnmeldungKontakt && Name == EreignisArtTyp.AnmeldungKontakt);
		}
		private static readonly int[] IdsKeinTermin = [00, 01, 10, 15, 17, 18, 19, 20, 21, 22];
		public static string GetEmawName(string emawName, int? StdID)
		{
			// Examples: ("Anwesenheit", any) and (null, 2) both give "Anwesenheit - Praesenz".
			// (null, 15) and (null, null) give "kein Termin", because a null StdID becomes 0.
			// (null, 5) stays null, and any other name is returned unchanged.
			switch (emawName)
			{
				case "Anwesenheit":
					{
						emawName = "Anwesenheit - Praesenz";
						break;
					}

				case null:
					{
						// Zuerst auf Anwesenheit prüfen
						if (StdID == 2)
						{
							emawName = "Anwesenheit - Praesenz";
						}
						// Kein Termin-artige Ereignisse
						else if (IdsKeinTermin.Contains(StdID ?? 0))
						{
							emawName = "kein Termin";
						}

						break;
					}
			}

			return emawName;
		}
	}
}
