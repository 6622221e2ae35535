/*
 * Base for controllers that routes Unity messages to virtual hooks, and on destruction runs
 * CleanUp before OnDestroying. GameData is cached on first read from the player.
 */
using Assets.CodeBase.Data;
using Assets.CodeBase.Gameplay;
using UnityEngine;

namespace Assets.CodeBase.View.Controllers
{
  public class ControllerBase : MonoBehaviour
  {
    private ProgressData _gameData;

    protected Player Player => Player.Get;
    /// <summary>
    /// After the first non-null read, later reads return the cached object even if Player.GameData
    /// changes.
    /// </summary>
    protected ProgressData GameData => _gameData ??= Player.GameData;

    private void Awake() => OnAwake();
    protected void Start() => OnStart();
    private void OnDestroy()
    {
      CleanUp();
      OnDestroying();
    }

    private void OnEnable() => OnEnabled();
    private void OnDisable() => OnDisabled();

    protected virtual void OnAwake() { }
    protected virtual void OnStart() { }
    public virtual void Update() { }
    protected virtual void OnEnabled() { }
    protected virtual void OnDisabled() { }
    protected virtual void OnDestroying() { }
    public virtual void CleanUp() { }
    public virtual void InitForNewPlayer() { }
  }
}
