/*
 * Declares an empty class in the Priletra.life namespace; it has no members.
 */
using Priletra.life.data;
using Priletra.life.data.EntityClasses;

namespace Priletra.life
{
    public class BuchungslisteSumCalculator { }
}
