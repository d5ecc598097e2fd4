// Stands in for part of the Unity engine: UnityEngine.U2D.SpriteAtlas, whose GetSprite gives a new sprite each call (a blank one when the art is missing).
using System;

namespace UnityEngine.U2D
{
    /// <summary>
    /// A sprite atlas. Its packed sprites are m_PackedSprites (none for a blank placeholder atlas). GetSprite(name)
    /// gives a new copy of the packed sprite of that name, or a new blank Sprite named name when there is none:
    /// missing art is a blank placeholder, so GetSprite never gives null for a non-empty name. Unity names its
    /// copies "name(Clone)"; here a copy keeps the asked name.
    /// </summary>
    public class SpriteAtlas : Object
    {
        [SerializeField]
        private Sprite[] m_PackedSprites = Array.Empty<Sprite>();

        public Sprite GetSprite(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }
            var packed = Array.Find(m_PackedSprites, s => s != null && s.name == name);
            var sprite = packed != null ? (Sprite)packed.CloneShallow() : (Sprite)SerializationRules.CreateInstance(typeof(Sprite));
            sprite.name = name;
            return sprite;
        }
    }
}
