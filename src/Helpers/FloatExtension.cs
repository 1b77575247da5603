/*
 * Tests approximate float equality: exact matches pass; otherwise a relative tolerance applies, or
 * an absolute one near zero.
 */
using System;

namespace ObmeMex.Helpers
{
    public static class FloatExtension
    {
        public static bool NearlyEqual(this float a, float b, float epsilon)
        {
            var absA = Math.Abs(a);
            var absB = Math.Abs(b);
            var diff = Math.Abs(a - b);

            if (a.Equals(b))
            {
                // Дает true, если оба числа бесконечны.
                return true;
            }
            
            // Example: 1 against 1.0001 with epsilon 0.001 gives a difference of about 0.0001 over
            // a sum of about 2, a ratio of about 0.00005, so the result is true.
            return a == 0 || b == 0 || diff < float.Epsilon
                       ? diff < (epsilon*float.Epsilon)
                       : diff/(absA + absB) < epsilon;
        }
    }
}
