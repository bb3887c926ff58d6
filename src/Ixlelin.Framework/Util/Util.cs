/*
 * Emptiness checks in which a decimal counts as empty only when it equals zero, alongside the
 * string null-or-empty test.
 */
using System;

namespace Ixlelin.Framework.Util
{
    public static class Util
    {
        public static bool IsNullOrEmpty(string cValue)
        {
            return String.IsNullOrEmpty(cValue);
        }

        /// <summary>
        /// 數值 0 視為空白
        /// </summary>
        public static bool IsNullOrEmpty(decimal dValue)
        {
            return dValue == 0;
        }
    }
}
