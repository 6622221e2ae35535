/*
 * Shows the death screen after the hero dies and revives the hero once the player clicks revive or
 * presses Return. Set fills in a tip, keeps the death animator, and places the uncle and text for
 * the turn direction scaled to the camera; Appear picks the animator variant from the death count.
 * A revive runs at most once: the game is re-saved first, then either a hard reload is entered for
 * a save point that asks for it, or a respawn request entity is created and a blackout plays
 * before the death animator and this screen are destroyed.
 */
using Assets.CodeBase.View.Components.Animation;
using Assets.CodeBase.View.Controllers;
using Assets.CodeBase.View.Controllers.Locations;
using Assets.Entitas;
using CodeBase.Gameplay.DeathTips;
using CodeBase.Infrastructure.States.GameStates;
using CodeBase.View.Controllers.Hero.Death;
using Common.Extensions;
using Data.Services;
using Infrastructure.States;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Zenject;
using Assets.CodeBase.Gameplay;
using Assets.CodeBase.Sound;
using Sound;
using Assets.CodeBase.Common.Extensions;

namespace CodeBase.View.Controllers.Hero
{
  public class DeathScreenController : ControllerBase
  {
    private readonly int _noAgainHash = Animator.StringToHash("NoAgain");
  
    public RectTransform Uncle;
    public RectTransform TextContainer;
    public Button BtnRevive;
    public Button BtnExit;
    public TextMeshProUGUI YouDiedText;
    public TextMeshProUGUI AgainText;
    public TextMeshProUGUI DeathTips;
    public TextMeshProUGUI DeathCounterText;

    public CanvasGroup Group;
    
    public Vector2 UnclePlusAppearancePosition;
    public Vector2 UncleMinusAppearancePosition;
    public Vector2 TextPlusAppearancePosition;
    public Vector2 TextMinusAppearancePosition;

    public LadderBlackout Blackout;
    public Animator Animator;

    /// <summary>
    /// Set on the first revive attempt and never reset, so later clicks or Return presses on this
    /// screen do nothing.
    /// </summary>
    private bool _reviveClicked;

    private Player _player;
    private LocationContainer _dungeon;
    private GameStateMachine _gameStateMachine;
    private DeathAnimator _deathAnimator;
    private DeathTipsService _deathTips;
    private ISoundService _soundService;
    private ISaveGameService _saveGameService;

    [Inject]
    private void Construct(Player player, LocationContainer dungeon, GameStateMachine gameStateMachine, DeathTipsService deathTips, ISaveGameService saveGameService, ISoundService soundService)
    {
      _player = player;
      _dungeon = dungeon;
      _deathTips = deathTips;
      _gameStateMachine = gameStateMachine;
      _soundService = soundService;
      _saveGameService = saveGameService;
    }

    protected override void OnAwake()
    {
      base.OnAwake();

      DeathCounterText.text = _player.Stats.DeathCount.ToString();
      BtnRevive.onClick.AddListener(OnReviveClick);

      // The blackout is bound to this screen's canvas group before Revive uses it to fade.
      Blackout.Set(Group);
    }

    public override void Update()
    {
      base.Update();

      // Return is a keyboard route to the same revive handler, so it goes through the same
      // one-shot guard as the button.
      if (Input.GetKeyUp(KeyCode.Return))
        OnReviveClick();
    }

    private void OnDestroy() =>
      BtnRevive.onClick.RemoveAllListeners();

    public DeathScreenController Set(DeathAnimator heroDeath, int appearanceTurnDirection)
    {
      DeathTips.text = _deathTips.GetTip();
      _deathAnimator = heroDeath;

      // Only a negative direction mirrors the uncle and moves both parts; zero or positive keeps
      // the inspector positions and unflipped scale.
      if (appearanceTurnDirection < 0)
      {
        Uncle.anchoredPosition = UncleMinusAppearancePosition;
        Uncle.localScale = new Vector3(-1, 1, 1);

        TextContainer.anchoredPosition = TextMinusAppearancePosition;
      }

      // Multiplying keeps any mirroring sign; with orthographic size 3.6 the scale is unchanged,
      // with 7.2 it halves, e.g. (-1,1,1) becomes (-0.5,0.5,0.5).
      Uncle.localScale *= 3.6f / Camera.main.orthographicSize;
    
      return this;
    }    

    /// <summary>
    /// True while the death count is 0 or 1, so the NoAgain flag is set only on a first death.
    /// </summary>
    public void Appear() =>
      Animator.SetBool(_noAgainHash, _player.Stats.DeathCount <= 1);

    private void OnReviveClick()
    {
      if (_reviveClicked)
        return;

      _reviveClicked = true;

      // The revive waits until the re-save completes, so respawn happens after the save is
      // written.
      _saveGameService.ReSave().Done(Revive);
    }

    private void Revive()
    {
      _soundService.SoundUI.Play(GeneralSoundClip.HeroResurrection);

      if (Player.Get.GameData.World.LastRespawnPointId.IsNullOrEmpty() == false)
      {
        SavePoint savePoint = _dungeon.FindSavePoint(Player.Get.GameData.World.LastRespawnPointId);

        // A missing save point, or one without the reload flag, falls through to the normal
        // in-place respawn below.
        if (savePoint != null && savePoint.ReloadSceneAfterDeath)
        {
          _gameStateMachine.Enter<HardReloadGameState>();
          return;
        }
      }

      CreateEntity.Empty().isPlayerRespawnRequest = true;

      _deathAnimator.Finish();
      // The fade to black and then the dissolve run in order; both objects are destroyed only in
      // the dissolve callback.
      Blackout.BlackOut(() => Blackout.Dissolve(() =>
      {
        if (_deathAnimator.IsDestroyedOrNull() == false)
          Destroy(_deathAnimator.gameObject);

        // The screen may already be gone by the time the dissolve finishes, so Destroy is skipped
        // then.
        if (this.IsDestroyedOrNull())
          return;

        Destroy(gameObject);
      }));
    }
  }
}
