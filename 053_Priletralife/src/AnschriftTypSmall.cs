/*
 * Code-behind for a compact address view whose constructor only loads its layout.
 */
using System.Windows;
using Priletra.life.data.EntityClasses;

namespace Priletra.life {
    public partial class AnschriftTypSmall { 

        public AnschriftTypSmall() {
            InitializeComponent();
        }
    }
}
