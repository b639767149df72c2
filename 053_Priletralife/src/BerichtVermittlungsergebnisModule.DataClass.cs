/*
 * Turns mediation results, given as tuples, into report rows of DataClass. CreateData_V,
 * CreateData_Va and CreateData_B differ only in the tuple shape they accept and so in which of
 * activity and start date they fill. Each one copies the values, sets a show flag by pairing the
 * numeric mediation type (1, 2 or 3) with the matching visibility switch, and stores that type
 * both as a number and as enum description text. No state is shared beyond the read-only switches,
 * so call order does not matter.
 */
using System;

using Ql.Persistence.Entity.Types;
using Ql.Persistence.EntityFramework.Repositories.Querries;


using DataClass = Priletra.life.BerichtVermittlungsergebnisModule.DataClass;
namespace Priletra.life
{
    public partial class BerichtVermittlungsergebnisModule : Berichtsmodul
    {
        // the switches IsTätigkeitSichtbarAV ... IsBeginnSichtbarMV stand once, in BerichtVermittlungsergebnisModule.Properties.cs

        private DataClass CreateData_V(
            (int? Vermittlungsart,
            DateTime? VermittlungDatum,
            string Taetigkeit,
            DateTime? VermittlungWirksamAb) erg)
        {
            var data = new DataClass
            {
                Vermittlungsdatum = erg.VermittlungDatum,
                Tätigkeit = erg.Taetigkeit
            };

            // True only when the switch for the row's own type code is set. For example, code 2
            // with IsTätigkeitSichtbarBV true gives true whatever the other switches say. A null
            // code or any value outside 1 to 3 gives false, because a nullable int compared with a
            // constant is false when null.
            data.Show_Tätigkeit = 
                ((IsTätigkeitSichtbarAV && erg.Vermittlungsart == 1) ||
                 (IsTätigkeitSichtbarBV && erg.Vermittlungsart == 2) ||
                 (IsTätigkeitSichtbarMV && erg.Vermittlungsart == 3));

            // The date is stored even when Show_Beginn turns out false, so the flag alone decides
            // whether it is displayed.
            data.Beginn = erg.VermittlungWirksamAb;

            data.Show_Beginn = 
                ((IsBeginnSichtbarAV && erg.Vermittlungsart == 1) ||
                 (IsBeginnSichtbarBV && erg.Vermittlungsart == 2) ||
                 (IsBeginnSichtbarMV && erg.Vermittlungsart == 3));

            // A null type becomes 0 here and in the description lookup below, so the number and
            // the text always describe the same value.
            data.VermittlungsartInt = erg.Vermittlungsart ?? 0;
            data.Vermittlungsart = 
                Priletra.life.Enumerations.EnumFunctions.GetEnumDescription(
                    erg.Vermittlungsart ?? 0, typeof(Raldero.Types.Enums.Vermittlungsarten), true);

            return data;
        }

        /// <summary>
        /// Same steps as CreateData_V but without a start date, so Beginn stays null and
        /// Show_Beginn keeps its default of false.
        /// </summary>
        private DataClass CreateData_Va(
            (int? Vermittlungsart,
            DateTime? VermittlungDatum,
            string Taetigkeit) erg)
        {
            var data = new DataClass
            {
                Vermittlungsdatum = erg.VermittlungDatum,
                Tätigkeit = erg.Taetigkeit
            };

        data.Show_Tätigkeit = 
            ((IsTätigkeitSichtbarAV && erg.Vermittlungsart == 1) ||
                 (IsTätigkeitSichtbarBV && erg.Vermittlungsart == 2) ||
                 (IsTätigkeitSichtbarMV && erg.Vermittlungsart == 3));

            data.VermittlungsartInt = erg.Vermittlungsart ?? 0;
            data.Vermittlungsart =
                Priletra.life.Enumerations.EnumFunctions.GetEnumDescription(
                    erg.Vermittlungsart ?? 0, typeof(Raldero.Types.Enums.Vermittlungsarten), true);

            return data;
        }

        /// <summary>
        /// Counterpart without an activity, so Tätigkeit stays null and Show_Tätigkeit keeps its
        /// default of false.
        /// </summary>
        private DataClass CreateData_B(
            (int? Vermittlungsart,
            DateTime? VermittlungDatum,
            DateTime? VermittlungWirksamAb) erg)
        {
            var data = new DataClass
            {
                Vermittlungsdatum = erg.VermittlungDatum,
                Beginn = erg.VermittlungWirksamAb
            };

            data.Show_Beginn =
                ((IsBeginnSichtbarAV && erg.Vermittlungsart == 1) ||
                 (IsBeginnSichtbarBV && erg.Vermittlungsart == 2) ||
                 (IsBeginnSichtbarMV && erg.Vermittlungsart == 3));

            data.VermittlungsartInt = erg.Vermittlungsart ?? 0;
            data.Vermittlungsart =
                Priletra.life.Enumerations.EnumFunctions.GetEnumDescription(
                    erg.Vermittlungsart ?? 0, typeof(Raldero.Types.Enums.Vermittlungsarten), true);

            return data;
        }

        /// <summary>
        /// Rows built here leave Einrichtung, Begründung, Verbleib, Vermittlungsfähigkeit,
        /// Kurzbeurteilung and their Show flags at null and false.
        /// </summary>
        public class DataClass
        {
            public int VermittlungsartInt { get; set; }
            public DateTime? Vermittlungsdatum { get; set; }
            public string Vermittlungsart { get; set; }
            public string Einrichtung { get; set; }
            public string Begründung { get; set; }
            public string Verbleib { get; set; }
            public string Vermittlungsfähigkeit { get; set; }
            public string Kurzbeurteilung { get; set; }
            public string Tätigkeit { get; set; }
            public DateTime? Beginn { get; set; }
            public bool Show_Einrichtung { get; set; }
            public bool Show_Begründung { get; set; }
            public bool Show_Verbleib { get; set; }
            public bool Show_Vermittlungsfähigkeit { get; set; }
            public bool Show_Kurzbeurteilung { get; set; }
            public bool Show_Tätigkeit { get; set; }
            public bool Show_Beginn { get; set; }
        }
    }
}
