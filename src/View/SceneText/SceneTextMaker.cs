/*
 * Shows pooled floating text: dialogue speech, damage numbers, combat notices, player messages and
 * object labels, drawn over world or screen points. Awake builds five object pools, each tied to
 * one prefab and one container. Every public method takes a text from a pool, sets it up through
 * the chained SceneTextExtensions setters, calls Show, and puts the text back into the same pool
 * when the returned promise resolves. Speech texts are also held in ActiveSpeeches between Show
 * and completion, so TrySkipSpeeches can fast-forward them. Shake markup added to messages is
 * handled by the shakeall and shakeallfalloff text effects.
 */
using System;
using System.Collections.Generic;
using Assets.CodeBase.Common;
using Assets.CodeBase.Infrastructure;
using Assets.CodeBase.View.Controllers.MainCamera;
using CodeBase.Settings;
using RSG;
using TMPro;
using UnityEngine;
using Zenject;
using Assets.CodeBase.Common.Extensions;
using UnityEngine.UI;
using static Mechanics.Element;
using static Assets.CodeBase.Common.Game;
using static Common.PromiseExtensions;
using static View.SceneText.SceneTextExtensions;

namespace View.SceneText
{
    public class SceneTextMaker: MonoBehaviour
    {
        public SceneText ScreenSpaceText;
        public SceneText WorldSpaceText;
        /// <summary>
        /// DamageText is cloned for ordinary hits and HeavyDamageText for critical or heavy hits;
        /// Damage picks between them.
        /// </summary>
        public SceneText DamageText;
        public SceneText HeavyDamageText;
        /// <summary>
        /// Cloned only for speeches that are given a followTransform.
        /// </summary>
        public SceneText FloatingSpeechText;
        /// <summary>
        /// ScreenSpaceContainer parents screen-space texts and is also the rectangle that
        /// WithScreenPosition converts screen points into; PlayerMessagePivot only supplies the
        /// anchored position for player messages.
        /// </summary>
        public RectTransform ScreenSpaceContainer;
        public RectTransform PlayerMessagePivot;

        /// <summary>
        /// The China variants are picked whenever IsChina() is true. The three damage sizes are
        /// chosen by PropertiesByHpLoss from the share of max HP lost.
        /// </summary>
        public int DialogFontSize = 32;
        public int DialogChinaFontSize = 24;
        public int DamageFontSize = 48;
        public int StrongDamageFontSize = 96;
        public int StrongestDamageFontSize = 128;
        public int CombatMessageFontSize = 48;
        public int CombatMessageChinaFontSize = 36;
        public int PlayerMessageFontSize = 64;
        public int ObjectMessageFontSize = 48;
        public int ObjectMessageChinaFontSize = 36;

        public Color CritColor = new Color32(255, 72, 0, 255);
        /// <summary>
        /// Full width of the random jitter. Screen offsets fall within ±RandomizePositionRange/2,
        /// which is ±30 units at 60. World offsets fall within ±0.15 horizontally and ±0.09
        /// vertically at 0.3.
        /// </summary>
        public float RandomizePositionRange = 60;
        public float WorldRandomizePositionRange = 0.3f;

        private ObjectPool<SceneText> ScreenSpacePool;
        private ObjectPool<SceneText> WorldSpacePool;
        private ObjectPool<SceneText> FloatingTextPool;
        private ObjectPool<SceneText> DamageTextPool;
        private ObjectPool<SceneText> HeavyDamageTextPool;
        
        /// <summary>
        /// Speeches currently on screen. Each is added before Show and removed once its promise
        /// resolves. TrySkipSpeeches reads the list.
        /// </summary>
        private List<SceneText> ActiveSpeeches = new();
        private CameraController _cameras;
        private DialogSettings _settings;
        /// <summary>
        /// Created at runtime in Awake. The world-space pool and the floating pool share the world
        /// container.
        /// </summary>
        private Transform _worldContainer;
        private Transform _damageContainer;
        private Transform _heavyDamageContainer;

        /// <summary>
        /// Zenject method injection. Only the dialog section of the settings is kept; it supplies
        /// DialogSpeed and HoldStatementTime.
        /// </summary>
        [Inject]
        private void Construct(CameraController cameras, ISettings settings)
        {
            _cameras = cameras;
            _settings = settings.Dialog;
        }

        /// <summary>
        /// The order matters: CreateWorldTextPool creates _worldContainer, which
        /// CreateFloatingTextPool uses as its parent, so the floating pool must be built second.
        /// </summary>
        private void Awake()
        {
            CreateScreenTextPool();
            CreateWorldTextPool();
            CreateFloatingTextPool();
            CreateDamageTextPool();
            CreateHeavyDamageTextPool();
        }

        /// <summary>
        /// Shows a dialogue line at worldPos and returns a promise that ends after the text has
        /// been unregistered and put back into its pool. Without followTransform the world-space
        /// pool is used and the text keeps its container parent. With a followTransform the
        /// floating pool is used and the text is reparented under it.
        /// </summary>
        public IPromise<SceneTextStatus> Speech(
            Vector2 worldPos, 
            string message, 
            float duration, 
            Color color, 
            bool useTypewriter = true, 
            Transform followTransform = null,
            string term = "-")
        {
            var pool = followTransform == null ? 
                WorldSpacePool : FloatingTextPool;
            var text = pool.Get();
            
            // The underlay is switched on for speech. The parent is set before the position, and
            // SetParent keeps the world position, so the final placement comes from
            // WithWorldPosition.
            text
                .WithMainCamera()
                .WithUnderley(true)
                .WithParent(followTransform, followTransform != null)
                .WithWorldPosition(worldPos, _cameras);
            
            // Registration comes before Show so that TrySkipSpeeches can reach the text while it
            // types. After Show completes, the two chained steps first unregister the text and
            // then release it.
            return text
                .WithFontSize(IsChina() ? DialogChinaFontSize : DialogFontSize)
                .RegisterSpeech(ActiveSpeeches)
                .Show(message, color, _settings.DialogSpeed, duration, useTypewriter, term)
                .ThenKeepResult(() => text.UnregisterSpeech(ActiveSpeeches))
                .ThenKeepResult(() => pool.Put(text));
        }

        public IPromise<SceneTextStatus> Shouting(
            Vector2 position,
            string text,
            float duration,
            Color color,
            string term = "-")
        {
            // Wraps the text in shakeall markup with strength 0.5, a 0.25 s start delay and a 1.3
            // s duration, then shows it as a world-space speech with no typewriter and no follow
            // target.
            var phrase = $"<shakeall a=0.5 sd=0.25 d=1.3>{text}";
            return Speech(position, phrase, duration, color, false, null, term);
        }

        /// <summary>
        /// Spawns a damage number near worldPosition and returns nothing, because the promise is
        /// finished with Done. A hit is heavy when it removes at least 15% of maxTargetHp. Critical
        /// or heavy hits use the heavy pool, stay 0.8 s instead of 0.3 s, and get the fading
        /// shakeallfalloff markup. The font size depends only on the HP share, so a small critical
        /// hit keeps DamageFontSize.
        /// </summary>
        public void Damage(
            Vector2 worldPosition, 
            float damage, 
            Mechanics.Element dmgElement, 
            float maxTargetHp, 
            bool critical, 
            bool targetIsHero)
        {
            if (UIHidden)
                return;

            Color color = FetchColor(dmgElement, critical, targetIsHero);
            // Rounded to a whole number, e.g. 12.6 is shown as "13".
            string damageMessage = damage.ToString("0");
            // With the default sizes: 50 damage against 100 max HP is a share of 0.5, giving 128
            // and heavy; 20 damage gives 96 and heavy; 10 damage gives 48 and not heavy.
            var (fontSize, heavyDamage) = PropertiesByHpLoss(damage, maxTargetHp);
            var pool = critical || heavyDamage 
                ? HeavyDamageTextPool
                : DamageTextPool;
            var text = pool.Get();
            float speakTime = critical || heavyDamage 
                ? 0.8f
                : 0.3f;
            // Strength 2, interval 0.05 s, start delay 0.05 s, duration 0.5 s.
            // ShakeAllFalloffBehaviourEffect fades this shake linearly to zero over the duration.
            if (critical || heavyDamage)
                damageMessage = $"<shakeallfalloff a=2.0 i=0.05 sd=0.05 d=0.5>{damageMessage}";
            
            text
                .WithFontSize(fontSize)
                .WithMainCamera()
                .WithWorldPosition(worldPosition + GetWorldRandomOffset(), _cameras)
                .Show(damageMessage, color, 1f, speakTime, false)
                .ThenKeepResult(() => pool.Put(text))
                .Done();
        }

        /// <summary>
        /// Chooses the combat font size by language and forwards the call to the overload below.
        /// </summary>
        public void CombatMessage(Vector2 position, string message, Color color, bool isWorldPos = false) =>
            CombatMessage(position, message, color, 
                IsChina()
                    ? CombatMessageChinaFontSize 
                    : CombatMessageFontSize,
                isWorldPos);

        /// <summary>
        /// position is a world point when isWorldPos is set and a screen point otherwise. Either
        /// way a random offset is added; for screen points it is horizontal only.
        /// </summary>
        public void CombatMessage(Vector2 position, string message, Color color, 
            int fontSize, bool isWorldPos = false)
        {
            if (UIHidden)
                return;
            
            ObjectPool<SceneText> pool = isWorldPos ? WorldSpacePool : ScreenSpacePool;
            var text = pool.Get();
            text.WithFontSize(fontSize);
            
            // World notices use the main camera with no underlay. Screen notices are converted
            // into ScreenSpaceContainer's local space.
            if (isWorldPos) 
                text
                    .WithMainCamera()
                    .WithUnderley(false)
                    .WithWorldPosition(position + GetWorldRandomOffset(), _cameras);
            else
                text
                    .WithScreenPosition(position + GetScreenRandomOffset(), 
                        ScreenSpaceContainer);
            
            text.Show(message, color, 1f, 0f, false).ThenKeepResult(() => pool.Put(text))
                .Done();
        }

        /// <summary>
        /// Uses PlayerMessageFontSize. The default duration of -1 makes the overload below fall
        /// back to HoldStatementTime.
        /// </summary>
        public void PlayerMessage(string message, Color color, float duration = -1f, 
            bool useTypewriter = true,
            bool shake = false,
            Sprite sprite = null, Vector2 spritePosition = default) =>
            PlayerMessage(message, color, duration, useTypewriter, shake, PlayerMessageFontSize, sprite, spritePosition);

        /// <summary>
        /// Shows a screen-space message at PlayerMessagePivot's anchored position, jittered only
        /// vertically by up to ±RandomizePositionRange/2. A duration of zero or less is replaced by
        /// the dialog HoldStatementTime. With shake set, the message gets horizontal-only shakeall
        /// markup that changes side every 0.03 s for 1.3 s.
        /// </summary>
        public void PlayerMessage(string message, Color color, float duration, 
            bool useTypewriter, 
            bool shake,
            int fontSize,
            Sprite sprite = null, Vector2 spritePosition = default)
        {
            if (UIHidden)
                return;

            SceneText text = ScreenSpacePool.Get();
            var pos = PlayerMessagePivot.anchoredPosition + GetScreenRandomOffset(false, true);
            if (shake)
                message = $"<shakeall a=0.5 i=0.03 d=1.3 xonly=true>{message}";
            text.WithFontSize(fontSize)
                .WithAnchoredPosition(pos)
                .Show(message, 
                    color, 1f, duration > 0 ? duration : _settings.HoldStatementTime, 
                    useTypewriter, sprite: sprite, spritePosition: spritePosition)
                .ThenKeepResult(() => ScreenSpacePool.Put(text)).Done();
        }

        /// <summary>
        /// Shows a typewritten label at a world point for HoldStatementTime. Unlike Damage,
        /// CombatMessage and PlayerMessage, it does not check UIHidden and adds no random offset.
        /// </summary>
        public void ObjectMessage(string message, Color color, Vector3 worldPos)
        {
            var text = WorldSpacePool.Get();
            text
                .WithMainCamera()
                .WithFontSize(IsChina() 
                    ? ObjectMessageChinaFontSize 
                    : ObjectMessageFontSize)
                .WithWorldPosition(worldPos, _cameras)
                .WithUnderley(false)
                .Show(message , color, 1, _settings.HoldStatementTime, true)
                .ThenKeepResult(() => WorldSpacePool.Put(text))
                .Done();
        }

        /// <summary>
        /// Works in two stages. If any active speech accepts TrySkipTypewriter, only that first one
        /// is advanced and the method returns. Skip is called on every active speech only when none
        /// of them accepts.
        /// </summary>
        public void TrySkipSpeeches()
        {
            foreach (var speech in ActiveSpeeches)
            {
                if (speech.TrySkipTypewriter())
                    return;
            }

            foreach (var speech in ActiveSpeeches)
            {
                speech.Skip();
            }
        }

        /// <summary>
        /// Compares the I2 Localization current language against one fixed name. The result picks
        /// the China font-size fields.
        /// </summary>
        public static bool IsChina() =>
            I2.Loc.LocalizationManager.CurrentLanguage == "中国人";

        /// <summary>
        /// x is on by default and y is off. Each enabled axis gets Random.Range(-0.5, 0.5) times
        /// RandomizePositionRange; each disabled axis gets 0.
        /// </summary>
        private Vector2 GetScreenRandomOffset(bool x = true, bool y = false) => 
            new(
                    x ? UnityEngine.Random.Range(-0.5f, 0.5f) * RandomizePositionRange : 0,
                    y ? UnityEngine.Random.Range(-0.5f, 0.5f) * RandomizePositionRange : 0
                );
        
        /// <summary>
        /// The horizontal spread is wider than the vertical one: ±0.5 and ±0.3 of
        /// WorldRandomizePositionRange.
        /// </summary>
        private Vector2 GetWorldRandomOffset() => 
            new(
                UnityEngine.Random.Range(-0.5f, 0.5f) * WorldRandomizePositionRange,
                UnityEngine.Random.Range(-0.3f, 0.3f) * WorldRandomizePositionRange);

        /// <summary>
        /// Returns the font size and whether the hit counts as heavy, based on damage / maxHp. A
        /// maxHp of 1 or less always gives the plain size, not heavy. Otherwise the thresholds are
        /// tested from the top: 0.4 or more first, then 0.15 or more.
        /// </summary>
        private (int fontSize, bool heavyDamage) PropertiesByHpLoss(
            float damage, 
            float maxHp)
        {
            var dmgLossPercent = damage / maxHp;
            if (maxHp <= 1)
                return (DamageFontSize, false);
            if (dmgLossPercent >= 0.4f)
                return (StrongestDamageFontSize, true);
            if (dmgLossPercent >= 0.15f)
                return (StrongDamageFontSize, true);

            return (DamageFontSize, false);
        }

        /// <summary>
        /// For elemental damage the element colour wins over the crit colour and the hero colour.
        /// Only Unknown damage looks at critical and targetIsHero.
        /// </summary>
        private Color FetchColor(Mechanics.Element dmgElement, bool critical, bool targetIsHero) =>
            dmgElement switch
            {
                Unknown => critical ? CritColor : targetIsHero ? Color.red : Color.white,
                Dark    => new Color32(153, 50, 204, 255),
                Fire    => new Color32(153, 0, 0, 255),
                Water   => new Color32(250, 155, 6, 255),
                Thunder => new Color32(250, 155, 6, 255),
                Ice     => new Color32(6, 236, 250, 255),
                Nature  => new Color32(48, 189, 4, 255),
                Poison  => Color.yellow,
                _       => Color.white
            };

        private Vector2 WorldToScreen(Vector2 worldPosition) => 
            _cameras.UICamera.WorldToScreenPoint(worldPosition);
        
        /// <summary>
        /// Each pool gets a factory that instantiates its prefab under its container, a count (3
        /// here), the container itself, and a callback that moves a text to a fixed distant point.
        /// Screen texts are moved by localPosition because they live inside the screen container.
        /// </summary>
        private void CreateScreenTextPool() => 
            ScreenSpacePool = new ObjectPool<SceneText>(
                () => Injected.Instantiate(ScreenSpaceText, ScreenSpaceContainer),
                3,
                ScreenSpaceContainer,
                t => t.gameObject.transform.localPosition = new Vector3(9999, 9999, 1));

        /// <summary>
        /// The world container is a new root object and must exist before CreateFloatingTextPool
        /// runs.
        /// </summary>
        private void CreateWorldTextPool()
        {
            _worldContainer = new GameObject("SceneText - World Container").transform;
            WorldSpacePool = new ObjectPool<SceneText>(
                () => Injected.Instantiate(WorldSpaceText, _worldContainer),
                5,
                _worldContainer,
                t => t.gameObject.transform.position = new Vector3(9999, 9999, -9999));
        }

        /// <summary>
        /// Uses the world container for its parent and a count of 1.
        /// </summary>
        private void CreateFloatingTextPool() => 
            FloatingTextPool = new ObjectPool<SceneText>(
                () => Injected.Instantiate(FloatingSpeechText, _worldContainer),
                1,
                _worldContainer,
                t => t.gameObject.transform.position = new Vector3(9999, 9999, -9999));

        /// <summary>
        /// Damage texts get their own root container, created here.
        /// </summary>
        private void CreateDamageTextPool()
        {
            _damageContainer = new GameObject("SceneText - Damage Container").transform;
            DamageTextPool = new ObjectPool<SceneText>(
                () => Injected.Instantiate(DamageText, _damageContainer),
                5,
                _damageContainer,
                t => t.gameObject.transform.position = new Vector3(9999, 9999, -9999));
        }
        
        /// <summary>
        /// Heavy damage texts get a separate root container from ordinary damage texts.
        /// </summary>
        private void CreateHeavyDamageTextPool()
        {
            _heavyDamageContainer = new GameObject("SceneText - Heavy Damage Container").transform;
            HeavyDamageTextPool = new ObjectPool<SceneText>(
                () => Injected.Instantiate(HeavyDamageText, _heavyDamageContainer)
                , 5,
                _heavyDamageContainer,
                t => t.gameObject.transform.position = new Vector3(9999, 9999, -9999));
        }
    }

    /// <summary>
    /// Each setter changes the given SceneText and returns the same instance, so calls chain as
    /// they do in SceneTextMaker.
    /// </summary>
    public static class SceneTextExtensions
    {
        /// <summary>
        /// Converts a screen point into the container's local space using Camera.main, then writes
        /// the result as the anchored position.
        /// </summary>
        public static SceneText WithScreenPosition(
            this SceneText sceneText, 
            Vector2 screenPosition, 
            RectTransform container)
        {
            RectTransformUtility.ScreenPointToLocalPointInRectangle(
                container, 
                screenPosition, 
                UnityEngine.Camera.main, 
                out var localPos);
            sceneText.RectTransform.anchoredPosition = localPos;
            return sceneText;
        }
        
        public static SceneText WithAnchoredPosition(
            this SceneText sceneText, 
            Vector2 anchoredPosition)
        {
            sceneText.RectTransform.anchoredPosition = anchoredPosition;
            return sceneText;
        }
        
        /// <summary>
        /// Places the text over a point in the main scene as seen through the UI camera. Before the
        /// conversion, y is shifted by the text's current world height times (0.5 - pivot.y). A
        /// pivot of 0.5 gives no shift, a pivot of 0 raises the point by half the height, and a
        /// pivot of 1 lowers it by half.
        /// </summary>
        public static SceneText WithWorldPosition(
            this SceneText sceneText, 
            Vector2 worldPosition,
            CameraController cameras)
        {
            var height = RectTransformHeight(sceneText);
            worldPosition.y += height * (0.5f - sceneText.Text.rectTransform.pivot.y);
            sceneText.RectTransform.position = cameras.UiPosition(worldPosition);
            return sceneText;
        }

        /// <summary>
        /// Projects the point to screen coordinates with the active camera, then back into the UI
        /// camera's world space, so UI content lands on the same pixel.
        /// </summary>
        public static Vector3 UiPosition(
            this CameraController cameras,
            Vector3 mainPosition)
        {
            Vector3 screenPos = cameras.ActiveCamera.WorldToScreenPoint(mainPosition);
            return cameras.UICamera.ScreenToWorldPoint(screenPos);
        }
        
        /// <summary>
        /// GetWorldCorners fills bottom-left, top-left, top-right, bottom-right, so corner 2's y
        /// minus corner 0's y is the height.
        /// </summary>
        private static float RectTransformHeight(SceneText sceneText)
        {
            var corners = new Vector3[4];
            sceneText.RectTransform.GetWorldCorners(corners);
            return corners[2].y - corners[0].y;
        }

        /// <summary>
        /// A text with no underlay child accepts the call and does nothing.
        /// </summary>
        public static SceneText WithUnderley(this SceneText sceneText, bool underlay)
        {
            if (sceneText.SceneTextUnderlay != null)
                sceneText.SceneTextUnderlay.gameObject.SetActive(underlay);
            
            return sceneText;
        }

        public static SceneText WithFontSize(this SceneText sceneText, int fontSize)
        {
            sceneText.Text.fontSize = fontSize;
            return sceneText;
        }

        public static SceneText WithFontWeight(this SceneText sceneText, FontWeight weight)
        {
            sceneText.Text.fontWeight = weight;
            return sceneText;
        }

        public static SceneText WithMainCamera(this SceneText sceneText)
        {
            sceneText.Canvas.worldCamera = UnityEngine.Camera.main;
            return sceneText;
        }

        /// <summary>
        /// With when set to false the current parent is kept, so callers can leave this step in the
        /// chain unconditionally.
        /// </summary>
        public static SceneText WithParent(this SceneText sceneText, Transform parent, bool when = true)
        {
            if (!when)
                return sceneText;
            
            sceneText.transform.SetParent(parent);
            return sceneText;
        }

        /// <summary>
        /// These are plain List operations. A text registered twice needs two removals, and
        /// removing a text that is not in the list changes nothing.
        /// </summary>
        public static SceneText RegisterSpeech(this SceneText sceneText, List<SceneText> register)
        {
            register.Add(sceneText);
            return sceneText;
        }
        
        public static SceneText UnregisterSpeech(this SceneText sceneText, List<SceneText> register)
        {
            register.Remove(sceneText);
            return sceneText;
        }
    }
}
