/*
 * Writes tagged lines of the form "file text" through System.Diagnostics.Trace. Error writes on
 * every call; Debug writes only when the static flag is on.
 */
using System;
using System.Diagnostics;

namespace Dot.StreamObject
{
    /// <summary>
    /// 追蹤紀錄: 寫到 System.Diagnostics.Trace 的 listeners (web.config 設定)
    /// </summary>
    public static class ZZTrace
    {
        /// <summary>
        /// Static and false by default, so Debug writes nothing until this is set to true.
        /// </summary>
        public static bool IXLELIN_DEBUG_LOG = false;

        public static void Debug(string cFile, string cText)
        {
            if (IXLELIN_DEBUG_LOG) { Trace.WriteLine(cFile + " " + cText, "DEBUG"); }
        }

        public static void Error(string cFile, string cText)
        {
            Trace.WriteLine(cFile + " " + cText, "ERROR");
        }

        public static void Error(string cFile, Exception ex)
        {
            // Concatenation uses ex.ToString(), so the type, message and stack trace are all
            // written.
            Trace.WriteLine(cFile + " " + ex, "ERROR");
        }
    }
}
