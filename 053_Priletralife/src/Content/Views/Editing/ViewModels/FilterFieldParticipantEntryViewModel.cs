/*
 * View model for one filter field entry of a participant. ReadValues copies the record into
 * tracked properties: the text Eintrag plus its bool, date, decimal and double variants.
 * WriteValues copies them back, assigning each entity property only when it differs. As an
 * IFilterFieldViewModel it can be attached to an editor, which then pushes edited values into
 * Eintrag.
 */
using Priletra.life.data.EntityClasses;

namespace Priletra.life.Content.Views.Editing.ViewModels
{
    public class FilterFieldParticipantEntryViewModel : SingleDbDataItemViewModel<FilterfelderTn>, IFilterFieldViewModel
    {
        public FilterFieldParticipantEntryViewModel(){}

        public FilterFieldParticipantEntryViewModel(FilterfelderTn filterfelderTn) : base(filterfelderTn){ }

        #region Properties

        public int TeilnahmeverlaufID
        {
            get => GetValue<int>();
            set => SetValue(value);
        }

        public PersonenBase Person
        {
            get => GetValue<PersonenBase>();
            set => SetValue(value);
        }

        public int? PersonID
        {
            get => GetValue<int?>();
            set => SetValue(value);
        }

        public bool? EintragBool
        {
            get => GetValue<bool?>();
            set => SetValue(value);
        }

        public DateTime? EintragDate
        {
            get => GetValue<DateTime?>();
            set => SetValue(value);
        }

        public decimal? EintragDec
        {
            get => GetValue<decimal?>();
            set => SetValue(value);
        }
        public double? EintragDbl
        {
            get => GetValue<double?>();
            set => SetValue(value);
        }

        #endregion

        public override void ReadValues(FilterfelderTn Item)
        {
            TeilnahmeverlaufID = Item.TeilnahmeverlaufID;
            // A record without a FilterfeldID reads as 0. For example, a null FilterfeldID reads
            // as 0, and WriteValues then sees null and 0 as different and stores 0.
            FilterfeldID = Item.FilterfeldID ?? 0;
            // Person is only read for display. WriteValues writes PersonID back but never Person.
            Person = Item.Person;
            PersonID = Item.PersonID;
            Eintrag = Item.Eintrag;
            EintragBool = Item.EintragBool;
            EintragDate = Item.EintragDate;
            EintragDec = Item.EintragDec;
            EintragDbl = Item.EintragDbl;
        }

        /// <summary>
        /// Each field is compared before it is assigned, so entity properties whose values already
        /// match are left untouched.
        /// </summary>
        public override void WriteValues(FilterfelderTn Item)
        {
            if(!Equals(Item.TeilnahmeverlaufID, TeilnahmeverlaufID))
                Item.TeilnahmeverlaufID = TeilnahmeverlaufID;
            if (!Equals(Item.FilterfeldID, FilterfeldID))
                Item.FilterfeldID = FilterfeldID;
            if (!Equals(Item.PersonID, PersonID))
                Item.PersonID = PersonID;
            // The comparison uses the object itself. A non-string Eintrag, such as a bool from the
            // bool editor, never equals the stored string, so it is rewritten as its string form
            // each time.
            if (!Equals(Item.Eintrag, Eintrag))
                Item.Eintrag = Eintrag?.ToString();
            if (!Equals(Item.EintragBool, EintragBool))
                Item.EintragBool = EintragBool;
            if (!Equals(Item.EintragDate, EintragDate))
                Item.EintragDate = EintragDate;
            if (!Equals(Item.EintragDec, EintragDec))
                Item.EintragDec = EintragDec;
            if (!Equals(Item.EintragDbl, EintragDbl))
                Item.EintragDbl = EintragDbl;
        }
        public override bool SupportsTechDaten => false;
        #region IFilterFieldViewModel

        /// <summary>
        /// Untyped so that editors can store either strings or raw values such as bool here.
        /// </summary>
        public object Eintrag { get => GetValue<object>(); set => SetValue(value); }

        public int FilterfeldID { get => GetValue<int>(); set => SetValue(value); }

        public DateTime? AsDate()
        {
            // Parses the string form of Eintrag. Null or text that is not a date in the current
            // culture returns null.
            return DateTime.TryParse(Eintrag?.ToString(), out DateTime t) ? t : null;
        }
        #endregion


    }
}
