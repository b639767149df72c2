using System;

namespace seltania.controlsWPF
{
    /// <summary>
    /// Edit-distance scoring. Results are scaled to a percentage of the longer string's length,
    /// except where noted.
    /// </summary>
    public class Levenshtein
    {
        int Minimum(int a, int b, int c)
        {
            int mi = a;
            if (b < mi)
            {
                mi = b;
            }

            if (c < mi)
            {
                mi = c;
            }

            return mi;
        }

        #region text error detection from stackoverflow
        //https://stackoverflow.com/questions/13793560/find-the-smallest-levenshtein-distance-within-a-string-in-c-sharp
        #region Simple floating string distance from several locations
        // Found this floating solution, which works quite well.
        // https://stackoverflow.com/questions/26196332/with-dyn-prog-compare-a-string-to-a-larger-string-to-find-closest-match/26246626#26246626
        public int Compute(string sRow, string sCol)
        {
            // Both null gives 0; exactly one null gives 100, fully different.
            if (sRow == null && sCol == null) return 0;
            if (sRow == null || sCol == null) return 100;

            int RowLen = sRow.Length;  // length of sRow (can be 0)
            int ColLen = sCol.Length;  // length of sCol (can be 0)
            int RowIdx;  // iterates through sRow
            int ColIdx;  // iterates through sCol
            char Row_i;  // jth character of sRow
            char Col_j;  // ith character of sCol
            int cost;   // cost

            /// Test string length
            if (Math.Max(sRow.Length, sCol.Length) > Math.Pow(2, 31))
                throw (new Exception("\r\nMaximum string length in Levenshtein.iLD is " + Math.Pow(2, 31) + ".\nYours is " + Math.Max(sRow.Length, sCol.Length) + "."));

            // Step 2
            if (RowLen == 0) return ColLen;
            // For empty input the raw length is returned, not a percentage: Compute("", "abc")
            // gives 3, not 100.
            if (ColLen == 0) return RowLen;
            /// Create the two vectors
            int[] v0 = new int[RowLen + 1];
            // Only two rows of the table are kept, so memory grows with sRow's length instead of
            // the product of both lengths.
            int[] v1 = new int[RowLen + 1];
            int[] vTmp;


            /// Step 3
            for (RowIdx = 1; RowIdx <= RowLen; RowIdx++)
                v0[RowIdx] = RowIdx;

            // Step 4
            for (ColIdx = 1; ColIdx <= ColLen; ColIdx++)
            {
                // Step 5
                v1[0] = ColIdx;

                // Step 6
                Col_j = sCol[ColIdx - 1];

                // Step 7
                for (RowIdx = 1; RowIdx <= RowLen; RowIdx++)
                {
                    Row_i = sRow[RowIdx - 1];

                    // Step 8
                    if (Row_i == Col_j)
                        cost = 0;
                    else
                        cost = 1;

                    // These labels do not match the usual roles: the diagonal v0[RowIdx - 1]
                    // carries the match cost, and the other two moves always cost 1.
                    int cost_replace = v0[RowIdx] + 1;
                    int cost_insert = v1[RowIdx - 1] + 1;
                    int cost_delete = v0[RowIdx - 1] + cost;

                    int cost_min = cost_replace;
                    if (cost_insert < cost_min)
                    {
                        cost_min = cost_insert;
                    }
                    if (cost_delete < cost_min)
                    {
                        cost_min = cost_delete;
                    }

                    // Step 8
                    v1[RowIdx] = cost_min;
                }

                // Step 10
                vTmp = v0;
                v0 = v1;
                // The rows are swapped so that after the last column the final row is in v0.
                v1 = vTmp;
            }

            // Step 11
            int finalCost = v0[RowLen];
            int maxLen = Math.Max(RowLen, ColLen);
            Console.WriteLine("Factor=" + ((int)Math.Round((double)(100 * finalCost) / (double)maxLen)).ToString());
            // Distance as a rounded percentage of the longer length: "kitten" to "sitting" has
            // distance 3 and a maximum length of 7, so 300/7 rounds to 43.
            return (int)Math.Round((double)(100 * finalCost) / (double)maxLen);
        }

        /// <summary>
        /// Full-matrix version of the same score; it uses memory of (nLen+1)*(oLen+1) ints.
        /// </summary>
        public int Compute2(string sNew, string sOld)
        {
            /// Quick escapes?
            if (sNew == null && sOld == null) return 0;
            if (sNew == null || sOld == null) return 100;

            int[,] d; // matrix
            int nLen = sNew.Length;  // length of sNew (can be 0)
            int oLen = sOld.Length;  // length of sOld (can be 0)
            int i; // iterates through sNew
            int j; // iterates through sOld
            char ci; // ith character of sNew
            char cj; // jth character of sOld
            int cost;  // cost

            /// Test string length
            if (Math.Max(sNew.Length, sOld.Length) > Math.Pow(2, 31))
                throw (new Exception("\nMaximum string length in Levenshtein.LD is " + Math.Pow(2, 31) + ".\nYours is " + Math.Max(sNew.Length, sOld.Length) + "."));

            // As in Compute, empty input returns a raw length rather than a percentage.
            if (nLen == 0) return oLen;
            if (oLen == 0) return nLen;
            /// Step 1
            d = new int[nLen + 1, oLen + 1];
            // Step 2
            for (i = 0; i <= nLen; i++)
                d[i, 0] = i;
            for (j = 0; j <= oLen; j++)
                d[0, j] = j;

            // Step 3
            for (i = 1; i <= nLen; i++)
            {
                //Step 4
                ci = sNew[i - 1];
                // Step 5
                for (j = 1; j <= oLen; j++)
                {
                    // Step 6
                    cj = sOld[j - 1];
                    // Step 7
                    if (ci == cj)
                        cost = 0;
                    else
                        cost = 1;
                    // Step 8
                    d[i, j] = Minimum(d[i - 1, j] + 1,  // Deletion
                              d[i, j - 1] + 1,          // Insertion
                              d[i - 1, j - 1] + cost);  // Substitution
                }
            }

            // Step 9
            Console.WriteLine("Dist=" + d[nLen, oLen]);
            int maxLen = Math.Max(nLen, oLen);
            // Same rounded percentage as Compute, for example 3 edits over a length of 4 gives 75.
            return (int)Math.Round((double)(100 * d[nLen, oLen]) / (double)maxLen);
        }

        public decimal ComputeDec(string sNew, string sOld)
        {
            // Same percentage as ComputeDbl, converted to decimal.
            return (decimal)ComputeDbl(sNew, sOld);
        }

        public double ComputeDbl(string sNew, string sOld)
        {
            /// Quick escapes?
            if (sNew == null && sOld == null) return 0;
            if (sNew == null || sOld == null) return 100;

            int[,] d; // matrix
            int nLen = sNew.Length;  // length of sNew (can be 0)
            int oLen = sOld.Length;  // length of sOld (can be 0)
            int i; // iterates through sNew
            int j; // iterates through sOld
            char ci; // ith character of sNew
            char cj; // jth character of sOld
            int cost;  // cost
            /// Test string length
            if (Math.Max(sNew.Length, sOld.Length) > Math.Pow(2, 31))
                throw (new Exception($"\nMaximum string length in Levenshtein.LD is {Math.Pow(2, 31)}.\nYours is {Math.Max(sNew.Length, sOld.Length)}."));

            int maxLen = Math.Max(nLen, oLen);
            // Unlike the other two methods, empty input still gives a percentage: 100 when only
            // one side is empty. Both empty gives 0.
            if (maxLen == 0) return 0;
            if (nLen == 0) return (double)(100 * oLen) / (double)maxLen;
            if (oLen == 0) return (double)(100 * nLen) / (double)maxLen;
            /// Step 1
            d = new int[nLen + 1, oLen + 1];
            // Step 2
            for (i = 0; i <= nLen; i++)
                d[i, 0] = i;
            for (j = 0; j <= oLen; j++)
                d[0, j] = j;

            // Step 3
            for (i = 1; i <= nLen; i++)
            {
                //Step 4
                ci = sNew[i - 1];
                // Step 5
                for (j = 1; j <= oLen; j++)
                {
                    // Step 6
                    cj = sOld[j - 1];
                    // Step 7
                    if (ci == cj)
                        cost = 0;
                    else
                        cost = 1;
                    // Step 8
                    d[i, j] = Minimum(d[i - 1, j] + 1,  // Deletion
                              d[i, j - 1] + 1,          // Insertion
                              d[i - 1, j - 1] + cost);  // Substitution
                }
            }

            // Step 9
            return (double)(100 * d[nLen, oLen]) / (double)maxLen;
        }
        #endregion
        #endregion text error detection

        /// <summary>
        /// Shared instance; the class holds no state, so callers can reuse it.
        /// </summary>
        public static Levenshtein Default = new Levenshtein();
    }
}
