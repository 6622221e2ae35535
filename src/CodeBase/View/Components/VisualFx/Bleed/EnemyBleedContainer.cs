/*
 * Blood-flow overlay attached to an enemy: on start it binds the flow effect to the enemy's
 * NailedTransform and sprite scale and fades the material's _Alpha in from 0 over half a second;
 * each frame it copies the enemy's active sprite into its own renderer.
 */
using UnityEngine;
using CodeBase.Gameplay.BehaviourModules;
using Assets.CodeBase.Common.Extensions;
using View.Controllers;

namespace CodeBase.View.Components.VisualFx.Bleed
{
    public class EnemyBleedContainer : EnemyDependant
    {
        private const float MaxAlpha = 1.5f;
        private static readonly int AlphaParam = Shader.PropertyToID("_Alpha");
        public ControlPosToMaterial BloodFlowPosToMaterial;
        public SpriteRenderer BloodFlowSpriteRenderer;


        protected override void OnStart()
        {
            base.OnStart();
            // Without a Parent the binding is skipped, but the fade still runs.
            if (Parent)
            {
                BloodFlowPosToMaterial.ControlTransform = Parent.NailedTransform;
                BloodFlowPosToMaterial.Scale(Graphics.SrEnemy.transform.localScale);
            }

            LeanTween.value(gameObject, (float v) => { BloodFlowSpriteRenderer.material.SetFloat(AlphaParam, v); }, 0f,
                MaxAlpha, 0.5f);
        }

        public override void Update()
        {
            base.Update();
            if (Parent)
            {
                BloodFlowSpriteRenderer.sprite = Graphics.ActiveSprite;
            }
        }
    }
}
