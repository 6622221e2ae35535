/*
 * Holds the active weapon move set. Refresh clears the previous set and disposes both pools, then
 * indexes the config's nodes by Id. It also finds the entry nodes for the fast sequence, charging
 * and riposte, warms pools for each node's prefabs and points the fast entry at the sequence
 * start. States read nodes through GetNode and ActiveNode. SetFastSequenceEntry moves the fast
 * entry forward, and Tick moves it back to the first fast move once FastSequenceResetTime has
 * passed.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.Infrastructure.TimeService;
using CodeBase.Gameplay.Combat.HeroAttacks.Pools;
using CodeBase.Gameplay.WeaponMoveSets;
using CodeBase.Gameplay.WeaponMoveSets.Nodes;
using UnityEngine;
using Zenject;

namespace CodeBase.Gameplay.Combat.HeroAttacks.Services
{
  public class MoveSetProvider : IMoveSetProvider, ITickable
  {
    private readonly ITime _time;
    private readonly MoveConductorPool _moveConductorPool;
    private readonly ImpactPool _impactPool;
    
    private MoveSequence _activeSequences;
    private Dictionary<string, MoveSetNode> _nodeCache;
    private MoveNode _fastSequenceEntry;
    private ChargingNode _chargingNode;
    private RiposteNode _riposteNode;
    private MoveSetNode _activeNode;
    private MoveSetConfig _config;
    /// <summary>
    /// Null means no reset countdown is running; otherwise it counts seconds since
    /// SetFastSequenceEntry.
    /// </summary>
    private float? _resetFastSequenceTimer;

    public ChargingNode StartChargingNode => _chargingNode;
    public RiposteNode RiposteNode => _riposteNode;
    public MoveSetNode ActiveNode => _activeNode;
    public List<AudioClip> MissSounds => _config?.Misses;
    /// <summary>
    /// Starts at the config's first fast entry node and can be moved forward by
    /// SetFastSequenceEntry.
    /// </summary>
    public MoveNode ActiveFastSequenceEntry { get; private set; }

    public MoveSetProvider(ITime time,
      MoveConductorPool moveConductorPool, ImpactPool impactPool)
    {
      _time = time;
      _moveConductorPool = moveConductorPool;
      _impactPool = impactPool;
    }

    public void Refresh(MoveSetConfig config)
    {
      // Pools from the previous config are disposed before RefreshPools warms them for the new
      // one.
      CleanUp();
      _config = config;
      _activeSequences = config.MoveSequence;
      Cache();
      RefreshPools();
      ResetFastSequenceEntry();
    }

    public void SetActiveNode(MoveSetNode node)
    {
      _activeNode = node;
    }

    public void Reset()
    {
      _activeNode = null;
    }

    public void SetFastSequenceEntry(string nodeId)
    {
      // GetNode throws KeyNotFoundException for an unknown id, and the cast throws if that node
      // isn't a MoveNode.
      ActiveFastSequenceEntry = (MoveNode) GetNode(nodeId);
      // Each call restarts the countdown. With a reset time of 1.5 and ticks of 0.02, the entry
      // reverts after about 75 ticks without another call.
      _resetFastSequenceTimer = 0;
    }
    
    public void ResetFastSequenceEntry()
    {
      ActiveFastSequenceEntry = _fastSequenceEntry;
      _resetFastSequenceTimer = null;
    }

    public void Tick()
    {
      // CleanUp nulls the timer, so this block never reads a null _config.
      if (_resetFastSequenceTimer != null)
      {
        _resetFastSequenceTimer += _time.DeltaTime;

        if (_resetFastSequenceTimer >= _config.FastSequenceResetTime)
          ResetFastSequenceEntry();
      }
    }

    public MoveSetNode GetNode(string nodeId)
    {
      if (_nodeCache.TryGetValue(nodeId, out var node))
        return node;
      
      // Unknown ids throw instead of returning null.
      throw new KeyNotFoundException($"No node cache found for {nodeId}");
    }

    public void CleanUp()
    {
      _resetFastSequenceTimer = null;
      _fastSequenceEntry = null;
      _chargingNode = null;
      _riposteNode = null;
      _config = null;
      _activeSequences = null;
      ActiveFastSequenceEntry = null;
      _moveConductorPool.Dispose();
      _impactPool.Dispose();
    }
    
    private void Cache()
    {
      // The type test also drops null entries. ToDictionary throws if two nodes share an Id.
      _nodeCache = _activeSequences.nodes
        .Where(x => x is MoveSetNode)
        .Cast<MoveSetNode>()
        .ToDictionary(x => x.Id, x => x);
      
      // The first fast-move entry is used, or null if there is none, which leaves
      // ActiveFastSequenceEntry null too.
      _fastSequenceEntry = _activeSequences.nodes.FirstOrDefault(
        x => x is MoveNode {NodeType: MoveNodeType.FastMove , IsEntry: true}) as MoveNode;
      
      _chargingNode = _activeSequences.nodes.FirstOrDefault(x => x is ChargingNode {IsEntry: true}) as ChargingNode;
      _riposteNode = _activeSequences.nodes.FirstOrDefault(x => x is RiposteNode {IsEntry: true}) as RiposteNode;
    }

    private void RefreshPools()
    {
      foreach (var node in _activeSequences.nodes)
      {
        // Null slots in the node list are skipped.
        if(node is null)
          continue;
        
        switch (node)
        {
          // Move nodes warm both their conductor and impact prefabs, charging nodes warm only
          // their conductor, and other node types warm nothing.
          case MoveNode n:
            _moveConductorPool.WarmupFor(n.Prefab);
            _impactPool.WarmupFor(n.ImpactPrefab);
            break;
          case ChargingNode r:
            _moveConductorPool.WarmupFor(r.Prefab);
            break;
        }
      }
    }
  }
}
