/*
 * User control for one category row; Seperator is a plain settable flag that defaults to true.
 */
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life
{
    /// <summary>
    /// Interaktionslogik für CategorieRow.xaml
    /// </summary>
    public partial class CategorieRow : UserControl
    {
        public bool Seperator { get; set; } = true;

        public CategorieRow()
        {
            InitializeComponent();
        }
    }
}
