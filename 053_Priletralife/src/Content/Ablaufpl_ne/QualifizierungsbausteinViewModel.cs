/*
 * Adapts a LehrpläneQualifizierungsbausteine entity for editing by adding only Berufsbezeichnung
 * to AblaufplanViewModelBase, stored under its nameof key. ReadValues loads it before the base
 * reads; WriteValues assigns it back only when it differs, then lets the base write.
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
    public class QualifizierungsbausteinViewModel : AblaufplanViewModelBase<LehrpläneQualifizierungsbausteine>
    {
        public QualifizierungsbausteinViewModel(LehrpläneQualifizierungsbausteine originalItem) : base(originalItem)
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
      
        public override void ReadValues(LehrpläneQualifizierungsbausteine item)
        {
			Berufsbezeichnung = item.Berufsbezeichnung;
            base.ReadValues(item);
        }

        public override  void WriteValues(LehrpläneQualifizierungsbausteine item)
        {
			// Static object.Equals copes with null on either side, so clearing a name or filling
			// in a null one still counts as a change.
			if (!Equals(Berufsbezeichnung, item.Berufsbezeichnung)) {
				item.Berufsbezeichnung = Berufsbezeichnung;
			}
            base.WriteValues(item);
       }
    }
}
