/*
 * Adapts a LehrpläneAusbildungsbausteine entity for editing by adding four module fields to the
 * shared AblaufplanViewModelBase. Each property is stored through the base's GetValue/SetValue
 * under a key taken from nameof, so renaming a property also renames its key. ReadValues copies
 * the entity into these properties before the base reads its part. WriteValues copies back only
 * the fields that differ, then lets the base write.
 */
using Priletra.life.Navigation;
using Priletra.life.Diagrams;
using Priletra.life.Content.Models;
using Priletra.life.data.EntityClasses;
using Priletra.life.Content.Pds.Lookups;
using Raldero.Components;
using Raldero.Components.Behaviors;


namespace Priletra.life.Content.Ablaufpläne
{
    public class AusbildungsbausteinViewModel : AblaufplanViewModelBase<LehrpläneAusbildungsbausteine>
    {
        public AusbildungsbausteinViewModel(LehrpläneAusbildungsbausteine originalItem) : base(originalItem)
        {
		}
        
		public string Berufsbezeichnung {
			get {
				return GetValue<string>(nameof(Berufsbezeichnung));
			}
			set {
				SetValue(value, nameof(Berufsbezeichnung));
			}
		}
		public string StellungGesamtausbildung {
			get {
				return GetValue<string>(nameof(StellungGesamtausbildung));
			}
			set {
				SetValue(value, nameof(StellungGesamtausbildung));
			}
		}
		public string Anwendungsbereich {
			get {
				return GetValue<string>(nameof(Anwendungsbereich));
			}
			set {
				SetValue(value, nameof(Anwendungsbereich));
			}
		}
		/// <summary>
		/// Nullable, so an entity without a training year round-trips as null rather than 0.
		/// </summary>
		public int? Ausbildungsjahr {
			get {
				return GetValue<int?>(nameof(Ausbildungsjahr));
			}
			set {
				SetValue(value, nameof(Ausbildungsjahr));
			}
		}
      
        public override void ReadValues(LehrpläneAusbildungsbausteine item)
        {
			Berufsbezeichnung = item.Berufsbezeichnung;
			StellungGesamtausbildung = item.StellungGesamtausbildung;
			Anwendungsbereich = item.Anwendungsbereich;
			Ausbildungsjahr = item.Ausbildungsjahr;
            base.ReadValues(item);
        }

        public override  void WriteValues(LehrpläneAusbildungsbausteine item)
        {
			// object.Equals treats two nulls as equal and compares boxed int? values by value, so
			// only real changes are assigned to the entity.
			if (!Equals(Berufsbezeichnung, item.Berufsbezeichnung)) {
				item.Berufsbezeichnung = Berufsbezeichnung;
			}
			if (!Equals(StellungGesamtausbildung, item.StellungGesamtausbildung)) {
				item.StellungGesamtausbildung = StellungGesamtausbildung;
			}
			if (!Equals(Anwendungsbereich, item.Anwendungsbereich)) {
				item.Anwendungsbereich = Anwendungsbereich;
			}
			if (!Equals(Ausbildungsjahr, item.Ausbildungsjahr)) {
				item.Ausbildungsjahr = Ausbildungsjahr;
			}
            base.WriteValues(item);
       }
    }
}
