/*
 * Wraps one AnwesenheitAUB entry for the certificate page, mapping its Erstbescheinigung and
 * KindKrank flags to display text and enum-backed properties, and holding file and import options.
 * Weak PropertyChanged listeners on the entry, its Zeitraum and that period's Von and Bis re-raise
 * HasCollidingZeitraum whenever a date changes. HasCollidingZeitraum compares this entry's period
 * against every other view model in Parent.Bescheinigungen, so Parent must be set before it is
 * read; the constructor sets Parent before AU for that reason.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using Raldero.Types.Enums;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using System.IO;
using Raldero.Components.UI;

namespace Priletra.life
{
    public class BescheinigungViewModel : EntryViewModelBase<BescheinigungViewModel>
    {

        public BescheinigungViewModel() : base() { }

        public BescheinigungViewModel(AuBescheinigungenPageViewModel Parent, AnwesenheitAUB Entry, IEnumerable<EntryCategories> Categories, IEnumerable<object> Responsibilities) : base(Categories, Responsibilities)
        {
            this.Parent = Parent;
            AU = Entry;
            Refresh();
        }

        AnwesenheitAUB _AU;
        public AnwesenheitAUB AU { 
            get => _AU; 
            // Moves the weak listeners from the old entry to the new one, so a replaced entry no
            // longer raises change events on this view model; _LastZR records which period object
            // currently has Von/Bis listeners.
            set
            {
                if (_AU != null)
                {
                    _LastZR = null;
                    PropertyChangedEventManager.RemoveListener(_AU, this, "Zeitraum");
                    PropertyChangedEventManager.RemoveListener(_AU.Zeitraum, this, "Von");
                    PropertyChangedEventManager.RemoveListener(_AU.Zeitraum, this, "Bis");
                }
                _AU = value;
                if (_AU != null)
                {
                    PropertyChangedEventManager.AddListener(_AU, this, "Zeitraum");
                    PropertyChangedEventManager.AddListener(_AU.Zeitraum, this, "Von");
                    PropertyChangedEventManager.AddListener(_AU.Zeitraum, this, "Bis");
                    _LastZR = _AU.Zeitraum;
                }
                Changed(nameof(AU));
            }
        }

        public AuBescheinigungenPageViewModel Parent;

        ZeitraumType _LastZR;

        /// <summary>
        /// Handles weak PropertyChanged events: when the entry's whole Zeitraum object is swapped,
        /// the Von/Bis listeners are moved to the new period object; every such event, whether
        /// Zeitraum, Von or Bis, ends by re-raising HasCollidingZeitraum. Returns true for handled
        /// PropertyChanged events and passes any other manager on to the base class.
        /// </summary>
        protected override bool OnReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            if (managerType == typeof(PropertyChangedEventManager) && e is PropertyChangedEventArgs pcea)
            {

                if(pcea.PropertyName == nameof(AnwesenheitAUB.Zeitraum))
                {
                    if(_LastZR != null)
                    {
                        PropertyChangedEventManager.RemoveListener(_LastZR, this, "Von");
                        PropertyChangedEventManager.RemoveListener(_LastZR, this, "Bis");
                    }
                    _LastZR = AU.Zeitraum;
                    if (_LastZR != null)
                    {
                        PropertyChangedEventManager.AddListener(_AU.Zeitraum, this, "Von");
                        PropertyChangedEventManager.AddListener(_AU.Zeitraum, this, "Bis");
                    }
                }

                Changed(nameof(HasCollidingZeitraum));

                return true;
            }

            return base.OnReceiveWeakEvent(managerType, sender, e);
        }

        public string Art
        {
            get
            {
                // KindKrank takes precedence over Erstbescheinigung, and a null KindKrank counts
                // as false.
                if (AU.KindKrank.HasValue && AU.KindKrank.Value)
                    return "Kind krank"; 
                if (AU.Erstbescheinigung) return "Erstbescheinigung"; else return "Folgebescheinigung";
            }
        }

        public AubArten BescheinigungArt
        {
            get => !AU.Erstbescheinigung ? AubArten.Folgebescheinigung : AubArten.Erstbescheinigung;
            set
            {
                if (value == AubArten.Erstbescheinigung) AU.Erstbescheinigung = true;
                else AU.Erstbescheinigung = false;
                Changed(nameof(BescheinigungArt));
            }
        }

        public AubKindKrankArten BescheinigungBezug
        {
            // A null KindKrank reads as Selbst; setting Selbst writes false, not null, so the
            // value stops being null after the first assignment.
            get => (!AU.KindKrank.HasValue || AU.KindKrank.Value == false) ? AubKindKrankArten.Selbst : AubKindKrankArten.KindKrank;
            set 
            {
                if (value == AubKindKrankArten.KindKrank) AU.KindKrank = true; else AU.KindKrank = false;
                Changed(nameof(BescheinigungBezug));
            }
        }
        public string AUFilename;
        public FileStream AUStream;
        /// <summary>
        /// Starts true, while AwWeekEnd starts false.
        /// </summary>
        bool _AwAbgleich = true;
        public bool AwAbgleich
        {
            get => _AwAbgleich;
            set
            {
                _AwAbgleich = value;
                Changed(nameof(AwAbgleich));
            }
        }
        bool _AwWeekEnd;
        public bool AwWeekEnd
        {
            get => _AwWeekEnd;
            set
            {
                _AwWeekEnd = value;
                Changed(nameof(AwWeekEnd));
            }
        }

        public bool HasCollidingZeitraum
        {
            // Ranges are inclusive: with this entry on 1–5 March and another on 5–10 March, the
            // other's Bis (5) >= Von (1) and its Von (5) <= Bis (5), so they collide. If only Von
            // is set, another entry collides when its range contains Von; if only Bis is set, when
            // it contains Bis. Other entries missing either date are ignored, and an entry with
            // neither date never collides.
            get
            {
                if (AU.Zeitraum.Von.HasValue && AU.Zeitraum.Bis.HasValue && Parent.Bescheinigungen.Any(x => x != this && x.AU.Zeitraum.Von.HasValue && x.AU.Zeitraum.Bis.HasValue && x.AU.Zeitraum.Bis.Value >= AU.Zeitraum.Von.Value && x.AU.Zeitraum.Von.Value <= AU.Zeitraum.Bis.Value))
                    return true;
                if(AU.Zeitraum.Von.HasValue && !AU.Zeitraum.Bis.HasValue && Parent.Bescheinigungen.Any(x => x != this && x.AU.Zeitraum.Von.HasValue && x.AU.Zeitraum.Bis.HasValue && x.AU.Zeitraum.Bis.Value >= AU.Zeitraum.Von.Value && x.AU.Zeitraum.Von.Value <= AU.Zeitraum.Von.Value))
                    return true;
                if(!AU.Zeitraum.Von.HasValue && AU.Zeitraum.Bis.HasValue && Parent.Bescheinigungen.Any(x => x != this && x.AU.Zeitraum.Von.HasValue && x.AU.Zeitraum.Bis.HasValue && x.AU.Zeitraum.Bis.Value >= AU.Zeitraum.Bis.Value && x.AU.Zeitraum.Von.Value <= AU.Zeitraum.Bis.Value))
                    return true;
                return false;
            }
        }

        public bool HasScan { get; set; }
    }
}
