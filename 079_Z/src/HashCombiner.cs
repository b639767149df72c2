/*
 * Combines integer hash codes into one, and hashes arbitrary objects by first mapping each to its
 * GetHashCode value, or 0 for null. The core step multiplies the running value by 33 and XORs in
 * the next one. The fixed counts of five to eight pair these steps as a tree rather than a chain,
 * and lists longer than eight are split in half recursively. Argument order changes the result.
 */
using System.Collections.Generic;
using System.Linq;

internal static class HashCombiner
{
    /// <summary>
    /// Multiplies i by 33 via shift-and-add, then XORs in s: (1, 2) gives 33 ^ 2 = 35, while (2, 1)
    /// gives 66 ^ 1 = 67. The addition can exceed the int range; in an unchecked context it wraps
    /// instead of throwing.
    /// </summary>
    internal static int CombineHashPair(int i, int s)
    {
        return ((i << 5) + i) ^ s;
    }
    
    internal static int CombineHashTriple(int i, int s, int @as)
    {
        return CombineHashPair(CombineHashPair(i, s), @as);
    }
    
    internal static int CombineHashQuad(int i, int s, int @as, int by)
    {
        // Combines the two pairs with each other, so the result differs from folding the four
        // values left to right as CombineHashTriple does for three.
        return CombineHashPair(CombineHashPair(i, s), CombineHashPair(@as, by));
    }
    
    internal static int CombineHashQuint(int i, int s, int @as, int by, int @do)
    {
        return CombineHashPair(CombineHashQuad(i, s, @as, by), @do);
    }
    
    internal static int CombineHashSix(int i, int s, int @as, int by, int @do, int dr)
    {
        return CombineHashPair(CombineHashQuad(i, s, @as, by), CombineHashPair(@do, dr));
    }
    
    internal static int CombineHashSeven(int i, int s, int @as, int by, int @do, int dr, int ds)
    {
        return CombineHashPair(CombineHashQuad(i, s, @as, by), CombineHashTriple(@do, dr, ds));
    }
    
    internal static int CombineHashEight(int i, int s, int @as, int by, int @do, int dr, int ds, int dt)
    {
        return CombineHashPair(CombineHashQuad(i, s, @as, by), CombineHashQuad(@do, dr, ds, dt));
    }

    internal static int CombineHashList(List<int> i)
    {
        if (i == null || (i.Count == 0)) {
            throw new System.Exception("Oops! The list to combine hashcode cannot be null or empty");
        }
        
        // Counts one to eight go to the fixed helpers, so a list hashes the same as the matching
        // helper called with its elements in order. A single element is returned unchanged.
        switch (i.Count) {
            case 1:
                return i[0];
            case 2:
                return CombineHashPair(i[0], i[1]);
            case 3:
                return CombineHashTriple(i[0], i[1], i[2]);
            case 4:
                return CombineHashQuad(i[0], i[1], i[2], i[3]);
            case 5:
                return CombineHashQuint(i[0], i[1], i[2], i[3], i[4]);
            case 6:
                return CombineHashSix(i[0], i[1], i[2], i[3], i[4], i[5]);
            case 7:
                return CombineHashSeven(i[0], i[1], i[2], i[3], i[4], i[5], i[6]);
            case 8:
                return CombineHashEight(i[0], i[1], i[2], i[3], i[4], i[5], i[6], i[7]);
            default:
                // Above eight, the list is split at Count / 2 (nine gives halves of four and
                // five), and each half is combined recursively. Every half has at least four
                // elements, so the recursion always ends in the fixed cases.
                return CombineHashPair(CombineHashList(i.Take(i.Count / 2).ToList()), CombineHashList(i.Skip(i.Count / 2).ToList()));
        }
    }

    internal static int GetObjectHash(object i)
    {
        // Null maps to 0, so a null argument and an object whose hash code is 0 contribute
        // identically.
        if (i != null) {
            return i.GetHashCode();
        } else {
            return 0;
        }
    }
    
    internal static int GetObjectHashPair(object i, object s)
    {
        return CombineHashPair(GetObjectHash(i), GetObjectHash(s));
    }
    
    internal static int GetObjectHashTriple(object i, object s, object @as)
    {
        return CombineHashTriple(GetObjectHash(i), GetObjectHash(s), GetObjectHash(@as));
    }
    
    internal static int GetObjectHashQuad(object i, object s, object @as, object by)
    {
        return CombineHashQuad(GetObjectHash(i), GetObjectHash(s), GetObjectHash(@as), GetObjectHash(by));
    }
    
    internal static int GetObjectHashQuint(object i, object s, object @as, object by, object @do)
    {
        return CombineHashQuint(GetObjectHash(i), GetObjectHash(s), GetObjectHash(@as), GetObjectHash(by), GetObjectHash(@do));
    }
    
    internal static int GetObjectHashSix(object i, object s, object @as, object by, object @do, object dr)
    {
        return CombineHashSix(GetObjectHash(i), GetObjectHash(s), GetObjectHash(@as), GetObjectHash(by), GetObjectHash(@do), GetObjectHash(dr));
    }
    
    internal static int GetObjectHashSeven(object i, object s, object @as, object by, object @do, object dr, object ds)
    {
        return CombineHashSeven(GetObjectHash(i), GetObjectHash(s), GetObjectHash(@as), GetObjectHash(by), GetObjectHash(@do), GetObjectHash(dr), GetObjectHash(ds));
    }
    
    internal static int GetObjectHashEight(object i, object s, object @as, object by, object @do, object dr, object ds, object dt)
    {
        return CombineHashEight(GetObjectHash(i), GetObjectHash(s), GetObjectHash(@as), GetObjectHash(by), GetObjectHash(@do), GetObjectHash(dr), GetObjectHash(ds), GetObjectHash(dt));
    }

    internal static int CombineObjectHashList(List<object> i)
    {
        if (i == null || (i.Count == 0)) {
            throw new System.Exception("Oops! The list to combine hashcode cannot be null or empty");
        }
        
        List<object> by = i;
        
        // Each element is hashed with null as 0, and the result goes through CombineHashList, so
        // an object list matches the GetObjectHash helper of the same length.
        return CombineHashList(by.Select(x => GetObjectHash(x)).ToList());
    }
}
