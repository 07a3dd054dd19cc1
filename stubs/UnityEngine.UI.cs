// Stand-in for Unity's UI package (UnityEngine.UI): a graphic's mesh, rebuilt by the player loop
// of stubs/UnityEngine.cs when it is marked dirty, and kept where it can be read back.
using System.Collections.Generic;

namespace UnityEngine.UI;

public abstract class Graphic : MonoBehaviour
{
    public readonly VertexHelper mesh = new VertexHelper();
    internal bool dirty;

    public RectTransform rectTransform => transform as RectTransform;

    public void SetVerticesDirty() => dirty = true;

    /// <summary>
    /// Abstract in this stub; Unity's is virtual and fills the rect.
    /// </summary>
    protected abstract void OnPopulateMesh(VertexHelper vh);
}

public abstract class MaskableGraphic : Graphic
{
}

public class VertexHelper
{
    public readonly List<UIVertex> vertices = new List<UIVertex>();
    public readonly List<int> indices = new List<int>();

    public int currentVertCount => vertices.Count;

    public void Clear()
    {
        vertices.Clear();
        indices.Clear();
    }

    public void AddVert(UIVertex v) => vertices.Add(v);

    public void AddTriangle(int idx0, int idx1, int idx2) => indices.AddRange(new[] { idx0, idx1, idx2 });
}
