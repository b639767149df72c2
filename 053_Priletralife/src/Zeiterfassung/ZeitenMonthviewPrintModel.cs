/*
 * Print model for one person's month row. It exposes each time-entry kind as a dynamic property
 * for reporting. The constructor copies the person's totals and wraps the account. It keeps the
 * month view's value dictionary by reference, so later changes to that dictionary show through. A
 * dynamic member name is matched against each kind's Bezeichnung, and its value is looked up in
 * that dictionary by the kind's ID.
 */
using Raldero.Reporting.Dynamic;
using Priletra.life.data.EntityClasses;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;

namespace Priletra.life.Zeiterfassung
{
    public class ZeitenMonthviewPrintModel : DynamicPropertyObject
    {
        public ZeitenMonthviewPrintModel(ZeiterfassungMonthViewModel MonthView, IEnumerable<ZeiterfassungsartViewModel> Zeiterfassungsarten)
        {
            this.PaidHours = MonthView.PaidHours;
            this.PersonName = MonthView.PersonName;
            this.PersonNo = MonthView.PersonNo;
            this.WorkedHours = MonthView.WorkedHours;
            this.Values = MonthView._Values;
            this.Zeiterfassungsarten = Zeiterfassungsarten;
            this.Konto = new ZeitkontoPrintModel(MonthView.Konto);
        }

        public  ZeitkontoPrintModel Konto { get; set; }

        IEnumerable<ZeiterfassungsartViewModel> Zeiterfassungsarten { get; set; }
        Dictionary<int, double> Values { get; set; }
        /// <summary>
        /// Throws KeyNotFoundException if the dictionary has no entry for the given ID.
        /// </summary>
        private double Value(int Art)
        {
            return Values[Art];
        }
        private void Value(int Art, double value)
        {
            Values[Art] = value;
        }

        public double WorkedHours { get; set; }
        public string PersonNo { get; set; }
        public string PersonName { get; set; }
        public double PaidHours { get; set; }

        public override bool TryGetMember(GetMemberBinder binder, out object result)
        {
            // When two kinds share a Bezeichnung, the first one in the sequence supplies the ID.
            // An unknown name returns false, and the dynamic binder then reports a missing member.
            if (Zeiterfassungsarten.Any(x => x.Bezeichnung == binder.Name))
            {
                result  = this.Value(Zeiterfassungsarten.First(x => x.Bezeichnung == binder.Name).ID);
                return true;
            }
            else
            {
                result = null;
                return false;
            }
            
        }

        public override IEnumerable<string> GetDynamicMemberNames()
        {
            // Duplicate Bezeichnung values appear more than once here, yet they all resolve to the
            // same first kind.
            return Zeiterfassungsarten.Select(x => x.Bezeichnung).ToArray();
        }

        public override object GetDynamicValue(string Propertyname)
        {
            // Unlike TryGetMember, an unknown name here makes First throw
            // InvalidOperationException.
            return Value(Zeiterfassungsarten.First(x => x.Bezeichnung == Propertyname).ID);
        }
    }
}
