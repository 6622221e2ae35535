/*
 * Shared values for gameplay tuning, physics layer names, tag names, sorting-layer names, UI
 * depths and color palettes, grouped into static holder classes that keep no state of their own.
 * The const members are baked into each caller at compile time. The static readonly members (the
 * save path, the screen rect and the colors) are computed once, when their class is first touched.
 * String names are only checked at run time, so renaming a layer, tag or sorting layer in the
 * Unity project settings without updating the matching constant is not caught by the compiler.
 */
using UnityEngine;

namespace Assets.CodeBase.Common
{
  public class GameplayConstants
  {
    public const int GridCellSize = 40;
    public const int LocalMapCellSize = 25;
    public const int PixelPerUnit = 100;
    public const float LocalMapScale = 2f;
    /// <summary>
    /// Read from Application.dataPath once, when the class is first initialized; every later read
    /// returns that same string.
    /// </summary>
    public static readonly string SaveGamePath = Application.dataPath;
    /// <summary>
    /// Built from Screen.width and Screen.height when the class is initialized, so it keeps that
    /// first size even if the resolution or window size changes later.
    /// </summary>
    public static readonly Rect ScreenRect = new Rect(0, 0, Screen.width, Screen.height);
    public const float BasicEnemyArmor = 0;
    /// <summary>
    /// Hold time for a strong hit in seconds; the WithActiveSkill variant below is shorter, .25
    /// versus .43.
    /// </summary>
    public const float StrongHitChargeSeconds = .43f;
    public const float StrongHitChargeWithActiveSkillSeconds = .25f;
    public const float ToughEnemyLightDamageModifier = .3f;
    public const float HoldingSkillStaminaThreshold = 1f;
    public const float ShieldRepellDurationSeconds = .2f;
    /// <summary>
    /// A parry window of 0.08 seconds, shorter than the 0.2 second shield repel window above.
    /// </summary>
    public const float ParryDurationSeconds = .08f;
    public const float ParrySpamFactor = 1f;
    public const float SwiftnessBase = 1F;
    public const float BaseAttackSpeed = 0.313f;
    public const float OrthographicSize = 3.6f;
    public const string DefaultHitPath = "Visuals/Fx/Blood/defaultHitImpact";
    public const float StatusBuildupMax = 100f;
  }

  /// <summary>
  /// Physics layer names as strings; the spawn and stop zones compare colliders against them
  /// through IsOfLayer, for example PlayerTrigger.
  /// </summary>
  public class Layers
  {
    public const string FloorLayer = "Floor";
    public const string DefaultLayer = "Default";
    public const string FloorHitLayer = "FloorHit";
    public const string PlayerLayer = "Player";
    public const string PlayerTrigger = "PlayerTrigger";
    public const string PlayerShieldLayer = "PlayerShield";
    public const string EnemyLayer = "Enemy";
    public const string EnemyProjectileLayer = "EnemyProjectile";
    public const string EnemyIgnoreBlockLayer = "EnemyIgnoreBlock";
    public const string PlayerProjectile = "PlayerProjectile";
    public const string Hittable = "Hittable";
    public const string MovementBlock = "MovementBlock";
    public const string TrapBlock = "TrapBlock";
    public const string HurtBox = "HurtBox";
    public const string PlayerHead = "PlayerHead";
    public const string CameraBoundaries = "CameraBoundaries";
    public const string Objects = "Objects";
  }

  /// <summary>
  /// Tag names; each value is the same text as its field name.
  /// </summary>
  public class Tags
  {
    public const string HeroTormentressFightPosition = "HeroTormentressFightPosition";
    public const string Bootstrapper = "Bootstrapper";
    public const string HangedObject = "HangedObject";
    public const string GhostShipParent = "GhostShipParent";
    public const string PaperDragonWound = "PaperDragonWound";
    public const string WitchhunterFirstAppearanceOutro = "WitchhunterFirstAppearanceOutro";
  }

  /// <summary>
  /// Gem quality names; each value is the same text as its field name.
  /// </summary>
  public class GemQualities
  {
    public const string Chipped ="Chipped";
    public const string Shattered = "Shattered";
    public const string Flawed = "Flawed";
    public const string Normal = "Normal";
    public const string Flawless = "Flawless";
    public const string Perfect = "Perfect";
  }

  /// <summary>
  /// Rich-text colors as strings, either named colors or hex codes; Gold and Rare are both
  /// "yellow", and Magical and Unique use the same components as RarityColors.Magical and
  /// RarityColors.Unique.
  /// </summary>
  public class LabelColor
  {
    public const string Gold = "yellow";
    public const string Normal = "white";
    public const string Magical = "#0066CC";
    public const string Rare = "yellow";
    public const string Unique = "#6600CC";
  }

  public class Colors
  {
    /// <summary>
    /// White with zero alpha, unlike Color.clear, which is black with zero alpha.
    /// </summary>
    public static readonly Color Transparent = new Color(1F, 1F, 1F, 0F);
    /// <summary>
    /// Color32 components are bytes from 0 to 255 and convert implicitly to Color on assignment.
    /// </summary>
    public static readonly Color Crimson = new Color32(177, 0, 0, 255);
    public static readonly Color GoldColor = new Color32(216, 136, 1, 255);
    public static readonly Color Cornflowerblue = new Color32(100, 149, 237, 255);
    public static readonly Color Tomato = new Color32(255, 99, 71, 255);
    public static readonly Color LightGreen = new Color32(86, 130, 3, 255);
    public static readonly Color Darkorchid = new Color32(153, 50, 204, 255);
  }

  public class RarityColors
  {
    public static readonly Color Normal = Color.white;
    public static readonly Color Magical = new Color32(0x00, 0x66, 0xCC, 0xFF);
    public static readonly Color Rare = Color.yellow;
    public static readonly Color Unique = new Color32(0x66, 0x00, 0xCC, 0xFF);
    /// <summary>
    /// Same components as Colors.GoldColor.
    /// </summary>
    public static readonly Color Legendary = new Color32(216, 136, 1, 255);
  }

  /// <summary>
  /// Integer depths for GUI drawing. Several entries share a value: Equipment, MonsterPortret and
  /// MenuActive are all 1, and Dialog and Menu are both -3, so depth alone cannot order those
  /// against each other.
  /// </summary>
  public class GUIDepthLayers
  {
    public const int Topmost = -35;
    public const int City = -30;
    public const int Backgroud = 10;
    public const int Inventory = -21;
    public const int Equipment = 1;
    public const int MonsterPortret = 1;
    public const int Dialog = -3;
    public const int MenuActive = 1;
    public const int Menu = -3;
    public const int Hidden = 11;
  }

  /// <summary>
  /// Sorting layer names as strings; their draw order comes from the project's sorting layer list,
  /// not from the order declared here.
  /// </summary>
  public class SortingLayers
  {
    public const string BackgroundParallax = "Background Parallax";
    public const string BackgroundEnvironment = "Background Environment";
    public const string BackgroundObjects = "Background Objects";
    public const string BackgroundFx = "Background Fx";
    public const string Default = "Default";
    public const string Monsters0 = "Monsters0";
    public const string Monsters1 = "Monsters1";
    public const string MonstersFx1 = "MonstersFx1";
    public const string Monsters2 = "Monsters2";
    public const string MonstersFx2 = "MonstersFx2";
    public const string Monsters3 = "Monsters3";
    public const string MonstersFx3 = "MonstersFx3";
    public const string Monsters4 = "Monsters4";
    public const string MonstersFx4 = "MonstersFx4";
    public const string Monsters5 = "Monsters5";
    public const string MonstersFx5 = "MonstersFx5";
    public const string MonstersForeground1 = "MonstersForeground1";
    public const string MonstersFxForeground1 = "MonstersFxForeground1";
    public const string MonstersForeground2 = "MonstersForeground2";
    public const string MonstersFxForeground2 = "MonstersFxForeground2";
    public const string Hero = "Hero";
    public const string Map = "Map";
    public const string Projectile = "Projectile";
    public const string ForegroundFx = "Foreground Fx";
    public const string ActorFx = "Actor Fx";
    public const string ForegroundObjects = "Foreground Objects";
    public const string ForegroundDecor = "Foreground Decor";
    public const string HitImpacts = "Hit Impacts";
    public const string Hits = "Hits";
    public const string Overlay = "Overlay";
    public const string UI = "UI";
  }
}
