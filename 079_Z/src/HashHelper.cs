/*
 * Computes a 32-bit FNV-1a hash over a string's UTF-16 chars and returns 0 for null.
 */
using System.Collections.Concurrent;
using System.Linq.Expressions;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;
using Z.BulkOperations;

#pragma warning disable 1591, 0219, 0168

internal sealed class HashHelper
{
    internal static uint ComputeHash(string content)
    {
        if (content == null)
            return 0;

        uint num = 2166136261;

        for (int i = 0; i < (content.Length); i++)
        {
            // The multiply wraps modulo 2^32 in an unchecked context, so an empty string returns
            // the starting value.
            num = ((uint)(content[i]) ^ num) * 16777619;
        }

        return num;
    }
}
