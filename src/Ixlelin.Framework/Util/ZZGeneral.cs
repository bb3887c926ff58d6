/*
 * Static helpers for UTF-8 Base64 encoding, plus request and appSettings lookups that return ""
 * when nothing is found.
 */
using System;
using System.Configuration;
using System.Text;
using System.Web;

namespace Ixlelin.Framework.Util
{
    public static class ZZGeneral
    {
        public static string Base64Encoder(string cText)
        {
            // The text is turned into UTF-8 bytes first, so "abc" gives "YWJj"; a null text
            // throws.
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(cText));
        }

        /// <summary>
        /// 目前要求(網址或表單)的值, 沒有時為 ""
        /// </summary>
        public static string XRequest(string cName)
        {
            // Outside an HTTP request there is no current context, so "" is returned.
            if (HttpContext.Current == null) { return ""; }
            return HttpContext.Current.Request[cName] ?? "";
        }

        /// <summary>
        /// 設定檔的資料庫 (appSettings DbName)
        /// </summary>
        public static string DbName()
        {
            return ConfigurationManager.AppSettings["DbName"] ?? "";
        }
    }
}
