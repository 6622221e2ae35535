/*
 * A variant that reacts to entry only when the player's aggregated choices contain every choice
 * listed in Choices.
 */
using Assets.CodeBase.Common.Extensions;
using CodeBase.Data.Knowledge;
using Infrastructure.ResourceManagement;

namespace Assets.CodeBase.Gameplay.BehaviourModules.Objects
{
  public class ActivateOnPlayerEnterByChoice : ActivateOnPlayerEnter
  {
    public Choices Choices;

    protected override void OnPlayerEnters()
    {
      if(Player.Knowledge.Choices.Aggregated.ContainsAll(Choices.Aggregated))
        base.OnPlayerEnters();
    }
  }
}
