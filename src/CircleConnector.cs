using UnityEngine;
using UnityEngine.UI;

// Place this script on a GameObject that has a CanvasRenderer and RectTransform component (e.g., an empty child under a Canvas or directly on a Canvas panel)
[RequireComponent(typeof(CanvasRenderer))]
[RequireComponent(typeof(RectTransform))]
public class CircleConnector : MaskableGraphic
{
    [Header("Corner Points (in world space or canvas space)")]
    public Transform pointA;
    public Transform pointB;
    public Transform pointC;
    public Transform pointD;

    [Header("Appearance")]
    public Color fillColor = new Color(1f, 0.4f, 0.1f, 0.85f);

    /// <summary>
    /// Optional: when set, each point's position is computed from its local position through its parent.
    /// </summary>
    public bool useLocalPositions = false;

    /// <summary>
    /// Rebuilt whenever the vertices are marked dirty. The four points must run in order around the
    /// shape, or the two triangles overlap and the fill crosses itself.
    /// </summary>
    protected override void OnPopulateMesh(VertexHelper vh)
    {
        // Clearing first means a missing point leaves an empty mesh instead of the previous
        // frame's quad.
        vh.Clear();

        // Early-out if any point is missing
        if (pointA == null || pointB == null || pointC == null || pointD == null)
            return;

        // Convert each Transform into Canvas-local space.
        Vector2[] localPoints = new Vector2[4];

        localPoints[0] = WorldToCanvasLocal(pointA);
        localPoints[1] = WorldToCanvasLocal(pointB);
        localPoints[2] = WorldToCanvasLocal(pointC);
        localPoints[3] = WorldToCanvasLocal(pointD);

        // Vertices must be created in a CLOCK-WISE or COUNTER-CLOCKWISE order.
        // We’ll assume the four points are given in order around the shape.
        // Two triangles: (0,1,2) and (0,2,3).
        AddTriangle(vh, localPoints[0], localPoints[1], localPoints[2]);
        // Both triangles share the diagonal from point 0 to point 2. Each triangle adds its own
        // three vertices, so the quad uses six.
        AddTriangle(vh, localPoints[0], localPoints[2], localPoints[3]);
    }

    // Helper: convert any Transform’s position to the RectTransform’s local space
    private Vector2 WorldToCanvasLocal(Transform t)
    {
        // Both conversions below pass a null camera, as for an overlay canvas, so the world x and
        // y are read as screen pixels.
        Vector3 worldPos = t.position;

        if (useLocalPositions && t.parent != null)
        {
            // When using local positions, first convert from the source object’s local space into world.
            worldPos = t.parent.TransformPoint(t.localPosition);
        }

        // Now project the world position into the local space of the Canvas
        // (no camera is passed, as for overlay canvases)
        if (RectTransformUtility.ScreenPointToLocalPointInRectangle(
                rectTransform,
                RectTransformUtility.WorldToScreenPoint(null, worldPos),
                null,
                out Vector2 localPoint))
        {
            return localPoint;
        }

        // Fallback: return zero if conversion somehow fails
        return Vector2.zero;
    }

    // Utility to build one triangle
    private void AddTriangle(VertexHelper vh, Vector2 a, Vector2 b, Vector2 c)
    {
        UIVertex vert = UIVertex.simpleVert;
        vert.color = fillColor;

        // Taken before adding vertices so the indices point at this triangle's three new vertices.
        int baseIndex = vh.currentVertCount;

        // Define the 3 vertices
        vert.position = new Vector3(a.x, a.y, 0);
        vh.AddVert(vert);
        vert.position = new Vector3(b.x, b.y, 0);
        vh.AddVert(vert);
        vert.position = new Vector3(c.x, c.y, 0);
        vh.AddVert(vert);

        // Tell the GPU which vertices form the triangle
        vh.AddTriangle(baseIndex, baseIndex + 1, baseIndex + 2);
    }

    /// <summary>
    /// Marks the mesh dirty every frame while any point is assigned, even if nothing moved. The
    /// mesh itself is only drawn once all four are set.
    /// </summary>
    private void Update()
    {
        // Repaint every frame in case the Transforms move
        if (pointA || pointB || pointC || pointD)
            SetVerticesDirty();
    }
}
