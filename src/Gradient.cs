/*
 * UI mesh effect that recolours each vertex of a graphic along a straight gradient. It reads the
 * vertex stream to find the vertical or horizontal extent. It then sets every vertex colour by
 * lerping from EndColor at the low edge to StartColor at the high edge, shifted by Offset.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

[AddComponentMenu("UI/Effects/Gradient")]
public class Gradient : BaseMeshEffect {

    [SerializeField]
    public Type GradientType;
    [SerializeField]
    private Color32 StartColor = Color.white;
    [SerializeField]
    private Color32 EndColor = Color.black;
    [SerializeField]
    [Range(-1.5f, 1.5f)]
    public float Offset = 0f;

    public override void ModifyMesh(VertexHelper helper) {
        // Returns without changes when the effect is disabled or the mesh has no vertices, so
        // vertices[0] below always exists.
        if (!IsActive() || helper.currentVertCount == 0) {
            return;
        }

        List<UIVertex> vertices = new List<UIVertex>();
        helper.GetUIVertexStream(vertices);

        int count = vertices.Count;

        switch (GradientType) {
            case Type.Vertical:
                float bottomY = vertices[0].position.y;
                float topY = vertices[0].position.y;
                float y = 0f;

                // Seeded with vertex 0, the scan runs down to index 1 to find the lowest and
                // highest y.
                for (int i = count - 1; i >= 1; --i) {
                    y = vertices[i].position.y;
                    if (y > topY) {
                        topY = y;
                    } else if (y < bottomY) {
                        bottomY = y;
                    }
                }

                // Kept as a reciprocal so each vertex maps its y into 0..1 with one multiply.
                float uiElementHeight = 1 / (topY - bottomY);

                UIVertex vertex = new UIVertex();
                for (int i = 0; i < helper.currentVertCount; i++) {
                    helper.PopulateUIVertex(ref vertex, i);
                    // Example: bottom 0, top 100, Offset 0.25, so a vertex at y 50 gets t = 0.5 −
                    // 0.25 = 0.25, a quarter of the way from EndColor. Color32.Lerp clamps t, so a
                    // positive Offset widens the EndColor band.
                    vertex.color = Color32.Lerp(EndColor, StartColor, ((vertex.position.y - bottomY) * uiElementHeight) - Offset);
                    helper.SetUIVertex(vertex, i);
                }
                break;
            case Type.Horizontal:
                float left = vertices[0].position.x;
                float right = vertices[0].position.x;
                float x = 0f;

                for (int i = count - 1; i >= 1; --i) {
                    x = vertices[i].position.x;
                    // Here left ends up as the smallest x and right as the largest, so (x − left)
                    // runs from 0 at the left edge to the full width at the right.
                    if (x > right) {
                        right = x;
                    } else if (x < left) {
                        left = x;
                    }
                }

                float uiElementWidth = 1 / (right - left);

                UIVertex vertex2 = new UIVertex();
                for (int i = 0; i < helper.currentVertCount; i++) {
                    helper.PopulateUIVertex(ref vertex2, i);
                    vertex2.color = Color32.Lerp(EndColor, StartColor, ((vertex2.position.x - left) * uiElementWidth) - Offset);
                    helper.SetUIVertex(vertex2, i);
                }
                break;
            default:
                break;
        }
    }
    public enum Type {
        Vertical,
        Horizontal,
    }
}
