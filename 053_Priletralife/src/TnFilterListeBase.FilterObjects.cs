
/*
 * Supplies the data holders behind a person filter list. They are a change-notifying row with ID,
 * name, number and registration IDs, query-side subclasses that also carry a name value and an
 * IQueryable of IDs, and a settings object describing the filter. FilterSettings stores the filter
 * mode as a plain int and derives the person kind (Modus) from the enum type last assigned. Until
 * FilterMode is set, Modus stays at its Teilnehmer default. AlleTn and KeinTn judge a status array
 * against the current Modus.
 */
using Priletra.life.data;
using System;
using Raldero.Infrastructure.UI;
using System.Linq;
using System.Linq.Expressions;
using System.Collections.Generic;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

using Raldero.Types.Enums;
using kz=Priletra.life.data;

namespace Priletra.life.data.Extensions
{
    public abstract partial class TnFilterListeBase<T> :  ViewModelBase
    {
        /// <summary>
        /// Cache lifetime in seconds, where 900 gives the 15 minutes noted. Because it is a static
        /// field of a generic class, each closed TnFilterListeBase&lt;T&gt; has its own mutable
        /// copy.
        /// </summary>
        public static double CacheTimeSec=900; //15 Minuten
        protected TnFilterListeBase()
        {
        }

        public class TnFilterListObject : ViewModelBase
        {
            #region Properties
            private int _ID;
            public int ID
            {
                get { return _ID; }
                // Changed fires only when the value differs, so assigning the same ID again raises
                // no notification. Name, Nr and RegIDs follow the same pattern.
                set
                {
                    if (_ID != value)
                    {
                        _ID = value;
                        Changed("ID");
                    }
                }
            }
            private string _Name;
            public string Name
            {
                get { return _Name; }
                set
                {
                    if (_Name != value)
                    {
                        _Name = value;
                        Changed("Name");
                    }
                }
            }
            private string _Nr;
            public string Nr
            {
                get { return _Nr; }
                set
                {
                    if (_Nr != value)
                    {
                        _Nr = value;
                        Changed("Nr");
                    }
                }
            }
            private IEnumerable<int> _RegIDs;
            public IEnumerable<int> RegIDs
            {
                get { return _RegIDs; }
                set
                {
                    // The sequences are compared by reference, so assigning another sequence with
                    // equal contents still counts as a change and raises Changed.
                    if (_RegIDs != value)
                    {
                        _RegIDs = value;
                        Changed("RegIDs");
                    }
                }
            }
            #endregion Properties
        }
        #region Hilfsklassen für Linq
        protected class TnFilterListInternObject : TnFilterListObject
        {
            public Priletra.life.data.ValueTypeClasses.NameType TnName { get; set; }
            public IQueryable<int> qRegIDs;
        }
        protected class TnFilterListInternQueryObject : TnFilterListObject
        {
            public Priletra.life.data.ValueTypeClasses.NameType TnName { get; set; }
            public IQueryable<int> qRegIDs;
        }
        #endregion Hilfsklassen für Linq

        public class FilterSettings
        {
            private PersonenFilterMode _Modus = PersonenFilterMode.Teilnehmer;
            public PersonenFilterMode Modus
            {
                get { return _Modus; }
                // Modus can change only through the FilterMode setter.
                private set { _Modus = value; }
            }

            private int _FilterMode;
            public RefNrArten RefNrArt { get; set; } =  RefNrArten.BAS;
            public object FilterMode
            {
                get
                {
                    // Casts the stored int back to the enum type of the current Modus. For
                    // example, after FilterMode is given a FilterModeMA value, Modus is
                    // Mitarbeiter and this returns FilterModeMA.
                    switch (Modus)
                    {
                        case PersonenFilterMode.Teilnehmer:
                            return (FilterModeTn)_FilterMode;
                        case PersonenFilterMode.Mitarbeiter:
                            return (FilterModeMA)_FilterMode;
                        case PersonenFilterMode.Mitglieder:
                            return (FilterModeMG)_FilterMode;
                        case PersonenFilterMode.Fälle:
                            return (FilterModeFl)_FilterMode;
                        default:
                            throw new NotSupportedException();
                    }
                }
                set
                {
                    // A null value is ignored and leaves both the mode number and Modus as they
                    // were.
                    if (value != null)
                    {
                        // A boxed plain int is stored here but matches none of the type tests
                        // below, so Modus keeps its previous value.
                        _FilterMode = (int)value;

                        if (value is FilterModeFl)
                            Modus = PersonenFilterMode.Fälle;
                        else if (value is FilterModeMA)
                            Modus = PersonenFilterMode.Mitarbeiter;
                        else if (value is FilterModeMG)
                            Modus = PersonenFilterMode.Mitglieder;
                        else if (value is FilterModeTn)
                            Modus = PersonenFilterMode.Teilnehmer;
                    }
                }
            }
            public int? TnGroupID { get; set; }
            public int? StandortID { get; set; }

            public int? MassnahmeID { get; set; }
            public int? StufeID { get; set; }
            public int? Zuständigkeit { get; set; }
            public string Ausbildungsberuf { get; set; }
            public string RechtskreisFilter { get; set; }
            public bool MigrationFilter { get; set; }
            public bool RehaFilter { get; set; }
            public int[] Filterstatus { get; set; } = Enum.GetValues(typeof(TeilnahmestatusBase)) as int[];
            public int? FilterFeldID { get; set; }
            public string FilterFeldEntry { get; set; }
            public bool FilterFeldHasEntry { get; set; } //jedes beliebige Zulässige Filterfeld mit beliebigem Eintrag


            public bool IsStdFilter { get; set; }
            public bool HasStdFilter { get; set; }
            public bool IstPersonMerkmal { get; set; }
            public bool IstVerlaufMerkmal { get; set; }





            #region Funktion AlleTn
            public bool AlleTn(int[] Filterstatus)
            {
                // Negative entries are counted separately so they do not affect the completeness
                // test. If TeilnahmestatusBase had five members, {0,1,2,3,4,-1} gives zCount 1 and
                // a length of 6 = 5 + 1, so the result is true. Only counts are compared, not
                // which values appear. The parameter hides the property of the same name.
                int zCount = Filterstatus.Count(x => x < 0);
                if ((Modus == PersonenFilterMode.Teilnehmer || Modus == PersonenFilterMode.Fälle)
                    && Filterstatus.Count() == Enum.GetValues(typeof(TeilnahmestatusBase)).Length + zCount)
                    return true;
                else if (Modus == PersonenFilterMode.Mitglieder && Filterstatus.Contains((int)TeilnahmestatusBase.Heute) && Filterstatus.Contains((int)TeilnahmestatusBase.Nachhinein))
                        return true;
                else if (Modus == PersonenFilterMode.Mitarbeiter && Filterstatus.Contains((int)TeilnahmestatusBase.Heute) && Filterstatus.Contains((int)TeilnahmestatusBase.Interessent) && Filterstatus.Contains((int)TeilnahmestatusBase.Nachhinein))
                        return true;
                else return false;

            }
            #endregion Funktion AlleTn
            #region Funktion KeinTn
            public bool KeinTn(int[] Filterstatus)
            {
                // Returns true when every entry is negative or the array is empty.
                return !Filterstatus.Any(x => x >= 0);
            }
            #endregion Funktion KeinTn
        }
    }
}
