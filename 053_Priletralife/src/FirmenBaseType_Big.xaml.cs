/*
 * Hosts the large company base editor and declares a SaveDataRequested event. Requests to rebuild
 * the display name are passed on to its embedded Firmenname control.
 */
using Raldero.Components.Extensions;
using Priletra.life.data.EntityClasses;
using Priletra.life.Infrastructure.Types;
using Priletra.life.Properties;
using System;
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life
{
    /// <summary>
    /// Interaktionslogik für FirmenBaseType_Big.xaml
    /// </summary>
    public partial class FirmenBaseTypeBig : UserControl
    {
        public event EventHandler<ReferenznummernBig.SaveDataRequestedEventArgs> SaveDataRequested;

        public FirmenBaseTypeBig() => this.InitializeComponent();

        /// <summary>
        /// Callers use this to refresh the display-name suggestions from outside the control.
        /// </summary>
        public void CreateAnzeigename()
        {
            Firmenname.CreateAnzeigename();
        }
    }
}
