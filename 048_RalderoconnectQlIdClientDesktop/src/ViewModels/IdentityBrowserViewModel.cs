using DevExpress.Mvvm;
using Raldero.Components.Commands;
using Raldero.Components.Extensions;
using System.Windows;

namespace Raldero.connect.QlIdClient.Desktop.ViewModels
{
    public class IdentityBrowserViewModel : ViewModelBase
    {


        /// <summary>
        /// Starts with the animation hidden; UpdateInfoText turns it on when needed.
        /// </summary>
        public IdentityBrowserViewModel()
        {
            InformationText = "Initialisierung...";
            AnimationVisibility = Visibility.Collapsed;
        }


        //Gets or sets the information text displayed by this view.
        public string InformationText { get => GetValue<string>(); set => SetValue(value); }

        //Gets or sets the visibility state of the animation when something is loading.
        public Visibility AnimationVisibility { get => GetValue<Visibility>(); set => SetValue(value); }


    }
}
