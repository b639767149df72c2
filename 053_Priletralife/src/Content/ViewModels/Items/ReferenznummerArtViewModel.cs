/*
 * Read-only view model over a reference number kind entity: ReadValues copies its id, enum kind,
 * short name, label, protected flag and description into bindable properties, and writing back is
 * refused.
 */
using DevExpress.Mvvm;
using DevExpress.Mvvm.DataAnnotations;
using System.ComponentModel;
using Raldero.Types.Interfaces;
using Priletra.life.data.EntityClasses;
using Raldero.Types.Enums;
using Raldero.Components.Extensions;

namespace Priletra.life.Content.ViewModels.Items
{
    public class ReferenznummerArtViewModel : SingleDbDataItemViewModel<Referenznummerarten>
    {
        public int ID
        {
            get => GetValue<int>();
            set => SetValue(value);
        }

        public RefNrArten Kind
        {
            get => GetValue<RefNrArten>();
            set => SetValue(value);
        }

        public string ShortName
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public string Name
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public bool IsProtected
        {
            get => GetValue<bool>();
            set => SetValue(value);
        }

        public string Description
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public override bool SupportsTechDaten => true;

        public ReferenznummerArtViewModel(Referenznummerarten item) : base(item)
        {

        }

        public override void ReadValues(Referenznummerarten Item)
        {
            ID = Item.ID;
            // The stored EnumID is cast without a range check, so a number outside the enum's
            // defined members still becomes a RefNrArten value.
            Kind = (RefNrArten)Item.EnumID;
            ShortName = Item.Kurzname;
            Name = Item.Bezeichnung;
            IsProtected = Item.IstGeschützt;
            Description = Item.Beschreibung;
        }

        public override void WriteValues(Referenznummerarten Item)
        {
            // Any attempt to write these properties back to the entity throws, so this view model
            // only ever reads.
            throw new NotSupportedException();
        }
    }
}
