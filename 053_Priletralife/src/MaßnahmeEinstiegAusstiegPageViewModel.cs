using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Raldero.Components.UI;
using Raldero.Types.Enums;
using Priletra.life.data.EntityClasses;

namespace Priletra.life
{
    /// <summary>
    /// ViewModel für die MaßnahmeEinstiegAusstiegPage
    /// </summary>
    public class MaßnahmeEinstiegAusstiegPageViewModel : ViewModelBase
    {
        internal MaßnahmeEinstiegAusstiegPage Parent;

        /// <summary>
        /// Filter-Datum
        /// </summary>
        private DateTime _FilterDatum = DateTime.Now.Date;
        public DateTime FilterDatum
        {
            get { return _FilterDatum; }
            set
            {
                _FilterDatum = value;
                Changed("FilterDatum");
                // Every assignment reloads the data, even when the date is unchanged; Parent must
                // be set before the first assignment.
                Parent.RefreshData(ForceRefresh: true);
            }
        }

        /// <summary>
        /// Referenznummerart, welche in der Liste angezeigt werden soll
        /// </summary>
        private Referenznummerarten _RefNrArt;
        public Referenznummerarten RefNrArt
        {
            get { return _RefNrArt; }
            set
            {
                _RefNrArt = value;

                // update items; without a kind the rows keep their own, as in the page's load
                if (value != null)
                {
                    foreach (var item in Entries.ToList())
                    {
                        // Rows added after this assignment keep their own CurrentRefNrArt until
                        // RefNrArt is set again.
                        item.CurrentRefNrArt = (RefNrArten)value.EnumID;
                    }
                }

                Changed("RefNrArt");
                // RefNrArtLabel depends on RefNrArt, so it is raised here as well.
                Changed("RefNrArtLabel");
            }
        }

        public string? RefNrArtLabel
        {
            get
            {
                return RefNrArt?.Bezeichnung;
            }
        }

        /// <summary>
        ///     Liste der Einträge.
        /// </summary>
        public ObservableCollection<MaEinAusteigType> Entries
        {
            get;
            set;
        } = new ObservableCollection<MaEinAusteigType>();

        /// <summary>
        ///     Config für Einstiegs oder Ausstiegsdatum
        /// </summary>
        private string _EinstiegsAusstiegsDatumLabel;
        public string EinstiegsAusstiegsDatumLabel
        {
            get { return _EinstiegsAusstiegsDatumLabel; }
            set
            {
                _EinstiegsAusstiegsDatumLabel = value;
                Changed("EinstiegsAusstiegsDatumLabel");
            }
        }

        /// <summary>
        /// alle möglichen Referenznummernarten
        /// </summary>
        private List<Referenznummerarten> _Nummern;
        public List<Referenznummerarten> Nummern
        {
            get
            {
                return _Nummern;
            }
            set
            {
                _Nummern = value;
                Changed("Nummern");

                // set Default
                if (_Nummern != null && _Nummern.Any())
                {
                    // Becomes null when no Personenprovisionsnummer kind is present; the rows
                    // then keep their own kind.
                    RefNrArt = _Nummern.Where(x => x.EnumID == (int)RefNrArten.Personenprovisionsnummer).FirstOrDefault();
                }
            }
        }

        /// <summary>
        /// Legt fest, ob die Auftragsspalte sichtbar sein soll
        /// </summary>
        private bool _AuftragColumnVisible;
        public bool AuftragColumnVisible
        {
            get
            {
                return _AuftragColumnVisible;
            }
            set
            {
                _AuftragColumnVisible = value;
                Changed("AuftragColumnVisible");
            }
        }

        protected override bool ChangeTrackingEnabled
        {
            get
            {
                return false;
            }
        }
    }
}
