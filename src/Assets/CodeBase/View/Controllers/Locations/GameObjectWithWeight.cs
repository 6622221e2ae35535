/*
 * Serializable pair of a prefab and its weight, exposed through IWeightable, with the weight
 * defaulting to 1.
 */
using Common.Random;
using UnityEngine;

namespace Assets.CodeBase.View.Controllers.Locations
{
    [System.Serializable]
    public class GameObjectWithWeight : IWeightable<GameObject>
    {
        public GameObject Prefab;
        public float PrefabWeight = 1;
        public float Weight => PrefabWeight;
        public GameObject Item => Prefab;
    }
}
