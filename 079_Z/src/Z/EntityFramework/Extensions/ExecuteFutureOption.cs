/*
 * Holds one flag, UseTransaction, false by default, with no logic of its own.
 */
namespace Z.EntityFramework.Extensions
{
    public class ExecuteFutureOption
    {
        private bool m_UseTransaction;

        public bool UseTransaction
        {
            get
            {
                return m_UseTransaction;
            }
            set
            {
                m_UseTransaction = value;
            }
        }
    }
}
