/// <summary>
/// A row of EmojiPlaceholder.json: the text a chat message carries for an emoji sprite.
/// </summary>
public class EmojiPlaceholder
{
    public string SpriteName { get; set; }

    public string Placeholder { get; set; }
}
