/*
 * Image that clears its mesh, so it draws nothing but remains a UI Graphic.
 */
using UnityEngine;
using UnityEngine.UI;

namespace EmojiText
{
    public class DummyImage : Image
    {
        protected override void OnPopulateMesh(VertexHelper toFill)
        {
            toFill.Clear();
        }
    }
}
