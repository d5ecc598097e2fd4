/*
 * Rewrites text so each "[/name]" tag whose name is a configured placeholder becomes a
 * "<t=1,SpriteName>" tag. The placeholder table is loaded from EmojiPlaceholder.json through
 * ConfigManager when the class is first used, and both methods search it linearly.
 */
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Common;
using Models;

public static class EmojiParse
{
    private static readonly EmojiPlaceholder[] emojiPlaceholders;
    private static readonly Regex _regex;
    
    static EmojiParse()
    {
        _regex = new Regex(@"\[/(.+?)\]", RegexOptions.Singleline);
        emojiPlaceholders = Singleton<ConfigManager>.Instance.Get<EmojiPlaceholder[]>("EmojiPlaceholder.json");
    }

    public static string GetPlaceholder(string emoji)
    {
        // Returns null when no entry has this sprite name; SingleOrDefault throws if several do.
        return emojiPlaceholders.Where(a => a.SpriteName == emoji).SingleOrDefault()?.Placeholder;
    }
    
    public static string ParsePlaceholders(string sourceString)
    {
        var placeholders = _regex.Matches(sourceString);
        StringBuilder stringBuilder = null;
        int charOffset = 0;
        int lastSplit = 0;
        for (int i = 0, count = placeholders.Count; i < count; i++)
        {
            var match = placeholders[i];
            string placeholder = match.Groups[1].Value;
            // Unknown names are skipped without moving lastSplit, so their tag text is copied
            // unchanged along with the next chunk.
            var emoji = emojiPlaceholders.Where(a => a.Placeholder == placeholder).SingleOrDefault();
            if(emoji == null)
                continue;
                
            if (stringBuilder == null)
            {
                stringBuilder = new StringBuilder();
            }

            string subStr = sourceString.Substring(lastSplit, match.Index - lastSplit);
            stringBuilder.Append(subStr);
            stringBuilder.Append("<t=1,");
            stringBuilder.Append(emoji.SpriteName);
            stringBuilder.Append(">");
            charOffset += subStr.Length;
            lastSplit = match.Index + match.Length;
        }

        // Example: "hi[/smile]!" with an entry mapping smile to s1 yields "hi<t=1,s1>!". When no
        // tag is known, the original string instance is returned.
        if (stringBuilder != null)
        {
            if (lastSplit < sourceString.Length)
            {
                stringBuilder.Append(sourceString.Substring(lastSplit, sourceString.Length-lastSplit));
            }
            return stringBuilder.ToString();
        }
        
        return sourceString;
    }
}
