/*
 * Code-behind for a DocumentView that loads its XAML and exposes a static IsNewGroup flag.
 */
using Raldero.Infrastructure.BaseClasses;

namespace Raldero.Infrastructure.Views
{
    public partial class RootDocumentView:DocumentView
    {
        public static bool IsNewGroup;
        public RootDocumentView():base()
        {
            InitializeComponent();
        }
    }
}
