using System;
using Assets.CodeBase.StaticData.Repositories;
using CodeBase.Data.Knowledge;

namespace StaticData.Dialogs.MidgetCaves
{
  public partial class MidgetCavesMisc
  {
    /// <summary>
    /// The named conditions the cauldron lines read as If.X; each is the same check AddTechnocauldron
    /// builds for itself, read anew each time it is asked.
    /// </summary>
    private static class If
    {
      public static readonly Func<bool> PartInCauldron = DialogRepository.Condition(() =>
        DialogRepository.PlayerChoices.Contain(Choice.MachinePartInTechnocauldron));
      public static readonly Func<bool> BloodInCauldron = DialogRepository.Condition(() =>
        DialogRepository.PlayerChoices.Contain(Choice.BloodInTechnocauldron));
      public static readonly Func<bool> RagePowderInCauldron = DialogRepository.Condition(() =>
        DialogRepository.PlayerChoices.Contain(Choice.RagePowderInTechnocauldron));
    }
  }
}
