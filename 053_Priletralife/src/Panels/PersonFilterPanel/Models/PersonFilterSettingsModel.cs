/*
 * Keeps one set of person-filter values per filter mode and returns the set for the mode now
 * active. GetCurrentSettings looks up the stored item whose Mode equals CurrentMode. If there is
 * none, it builds one and, for every mode except AllePersonen, stores it with mode-specific
 * default status and reference-number type. The returned item always has a non-null Status.
 */
using System;
using System.Text.Json.Serialization;
using System.Collections.Generic;
using System.Linq;
using Raldero.Types.Enums;

namespace Priletra.life.Panels.PersonFilterPanel.Models
{
    public class PersonFilterSettingsModel
    {
        public PersonenFilterMode CurrentMode { get; set; }

        public List<PersonFilterSettingsItemModel> FilterSettings { get; set; } = new();

        public PersonFilterSettingsItemModel GetCurrentSettings()
        {
            // FirstOrDefault takes the first match, so if the list holds two items for one mode,
            // only the earlier one is ever returned.
            var settings = FilterSettings.FirstOrDefault(x => x.Mode == this.CurrentMode);

            if (settings == null)
            {
                settings = new PersonFilterSettingsItemModel { Mode = this.CurrentMode, Status = Array.Empty<Teilnahmestatus>() };

                // An AllePersonen item is built but not stored, so each call for that mode returns
                // a fresh empty item unless the list already holds one.
                if (this.CurrentMode != PersonenFilterMode.AllePersonen)
                {
                    // The item is added before its defaults are set. This works because the list
                    // holds the same reference, so the switch's assignments show up in the stored
                    // item.
                    this.FilterSettings.Add(settings);

                    // For example, Praktikanten gets Status [Neuzugang] and RefNrArtEnumId
                    // UnternehmenPraktikant. Modes outside these four cases keep an empty Status
                    // and the enum's default RefNrArtEnumId.
                    switch (this.CurrentMode)
                    {
                    case PersonenFilterMode.Teilnehmer:
						settings.Status = [Teilnahmestatus.Eintritt, Teilnahmestatus.Neuzugang];
						settings.RefNrArtEnumId = RefNrArten.Bildungsträgerintern;
						break;
					case PersonenFilterMode.Praktikanten:
                        settings.Status = [Teilnahmestatus.Neuzugang];
                        settings.RefNrArtEnumId = RefNrArten.UnternehmenPraktikant;
                        break;
					case PersonenFilterMode.Bewerber:
						settings.Status = [Teilnahmestatus.Neuzugang];
						settings.RefNrArtEnumId = RefNrArten.Bewerber;
						break;
					case PersonenFilterMode.Interessenten:
						settings.Status = [Teilnahmestatus.Eintritt, Teilnahmestatus.Neuzugang];
						settings.RefNrArtEnumId = RefNrArten.Bildungsträgerintern;
						break;
					default:
						break;
                    }
                }
            }

            // Status has no initializer, so a stored item whose Status was never set is null here.
            // The empty array is written into the stored item itself.
            if (settings.Status == null)
            {
                settings.Status = Array.Empty<Teilnahmestatus>();
            }

            return settings;
        }
    }

    public class PersonFilterSettingsItemModel
    {
        public PersonenFilterMode Mode
        {
            get;
            set;
        }

        public Teilnahmestatus[] Status
        {
            get;
            set;
        }

        public int[] StandortIds
        {
            get;
            set;
        } = Array.Empty<int>();

        public int[] AuftragIds
        {
            get;
            set;
        } = Array.Empty<int>();

        public int Filter
        {
            get;
            set;
        }

        public RefNrArten RefNrArtEnumId
        {
            get;
            set;
        }

        /// <summary>
        /// When serialized with System.Text.Json, the property is written and read under the
        /// umlaut-free name ZustaendigkeitId.
        /// </summary>
        [JsonPropertyName("ZustaendigkeitId")]
		public int? ZuständigkeitId
		{
			get;
			set;
		}

		/// <summary>
		/// This and HatMigrationhintergrund start as true. A deserialized item keeps true when its
		/// JSON lacks the property.
		/// </summary>
		public bool IsRehaTn
        {
            get;
            set;
        } = true;

        public bool HatMigrationhintergrund
        {
            get;
            set;
        } = true;

        public string MarkierungFilterText
        {
            get;
            set;
        }

        public int? AbschnittId
        {
            get;
            set;
        }

        public string Rechtskreis
        {
            get;
            set;
        }

        public string Ausbildung
        {
            get;
            set;
        }

        public int[] GruppenIds
        {
            get;
            set;
        } = Array.Empty<int>();

        public bool ZeitraumFilterVisible
        {
            get;
            set;
        }
    }
}
