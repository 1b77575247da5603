/*
 * Compares strings by walking both with separate indexes, since a digit run may differ in length
 * between them. Digit runs are compared as numbers and other characters one at a time ignoring
 * case.
 */
using System;
using System.Collections.Generic;

namespace ObmeMex.Domain.Helpers
{
    /// <summary>
    /// Сравнение строк "по-человечески": группы цифр сравниваются как числа ("2" &lt; "10"), остальное - без учёта регистра.
    /// </summary>
    public class NaturalComparer : IComparer<string>
    {
        public int Compare(string x, string y)
        {
            // Null sorts before any string; two nulls or the same instance are equal.
            if (ReferenceEquals(x, y)) return 0;
            if (x == null) return -1;
            if (y == null) return 1;
            int i = 0, j = 0;
            while (i < x.Length && j < y.Length)
            {
                if (char.IsDigit(x[i]) && char.IsDigit(y[j]))
                {
                    var si = i;
                    var sj = j;
                    while (i < x.Length && char.IsDigit(x[i])) i++;
                    while (j < y.Length && char.IsDigit(y[j])) j++;
                    // Leading zeros are stripped, then the shorter run is the smaller number. For
                    // "9" vs "10" the lengths are 1 and 2, giving -1 without parsing, so long runs
                    // cannot overflow.
                    var a = x.Substring(si, i - si).TrimStart('0');
                    var b = y.Substring(sj, j - sj).TrimStart('0');
                    if (a.Length != b.Length) return a.Length < b.Length ? -1 : 1;
                    // Runs of equal length compare ordinally, which matches numeric order. "007"
                    // and "7" are equal here, and scanning goes on.
                    var c = string.CompareOrdinal(a, b);
                    if (c != 0) return c;
                }
                else
                {
                    var c = char.ToUpperInvariant(x[i]).CompareTo(char.ToUpperInvariant(y[j]));
                    if (c != 0) return c;
                    i++;
                    j++;
                }
            }
            // When one string runs out, the one with characters left is greater, so "ab" sorts
            // before "abc".
            return (x.Length - i).CompareTo(y.Length - j);
        }
    }
}
