/*
 * On Initialize, gives CharacterBlowSetTexture the minion's SrEnemy renderer and then updates it
 * at once, so the texture step always sees the new renderer.
 */
using Assets.CodeBase.View.Controllers.Enemies;
using UnityEngine;
using View.Controllers.Enemies.Death;
using View.Controllers;

namespace CodeBase.View.Controllers.Enemies.Death
{
  public class BlowUpDeath : MonoBehaviour, IDeathLogic
  {
    public CharacterBlowSetTexture CharacterBlowSetTexture;
    public BlowUpType Type;

    public void Initialize(MinionController controller)
    {
      CharacterBlowSetTexture.SetRenderer(controller.Graphics.SrEnemy);
      CharacterBlowSetTexture.UpdateCharacterBlow();
    }
  }
}
