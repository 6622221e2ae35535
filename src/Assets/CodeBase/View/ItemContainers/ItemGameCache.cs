/*
 * Keeps one item view per item InstanceId in a static dictionary and creates views lazily from the
 * prefab of the last awakened instance. Get, Destroy and IsRegistred are static and share that
 * dictionary, so entries outlive any single component. CleanUp destroys every cached view and
 * empties the dictionary.
 */
using System;
using System.Collections.Generic;
using Assets.CodeBase.Gameplay.Mechanics.Items;
using UnityEngine;

namespace Assets.CodeBase.View.ItemContainers
{
    public class ItemGameCache : MonoBehaviour
    {
        private static readonly Dictionary<Guid, ItemGameObject> Cache = new();
        public static ItemGameCache Instance;
        public GameObject ItemGoPref;

        public void Awake()
        {
            // This must run before the first Get, since Get instantiates from Instance.ItemGoPref.
            Instance = this;
        }

        public static bool IsRegistred(Guid instanceId) => Cache.ContainsKey(instanceId);

        public static ItemGameObject Get(Item item)
        {
            if (!Cache.TryGetValue(item.InstanceId, out ItemGameObject go))
            {
                go = Instantiate(Instance.ItemGoPref).GetComponent<ItemGameObject>();
                go.Initialize(item);
                go.gameObject.name = item.Name ?? "item";
                go.SetRaycastTarget(true);
                Cache.Add(item.InstanceId, go);
            }

            return go;
        }

        public static bool Destroy(Guid instanceId)
        {
            if (!Cache.TryGetValue(instanceId, out ItemGameObject go))
                return false;
            Cache.Remove(instanceId);
            // A GameObject argument resolves to UnityEngine.Object.Destroy, not to this class's
            // own Destroy overloads.
            Destroy(go.gameObject);
            return true;
        }

        public static bool Destroy(Item parent) => Destroy(parent.InstanceId);

        public void CleanUp()
        {
            foreach (KeyValuePair<Guid, ItemGameObject> item in Cache)
                if (item.Value)
                    Destroy(item.Value.gameObject);
            Cache.Clear();
        }
    }
}
