/*
 * A mesh effect that recolours UI geometry with a four-corner gradient. ModifyMesh expands the
 * mesh into a triangle stream and paints each run of six vertices with corner colours in the order
 * topLeft, topRight, bottomRight, bottomRight, bottomLeft, topLeft. It then rebuilds the mesh from
 * that stream, and the pooled list is returned even if a step throws.
 */
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("UI/Effects/TextGradient")]
[ExecuteInEditMode]
public class TextGradient : BaseMeshEffect
{
    [System.Serializable]
    public struct VertexGradient
    {
        public Color32 topLeft;
        public Color32 topRight;
        public Color32 bottomLeft;
        public Color32 bottomRight;
    }
    [SerializeField]
    private VertexGradient vertexGradient;

    //网格修改
    public override void ModifyMesh(VertexHelper mesh)
    {
        if (!IsActive())
            return;

        if (mesh.currentVertCount > 0)
        {
            var vertList = Common.ListPool<UIVertex>.Instance.Rent();
            try
            {
                mesh.GetUIVertexStream(vertList);
                int indexCount = mesh.currentIndexCount;
                // The loop runs to currentIndexCount, which matches the stream length because each
                // index becomes one vertex; for example, two glyphs give 12 indices, so the loop
                // makes two passes of six.
                for (int i = 0; i < indexCount; )
                {
                    UIVertex vertex = vertList[i];
                    vertex.color = vertexGradient.topLeft;
                    vertList[i++] = vertex;

                    vertex = vertList[i];
                    vertex.color = vertexGradient.topRight;
                    vertList[i++] = vertex;

                    vertex = vertList[i];
                    vertex.color = vertexGradient.bottomRight;
                    vertList[i++] = vertex;

                    vertex = vertList[i];
                    vertex.color = vertexGradient.bottomRight;
                    vertList[i++] = vertex;

                    vertex = vertList[i];
                    vertex.color = vertexGradient.bottomLeft;
                    vertList[i++] = vertex;

                    vertex = vertList[i];
                    vertex.color = vertexGradient.topLeft;
                    vertList[i++] = vertex;
                }

                // Clear drops the old vertices and indices before the recoloured triangle stream
                // is added back.
                mesh.Clear();
                mesh.AddUIVertexTriangleStream(vertList);
            }
            finally
            {
                Common.ListPool<UIVertex>.Instance.Return(vertList);
            }
        }
    }
}
