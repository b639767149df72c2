/*
 * Event data for a changed identity result; the parameterless constructor leaves NewResult null.
 */
using System;

namespace Raldero.connect.core
{
    public class ResultChangedEventArgs : EventArgs
    {
        public QlIdentityClientResult NewResult;
        public ResultChangedEventArgs() { }
        public ResultChangedEventArgs(QlIdentityClientResult result)
        {
            this.NewResult = result;
        }
    }
}
