using UnityEngine;

namespace StaticData.Data
{
    /// <summary>
    /// Hit effects of a weapon; each weapon type has a default one under Resources/Visuals/WeaponHitFx.
    /// </summary>
    [CreateAssetMenu(fileName = "WeaponHitFxData", menuName = "Greedventory/Configs/WeaponHitFxData")]
    public class WeaponHitFxData : ScriptableObject
    {
    }
}
