using System;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;

namespace CodeBase.StaticData.Dialogs.FishermenVillage
{
  public partial class FishermenVillage
  {
    /// <summary>
    /// The named conditions the chester's heart lines read as If.X; each is the same check
    /// AddFisherTownChesterIntro builds for itself, read anew each time it is asked.
    /// </summary>
    private static class If
    {
      public static readonly Func<bool> PlayerHasntBothHearts = DialogRepository.Condition(() =>
        !DialogRepository.PlayerHas(ItemPrototypeId.FirstHeroBrotherHeart) && !DialogRepository.PlayerHas(ItemPrototypeId.TormentressHeart));
      public static readonly Func<bool> PlayerHasTormentressHeart = DialogRepository.Condition(() =>
        DialogRepository.PlayerHas(ItemPrototypeId.TormentressHeart) && !DialogRepository.PlayerHas(ItemPrototypeId.FirstHeroBrotherHeart));
      public static readonly Func<bool> PlayerHasFirstHeroBrotherHeart = DialogRepository.Condition(() =>
        DialogRepository.PlayerHas(ItemPrototypeId.FirstHeroBrotherHeart) && !DialogRepository.PlayerHas(ItemPrototypeId.TormentressHeart));
      public static readonly Func<bool> PlayerHasBothHearts = DialogRepository.Condition(() =>
        DialogRepository.PlayerHas(ItemPrototypeId.FirstHeroBrotherHeart) && DialogRepository.PlayerHas(ItemPrototypeId.TormentressHeart));
    }
  }
}
