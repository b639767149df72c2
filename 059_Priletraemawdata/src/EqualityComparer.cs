/*
 * Compares two objects as byte arrays: the same reference, including two nulls, counts as equal;
 * otherwise both must be byte arrays with equal length and equal bytes.
 */
namespace Priletra.emaw.data
{
  public static class EqualityComparer
  {
    public static bool BinaryEquals(object binaryValue1, object binaryValue2)
    {
      if (binaryValue1 == binaryValue2)
        return true;

      byte[] b1 = binaryValue1 as byte[];
      byte[] b2 = binaryValue2 as byte[];

      if (b1 != null && b2 != null)
      {
        if (b1.Length != b2.Length)
          return false;

        for (int i = 0; i < b1.Length; i++)
        {
          if (b1[i] != b2[i])
            return false;
        }

        return true;
      }

      return false;

    }
  }
}
