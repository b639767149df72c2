/*
 * Lets an object expose named DynamicPropertyToken values: check a name, fetch one, or get all
 * with names.
 */
using System;
using Raldero.Tokens.TokenModel;

namespace Raldero.Tokens.Interfaces
{
    public interface IDynamicTokenProperties
    {
        bool HasTokenProperty(string name);
        DynamicPropertyToken GetTokenProperty(string name);
        (string tokenName, DynamicPropertyToken value)[] GetTokenProperties();
    }
}
