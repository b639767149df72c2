/*
 * Holds binding data for an account view. OposPageType keeps a collection of OposType entries and
 * a KontoTyp that raises PropertyChanged. Each OposType totals its OposNestedType postings into a
 * latest date, turnover sums and a balance.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using Ql.ActionManager;
using Raldero.Components.Dialogs;
using Priletra.life.Resources;

namespace Priletra.life
{
    public class OposPageType : INotifyPropertyChanged
    {
        public ObservableCollection<OposType> DataCollection { get; set; } = new ObservableCollection<OposType>();

        private KontoTypen _KontoTyp;
        public KontoTypen KontoTyp
        {
            get => _KontoTyp;
            set
            {
                _KontoTyp = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(KontoTyp)));
            }
        }

        /// <summary>
        /// Builds a new list of description and value pairs from KontoTypen on every read.
        /// </summary>
        public IEnumerable<Tuple<string, int>> KontoTypCollection
        {
            get => Priletra.life.Enumerations.EnumFunctions.GetEnumDiscriptionIntList<KontoTypen>();
        }


        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion Events
    }

    public class OposType
    {
        public int? Konto { get; set; }

        public int? Gegenkonto { get; set; }

        public List<OposNestedType> OposList { get; set; } = new List<OposNestedType>();

        /// <summary>
        /// Takes the latest posting date; First throws InvalidOperationException when OposList is
        /// empty.
        /// </summary>
        public DateTime Datum { get => OposList.OrderByDescending(g => g.Datum).First().Datum; }

        public string Beschriftung { get; set; }

        public string RechnungsNr { get; set; }

        /// <summary>
        /// The sum skips null amounts and is 0 for an empty list, so it never returns null.
        /// </summary>
        public double? UmsatzSoll { get => OposList.Sum(u => u.UmsatzSoll); }

        public double? UmsatzHaben { get => OposList.Sum(u => u.UmsatzHaben); }

        /// <summary>
        /// For example, Haben 50 and Soll 80 give Saldo 30 with SaldoSH "S"; a zero difference
        /// counts as "H".
        /// </summary>
        public double Saldo { get => Math.Abs((UmsatzHaben ?? 0) - (UmsatzSoll ?? 0)); }

        public string SaldoSH { get => ((UmsatzHaben ?? 0) - (UmsatzSoll ?? 0)) >= 0 ? "H" : "S"; }

    }

    public class OposNestedType
    {
        public int? Gegenkonto { get; set; }

        public DateTime Datum { get; set; }

        public string Buchungstext { get; set; }

        public double? UmsatzSoll { get; set; }

        public double? UmsatzHaben { get; set; }

        /// <summary>
        /// Uses the same rules as OposType but for one posting, with a null amount counted as 0.
        /// </summary>
        public double Saldo { get => Math.Abs((UmsatzHaben ?? 0) - (UmsatzSoll ?? 0)); }

        public string SaldoSH { get => ((UmsatzHaben ?? 0) - (UmsatzSoll ?? 0)) >= 0 ? "H" : "S"; }
  
    }



}
