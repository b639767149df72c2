/*
 * Concrete edit view model that adds group selection and a self-learning toggle to the base
 * editor. Choosing a group writes GruppeId through to the Leistung and copies the group's
 * ProduktId when it has one. LbrBglSelbstlernen maps a checkbox onto Leistung.LbrArt, switching
 * between SelbsterlernenBGL and Dokumentation.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Raldero.Types.Enums;

namespace Priletra.life.Content.Doku
{
	public class LeistungEditViewModel : LeistungEditBaseViewModel
	{
		#region Konstruktoren und Desktrucktoren

		public LeistungEditViewModel(LeistungBaseViewModel Item, ObservableCollection<LeistungGroupViewModel> Gruppen) : base(Item)
		{
			this.Gruppen = Gruppen;
		}

		#endregion Konstruktoren und Desktrucktoren

		#region Properties

		public ObservableCollection<LeistungGroupViewModel> Gruppen
		{
			get => GetValue<ObservableCollection<LeistungGroupViewModel>>(nameof(Gruppen));
			set => SetValue(value, nameof(Gruppen));
		}

		public int? GruppeId
		{
			get => Leistung.GruppeId;
			set
			{
				Leistung.GruppeId = value;
				RaisePropertyChanged(nameof(GruppeId));
				OnGruppeIdChanged();
			}
		}


		/// <summary>
		/// Single throws if Gruppen holds no group or several groups with this id. A null group or
		/// group ProduktId keeps the current ProduktId.
		/// </summary>
		private void OnGruppeIdChanged()
		{
			if(GruppeId!=null)
			{
				var groupVM = Gruppen.Single(x => x.Id == GruppeId);
				if(groupVM.ProduktId!=null) {
					Leistung.ProduktId = groupVM.ProduktId;	
				}
			}
			
		}

        /// <summary>
        /// Cached checkbox state, null until first read.
        /// </summary>
        private bool? _LbrbglSelbstlernen;
		public bool LbrBglSelbstlernen
		{

			get {
				// A null LbrArt always reads as unchecked, and the cache is left unset.
				if (Leistung.LbrArt == null) { return false; }
				if (!_LbrbglSelbstlernen.HasValue)
				{ 
					_LbrbglSelbstlernen = (int)(Leistung.LbrArt ?? 0) == 5;
				}                    
			    return _LbrbglSelbstlernen.Value; 
			}
		    // Checking always sets SelbsterlernenBGL; unchecking only reverts to Dokumentation
		    // when LbrArt's integer value is 5, otherwise the set is ignored.
		    set {
				if (value)
				{ 
					_LbrbglSelbstlernen = value;
					Leistung.LbrArt = LbrArten.SelbsterlernenBGL;
                }
				else
				{
					if ((int)(Leistung.LbrArt ?? 0) == 5)
					{
						_LbrbglSelbstlernen = value;
						Leistung.LbrArt = LbrArten.Dokumentation;
                    }
				}
			}
		}

		/// <summary>
		/// The toggle is shown only while LbrArt is Dokumentation or SelbsterlernenBGL.
		/// </summary>
		public bool LbrBglSelbstlernenShow => Leistung.LbrArt == null ? false : Leistung.LbrArt == LbrArten.Dokumentation || Leistung.LbrArt == LbrArten.SelbsterlernenBGL;

        #endregion Properties





    }
}
