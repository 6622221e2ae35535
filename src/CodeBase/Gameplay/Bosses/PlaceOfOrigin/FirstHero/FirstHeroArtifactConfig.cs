/*
 * Asset holding one first hero artifact's prefabs, durability start and step, and effect value
 * range. FirstHeroArtifacts indexes these assets by ArtifactId, and FirstHeroAvatar multiplies
 * EffectValueChange by EffectValueMax.
 */
using Sirenix.OdinInspector;
using UnityEngine;

namespace CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero
{
    [CreateAssetMenu(menuName = "Greedventory/FirstHeroArtifactConfig", fileName = "firstHeroArtifactConfig")]
    public class FirstHeroArtifactConfig : SerializedScriptableObject
    {
        public FirstHeroArtifactId ArtifactId;
        public FirstHeroArtifactBehaviour OnHeroPrefab;
        public FirstHeroArtifactBehaviour ResolvingPrefab;
        public float EffectValueMin;
        public float MaxDurability = 10;
        public float DurabilityStepBase = 1f;
        public float EffectValueChange = 0.05f;
        public float EffectValueMax = 1f;
    }
}
