/*
 * Recolours the dice's main edge to match each new dice value. Awake subscribes to the roller and
 * hides this object. On every value change, the handler looks up the ramp texture configured for
 * the value's element and sets it as the edge material's _Ramp.
 */
using System.Linq;
using Assets.CodeBase.Common.Extensions;
using Mechanics;
using UnityEngine;

namespace CodeBase.Gameplay.BehaviourModules.Objects.Puzzles
{
    public class DiceSolutionMainEdge : MonoBehaviour
    {
        public DiceSolutionRoller Roller;
        public Renderer EdgeRenderer;
        
        [SerializeField] private RampByElement[] _ramps;
        private static readonly int RampTex = Shader.PropertyToID("_Ramp");

        [System.Serializable]
        private class RampByElement
        {
            public Element Element;
            public Texture2D Ramp;
        }
        
        private void Awake()
        {
            Roller.OnDiceValueChanged += OnDiceValueChanged;
            // The subscription is made before hiding, so the ramp keeps updating while the object
            // is inactive.
            this.DeactivateGameObject();
        }

        private void OnDiceValueChanged(int value, Element element)
        {
            // The first entry with a matching element wins; an element with no entry logs an error
            // and keeps the current ramp.
            RampByElement rampByElement = _ramps.FirstOrDefault(r => r.Element == element);

            if (rampByElement == null)
            {
                Debug.LogError($"Ramp not found for element {element}");
                return;
            }
            
            EdgeRenderer.material.SetTexture(RampTex, rampByElement.Ramp);
        }

        private void OnDestroy()
        {
            Roller.OnDiceValueChanged -= OnDiceValueChanged;
        }
    }
}
