/*
 * A ribbon button whose sub-items are the values of an enum type. The list is built once in the
 * constructor and never changes. Choosing a sub-item passes its name to the command, which parses
 * it back into the enum and stores it in Value.
 */
using Priletra.clip.Common;
using DevExpress.Mvvm;
using DevExpress.Xpf.Bars;
using Priletra.clip.Controller;
using Priletra.clip.Interfaces;
using System.Windows;
using System.Windows.Controls;
using Priletra.clip.Enums;
using System.Collections.ObjectModel;

namespace Priletra.clip.ViewModels.Ribbon
{
    public class BarEnumSubButtonItemViewModel : BarButtonItemViewModel, IBarEnumSubButtonItemViewModel
    {
        public BarEnumSubButtonItemViewModel(Type enumType, string barItemName = null) : base(barItemName)
        {
            EnumType = enumType;
            // Each value becomes an EnumVM whose FullName is prefixed with the enum's type name.
            // For an enum PageMode with a value Single, FullName is "PageMode_Single".
            SubItemsHolder = new ConcurrentObservableCollectionHolder<EnumVM>(DevExpress.Mvvm.EnumSourceHelper.GetEnumSource(enumType).Select(x => new EnumVM(x.Name, $"{enumType.Name}_{x.Name}")).ToArray());
            Command = new RelayCommand<string>(SelectCommandExecute);
        }
        private ConcurrentObservableCollectionHolder<EnumVM> SubItemsHolder;

        public ReadOnlyObservableCollection<EnumVM> SubItemsSource => SubItemsHolder.Collection;

        public Type EnumType { get; }
        
        public object Value
        {
            get => GetValue<object>();
            set => SetValue(value);
        }

        private void SelectCommandExecute(string name)
        {
            // Enum.Parse throws for a name that is not part of EnumType, so only names taken from
            // SubItemsSource should reach this method.
            var obj = Enum.Parse(EnumType, name);
            if (obj != null)
            {
                Value = obj;
            }
        }
        public record EnumVM(string Name, string FullName);
    }
}
