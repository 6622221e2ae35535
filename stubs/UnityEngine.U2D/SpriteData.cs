// Stand-in for the Unity engine: UnityEngine.U2D sprite skinning data, read from what the Sprite holds (empty unless set).
using Unity.Collections;
using UnityEngine.Rendering;

namespace UnityEngine.U2D
{
    public struct SpriteBone
    {
        public float length;
    }

    public static class SpriteDataAccessExtensions
    {
        public static SpriteBone[] GetBones(this Sprite sprite) => (SpriteBone[])sprite.Bones.Clone();

        public static NativeArray<Matrix4x4> GetBindPoses(this Sprite sprite) => new NativeArray<Matrix4x4>(sprite.BindPoses, Allocator.Temp);

        public static NativeSlice<T> GetVertexAttribute<T>(this Sprite sprite, VertexAttribute channel) where T : struct
        {
            // Other channels give an empty slice here; Unity returns the sprite's data for any
            // channel it has.
            object data;
            if (channel == VertexAttribute.Position)
                data = sprite.Positions;
            else if (channel == VertexAttribute.BlendWeight)
                data = sprite.Weights;
            else
                data = new T[0];
            return new NativeSlice<T>(new NativeArray<T>(data as T[] ?? new T[0], Allocator.Temp));
        }
    }
}
