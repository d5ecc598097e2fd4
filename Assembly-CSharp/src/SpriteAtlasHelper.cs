using System.Collections.Generic;
using AppCore.Common;
using UnityEngine;
using UnityEngine.U2D;

/// <summary>
/// 图集工具
/// Loads sprite atlases by resource path (e.g. "SpriteAtlas/Common") through ResourcePool and
/// caches the sprites taken from them, since SpriteAtlas.GetSprite makes a new sprite on every call.
/// An atlas whose bundle was unloaded compares equal to null; it is then loaded again and its
/// cached sprites are dropped.
/// </summary>
public static class SpriteAtlasHelper
{
    private class AtlasEntry
    {
        public SpriteAtlas Atlas;
        public readonly Dictionary<string, Sprite> Sprites = new Dictionary<string, Sprite>();
    }

    static readonly Dictionary<string, AtlasEntry> _atlases = new Dictionary<string, AtlasEntry>();

    /// <summary>
    /// The atlas at the path, or null when the path is empty or nothing is there.
    /// </summary>
    public static SpriteAtlas GetSpriteAtlas(string atlasPath)
    {
        return GetEntry(atlasPath)?.Atlas;
    }

    /// <summary>
    /// The sprite of that name in the atlas, or null when either name is empty or the atlas or the
    /// sprite is missing.
    /// </summary>
    public static Sprite GetSprite(string atlasPath, string spriteName)
    {
        if (string.IsNullOrEmpty(spriteName))
        {
            return null;
        }

        var entry = GetEntry(atlasPath);
        if (entry == null)
        {
            return null;
        }

        if (entry.Sprites.TryGetValue(spriteName, out var sprite) && sprite != null)
        {
            return sprite;
        }

        sprite = entry.Atlas.GetSprite(spriteName);
        if (sprite == null)
        {
            Debug.LogWarning(string.Format("Sprite {0} not found in {1}", spriteName, atlasPath));
            entry.Sprites.Remove(spriteName);
            return null;
        }

        entry.Sprites[spriteName] = sprite;
        return sprite;
    }

    static AtlasEntry GetEntry(string atlasPath)
    {
        if (string.IsNullOrEmpty(atlasPath))
        {
            return null;
        }

        if (_atlases.TryGetValue(atlasPath, out var entry) && entry.Atlas != null)
        {
            return entry;
        }

        // Missing, or unloaded with its bundle: load again and forget the old sprites.
        _atlases.Remove(atlasPath);
        var atlas = ResourcePool.LoadResource<SpriteAtlas>(atlasPath);
        if (atlas == null)
        {
            Debug.LogWarning(string.Format("SpriteAtlas not found: {0}", atlasPath));
            return null;
        }

        entry = new AtlasEntry { Atlas = atlas };
        _atlases.Add(atlasPath, entry);
        return entry;
    }
}
