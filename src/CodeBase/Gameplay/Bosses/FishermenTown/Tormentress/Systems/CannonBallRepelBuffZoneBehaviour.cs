/*
 * Ties a boss-dependant entity flagged as a repel buff zone to this GameObject's life. The entity
 * is created in Awake and destroyed in OnDestroy.
 */
using Assets.CodeBase.Common.Extensions;
using Gameplay.Bosses.Midgets;
using Gameplay.Components;
using UnityEngine;

namespace CodeBase.Gameplay.Bosses.FishermenTown.Tormentress.Systems
{
  public class CannonBallRepelBuffZoneBehaviour : MonoBehaviour
  {
    private BossEntity _entity;

    private void Awake()
    {
      _entity = CreateBossEntity.AsBossDependant().With(x => x.isCannonballRepelBuffZone = true);
    }

    private void OnDestroy()
    {
      _entity.SafeDestroy();
      _entity = null;
    }
  }
}
