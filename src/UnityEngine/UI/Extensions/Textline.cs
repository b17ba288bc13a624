/*
 * Adds extra horizontal spacing between text characters as a UI mesh effect. Each character quad
 * moves right by _textSpacing times its position in the mesh, so the first character stays put.
 */
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.UI.Extensions
{
    [AddComponentMenu("UI/Effects/Textline")]
    public class Textline : BaseMeshEffect
    {
        public float _textSpacing = 1;


        public override void ModifyMesh(VertexHelper vh)
        {
            if (!IsActive() || vh.currentVertCount == 0)
            {
                return;
            }

            List<UIVertex> vertexList = new List<UIVertex>();

            vh.GetUIVertexStream(vertexList);

            // The index count is six per quad (two triangles) and matches the length of the vertex
            // stream, while the helper itself holds four vertices per quad.
            int currentVertCount = vh.currentIndexCount;
            for (int i = 6; i < currentVertCount; i++)
            {
                UIVertex uiVertex = vertexList[i];
                uiVertex.position += new Vector3(_textSpacing * (i / 6), 0, 0);
                vertexList[i] = uiVertex;

                // Stream slots 0, 1 and 2 of each quad map to helper vertices 0, 1 and 2, and slot
                // 4 maps to vertex 3. Slots 3 and 5 repeat vertices already written. Example: i =
                // 10 is quad 1, slot 4, written to vertex 1 × 4 + 4 − 1 = 7 and shifted by one
                // _textSpacing.
                if (i % 6 <= 2)
                {
                    vh.SetUIVertex(uiVertex, (i / 6) * 4 + i % 6);
                }

                if (i % 6 == 4)
                {
                    vh.SetUIVertex(uiVertex, (i / 6) * 4 + i % 6 - 1);
                }
            }
        }
    }
}
