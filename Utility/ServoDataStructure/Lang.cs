/*
 * Translates Chinese UI text into English through one static dictionary keyed by the Chinese
 * string. Init loads pairs from the language pack through LanguagePackage. While Nation is N_ZH,
 * Tr returns the text unchanged; otherwise it returns the English entry, or the input itself when
 * no entry exists.
 */
using System.Collections.Generic;
using Utility.ServoDataStructure;

namespace Utility.ServoDataStructure
{
    public class Lang
    {
        private static readonly Dictionary<string, string> Dict = new Dictionary<string, string>();

        public const string N_ZH = "zh-CHS";
        public const string N_EN = "en";

        private static string _mNation = N_ZH;

        public static string Nation
        {
            get { return _mNation; }
            set { _mNation = value; }
        }

        public static void Add(string zh, string en)
        {
            if (Dict.ContainsKey(zh))
            {
                return;
            }
            Dict.Add(zh, en);
        }

        public static void Add(string[] zhEn)
        {
            // Reads alternating Chinese and English entries and stops at the first Chinese key
            // already present, so the pairs after it in the array are not added.
            for (int i = 0; i < zhEn.Length; i += 2)
            {
                if (Dict.ContainsKey(zhEn[i]))
                {
                    return;
                }
                Dict.Add(zhEn[i], zhEn[i + 1]);
            }
        }

        public static void Add(List<string> zhEn)
        {
            // Unlike the array overload, this one skips each duplicate key and continues with the
            // remaining pairs.
            for (int i = 0; i < zhEn.Count; i += 2)
            {
                if (!Dict.ContainsKey(zhEn[i]))
                {
                    Dict.Add(zhEn[i], zhEn[i + 1]);
                }
            }
        }

        public static string Tr(string zh)
        {
            if (Nation == N_ZH)
            {
                return zh;
            }

            bool r = Dict.TryGetValue(zh, out var en);
            if (!r) en = zh;

            return en;
        }

        public static void Init()
        {
            LanguagePackage lang = new LanguagePackage();
            lang.ReadLanguagePackXML();
        }

    }
}
