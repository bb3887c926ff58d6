/*
 * Parses text of key=value parts separated by '|' into a lookup, optionally Base64-decoding each
 * part as UTF-8 first. Call Split after setting the separators and DecodeBase64; until then every
 * key reads as empty.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Ixlelin.Framework.Util
{
    /// <summary>
    /// 拆解 "鍵=值" 組成的字串, 例如 PK_DATA: Base64("MMI_DT=...")|Base64("...")
    /// </summary>
    public class Spliter
    {
        private string _Text = "";
        private char _Separator = '|';
        private char _Separatorb = '=';
        private bool _DecodeBase64 = false;
        private Dictionary<string, string> _Values = new Dictionary<string, string>();

        public Spliter(string cText)
        {
            _Text = cText ?? "";
        }

        public char Separator
        {
            get { return _Separator; }
            set { _Separator = value; }
        }

        public char Separatorb
        {
            get { return _Separatorb; }
            set { _Separatorb = value; }
        }

        public bool DecodeBase64
        {
            get { return _DecodeBase64; }
            set { _DecodeBase64 = value; }
        }

        public void Split()
        {
            _Values.Clear();
            foreach (string cPart in _Text.Split(_Separator))
            {
                string cPair = cPart;
                if (_DecodeBase64)
                {
                    // A part that is not valid Base64 is dropped; an empty part decodes to nothing
                    // and is ignored below.
                    try { cPair = Encoding.UTF8.GetString(Convert.FromBase64String(cPart)); }
                    catch (FormatException) { continue; }
                }
                int iAt = cPair.IndexOf(_Separatorb);
                // Only the first '=' splits, so "A=b=c" gives A → "b=c"; parts without '=' or with
                // an empty key are ignored, and a repeated key keeps its last value.
                if (iAt > 0) { _Values[cPair.Substring(0, iAt)] = cPair.Substring(iAt + 1); }
            }
        }

        public Dictionary<string, string>.KeyCollection Keys
        {
            get { return _Values.Keys; }
        }

        public string this[string cKey]
        {
            get { return _Values.ContainsKey(cKey) ? _Values[cKey] : ""; }
        }
    }
}
