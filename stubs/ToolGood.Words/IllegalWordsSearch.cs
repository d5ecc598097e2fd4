// Stand-in for the ToolGood.Words library (not served here): keyword search that finds and masks illegal words, ignoring case.
using System;
using System.Collections.Generic;

namespace ToolGood.Words
{
    public class IllegalWordsSearch
    {
        private string[] _keywords = new string[0];

        public void SetKeywords(ICollection<string> keywords)
        {
            var list = new List<string>();
            foreach (var keyword in keywords)
            {
                if (!string.IsNullOrEmpty(keyword))
                    list.Add(keyword);
            }
            _keywords = list.ToArray();
        }

        public bool ContainsAny(string text)
        {
            for (var i = 0; i < text.Length; i++)
            {
                if (MatchLength(text, i) > 0)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Every character covered by a keyword is replaced; overlapping keywords all count.
        /// </summary>
        public string Replace(string text, char replaceChar = '*')
        {
            var chars = text.ToCharArray();
            for (var i = 0; i < text.Length; i++)
            {
                for (var j = MatchLength(text, i) - 1; j >= 0; j--)
                    chars[i + j] = replaceChar;
            }
            return new string(chars);
        }

        /// <summary>
        /// The length of the longest keyword that starts at index, or 0.
        /// </summary>
        private int MatchLength(string text, int index)
        {
            var length = 0;
            foreach (var keyword in _keywords)
            {
                if (keyword.Length > length && string.Compare(text, index, keyword, 0, keyword.Length, StringComparison.OrdinalIgnoreCase) == 0
                    && index + keyword.Length <= text.Length)
                    length = keyword.Length;
            }
            return length;
        }
    }
}
