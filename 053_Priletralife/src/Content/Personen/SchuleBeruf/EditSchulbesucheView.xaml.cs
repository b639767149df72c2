/*
 * Loads the XAML and passes the source-edit event on to EditSource, which requires the data
 * context to be a SchulbesucheEditViewModel because the handler casts to that type.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using Priletra.life.Content.Personen.SchuleBeruf.ViewModels;

namespace Priletra.life.Content.Personen.SchuleBeruf
{
    public partial class EditSchulbesucheView
    {
        public EditSchulbesucheView()
        {
            this.InitializeComponent();
        }

        private void EditSchulabschlussSource(object sender, EventArgs e)
        {
            ((SchulbesucheEditViewModel)DataContext).EditSource();
        }
    }
}
