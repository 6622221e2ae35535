/*
 * Binds a Unity GameObject to a game entity for the component's lifetime. Awake creates an entity
 * holding this GameObject, OnDestroy destroys it, and each Unity callback forwards to a virtual
 * hook that subclasses override.
 */
using Assets.Entitas;
using Gameplay.Components;
using UnityEngine;

namespace Common.Behaviors
{
  public class EntityBehavior : MonoBehaviour
  {
    private GameEntity _entity;

    public GameContext Game => 
      Contexts.sharedInstance.game;

    public GameEntity Entity
    {
      get { return _entity; }
      set { _entity = value; }
    }

    private void Awake()
    {
      _entity = CreateEntity.Empty().AddGameObj(gameObject);
      OnAwake();
    }

    private void Start()
    {
      OnStart();
    }

    private void OnDestroy()
    {
      _entity.SafeDestroy();
      _entity = null;
      // Entity is already null when OnDestroying runs, so subclasses can't reach the entity from
      // this hook.
      OnDestroying();
    }

    private void OnEnable()
    {
      OnEnabled();
    }
    
    private void OnDisable()
    {
      OnDisabled();
    }
    
    protected virtual void OnAwake() { }
    protected virtual void OnStart() { }
    protected virtual void OnEnabled() { }
    protected virtual void OnDisabled() { }
    protected virtual void OnDestroying() { }
  }
}
