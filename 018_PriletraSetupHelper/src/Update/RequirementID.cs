/*
 * Wraps one integer ID in a class with a settable property.
 */
namespace Priletra.Setup.Helper.Update
{
    public class RequirementID
    {
        public int ID { get; set; }
    }
}
