/*
 * Empty Windows Forms base form with only a parameterless constructor.
 */
using Galvira.FinTS;
namespace Priletra.cash.FinTS.Forms
{
    using System.Windows.Forms;

    public class FormBase : Form
    {
        public FormBase()
        {
        }
    }
}
