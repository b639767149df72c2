/*
 * Message carrying add, edit, copy and delete commands as public fields.
 */
using System.Windows.Input;

namespace Priletra.life
{
    public class PrüfungsergebnisMessage
    {
        public ICommand AddCommand;
        public ICommand EditCommand;
        public ICommand CopyCommand;
        public ICommand DelCommand;
    }
}
