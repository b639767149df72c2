/*
 * Computes the edit distance between two strings, the fewest single-character insertions,
 * deletions and substitutions that turn one into the other. It keeps only two rows of the
 * dynamic-programming table and alternates between them.
 */
using System;

namespace Raldero.Infrastructure.Algorithms;

public static class Levenshtein
{
    public static int ComputeDistance(string first, string second)
    {
        if (first.Length == 0) return second.Length;
        if (second.Length == 0) return first.Length;
        var currentRow = 1;
        var previousRow = 0;
        var matrix = new int[2, second.Length + 1];
        for (var x = 0; x <= second.Length; x++) matrix[previousRow, x] = x;
        for (var p1 = 0; p1 < first.Length; p1++)
        {
            matrix[currentRow, 0] = p1 + 1;
            for (var p2 = 1; p2 <= second.Length; p2++)
            {
                var cost = second[p2 - 1] == first[p1] ? 0 : 1;
                matrix[currentRow, p2] = Min
                    (matrix[previousRow, p2] + 1, matrix[currentRow, p2 - 1] + 1, matrix[previousRow, p2 - 1] + cost);
            }

            // Swapping the row indices makes the row just filled the previous one, which is why
            // the result is read from previousRow. For example, "kitten" and "sitting" give 3.
            previousRow = (previousRow + 1) % 2;
            currentRow = (currentRow + 1) % 2;
        }

        return matrix[previousRow, second.Length];
    }

    private static int Min(int e1, int e2, int e3)
    {
        return Math.Min(Math.Min(e1, e2), e3);
    }
}
