/*
 * Holds per-object effect settings: a General entry, plus per-effect-type entries that are
 * serialized as a list and turned into a lookup keyed by EffectTypeId in Awake.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.StaticData.EntityIds;
using UnityEngine;

namespace CodeBase.View.Controllers.NailedActorPoints
{
  public class FxConfigContainer : MonoBehaviour
  {
    public FxConfigData General = new FxConfigData();
    [SerializeField] private List<FxConfig> _specificConfigs;

    private Dictionary<EffectTypeId, FxConfigData> _specific;

    public Dictionary<EffectTypeId, FxConfigData> Specific => _specific;

    private void Awake()
    {
      // Specific stays null until this runs, and two list entries with the same EffectTypeId make
      // ToDictionary throw.
      _specific = _specificConfigs.ToDictionary(x => x.EffectTypeId, x=> x.Data);
    }
  }

  [Serializable]
  public class FxConfigData
  {
    public bool OverrideParent;
    public Transform Parent;
    public bool OverridePrefab;
    public GameObject Prefab;
    public Vector3 Scale = Vector3.one;
  }

  [Serializable]
  public class FxConfig
  {
    public EffectTypeId EffectTypeId;
    public FxConfigData Data;
  }
}
