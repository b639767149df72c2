/*
 * Builds the row list for the person Leistungen page. Quota rows are built from Kontingente first.
 * Entries are then added, and any entry without a group but with a product is attached to the
 * quota of its order and product. GetViewModelParameters supplies each entry with its order's UE
 * minutes, its service provider and its participant, looked up in the given persons. The combined
 * list becomes Items, and its group rows are also published as Groups.
 */
using DevExpress.Data;
using DevExpress.Data.Filtering;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Layout.Native;
using Raldero.Components.Binding;
using Raldero.Components.GridControl;
using Raldero.Infrastructure.Messages;
using Raldero.Types.Models;
using Priletra.life.Communication;
using Priletra.life.Content.Auftrag.Stammdaten;
using Priletra.life.Content.Doku.Einschaetzung.ViewModels;
using Priletra.life.data.EntityClasses;
using Priletra.life.Images;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace Priletra.life.Content.Doku
{
    public class LeistungenPersonViewModel : LeistungenBaseViewModel
    {
        public LeistungenPersonViewModel(LeistungenPageViewModel parent) : base(parent) { }

        public override string RightsTitle => "Leistungsdokumentation";

        public override string RightsDescription => "Dieser Programmbereich gestattet das Dokumentieren und Auswerten von erbrachten Leistungen.";

        public override BasePage.NeededTnTeilnahmestatus NeededTnStatus => BasePage.NeededTnTeilnahmestatus.ActiveRegistrationsID;

        #region Load

        /// <summary>
        /// Only rows already added to the list can be matched: the quota rows, then the entries in
        /// input order. Every quota needs AuftragID and every entry Teilnahmeverlauf.AuftragID, or
        /// the null-forgiving access throws.
        /// </summary>
        private void DisplayLeistungen(IEnumerable<Leistungen> Leistungen, IEnumerable<PersonenBase> Persons, IEnumerable<Kontingente> Kontingente)
        {
            List<LeistungBaseViewModel> list = [];
            // The quota rows come first, so every entry below can find the quota of its order.
            foreach (Kontingente Kontingent in Kontingente)
            {
                // The same UE-minute value goes both into the KontingentViewModel and into the
                // overview parameters. The other overview parameters are passed as false and null.
                int UeMinutes = OrderUeMinutes[Kontingent.AuftragID!.Value];
                list.Add(new LeistungKontingentViewModel(new KontingentViewModel(Kontingent, UeMinutes), new LeistungOrderOverviewParameters(false, UeMinutes, null, null, null, null, null)));
            }
            foreach (Leistungen Item in Leistungen)
            {
                // Matching applies only to entries that have a product and no group yet. An entry
                // that already has a GruppeId keeps it.
                if (!Item.GruppeId.HasValue && Item.ProduktId.HasValue)
                {
                    // Both the order and the product must be equal. For example, an entry whose
                    // Teilnahmeverlauf has AuftragID 7 and ProduktId 3 joins the quota row with
                    // AuftragId 7 and ProduktId 3. If several quota rows match, FirstOrDefault
                    // takes the earliest in the list.
                    LeistungKontingentViewModel? SameKontingent = list.OfType<LeistungKontingentViewModel>().FirstOrDefault(x => x.AuftragId.HasValue && x.AuftragId.Value == Item.Teilnahmeverlauf.AuftragID!.Value && x.ProduktId.HasValue && x.ProduktId.Value == Item.ProduktId!.Value);
                    if (SameKontingent != null)
                    {
                        // The quota's Id is written onto the entry itself before the entry's view
                        // model is created, so that view model is built with the group already
                        // set.
                        Item.GruppeId = SameKontingent.Id;
                    }
                }

                // The entry's PersonID is passed as the service provider and the TeilnehmerID of
                // its Teilnahmeverlauf as the participant. Both are looked up in Persons.
                LeistungParameters Settings = GetViewModelParameters(Persons, Item.Teilnahmeverlauf.AuftragID!.Value, Item.PersonID, Item.Teilnahmeverlauf.TeilnehmerID);

                // Entries with Art 101 become group rows and therefore also appear in Groups
                // below. Every other Art value becomes an order-overview row.
                if (Item.Art == 101)
                    list.Add(new LeistungGroupViewModel(Item, Settings));
                else
                    list.Add(new LeistungOrderOverviewViewModel(Item, Settings));
            }

            // Groups is filtered from the same list, so a group row is the same instance in both
            // Groups and Items. Subtypes of LeistungGroupViewModel are included as well.
            Groups = new ObservableCollection<LeistungGroupViewModel>(list.OfType<LeistungGroupViewModel>());
            // Items keeps the build order: quota rows first, then entries in input order. Both
            // collections are replaced as a whole rather than updated in place.
            Items = new ObservableCollection<LeistungBaseViewModel>(list);
        }

        #endregion Load

        /// <summary>
        /// Only the UE duration and the two persons are filled in here. isEmaw is always false and
        /// auftrag is always null in the parameters returned.
        /// </summary>
        internal LeistungParameters GetViewModelParameters(IEnumerable<PersonenBase> Persons, int OrderId, int? LeistungserbringerId, int? TeilnehmerId)
        {
            int OrderUeBuDuration = OrderUeMinutes[OrderId];

            Auftraege? OrderCache = null;
            bool isEmaw = false;

            // SingleOrDefault gives null when the id is missing or no person matches, and throws
            // InvalidOperationException when two persons share the same ID.
            PersonenBase? LeistungserbringerCache = LeistungserbringerId.HasValue ? Persons.SingleOrDefault(x => x.ID == LeistungserbringerId.Value) : null;
            PersonenBase? TeilnehmerCache = TeilnehmerId.HasValue ? Persons.SingleOrDefault(x => x.ID == TeilnehmerId.Value) : null;

            return new LeistungParameters(
                isEmaw: isEmaw,
                üBdauer: OrderUeBuDuration,
                leistungserbringer: LeistungserbringerCache,
                teilnehmer: TeilnehmerCache,
                auftrag: OrderCache
                );
        }
    }
}
