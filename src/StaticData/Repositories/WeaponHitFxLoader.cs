/*
 * Loads the default hit-effect data asset for each of the three weapon types (axe, sword, mace)
 * from fixed Resources paths. LoadDefault builds a new dictionary on every call, with one entry
 * per weapon type. A missing asset logs an error and leaves null as that type's value.
 */
using System.Collections.Generic;
using Assets.CodeBase.Gameplay.Mechanics.Items;
using StaticData.Data;
using UnityEngine;

namespace StaticData.Repositories
{
    public class WeaponHitFxLoader
    {
        private const string MaceHitsFxDefaultPath = "Visuals/WeaponHitFx/MaceHitFxDataDefault";
        private const string SwordHitsFxDefaultPath = "Visuals/WeaponHitFx/SwordHitFxDataDefault";
        private const string AxeHitsFxDefaultPath = "Visuals/WeaponHitFx/AxeHitFxDataDefault";

        /// <summary>
        /// Each call runs three Resources.Load calls. All three keys are always present, even when
        /// their values are null.
        /// </summary>
        public Dictionary<WeaponType, WeaponHitFxData> LoadDefault() =>
            new Dictionary<WeaponType, WeaponHitFxData>()
            {
                [WeaponType.Axe] = Load(AxeHitsFxDefaultPath),
                [WeaponType.Sword] = Load(SwordHitsFxDefaultPath),
                [WeaponType.Mace] = Load(MaceHitsFxDefaultPath)
            };

        /// <summary>
        /// Returns null after logging when no WeaponHitFxData asset exists at the path, so callers
        /// of LoadDefault may get null values.
        /// </summary>
        private WeaponHitFxData Load(string path)
        {
            var data = Resources.Load<WeaponHitFxData>(path);

            if (data == null)
                Debug.LogError(
                    $"Default WeaponHitFxData not found at {path}. Put it there or change path in {nameof(WeaponHitFxLoader)} class.");

            return data;
        }
    }
}
