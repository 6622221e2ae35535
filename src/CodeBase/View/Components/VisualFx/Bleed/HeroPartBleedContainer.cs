/*
 * Blood-flow overlay for one doll part of the hero. Zenject injects the HeroController into
 * Construct, which binds the flow effect to the hero's nailed FX parent and finds the part
 * controller whose Part equals DollPart. OnStart fades the material's _Alpha in over half a
 * second, and Update mirrors that part's sprite and pauses the flow while the hero walks.
 */
using Assets.CodeBase.View.Components.Animation.Doll;
using Assets.CodeBase.View.Controllers;
using CodeBase.View.Controllers.Hero;
using UnityEngine;
using Zenject;
using View.Controllers;

namespace CodeBase.View.Components.VisualFx.Bleed
{
    public class HeroPartBleedContainer : ControllerBase
    {
        private const float MaxAlpha = 1.5f;
        private static readonly int AlphaParam = Shader.PropertyToID("_Alpha");
        private HeroController _hero;
        public ControlPosToMaterial BloodFlowPosToMaterial;
        public SpriteRenderer BloodFlowSpriteRenderer;
        public DollPart DollPart;
        private DollPartController _partController;


        [Inject]
        public void Construct(HeroController hero)
        {
            _hero = hero;
            if (_hero)
            {
                BloodFlowPosToMaterial.ControlTransform = _hero.NailedFxParent();
                // The loop has no break: if several parts match, the last one wins; with none,
                // _partController stays null and Update skips the sprite copy.
                for (int i = 0; i < _hero.Conductor.Parts.Length; i++)
                {
                    if (_hero.Conductor.Parts[i].Part == DollPart)
                    {
                        _partController = _hero.Conductor.Parts[i];
                    }
                }
            }
        }

        protected override void OnStart()
        {
            base.OnStart();
            LeanTween.value(gameObject, (float v) => { BloodFlowSpriteRenderer.material.SetFloat(AlphaParam, v); }, 0f,
                MaxAlpha, 0.5f);
        }

        public override void Update()
        {
            base.Update();
            if (_partController)
            {
                BloodFlowSpriteRenderer.sprite = _partController.SpriteRenderer.sprite;
            }

            BloodFlowPosToMaterial.Paused = _hero.Conductor.IsWalking;
        }
    }
}
