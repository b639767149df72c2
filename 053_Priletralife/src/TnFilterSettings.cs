/*
 * XML-serialisable person filter settings: one stored PersonenFilterSetting per PersonenFilterMode
 * plus the currently selected mode, written as attributes and elements. GetCurrentSettings returns
 * the entry for CurrentMode, creating it with mode-specific default statuses and RefnrID when none
 * exists yet.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using Raldero.Types.Enums;
namespace Priletra.life
{
	public class TnFilterSettings
	{
		[XmlAttribute("Current")]
		public PersonenFilterMode CurrentMode;

		public PersonenFilterSetting GetCurrentSettings()
		{
			var setting = FilterSettings.FirstOrDefault(x => x.Mode == CurrentMode);
			// A missing entry gets defaults. For Alle the new setting is not added to
			// FilterSettings, so each call returns a fresh, empty one. The other modes are added
			// first and then filled in, which works because the list holds the same reference.
			if (setting == null)
			{
				setting = new PersonenFilterSetting { Mode = CurrentMode, Status = new StatusFilterSetting[] { } };
				if (CurrentMode != PersonenFilterMode.Alle)
				{
					FilterSettings.Add(setting);
					switch (CurrentMode)
					{
						case PersonenFilterMode.Laufende:
							setting.Status = new[] { Teilnahmestatus._Aufnahmezustimmung, Teilnahmestatus.Teilnahmezustimmung }.Select(x => new StatusFilterSetting { Value = x }).ToArray();
							setting.RefnrID = 1;
							break;

						case PersonenFilterMode.Abgänger:
							setting.Status=new[] { Teilnahmestatus.Teilnahmezustimmung }.Select(x => new StatusFilterSetting { Value = x }).ToArray();
							setting.RefnrID = 12;
							break;

						case PersonenFilterMode.Interessenten:
							setting.Status = new[] { Teilnahmestatus.Teilnahmezustimmung }.Select(x => new StatusFilterSetting { Value = x }).ToArray();
							setting.RefnrID = 9;
							break;

						case PersonenFilterMode.Benutzerdefiniert:
							setting.Status = new[] { Teilnahmestatus._Aufnahmezustimmung, Teilnahmestatus.Teilnahmezustimmung }.Select(x => new StatusFilterSetting { Value = x }).ToArray();
							setting.RefnrID = 1;
								break;
					}
				}
			}
			// Deserialised settings with no Status elements come back null; an empty array is
			// substituted so callers can enumerate it.
			if (setting.Status == null)
				setting.Status = new StatusFilterSetting[] { };

			return setting;
		}

		[XmlElement("FilterSetting")]
		public List<PersonenFilterSetting> FilterSettings = new List<PersonenFilterSetting>();

		public class StatusFilterSetting
		{
			[XmlAttribute("Value")]
			public Teilnahmestatus Value;
		}

		public class PersonenFilterSetting
		{
			[XmlAttribute("Mode")]
			public PersonenFilterMode Mode;

			public int Filter;

			/// <summary>
			/// The ShouldSerializeX methods make XmlSerializer omit each nullable property when it
			/// has no value.
			/// </summary>
			public bool ShouldSerializeZuständigkeit() => Zuständigkeit.HasValue;
			public int? Zuständigkeit { get; set; }
			public int? Standort { get; set; }

			public bool ShouldSerializeStandort() => Standort.HasValue;

			public int? Massnahme { get; set; }

			public bool ShouldSerializeMassnahme() => Massnahme.HasValue;
			public int? Stufe { get; set; }

			public bool ShouldSerializeStufe() => Stufe.HasValue;

			public int? Gruppe { get; set; }

			public bool ShouldSerializeGruppe() => Gruppe.HasValue;

			/// <summary>
			/// Reha and Migration default to true when not present in the XML.
			/// </summary>
			public bool Reha = true;

			public bool Migration = true;

			public int RefnrID;
			public string FilterFeldEntry;

			public string Rechtskreis;
			public string Ausbildung;
			[XmlElement("Status")]
			public StatusFilterSetting[] Status;
		}
	}
}
