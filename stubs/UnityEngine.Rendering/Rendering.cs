// Stand-in for the Unity engine: UnityEngine.Rendering types that keep their values and draw nothing.
namespace UnityEngine.Rendering
{
    public enum VertexAttribute
    {
        Position = 0,
        Normal = 1,
        Tangent = 2,
        Color = 3,
        TexCoord0 = 4,
        BlendWeight = 12,
        BlendIndices = 13
    }

    public enum IndexFormat
    {
        UInt16 = 0,
        UInt32 = 1
    }

    public class SortingGroup : Behaviour
    {
        public int sortingOrder;
        public int sortingLayerID;
    }
}
