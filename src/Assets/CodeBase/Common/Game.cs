/*
 * Holds the game's controllers and services in static fields, so any code can reach them as
 * Game.X. The constructor receives 19 of them and assigns each one, then creates a fresh
 * CompositeDisposable. Subscriptions added to that container, as Tick.After does, live until
 * Dispose. Dispose clears the dialog flag, disposes and nulls the container, and destroys the
 * Delay instance. The other static fields are not cleared by Dispose, so they keep their instances
 * until the next Game is constructed.
 */
using Assets.CodeBase.Gameplay.Cooldowns;
using Assets.CodeBase.Infrastructure;
using Assets.CodeBase.Infrastructure.Identifiers;
using Assets.CodeBase.Infrastructure.TimeService;
using Assets.CodeBase.Sound;
using Assets.CodeBase.View.Controllers;
using Assets.CodeBase.View.Controllers.Enemies;
using Assets.CodeBase.View.Controllers.Gear;
using Assets.CodeBase.View.Controllers.Locations;
using Assets.CodeBase.View.Controllers.MainCamera;
using Assets.CodeBase.View.Controllers.Menu;
using Assets.CodeBase.View.Controllers.StageDialogs;
using Assets.CodeBase.View.Core.Selection;
using Assets.CodeBase.View.Fx;
using CodeBase.View.Controllers.Hero;
using CodeBase.View.Core.Tooltip;
using UniRx;
using View;
using View.Controllers.HoldingSkills;
using View.SceneText;

namespace Assets.CodeBase.Common
{
  public class Game : System.IDisposable
  {
    public static Selected Selected;
    /// <summary>
    /// HasActivePopup and UIHidden are not set by the constructor and not reset by Dispose.
    /// </summary>
    public static bool HasActivePopup;
    public static bool HasActiveDialog;
    /// <summary>
    /// Replaced on each construction and set to null by Dispose, so adding subscriptions to it
    /// needs a live Game.
    /// </summary>
    public static CompositeDisposable CompositeDisposable;

    public static GearController Gear;
    public static LocationContainer Location;
    public static HeroController Hero;
    public static EnemyPackController EnemyPack;
    public static Blood Blood;
    public static MenuController Menu;
    public static Battle Battle;
    public static CameraController Camera;
    public static CursorShield CursorShield;
    public static SceneTextMaker SceneTextMaker;

    public static ICooldownArbiter Cooldowns;
    public static IFxService Fx;
    public static Tooltips Tooltips;
    public static ISoundService Sound;
    public static ITime Time;
    public static ImpDialogController DialogImp;
    public static IIdentifierService Identifiers;
    public static HudContainer Hud;
    public static ICoroutineRunner CoroutineRunner;

    public static bool UIHidden { get; set; }

    public Game(ISoundService sound, ITime time, IIdentifierService identifiers, ICooldownArbiter cooldowns, IFxService fxService,
      ICoroutineRunner coroutineRunner, CameraController camera, HudContainer hud, SceneTextMaker sceneTextMaker, GearController gear, Tooltips tooltips,
      Selected selected, Battle battle, Blood blood, LocationContainer location, HeroController hero, ImpDialogController imp, MenuController menu, EnemyPackController enemyPack)
    {
      // Each Game gets its own container, so subscriptions from an earlier session are not carried
      // into this one.
      CompositeDisposable = new CompositeDisposable();
      Sound = sound;
      Time = time;
      Identifiers = identifiers;
      Cooldowns = cooldowns;
      Fx = fxService;
      CoroutineRunner = coroutineRunner;
      Camera = camera;
      Hud = hud;
      SceneTextMaker = sceneTextMaker;
      Gear = gear;
      Tooltips = tooltips;
      Selected = selected;
      Location = location;
      Battle = battle;
      EnemyPack = enemyPack;
      Blood = blood;
      Hero = hero;
      Menu = menu;
      DialogImp = imp;
    }

    public void Dispose()
    {
      // Only this flag is reset; HasActivePopup and UIHidden keep their values.
      HasActiveDialog = false;
      // Ends every subscription added with AddTo, including all timers started by Tick.After.
      CompositeDisposable.Dispose();
      CompositeDisposable = null;
      global::Common.Delay.DestroyInstance();
    }
  }
}
