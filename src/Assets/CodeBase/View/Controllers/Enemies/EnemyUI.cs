/*
 * Builds and drives the displays shown with an enemy: health, status effects, buildup, rage and
 * stamina. For a boss, the health bar lives on a screen-space canvas and supplies its own status
 * and buildup controllers. OnStart sets up the canvases and builds the bars one frame later.
 * Update then applies visibility from the static Visible flag, Game.UIHidden and the local hidden
 * state, places the bars once the sprite has a size, and writes the current HP into the health
 * bar. HideBars and ShowBars toggle the bar objects and remove or add the matching components on
 * the parent's minion entity.
 */
using Assets.CodeBase.Common;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Infrastructure;
using Assets.CodeBase.StaticData.Dialogs;
using Assets.CodeBase.View.UI.UIControls;
using CodeBase.Gameplay.BehaviourModules;
using CodeBase.View.UI.BuildupEffects;
using CodeBase.View.UI.StatusEffects;
using Common;
using Common.Extensions;
using Gameplay.Components;
using UnityEngine;

namespace Assets.CodeBase.View.Controllers.Enemies
{
    public class EnemyUI : EnemyDependant
    {
        /// <summary>
        /// Static, so it is shared by every enemy; each Update reads it, so one assignment shows or
        /// hides the UI of all enemies together.
        /// </summary>
        public static bool Visible;

        private StatBar _hpBar;
        private StatusEffectsController _statusDisplay;
        /// <summary>
        /// Bosses take this from BossBars in InitBuildupDisplay; for other enemies this class never
        /// assigns it, so it keeps whatever value the component was given.
        /// </summary>
        public BuildupEffectsController _buildupDisplay;
        private StatBar _rageBar;
        private StatBar _staminaBar;
        private BossBars _bossBars;

        public Canvas UICanvas;
        public Canvas ScreenSpaceCanvas;

        /// <summary>
        /// When set, InitHpBar calls SetSimpleView(false) on the new health bar.
        /// </summary>
        public bool SimpleViewForHpBar;
        /// <summary>
        /// Set once the bars are placed, so positioning runs only once; RefreshUIPositions clears
        /// it to make the next Update place them again.
        /// </summary>
        private bool _initialized;
        /// <summary>
        /// Set by HideBars and cleared by ShowBars; the Init methods also read it, so bars built
        /// while hidden start inactive and status and buildup are not put on the entity.
        /// </summary>
        private bool _hidden;

        private EnemyPackController EnemyPack => Game.EnemyPack;
        
        protected override void OnStart()
        {
            base.OnStart();
            
            // Only fills in a missing camera, so a camera already set on the canvas is kept.
            if(UICanvas.worldCamera == null)
                UICanvas.worldCamera = Game.Camera.UICamera;
            
            // Boss bars are drawn on the screen-space canvas, so it is switched on and given the
            // UI camera and sorting layer here.
            if(Monster.IsBoss)
            {
                ScreenSpaceCanvas.gameObject.SetActive(true);
                ScreenSpaceCanvas.worldCamera = Game.Camera.UICamera;
                ScreenSpaceCanvas.sortingLayerName = "UI";
            }

            // Bars are built one frame later, and the guard skips this if this object or its
            // parent was destroyed in the meantime. Until then every bar field is null, and the
            // null checks in Update let it run without them.
            Delay.OneFrame(() => {
                if (this.IsDestroyedOrNull() || Parent.IsDestroyedOrNull()) return;
                InitBars();
            });
        }

        public override void Update()
        {
            if(UICanvas)
            {
                UICanvas.gameObject.SetActive(Visible && !Game.UIHidden);
            }

            // Only the health bar and status display are toggled every frame; rage, stamina and
            // buildup change only through ShowBars and HideBars. Because _hidden is included,
            // Update cannot turn bars back on after HideBars.
            SetBarsVisible(Visible && !Game.UIHidden && !_hidden);
            InitializeBarPositions();
            RefreshHpBar();
        }

        public override void CleanUp()
        {
            base.CleanUp();
            // HideBars runs first, so the entity's bar components are removed before the bar
            // objects are destroyed.
            HideBars();
            if (_rageBar != null)
            {
                Destroy(_rageBar);
            }
            if (_staminaBar != null)
            {
                Destroy(_staminaBar);
            }  
            if (_statusDisplay != null)
            {
                Destroy(_statusDisplay);
            }
            if (_hpBar != null)
            {
                Destroy(_hpBar);
            }
            ScreenSpaceCanvas.SafeDeactivateGameObject();
        }
        public void HideBars()
        {
            _hpBar?.DeactivateGameObject();
            HideRageBar();
            HideStatusDisplay();
            HideStaminaBar();
            // Left set after cleanup, so a later Update keeps the bars off.
            _hidden = true;
            
            //BuildupDisplay acts as a controller, it's body is on canvas, so we don't need to deactivate it

            void HideRageBar()
            {
                if (_rageBar != null)
                {
                    _rageBar.DeactivateGameObject();
                    // Components are removed only while the entity is enabled; otherwise only the
                    // bar object is deactivated.
                    if (Parent.MinionEntity.IsSafeEnabled())
                    {
                        if (Parent.MinionEntity.hasRageBar)
                            Parent.MinionEntity.RemoveRageBar();
                    }
                }
            }
            
            void HideStatusDisplay()
            {
                if (_statusDisplay != null)
                {
                    _statusDisplay.DeactivateGameObject();

                    if(Parent.MinionEntity.IsSafeEnabled())
                    {
                        if (Parent.MinionEntity.hasStatusDisplay)
                            Parent.MinionEntity.RemoveStatusDisplay();
                    }
                }
            }
            
            void HideStaminaBar()
            {
                if (_staminaBar != null)
                {
                    _staminaBar.DeactivateGameObject();
                    if(Parent.MinionEntity.IsSafeEnabled())
                    {
                        if (Parent.MinionEntity.hasStaminaBar)
                            Parent.MinionEntity.RemoveStaminaBar();
                    }
                }
            }
        }

        public BossBars GetBossBars() => _bossBars;

        public void ShowBars()
        {
            _hidden = false;
            _hpBar?.ActivateGameObject();
            
            ShowStatusDisplay();
            // Buildup is only activated here; HideBars never deactivates it (see the note there).
            ShowBuildupDisplay();
            ShowRageBar();
            ShowStaminaBar();

            void ShowRageBar()
            {
                if (_rageBar != null)
                {
                    _rageBar.ActivateGameObject();
                    if (!Parent.MinionEntity.hasRageBar)
                    {
                        Parent.MinionEntity.AddRageBar(_rageBar);
                    }
                }
            }
            
            void ShowStaminaBar()
            {
                if (_staminaBar != null)
                {
                    _staminaBar.ActivateGameObject();
                    if (!Parent.MinionEntity.hasStaminaBar)
                    {
                        Parent.MinionEntity.AddStaminaBar(_staminaBar);
                    }
                }
            }

            void ShowStatusDisplay()
            {
                if (_statusDisplay != null)
                {
                    _statusDisplay.ActivateGameObject();
                    if (!Parent.MinionEntity.hasStatusDisplay)
                    {
                        Parent.MinionEntity.AddStatusDisplay(_statusDisplay);
                    }
                }
            }
        }

        private void ShowBuildupDisplay()
        {
            if (_buildupDisplay != null)
            {
                _buildupDisplay.ActivateGameObject();
                
                if (!Parent.MinionEntity.hasBuildupDisplay)
                {
                    Parent.MinionEntity.AddBuildupDisplay(_buildupDisplay);
                }
            }

        }

        /// <summary>
        /// Rebuilds only the bars that are missing, in the same order as InitBars. The rage bar is
        /// still built only when the entity has rage.
        /// </summary>
        public void ReInitializeBars()
        {
            if (_hpBar == null)
                InitHpBar();

            if (_statusDisplay == null)
                InitStatusDisplay();

            if (_buildupDisplay == null)
                InitBuildupDisplay();

            if (_rageBar == null)
                InitRageBar(Parent.MinionEntity.hasRage);

            if (_staminaBar == null)
                InitStaminaBar();
        }

        private void SetBarsVisible(bool value)
        {
            if (_hpBar != null) _hpBar.gameObject.SetActive(value);
            if (_statusDisplay != null) _statusDisplay.gameObject.SetActive(value);
        }

        private void SetUIPositionByMonsterSize()
        {
            // Places the bars 80 units above the top of the unscaled sprite, using half its
            // height. For example, a height of 120 gives y = 60 and the position (0, 140, 100).
            var y = Parent.Graphics.UnscaledSize.y / 2f;
            SetBarPositions(new Vector3(0, y + 80, 100));
        }

        private void InitBars()
        {
            // Order matters: for a boss, InitHpBar sets _bossBars, which InitStatusDisplay and
            // InitBuildupDisplay read.
            InitHpBar();
            InitStatusDisplay();
            InitBuildupDisplay();
            InitRageBar(Parent.MinionEntity.hasRage);
            InitStaminaBar();
        }

        private void InitHpBar()
        {
            // The prefab and the parent canvas both depend on whether the monster is a boss: the
            // regular bar goes on the world canvas and the boss bar on the screen-space canvas.
            _hpBar = Injected.Instantiate(RegularOfBossPrefab(), WorldOrScreenCanvas());

            if (Monster.IsBoss)
            {
                // The boss health-bar prefab must carry BossBars; its name label is filled from a
                // localized term keyed by the monster's TypeId.
                _bossBars = _hpBar.gameObject.GetComponent<BossBars>();
                _bossBars.SetName($"BossName/{Monster.TypeId}".LocalizeOrWarnAndUseTerm());
            }
                
            _hpBar.gameObject.name = "HpBar";
            _hpBar.gameObject.SetActive(!_hidden);
                
            _hpBar.transform.SetUnityZAndScale();

            if(SimpleViewForHpBar)
                _hpBar.SetSimpleView(false);

            StatBar RegularOfBossPrefab() => !Monster.IsBoss ? EnemyPack.HpBarPref : EnemyPack.BossHpBarPref;

            Transform WorldOrScreenCanvas() => !Monster.IsBoss ? UICanvas.transform : ScreenSpaceCanvas.transform;
        }

        private void InitStatusDisplay()
        {
            if (Monster.IsBoss)
            {
                _statusDisplay = _bossBars.StatusEffectsController;
            }
            else
            {
                _statusDisplay = Injected.Instantiate(EnemyPack.EnemyStatusEffectsPrefab, UICanvas.transform);
                _statusDisplay.transform.SetUnityZAndScale();
            }
            
            _statusDisplay.name = "StatusDisplay";
            _statusDisplay.gameObject.SetActive(!_hidden);

            if (!_hidden)
            {
                // Replace is used instead of Add, so calling this again through ReInitializeBars
                // overwrites an existing component instead of adding a second one.
                Parent.MinionEntity.ReplaceStatusDisplay(_statusDisplay);
            }
        }

        private void InitBuildupDisplay()
        {
            if (Monster.IsBoss)
            {
                _buildupDisplay = _bossBars.BuildupEffectsController;
            }

            if (!_hidden)
            {
                Parent.MinionEntity.ReplaceBuildupDisplay(_buildupDisplay);
            }
        }

        private void InitRageBar(bool when)
        {
            // Entities without rage get no rage bar, so _rageBar stays null and every later rage
            // step is skipped.
            if (!when) return;
            
            _rageBar = Injected.Instantiate(ResourceManager.Get<StatBar>("GUI/Prefabs/UI/RageBar"), UICanvas.transform);
            _rageBar.SetSimpleView(true);
            // Rage and stamina bars start inactive; ShowBars activates them.
            _rageBar.DeactivateGameObject();
            Parent.MinionEntity.ReplaceRageBar(_rageBar);
        }
        
        private void InitStaminaBar()
        {
            _staminaBar = Injected.Instantiate(ResourceManager.Get<StatBar>("GUI/Prefabs/UI/StaminaBar"), UICanvas.transform);
            _staminaBar.SetSimpleView(true);
            _staminaBar.DeactivateGameObject();
            Parent.MinionEntity.AddStaminaBar(_staminaBar);
        }
        
        /// <summary>
        /// Positioning waits until the health bar exists, a sprite is assigned and its unscaled
        /// height is positive; until then InitializeBarPositions retries every frame.
        /// </summary>
        private bool GraphicsIsReady() => _hpBar != null && Parent.Graphics.ActiveSprite != null && Parent.Graphics.UnscaledSize.y > 0;

        private void InitializeBarPositions()
        {
            if (_initialized || !GraphicsIsReady()) return;
            SetUIPositionByMonsterSize();
            _initialized = true;
        }

        private void SetBarPositions(Vector3 pos)
        {
            // For a boss, the health, status and buildup bars keep the BossBars layout; only rage
            // and stamina are moved.
            if (!Monster.IsBoss)
            {
                _hpBar.transform.localPosition = pos;
            }
            if(_statusDisplay != null && !Monster.IsBoss)
                _statusDisplay.transform.localPosition = pos.AddY(26);
            
            if(_buildupDisplay != null && !Monster.IsBoss)
                _buildupDisplay.transform.localPosition = pos.AddY(26);
            
            if(_rageBar != null)
                _rageBar.transform.localPosition = pos.AddY(-26);
            
            if(_staminaBar != null)
                _staminaBar.transform.localPosition = pos.AddY(-26);
        }

        /// <summary>
        /// Called every frame; it does nothing until InitHpBar has run.
        /// </summary>
        private void RefreshHpBar() => _hpBar?.SetValue(Monster.CurrentHpPercentage, Monster.CurrentHp, Monster.MaxHp.Effective);

        public void RefreshUIPositions()
        {
            _initialized = false;
        }
    }
}
