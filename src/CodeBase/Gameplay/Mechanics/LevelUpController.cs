/*
 * Drives one level-up session. Points added to or removed from strength, agility and vitality are
 * priced through LevelUpPrice and paid from a local gold budget copied from the inventory.
 * LevelUpService tracks the pending stat changes and the resulting level, while this controller
 * only spends or refunds the budget. Start and Apply both reset the service and recopy the gold,
 * so injection through Construct must happen before Start.
 */
using Assets.CodeBase.Sound;
using Assets.CodeBase.StaticData.Dialogs;
using Mechanics;
using Sound;
using UnityEngine;
using View.Controllers.Items;
using View.SceneText;
using Zenject;

namespace CodeBase.Gameplay.Mechanics
{
  public class LevelUpController : MonoBehaviour
  {
    /// <summary>
    /// Pending change for each stat in this session; it reads zero while the service has not been
    /// injected.
    /// </summary>
    public int DiffStrength => _levelUpService?.StatChanged(StatsMain.Strength) ?? 0;
    public int DiffAgility => _levelUpService?.StatChanged(StatsMain.Agility) ?? 0;
    public int DiffVitality => _levelUpService?.StatChanged(StatsMain.Vitality) ?? 0;
    public int LeftGold => _leftGold;
    public int NewLevel => _levelUpService?.NewLevel() ?? 1;
    /// <summary>
    /// Same figure IncreaseStat would charge for the next point right now.
    /// </summary>
    public int NextPrice => _levelUpPrice.Price(NewLevel + 1);

    private Inventory _inventory;
    private LevelUpService _levelUpService;
    private readonly LevelUpPrice _levelUpPrice = new LevelUpPrice();
    
    private SceneTextMaker _textMaker;
    private ISoundService _sounds;

    [Inject]
    private void Construct(Inventory inventory, LevelUpService levelUpService, SceneTextMaker textMaker, ISoundService sounds)
    {
      _inventory = inventory;
      _levelUpService = levelUpService;
      _textMaker = textMaker;
      _sounds = sounds;
    }

    /// <summary>
    /// Gold still spendable this session; it goes down as points are added and back up as they are
    /// removed.
    /// </summary>
    private int _leftGold;

    private void Start()
    {
      DataReset();
    }

    private void DataReset()
    {
      _levelUpService.Reset();
      _leftGold = _inventory.Gold;
    }


    public void Apply()
    {
      // Charges exactly what the pending points cost, the difference between held gold and the
      // remaining budget, before the service applies and saves.
      _inventory.RemoveGold(_inventory.Gold - _leftGold);
      _levelUpService.Apply();
      DataReset();
    }

    public void IncreaseStrength() => 
      IncreaseStat(StatsMain.Strength);

    public void DecreaseStrength() => 
      DecreaseStat(StatsMain.Strength);

    public void IncreaseAgility() => 
      IncreaseStat(StatsMain.Agility);

    public void DecreaseAgility() => 
      DecreaseStat(StatsMain.Agility);

    public void IncreaseVitality() => 
      IncreaseStat(StatsMain.Vitality);

    public void DecreaseVitality() => 
      DecreaseStat(StatsMain.Vitality);

    private void DecreaseStat(StatsMain stat)
    {
      // Only points added in this session can be taken back. The refund is the price of the
      // current new level, which is what IncreaseStat charged when that level was the next one.
      if (_levelUpService.StatChanged(stat) > 0)
      {
        int current = _levelUpService.NewLevel();
        int price = _levelUpPrice.Price(current);
        _leftGold += price;
        ChangeStat(stat, -1);
      }
    }

    private void IncreaseStat(StatsMain main)
    {
      int current = _levelUpService.NewLevel();
      int price = _levelUpPrice.Price(current + 1);
      // When the budget is short nothing changes; the player hears a sound and sees a red
      // localized message instead.
      if (price <= _leftGold)
      {
        _leftGold -= price;
        ChangeStat(main, 1);
        return;
      }
      _sounds.SoundUI.Play(GeneralSoundClip.NotEnoughGold);
      _textMaker.PlayerMessage("SceneMessag/NotEnoughGold".LocalizeOrWarnAndUseTerm(), Color.red);
    }

    private void ChangeStat(StatsMain stat, int amount) => 
      _levelUpService.ChangeStatWithNoGold(stat, amount);
  }
}
