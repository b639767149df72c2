/*
 * Represents one booking line with amount, count, date, status and correction flags, and raises
 * PropertyChanged so bound views follow each change. Its owning Buchungsliste is held in liste,
 * which Show reads to decide visibility. Many members are virtual; here they return single-entry
 * defaults: Einzelposten and the date strings are null, DatumVon and DatumBis equal Datum, and
 * Buchungen is 1.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using Raldero.Types.Enums;

namespace Priletra.life
{
    public class BuchungslistPosten : INotifyPropertyChanged
    {
        /// <summary>
        /// Backing value for Choosen; it defaults to true, so a new entry starts out selected.
        /// </summary>
        public             bool IsSelected = true;
        public             int?                            kfID;
        /// <summary>
        /// Backing value for Anzahl, starting at 1. AddOne increments it directly.
        /// </summary>
        internal           decimal                         Anz = 1;
        public             int                             LeistungsartID;
        /// <summary>
        /// Set by Buchungsliste.AddPosten. Show dereferences it, so it must be set before Show is
        /// read.
        /// </summary>
        public             Buchungsliste                   liste;
        public             DateTime                        IntervallDate;
        DateTime                                           _Datum;
        Buchungsstatus _Status;

        public virtual bool                                IstRemove      { get; set; }
        public virtual bool                                IstKorrektur   { get; set; }
        public virtual bool                                IstKorrekturFest { get; set; }
        /// <summary>
        /// Because &amp;&amp; binds tighter than ||, this reads as liste.Storno || (not Storno and
        /// not Frei). Storno and Frei entries appear only while the owning list has Storno switched
        /// on.
        /// </summary>
        public virtual bool                                Show => liste.Storno || 
            Status != Buchungsstatus.Storno && Status != Buchungsstatus.Frei;
        public         int                                 ID     { get; set; }
        public virtual string                              Bezeichnung { get; set; }
        public virtual int                                 Debitor { get; set; }
        public virtual decimal                             Betrag { get; set; }
        public virtual string                              Leistungsart { get; set; }
        public virtual bool                                IsReadOnly { get; set; }
        public virtual IEnumerable<BuchungslistPosten>     Einzelposten => null;
        /// <summary>
        /// The setter turns both null and false into false, so the getter never returns null.
        /// </summary>
        public virtual bool?                               Choosen { get => IsSelected;
                                                                     set { IsSelected = value == true; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Choosen")); } }
        /// <summary>
        /// For example, Betrag 2.50 and Anzahl 4 give 10.00.
        /// </summary>
        public virtual decimal                             Gesamt => Betrag * Anzahl;

        public DateTime                                    Datum
        {
            get => _Datum;
            // Every date view in this class derives from Datum, so the setter notifies the four
            // dependent names rather than Datum itself.
            set
            {
                _Datum = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("DatumVon"));
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("DatumBis"));
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("DatumVonString"));
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("DatumBisString"));
            }
        }

        public virtual string                              DatumVonString => null;
        public virtual string                              DatumBisString => null;
        public virtual DateTime                            DatumVon => Datum;
        public virtual DateTime                            DatumBis => Datum;

        public virtual decimal                             Anzahl
        {
            get => Anz;
            // Gesamt depends on the count, so its notification is raised here as well.
            set
            {
                Anz = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Anzahl"));
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Gesamt"));
            }
        }

        public virtual int?    LfNr { get; set; }
        public virtual string  LfNrStr => LfNr?.ToString();
        public virtual Buchungsart Buchungsart { get; set; }
        public virtual string  SH { get; set; }
        public string          KorrekturText { get; set; }

        public int?            BezugNr { get; set; }
        public virtual string  BezugNrStr => BezugNr?.ToString();

        /// <summary>
        /// Changing Status can change Show, and the owning list's Liste filters on Show.
        /// </summary>
        public virtual Buchungsstatus Status {
           get { return _Status;
           } set { _Status = value;
               PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Status")); 
       PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("IsVisible"));
           }
       }

        /// <summary>
        /// Adds one by writing the field directly, so any override of the Anzahl setter is
        /// bypassed. It raises the same two notifications by hand.
        /// </summary>
        public void AddOne()
        {
             Anz++;
             PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Anzahl"));
             PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Gesamt"));
        }
 
        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        public virtual decimal Buchungen { get { return 1; } }

        /// <summary>
        /// Lets outside code raise PropertyChanged for any property name, for instance after it has
        /// set a plain field such as IsSelected.
        /// </summary>
        public void Changed(string propertyname)
        {
            PropertyHasChanged(new PropertyChangedEventArgs(propertyname));
        }

        protected void PropertyHasChanged(PropertyChangedEventArgs e)
        {
            PropertyChanged?.Invoke(this, e);
        }
    }
}
