/*
 * Rich-edit control whose syntax highlighting is driven by a tokenizer supplied after
 * construction.
 */
using DevExpress.XtraRichEdit.API.Native;
using DevExpress.XtraRichEdit.Services;
using Raldero.Tokens;

using System.Windows;

using Raldero.Components.Media;
using Raldero.Images.Theming;

namespace Raldero.Components.RichEdit
{
	public class TokenizerRichEditControl : SimpleRichEditControl
	{
		public TokenizerRichEditControl() : base() {

        }

		/// <summary>
		/// Installs a new highlight service bound to the current Document; calling again replaces
		/// the previous service and its keyword patterns.
		/// </summary>
		public void SetTokenizer(Tokenizer Tokenizer)
		{
            ReplaceService<ISyntaxHighlightService>(new TokenizerSyntaxHighlightService(Document, Tokenizer));
        }
    }
}
