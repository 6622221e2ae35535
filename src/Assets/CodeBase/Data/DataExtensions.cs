/*
 * Extension methods convert between Unity's Vector3 and the serializable Vector3Data by copying
 * the x, y and z components.
 */
using UnityEngine;

namespace Assets.CodeBase.Data
{
    public static class DataExtensions
    {
        public static Vector3Data AsVectorData(this Vector3 point) =>
            new Vector3Data(point.x, point.y, point.z);

        public static Vector3 AsUnityVector(this Vector3Data vector3Data) =>
            new Vector3(vector3Data.X, vector3Data.Y, vector3Data.Z);
    }
}
