/*
 * Shows the combat cursor while the battle has hits available and animates it for attacks and
 * charged attacks. Process fills the cursor data with the sprite ActiveFx is showing, or with
 * Combat when ActiveFx shows nothing. OnAttack flashes the first active sprite and schedules
 * RestoreCursor. OnChargeStarted plays the ActiveFx animation, shakes the cursor renderer and
 * stops any pending restore; ReleaseCharge then stops the shake and restores. Enchant, next-hit
 * and reversal effects are child objects that are switched on and off alongside.
 */
using System.Collections.Generic;
using System.Linq;
using Common;
using Assets.CodeBase.View.Components;
using Assets.CodeBase.View.Controllers;
using CodeBase.View.Controllers.Hero;
using CodeBase.View.UI.Cursor;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using Mechanics;
using UnityEngine;
using UnityEngine.Serialization;
using Zenject;
using View.Components.VisualFx;

namespace View.UI.Cursor.Processors
{
    public class CombatCursorProcessor : MonoBehaviour, ICursorProcessor
    {
        [FormerlySerializedAs("CursorChargeFx")]
        public SpriteFX ActiveFx;
        public VisualFx TimingHintFx;
        public int PriorityValue = 50;
        public Sprite Combat;
        public List<EnchantFx> EnchantFxs;
        public GameObject NextHitModifierFx;
        public GameObject ReversalChargeFx;
        public SpriteRenderer ChargeHintRenderer;

        private Battle _battle;
        private Assets.CodeBase.View.UI.Cursor _cursor;
        private bool _charging;
        private Coroutine _restoreCoroutine;
        private SpriteRenderer ActiveFxRenderer => ActiveFx.SpriteRenderer;
        private TweenerCore<Vector3, Vector3[], Vector3ArrayOptions> _shake;
        private Dictionary<Element, EnchantFx> _enchants;

        public int Priority => PriorityValue;

        public List<ParticleSystemRenderer> EnchantRenderers { get; set; }
        public ParticleSystemRenderer NextHitModifierRenderer { get; set; }
        public ParticleSystemRenderer ReversalChargeRenderer { get; set; }

        [Inject]
        private void Construct(Battle battle, Assets.CodeBase.View.UI.Cursor cursor)
        {
            _cursor = cursor;
            _battle = battle;
        }

        private void Awake()
        {
            // ToDictionary throws if two EnchantFxs share an Element, so each element may appear
            // only once in the list.
            _enchants = EnchantFxs.ToDictionary(x => x.Element, x => x);
            // The renderer list follows EnchantFxs order; each entry is the first
            // ParticleSystemRenderer under that effect, or null if it has none.
            EnchantRenderers = EnchantFxs.Select(x => x.GameObject.GetComponentInChildren<ParticleSystemRenderer>()).ToList();
            NextHitModifierRenderer = NextHitModifierFx.GetComponentInChildren<ParticleSystemRenderer>();
            ReversalChargeRenderer = ReversalChargeFx.GetComponentInChildren<ParticleSystemRenderer>();
        }

        public void OnAttack()
        {
            // A non-null _restoreCoroutine means a restore is still pending; further attacks are
            // ignored until RestoreCursor clears it.
            if (_restoreCoroutine != null)
                return;

            ActiveFx.SpriteRenderer.sprite = ActiveFx.OnSprites[0];

            // The returned coroutine is kept so that OnChargeStarted can stop it.
            _restoreCoroutine = Delay.WithCoroutineFor(0.25f, this, RestoreCursor);
        }

        public void PlayChargeHint() =>
            DOTween.Restart(ChargeHintRenderer.gameObject, "chargeHint", true);

        public void PlayTimingHint() =>
            TimingHintFx.Play();

        public void CancelTimingHint() =>
            TimingHintFx.Terminate(false, false);

        public void UpdateGraphics(CursorGraphicsConfig graphicsConfig)
        {
            Combat = graphicsConfig.CombatSprite;
            ActiveFx.OnSprites = graphicsConfig.ActiveSprites;
        }

        public void OnChargeStarted()
        {
            if (_charging)
                return;

            PlayAttackCursor();
            // The hint shows the last sprite of OnSprites, so OnSprites must be non-empty here.
            ChargeHintRenderer.sprite = ActiveFx.OnSprites[ActiveFx.OnSprites.Length - 1];

            // Stops a pending restore so it cannot blank the charge animation part-way;
            // _restoreCoroutine stays set until ReleaseCharge runs RestoreCursor.
            DiscardRestoreTimer();
            StartShaking();
            _charging = true;
        }

        public void ReleaseCharge()
        {
            if (!_charging)
                return;

            // Complete ends the 999-second shake at once.
            _shake?.Complete();
            _charging = false;
            RestoreCursor();
        }

        private void PlayAttackCursor()
        {
            ActiveFx.LeaveLastFrame = true;
            ActiveFx.FPS = 40;
            ActiveFx.Play();
        }

        private void RestoreCursor()
        {
            // Clears the pending marker first so OnAttack accepts the next attack, then blanks the
            // ActiveFx sprite, which makes Process fall back to Combat.
            _restoreCoroutine = null;
            ActiveFx.Terminate(false, false);
            ActiveFx.SpriteRenderer.sprite = null;
        }

        public bool Process(NativeCursorData nativeCursorData, CustomCursorData cursorData)
        {
            // Returns false without touching the data when no hits are available.
            if (!_battle.HitsAvailable())
                return false;

            nativeCursorData.Visibility = false;
            cursorData.Visibility = true;
            cursorData.Scale = new Vector3(2, 2, 1);
            // Sets scale 2 on x and y; the sprite follows ActiveFx frame by frame while its
            // animation plays.
            cursorData.Sprite = ActiveFxRenderer.sprite == null ? Combat : ActiveFxRenderer.sprite;
            cursorData.EnchantVisibility = true;
            return true;
        }

        public void EnableEnchant(Element element)
        {
            // Every effect is switched off first, so at most one listed enchant shows; an element
            // with no entry leaves them all off.
            DisableEnchant();

            if (_enchants.TryGetValue(element, out EnchantFx fx)) 
                fx.Activate();
        }

        public void DisableEnchant()
        {
            for (var i = 0; i < EnchantFxs.Count; i++)
                EnchantFxs[i].Deactivate();
        }

        public void EnableNextHitModifier() =>
            NextHitModifierFx.gameObject.SetActive(true);

        public void DisableNextHitModifier() 
            =>NextHitModifierFx.gameObject.SetActive(false);

        public void SetReversalChargeVisible(bool visible) =>
            ReversalChargeFx.gameObject.SetActive(visible);

        private void DiscardRestoreTimer()
        {
            if (_restoreCoroutine != null)
                StopCoroutine(_restoreCoroutine);
        }

        /// <summary>
        /// Shakes the cursor renderer's local position for 999 seconds with strength 0.02, vibrato
        /// 10 and randomness 90, leaving z untouched and fading out; ReleaseCharge completes the
        /// shake.
        /// </summary>
        private void StartShaking() =>
            _shake = DOTween.Shake(
                () => _cursor.Renderer.transform.localPosition,
                value => _cursor.Renderer.transform.localPosition = value,
                999.0f,
                0.02f,
                10,
                90,
                true,
                true);
    }
}
