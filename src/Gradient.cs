/*
 * UI mesh effect that recolors a Graphic's vertices with a two-color gradient, either bottom to
 * top or left to right. ModifyMesh copies the vertex stream into a pooled list and blends each
 * vertex by its position between the mesh's extremes. It then rebuilds the mesh from that list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("UI/Effects/Gradient")]
public class Gradient : BaseMeshEffect
{
    public Color32 topColor = Color.white;
    public Color32 bottomColor = Color.black;
    public Color32 leftColor = Color.white;
    public Color32 rightColor = Color.black;
    public GradientDir gradientDir = GradientDir.Vertical;

    [Range(-1, 1)]
    public float verticalValue;
    [Range(-1, 1)]
    public float horizontalValue;
    public override void ModifyMesh(VertexHelper vh)
    {
        if (!IsActive())
        {
            return;
        }

        List<UIVertex> list = ListPool<UIVertex>.Get();
        vh.GetUIVertexStream(list);
        int count = list.Count;
        // For any other GradientDir value the colors are left as they are, but the mesh is still
        // rebuilt from the stream.
        if (count > 0)
        {
            if (gradientDir == GradientDir.Horizontal)
            {
                ApplyHorizontalGradient(list, 0, count);
            }
            else if (gradientDir == GradientDir.Vertical)
            {
                ApplyVerticalGradient(list, 0, count);
            }

        }
        vh.Clear();
        vh.AddUIVertexTriangleStream(list);
        ListPool<UIVertex>.Release(list);
    }

    private void ApplyVerticalGradient(List<UIVertex> vertexList, int start, int end)
    {
        float minY = vertexList[0].position.y;
        float maxY = vertexList[0].position.y;
        for (int i = start; i < end; i++)
        {
            float y = vertexList[i].position.y;
            if (y > maxY)
            {
                maxY = y;
            }
            else if (y < minY)
            {
                minY = y;
            }
        }
        float height = maxY - minY;
        for (int i = start; i < end; i++)
        {
            UIVertex v = vertexList[i];
            // Color32.Lerp clamps its factor to 0..1, so verticalValue shifts the blend. With 0.5,
            // the bottom vertex starts at the halfway color, and every vertex from halfway up gets
            // full topColor.
            v.color = Color32.Lerp(bottomColor, topColor, ((v.position.y - minY) / height)+ verticalValue);
            vertexList[i] = v;
        }
    }

    private void ApplyHorizontalGradient(List<UIVertex> vertexList, int start, int end)
    {
        float minX = vertexList[0].position.x;
        float maxX = vertexList[0].position.x;
        for (int i = start; i < end; i++)
        {
            float x = vertexList[i].position.x;
            if (x > maxX)
            {
                maxX = x;
            }
            else if (x < minX)
            {
                minX = x;
            }
        }
        float width =minX- maxX;
        for (int i = start; i < end; i++)
        {
            UIVertex v = vertexList[i];
            // width is negative, so the factor is 0 at maxX, giving rightColor, and 1 at minX,
            // giving leftColor. A vertex a quarter of the way from the left gets 0.75 before
            // horizontalValue is added.
            v.color = Color32.Lerp(rightColor, leftColor, ((v.position.x - maxX) / width) + horizontalValue);
            vertexList[i] = v;
        }
    }

}
