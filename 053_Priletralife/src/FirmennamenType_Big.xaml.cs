/*
 * Code-behind for the large company-name editor; its constructor only loads the XAML layout
 * through InitializeComponent.
 */
using Raldero.Components.Extensions;
using Priletra.life.data.EntityClasses;
using Priletra.life.Infrastructure.Types;
using Priletra.life.Properties;
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life
{
    /// <summary>
    /// Interaktionslogik für FirmennamenType_Big.xaml
    /// </summary>
    public partial class FirmennameTypBig : UserControl
    {
        public FirmennameTypBig() =>  InitializeComponent();
    }
}
