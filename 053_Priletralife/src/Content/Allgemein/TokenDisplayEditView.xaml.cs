/*
 * Connects a token editing control to its view model. Once the data context becomes a
 * TokenDisplayEditViewModel, the view hands it the source and target editor controls and gives the
 * source editor the current Tokenizer. Later Tokenizer changes are pushed to that same editor.
 */
using System.Windows;
using System.Windows.Controls;
using Raldero.Tokens;
using Priletra.life.Content.Allgemein.TokenizerControls;

namespace Priletra.life.Content.Allgemein
{
    public partial class TokenDisplayEditView : UserControl
    {
        public static readonly DependencyProperty TokenizerProperty = DependencyProperty.Register(nameof(Tokenizer), typeof(Tokenizer), typeof(TokenDisplayEditView), new FrameworkPropertyMetadata(default, OnTokenizerChanged));

        public TokenDisplayEditView()
        {
            InitializeComponent();
        }

        private void ThisDataContextChanged(object? sender, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue is TokenDisplayEditViewModel viewModel)
            {
                viewModel.SourceTextEditor = this.SourceTextEditor;
                viewModel.SourceTextEditor.SetTokenizer(this.Tokenizer);

                viewModel.TargetTextEditor = this.TargetTextEditor;
            }
        }
        /// <summary>
        /// Does nothing until the data context is a TokenDisplayEditViewModel. A Tokenizer set
        /// before then reaches the editor through ThisDataContextChanged instead.
        /// </summary>
        private static void OnTokenizerChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is TokenDisplayEditView control)
            {
                if (control.DataContext is TokenDisplayEditViewModel viewModel)
                {
                    viewModel.SourceTextEditor.SetTokenizer(control.Tokenizer);
                }
            }
        }

        public Tokenizer Tokenizer
        {
            get { return (Tokenizer)GetValue(TokenizerProperty); }
            set { SetValue(TokenizerProperty, value); }
        }
    }
}
