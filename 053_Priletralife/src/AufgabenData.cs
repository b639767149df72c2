/*
 * Builds UI table rows of agreement tasks for one performer kind. Either constructor keeps only
 * the load objects whose Ausfuehrender equals that kind. CreateRow then picks the subset that fits
 * one row: the general row, a row per competence enum value, or a row per competence id. Each row
 * gets the shared text, the agreement and a blank template load object carrying the agreement id
 * and performer kind. It also gets the matching existing tasks.
 */
using Priletra.life.data;
using Priletra.life.Ziele;
using Raldero.Types.Enums;
using Raldero.Types.ValueTypeClasses;
using System;
using System.Linq;

namespace Priletra.life
{
    // nur für die Ansicht im UI - nicht für irgendwas zu verwenden
    public class AufgabenData
    {
        private readonly Zielvereinbarung Zv;
        private readonly string Text;
        private readonly AufgabenArten Art;
        private readonly AufgabenLoadObject[] ArtLoadObjects;
        private readonly Basiskompetenz[] ExceptKompetenzen;

        /// <summary>
        /// LoadObjects must not be null; a null ExceptKompetenzen means no competence is left out.
        /// </summary>
        public AufgabenData(string Bezeichnung, Zielvereinbarung ParentZv, AufgabenArten Art, AufgabenLoadObject[] LoadObjects, Basiskompetenz[] ExceptKompetenzen = null)
        {
            Text = Bezeichnung;
            Zv = ParentZv;
            this.Art = Art;
            this.ExceptKompetenzen = ExceptKompetenzen;
            ArtLoadObjects = LoadObjects.Where(x => x.Ausfuehrender == (int)Art).ToArray();
        }

        [Obsolete("existiert nur noch aus Kompatibilitätsgründen!")]
        public AufgabenData(Zielvereinbarung ParentZv, Auftragstyp AuftragTyp, LuvTypen? LuvTyp, AufgabenArten Art, AufgabenLoadObject[] LoadObjects, Basiskompetenz[] ExceptKompetenzen = null)
        {
            Zv = ParentZv;
            // A null LuvTyp falls back to Halbjahresgespräch when the text is looked up.
            Text = Zielvereinbarung.GetAufgabenText(Art, AuftragTyp, LuvTyp ?? LuvTypen.Halbjahresgespräch);

            this.Art = Art;
            this.ExceptKompetenzen = ExceptKompetenzen;
            ArtLoadObjects = LoadObjects.Where(x => x.Ausfuehrender == (int)Art).ToArray();
        }

        /// <summary>
        /// Returns null for excluded competences; otherwise KompetenzId wins over KompetenzEnum
        /// when both are given, and the enum then only serves the exclusion check.
        /// </summary>
        public ZvAufgabenTableRow CreateRow(int? KompetenzId, int? KompetenzEnum, bool hideEmptyAufgaben = false)
        {
            // The enum value is cast to Basiskompetenz for the lookup, so exclusion only works by
            // enum, never by id.
            if (KompetenzEnum != null && ExceptKompetenzen?.Contains((Basiskompetenz)KompetenzEnum.Value) == true)
            {
                return null;
            }

            // A null id stays null here, since a lifted comparison with null is false.
            if (KompetenzId < 0) // DefaultValues
                KompetenzId = null;

            // Die erste allgemeine Eingabezeile -- older
            if (KompetenzId == null && KompetenzEnum == null)
            {
                // Takes tasks with neither a competence id nor an alternative id, and marks the
                // row with competence id 0.
                return new ZvAufgabenTableRow(Text, Zv, new AufgabenLoadObject() { ID = null, ZielvereinbarungID = Zv.ID, Ausfuehrender = (int)this.Art }, ArtLoadObjects.Where(x => x.BasiskompetenzID == null && x.AlternativeID == null).ToArray(), 22, 90, hideEmptyAufgaben)
                {
                    BasiskompetenzID = 0,
                    Ausführender = Art
                };
            }

            // Die Kompetenz allgemeine Eingabezeile nach enum -- new
            if (KompetenzId == null)
            {
                return new ZvAufgabenTableRow(Text, Zv, new AufgabenLoadObject() { ID = null, ZielvereinbarungID = Zv.ID, BasiskompetenzID = null, AlternativeID = KompetenzEnum, Ausfuehrender = (int)this.Art }, ArtLoadObjects.Where(x => x.BasiskompetenzID == null && x.AlternativeID != null && x.AlternativeID.Value == KompetenzEnum.Value).ToArray(), 22, 90, hideEmptyAufgaben)
                {
                    // The row id is the negated enum value, e.g. enum 3 gives -3, so it cannot
                    // clash with real ids or 0; the template stores the enum as AlternativeID.
                    BasiskompetenzID = -KompetenzEnum.Value,
                    Ausführender = Art
                };
            }

            // für den Rest
            return new ZvAufgabenTableRow(Text, Zv, new AufgabenLoadObject() { ID = null, ZielvereinbarungID = Zv.ID, BasiskompetenzID = KompetenzId, Ausfuehrender = (int)this.Art, Status = null }, ArtLoadObjects.Where(x => x.BasiskompetenzID != null && x.AlternativeID == null && x.BasiskompetenzID.Value == KompetenzId.Value).ToArray(), 22, 90, hideEmptyAufgaben)
            {
                // For id 12 this takes tasks with BasiskompetenzID 12 and no AlternativeID.
                BasiskompetenzID = KompetenzId.Value,
                Ausführender = Art
            };
        }
    }
}
