/*
 * Builds one keyword search from the string list in IllegalKeywords.json. It then answers whether
 * text contains any listed word, or masks the matches.
 */
using System;
using Common;
using ToolGood.Words;

namespace Models
{
    public class IllegalWordManager : Singleton<IllegalWordManager>
    {
        readonly IllegalWordsSearch _search = new IllegalWordsSearch();

        /// <summary>
        /// Loads the configured keywords into the search, which Contains and Replace then use.
        /// </summary>
        public void Start()
        {
            var words = Singleton<ConfigManager>.Instance.Get<string[]>("IllegalKeywords.json");
            _search.SetKeywords(words);
        }

        public void Stop()
        {
        }

        public bool Contains(string text)
        {
            return _search.ContainsAny(text);
        }

        /// <summary>
        /// Matched words are masked with replaceChar, '*' unless another is given.
        /// </summary>
        public string Replace(string text, char replaceChar = '*')
        {
            return _search.Replace(text, replaceChar);
        }
    }
}
