/*
 * Backs the activation page: keeps the full list of activation links, exposes a search-filtered
 * view of it, and tracks the current link and registration. SearchLink filters the links here,
 * while SearchReg is forwarded to the current link, which filters its own registrations. Setting
 * CurrentDB moves CurrentLink to the link that owns that registration.
 */
using Microsoft.Extensions.DependencyInjection;
using Raldero.Components.UI;
using Priletra.life.data.EntityClasses;
using Priletra.life.data;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;

namespace Priletra.life
{
    public class AktivierungenPageViewModel : ViewModelBase
    {
        object _EditWindowItem;
        public object EditWindowItem
        {
            get => _EditWindowItem;
            set
            {
                _EditWindowItem = value;
                Changed("EditWindowItem");
            }
        }

        public AktivierungenPageViewModel() { }


        string _SearchLink;
        public string SearchLink
        {
            get => _SearchLink;
            // Announces Links, not SearchLink, so bindings re-read the list derived from the
            // search text.
            set
            {
                _SearchLink = value;
                Changed("Links");
            }
        }

        string _SearchReg;
        public string SearchReg
        {
            get => _SearchReg;
            set
            {
                _SearchReg = value;
                // Only the current link gets the filter; a link selected later keeps whatever
                // filter it had before.
                CurrentLink?.UpdateRegs(value);
            }
        }

        AktivierungLinkType _CurrentLink;
        public AktivierungLinkType CurrentLink
        {
            get => _CurrentLink;
            set
            {
                _CurrentLink = value;
                Changed("CurrentLink");
            }
        }

        PriletraAktivierungsnummernDbReg _CurrentDB;
        public PriletraAktivierungsnummernDbReg CurrentDB
        {
            get => _CurrentDB;
            set
            {
                _CurrentDB = value;
                // The lookup uses the filtered Links, so if SearchLink hides the owning link,
                // CurrentLink becomes null; two visible links with the same ID make
                // SingleOrDefault throw.
                if (_CurrentDB != null && Links != null)
                    CurrentLink = Links.Where(x => x.ID == _CurrentDB.AktivierungsnummerID).SingleOrDefault();
                Changed("CurrentDB");
            }
        }

        private ObservableCollection<PriletraAktivierungsnummernDbReg> _SelectedDbRegs = new ObservableCollection<PriletraAktivierungsnummernDbReg>();
        public ObservableCollection<PriletraAktivierungsnummernDbReg> SelectedDbRegs
        {
            get => _SelectedDbRegs;
            set
            {
                _SelectedDbRegs = value;
                Changed("SelectedDbRegs");
            }
        }

        public List<AktivierungLinkType> InternalLinks = new List<AktivierungLinkType>();
        public List<AktivierungLinkType> Links
        {
            // Returns a new list on every read; matching is a case-insensitive substring test on
            // the number or, when present, the remarks.
            get
            {
                if (string.IsNullOrEmpty(SearchLink))
                    return InternalLinks.ToList();

                return InternalLinks
                       .Where(x => x.Aktivierungsnummer.ToLower().Contains(SearchLink.ToLower()) |
                                  (x.Bemerkungen != null ? x.Bemerkungen.ToLower().Contains(SearchLink.ToLower()) : false))
                       .ToList();
            }
        }

        public void Clear()
        {
            // Raises no notification and leaves CurrentLink as it was.
            InternalLinks.Clear();
        }

        public void Add(AktivierungLinkType Entry)
        {
            InternalLinks.Add(Entry);
            Changed("Links");

            // The first link added while nothing is selected becomes current.
            if (CurrentLink == null)
                CurrentLink = Entry;
        }

        public void AddRange(List<AktivierungLinkType> EntryList)
        {
            foreach (var x in EntryList)
                InternalLinks.Add(x);

            Changed("Links");

            if (CurrentLink == null && EntryList.Count > 0)
                CurrentLink = EntryList.First();
        }

        public void Remove(AktivierungLinkType Entry)
        {
            InternalLinks.Remove(Entry);
            Changed("Links");

            // The first visible link becomes current; if the filter hides every link, CurrentLink
            // keeps its previous value.
            if (Links.Count > 0)
                CurrentLink = Links.First();
        }




        protected override bool ChangeTrackingEnabled => false;

    }
}
