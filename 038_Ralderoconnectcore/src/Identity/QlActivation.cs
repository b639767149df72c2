/*
 * Immutable pair of activation number and password, set only through the two-argument constructor;
 * the parameterless one leaves both null.
 */
namespace Raldero.connect.core.Identity
{

    public class QlActivation
    {

        public QlActivation() { }
        public QlActivation(string Number, string Password)
        {
            this.Number = Number;
            this.Password = Password;
        }

        public string Number { get; }
        public string Password { get; }
    }
}
