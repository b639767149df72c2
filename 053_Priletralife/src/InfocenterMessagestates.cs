/*
 * Four message states with implicit values 0 to 3, Unreaded first.
 */
using System.ComponentModel.DataAnnotations;
using Priletra.life.Types;

namespace Priletra.life
{
    public enum InfocenterMessagestates
    {

        Unreaded,

        Readed,

        NotRelevant,

        Ignored,
    }
}
