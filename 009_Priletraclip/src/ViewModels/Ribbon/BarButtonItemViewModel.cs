/*
 * A ribbon button model whose glyph keys default to empty strings. Only ContentStringID and
 * Command raise change notifications through SetValue, while the other properties are plain
 * auto-properties. The button's name falls back to its content string ID when no name is passed
 * in.
 */
using Priletra.clip.Common;
using DevExpress.Mvvm;
using DevExpress.Xpf.Bars;
using Priletra.clip.Controller;
using Priletra.clip.Interfaces;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Priletra.clip.Enums;

using ViewModelBase = Priletra.clip.Common.ViewModelBase;

namespace Priletra.clip.ViewModels.Ribbon
{
    public class BarButtonItemViewModel : ViewModelBase, IBarGlyphItem
    {
        public BarButtonItemViewModel(string barItemName = null)
        {
            _BarItemName = barItemName;
            SmallGlyphResourceKey = "";
            LargeGlyphResourceKey = "";
            MediumGlyphResourceKey = "";
        }
        private string _BarItemName;

        public string SmallGlyphResourceKey { get; set; }
        public string LargeGlyphResourceKey { get; set; }
        public string MediumGlyphResourceKey { get; set; }
        public Dock GlyphAlignment { get; set; }
        public KeyGesture KeyGesture { get; set; }
        public RibbonItemStyles RibbonStyle { get; set; }
        public BarItemAlignment Alignment { get; set; }

        public string ContentStringID
        {
            // Returns "" instead of null, so BarItemName is never null even when no name was
            // given.
            get => GetValue<string>() ?? ""; set => SetValue(value);
        }
        /// <summary>
        /// The name passed to the constructor takes precedence. Otherwise the name follows
        /// ContentStringID, including later changes to it.
        /// </summary>
        public string BarItemName => _BarItemName ?? ContentStringID;

        public ICommand Command
        {
            get => GetValue<ICommand>();
            set => SetValue(value);
        }
        public object CommandParameter { get; set; }
    }
}
