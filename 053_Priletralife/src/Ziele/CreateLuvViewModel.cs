/*
 * Holds the editable state behind a form for creating a LuV for one participant, held as an
 * AutoLoadPerson, and raises change notifications so bound controls refresh. Some properties keep
 * explicit backing fields and call Changed with their own name, while others are read and written
 * through the base class's GetValue and SetValue. The participant given through SetPerson drives
 * three display texts, and the assigned Zielvereinbarung drives Art and Zeitraum. Choosing an
 * Anlass decides whether the free-text field for another reason is shown. Three checkbox flags
 * fill in their date the first time they are switched on.
 */
using Raldero.Components.UI;
using Priletra.life.Ziele.Dialogs.LuV;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Types.Enums;
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Windows;
using Priletra.life.Pages.Qualifizierung.ZieleKompetenzen;
using Priletra.life.Pages.Qualifizierung.ZieleKompetenzen.Enums;
using Priletra.life.Types.Interfaces.Ziele;
using Priletra.life.Managers;
using Priletra.life.Managers.RemoteTemplates.ViewModels;

namespace Priletra.life.Ziele
{
	public class CreateLuvViewModel : ViewModelBase
	{
		#region Fields
		
        private Zielvereinbarung _Zielvereinbarung;
        private string _ArtString;
        private object _LuV;
        private IEnumerable _Luvs;
        private DateTime? _LuvDatum;
        private string _Entscheidungsvorschlag;
        private string _Anlass;
        private string _SonstigerAnlass;
        private LuvVersandarten _Versandart;
        private Visibility _AnlassVisibility;
		#endregion Fields

		#region Properties
		/// <summary>
		/// These option lists start empty and nothing in this class fills them. Their setters raise
		/// no change notification, so add to the existing collection rather than replacing it, or
		/// bound lists will not update.
		/// </summary>
		public ObservableCollection<string> Entscheidungsvorschläge { get; set; } = new ObservableCollection<string>();
        public ObservableCollection<string> Anlässe { get; set; } = new ObservableCollection<string>();
        public ObservableCollection<string> SonstigeAnlässe { get; set; } = new ObservableCollection<string>();
        /// <summary>
        /// Starts collapsed, so the free-text field for another reason stays hidden until Anlass is
        /// set to the matching value.
        /// </summary>
        private Visibility _SonstigerAnlassVisibility = Visibility.Collapsed;

        /// <summary>
        /// Prefills the issue date with the current date and time before assigning the participant.
        /// Because that date is then not null, ticking IsIssuedToTn later keeps this timestamp
        /// instead of putting in today's date at midnight.
        /// </summary>
        public CreateLuvViewModel(AutoLoadPerson Tn)
        {
            IsIssuedToTnDate = DateTime.Now;
            this.SetPerson(Tn);
        }
        /// <summary>
        /// Can be called again to switch participant. It raises notifications for the three
        /// gender-dependent texts, since they are computed from Tn on each read and would otherwise
        /// keep showing the previous person's wording.
        /// </summary>
        public void SetPerson(AutoLoadPerson Tn)
        {
            this.Tn = Tn;

            RefreshTnDependedProps();
        }

        private void RefreshTnDependedProps()
        {
            this.RaisePropertiesChanged(nameof(IsDiscussedWithTnText), nameof(IsSignedFromTnText), nameof(IsIssuedToTnText));
        }

        /// <summary>
        /// Write-only: the agreement is read only through Art and Zeitraum, so the setter notifies
        /// those two properties.
        /// </summary>
        public Zielvereinbarung Zielvereinbarung
        {
            set
            {
                _Zielvereinbarung = value;
                Changed(nameof(Art));
                Changed(nameof(Zeitraum));
            }
        }
        /// <summary>
        /// Builds the label from the agreement's LuvTyp; for example, a type printing as Abc gives
        /// "Abc-LuV". Returns null while no agreement is assigned.
        /// </summary>
        public string Art
        {
            get
            {
                if (_Zielvereinbarung == null)
                    return null;
                return _Zielvereinbarung.LuvTyp.ToString() + "-LuV";
            }
        }
        /// <summary>
        /// An explicit text wins. Until one is set, or after null is set, the getter falls back to
        /// Art.
        /// </summary>
        public string ArtString
        {
            get
            {
                return _ArtString ?? Art;
            }
            set
            {
                _ArtString = value;
                Changed(nameof(ArtString));
            }
        }
        /// <summary>
        /// Mirrors the agreement's Zeitraum and is null while no agreement is set.
        /// </summary>
        public ZeitraumType Zeitraum
        {
            get
            {
                if (_Zielvereinbarung == null)
                    return null;
                return _Zielvereinbarung.Zeitraum;
            }
        }
        public object LuV
        {
            get
            {
                return _LuV;
            }
            set
            {
                _LuV = value;
                Changed(nameof(LuV));
            }
        }
        public IEnumerable Luvs
        {
            get
            {
                return _Luvs;
            }
            set
            {
                _Luvs = value;
                Changed(nameof(Luvs));
            }
        }
        public DateTime? LuvDatum
        {
            get
            {
                return _LuvDatum;
            }
            set
            {
                _LuvDatum = value;
                Changed(nameof(LuvDatum));
            }
        }

        /// <summary>
        /// If no participant is set, the null-conditional yields null and string concatenation
        /// treats it as empty, giving "wurde mit Tn besprochen" without an article.
        /// </summary>
        public string IsDiscussedWithTnText => "wurde mit " + Tn?.Data.GenderText("dem ", "der ", "der ") + "Tn besprochen";
        public string IsSignedFromTnText => "wurde " + Tn?.Data.GenderText("vom ", "von der ", "von der ") + "Tn unterschrieben oder signiert";
        public string IsIssuedToTnText => "wurde " + Tn?.Data.GenderText("dem ", "der ", "der ") + "Tn in Kopie ausgehändigt";

        public bool IsDiscussedWithTn
        {
            get => GetValue<bool>();
            set => SetValue(value, this.OnIsDiscussedWithTnChanged);
        }
        /// <summary>
        /// Receives the value from before the change. Only a switch from false to true fills the
        /// date, and only while it is still empty, using today's date without time. Switching back
        /// to false leaves the date as it is.
        /// </summary>
        private void OnIsDiscussedWithTnChanged(bool OldValue)
        {
            if (!OldValue && IsDiscussedWithTn)
                IsDiscussedWithTnDate = IsDiscussedWithTnDate ?? DateTime.Now.Date;
        }
        public DateTime? IsDiscussedWithTnDate
        {
            get => GetValue<DateTime?>();
            set => SetValue(value);
        }

        public bool IsSignedFromTn
        {
            get => GetValue<bool>();
            set => SetValue(value, this.OnIsSignedFromTnChanged);
        }
        /// <summary>
        /// Same rule as for the discussion flag: the first tick fills an empty date with today, and
        /// an existing date is kept.
        /// </summary>
        private void OnIsSignedFromTnChanged(bool OldValue)
        {
            if (!OldValue && IsSignedFromTn)
                IsSignedFromTnDate = IsSignedFromTnDate ?? DateTime.Now.Date;
        }
        public DateTime? IsSignedFromTnDate
        {
            get => GetValue<DateTime?>();
            set => SetValue(value);
        }

        public bool IsIssuedToTn
        {
            get => GetValue<bool>();
            set => SetValue(value, this.OnIsIssuedToTnChanged);
        }
        /// <summary>
        /// The constructor already set IsIssuedToTnDate, so this keeps that timestamp unless the
        /// date has been cleared in the meantime.
        /// </summary>
        private void OnIsIssuedToTnChanged(bool OldValue)
        {
            if (!OldValue && IsIssuedToTn)
                IsIssuedToTnDate = IsIssuedToTnDate ?? DateTime.Now.Date;
        }
        public DateTime? IsIssuedToTnDate
        {
            get => GetValue<DateTime?>();
            set => SetValue(value);
        }

        public string Entscheidungsvorschlag
        {
            get => _Entscheidungsvorschlag;
            set
            {
                _Entscheidungsvorschlag = value;
                Changed(nameof(Entscheidungsvorschlag));
            }
        }

        public string Anlass
        {
            get => _Anlass;
            set
            {
                _Anlass = value;
                // Set before the notification for Anlass, so listeners reacting to Anlass already
                // see the new visibility. The comparison is exact and case-sensitive, so any other
                // text, including null, collapses the field. SonstigerAnlass keeps its text while
                // hidden.
                SonstigerAnlassVisibility = Anlass == "Sonstiger Anlass" ? Visibility.Visible : Visibility.Collapsed;
                Changed(nameof(Anlass));
            }
        }

        public string SonstigerAnlass
        {
            get => _SonstigerAnlass;
            set
            {
                _SonstigerAnlass = value;
                Changed(nameof(SonstigerAnlass));
            }
        }
        public LuvVersandarten Versandart
        {
            get => _Versandart;
            set
            {
                _Versandart = value;
                Changed(nameof(Versandart));
            }
        }

        public EinschätzungFörderbedarfShowMode EinschätzungFörderbedarfShowMode
        {
            get => GetValue<EinschätzungFörderbedarfShowMode>();
            set => SetValue(value);
        }

        public DateTime? Ausstellungsdatum
        {
            get => GetValue<DateTime?>();
            set => SetValue(value);
        }

        /// <summary>
        /// Nothing in this class changes it, and its default is the first Visibility value,
        /// Visible.
        /// </summary>
        public Visibility AnlassVisibility
        {
            get
            {
                return _AnlassVisibility;
            }
            set
            {
                _AnlassVisibility = value;
                Changed(nameof(AnlassVisibility));
            }
        }


        /// <summary>
        /// Private and raises no notification of its own; the dependent texts refresh only through
        /// SetPerson.
        /// </summary>
        private AutoLoadPerson Tn { get; set; }

        public Visibility SonstigerAnlassVisibility
        {
            get
            {
                return _SonstigerAnlassVisibility;
            }
            set
            {
                _SonstigerAnlassVisibility = value;
                Changed(nameof(SonstigerAnlassVisibility));
            }
        }

        /// <summary>
        /// VorlagenVersion (Bisher/Neue Vorlage guide). Einstellung kommt über CreateLuvForm - Settings UC
        /// </summary>
        public ZvVorlagenVersion VorlagenVersion
        {
            get { return GetValue<ZvVorlagenVersion>(); }
            set { SetValue<ZvVorlagenVersion>(value); }
        }


        /// <summary>
        /// Computed from RemoteTemplate on every read, so it is true exactly while a template view
        /// model is assigned.
        /// </summary>
        public bool HasRemoteTemplate => RemoteTemplate != null;



        /// <summary>
        /// Da mehrere Vorlagen existieren, ist das die zuletzt verwendete.
        /// Kommt von CreateLuvForm - PrintLuV.cs - CreateLuv - ComboboxDropDown_Event
        /// </summary>
        public RemoteTemplateViewModel RemoteTemplate
        {
            get { return GetValue<RemoteTemplateViewModel>(); }
            set { SetValue<RemoteTemplateViewModel>(value); }
        }
        /// <summary>
        /// Returns false for every instance, overriding the base class member of the same name.
        /// </summary>
        protected override bool ChangeTrackingEnabled
        {
            get { return false; }
        }

		#endregion Properties
	}
}
