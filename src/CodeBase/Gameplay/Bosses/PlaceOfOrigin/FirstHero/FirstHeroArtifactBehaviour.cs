/*
 * Holds an artifact object's id, animator and value label. Setting RolledValue writes the number
 * into the Value text before storing it, so Value must be assigned.
 */
using TMPro;
using UnityEngine;

namespace CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero
{
    public class FirstHeroArtifactBehaviour : MonoBehaviour
    {
        public FirstHeroArtifactId ArtifactId;
        public Animator Animator;
        public TextMeshPro Value;
        private int _rolledValue;

        public int RolledValue
        {
            get => _rolledValue;
            set
            {
                Value.text = value.ToString();
                _rolledValue = value;
            }
        }
    }
}
