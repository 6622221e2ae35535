/*
 * Serializable group that drives several MaterialIntensity components as one. It holds a shared
 * power in 0..1 and passes each power, flash and activation call on to every item in Items.
 */
using System;
using System.Collections.Generic;
using Assets.CodeBase.Common.Extensions;
using UnityEngine;

namespace CodeBase.View.Fx
{
    [Serializable]
    public class GroupMaterialIntensity
    {
        public List<MaterialIntensity> Items = new List<MaterialIntensity>();

        [Range(0, 1)] [SerializeField] float _power;

        public float Power
        {
            get => _power;
            // Setting Power stores it and pushes it to all items at once; items in the middle of a
            // flash ignore it through their own lock.
            set
            {
                _power = value;
                ApplyPower();
            }
        }

        /// <summary>
        /// Can also be called directly to re-push the serialized _power when it was changed without
        /// going through the setter.
        /// </summary>
        public void ApplyPower()
        {
            foreach (var item in Items)
                item.SetPower(Power);
        }

        public void Flash()
        {
            foreach (var item in Items)
                item.Flash();
        }

        public void Activate()
        {
            foreach (var item in Items)
                item.ActivateGameObject();
        }

        public void Deactivate()
        {
            foreach (var item in Items)
                item.DeactivateGameObject();
        }
    }
}
