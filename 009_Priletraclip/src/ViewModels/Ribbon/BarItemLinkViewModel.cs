/*
 * A fixed link to a bar item, identified by name, that always uses default alignment.
 */
using Priletra.clip.Common;
using DevExpress.Mvvm;
using DevExpress.Xpf.Bars;
using Priletra.clip.Controller;
using Priletra.clip.Interfaces;
using System.Windows;
using System.Windows.Controls;
using Priletra.clip.Enums;

namespace Priletra.clip.ViewModels.Ribbon
{
    public class BarItemLinkViewModel : IBarItemLink
    {
        public BarItemLinkViewModel(string barItemName)
        {
            _BarItemName = barItemName;
        }

        private string _BarItemName;
        public string BarItemName => _BarItemName;
        public BarItemAlignment Alignment => BarItemAlignment.Default;
    }
}
