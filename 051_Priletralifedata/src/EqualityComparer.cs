/*
 * Compares two values as byte arrays. The same reference, including two nulls, is equal. Two byte
 * arrays are equal when their lengths and every byte match. Anything else is unequal, such as one
 * null or two equal values that are not byte arrays.
 */
using System.Collections.Generic;

namespace Priletra.life.data
{
    public static class EqualityComparer
    {

        public static bool BinaryEquals(object binaryValue1, object binaryValue2)
        {
            if (binaryValue1 == binaryValue2)
            {
                return true;
            }

            byte[] bytes1 = binaryValue1 as byte[];
            byte[] bytes2 = binaryValue2 as byte[];

            if (bytes1 != null && bytes2 != null)
            {
                if (bytes1.Length != bytes2.Length)
                {
                    return false;
                }

                for (int i = 0; i < bytes1.Length; i++)
                {
                    if (bytes1[i] != bytes2[i])
                    {
                        return false;
                    }
                }

                return true;
            }

            return false;
        }

    }
}
