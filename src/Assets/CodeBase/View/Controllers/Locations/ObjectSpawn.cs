/*
 * Spawn point that places one randomly chosen prefab as its child. In the editor the child is an
 * unsaved preview; at play time it is the real object. [ExecuteInEditMode] makes Update run in the
 * editor, where a stub is created whenever the point has no children. In play mode the point
 * registers with Location, and LoadProgress spawns the object unless the saved Cleared flag says
 * it is gone. UpdateProgress derives Cleared from whether the child still exists, Respawn can
 * rebuild it after the player dies, and TrySetupRenderer applies flip, color and sorting overrides
 * to each new instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.Common.Extensions;
using static Assets.CodeBase.Common.Game;
using Assets.CodeBase.Data;
using Assets.CodeBase.Infrastructure;
using UnityEngine;

namespace Assets.CodeBase.View.Controllers.Locations
{
  [ExecuteInEditMode]
  public class ObjectSpawn : SpawnPoint
  {
    /// <summary>
    /// Candidates for PickRandom; the list must not be empty at play time, or OnStart throws.
    /// </summary>
    public List<GameObject> ObjectPrefs;
    public Color ColorOverride = Color.white;
    public bool RespawnOnLoad = true;

    [Space(10, order = 0)]
    public bool RespawnOnPlayerDeath;

    public bool Flip;
    public bool OverrideOrder;
    public int OrderOverride;
    [SortingLayer] public int SortingLayerOverride;
    public bool OverrideColor;

    /// <summary>
    /// Per-child sorting settings, matched by GameObject name in
    /// ApplySortingOverridesToSpriteRenderers; when null or empty, only the spawned root renderer
    /// gets SortingLayerOverride and OrderOverride.
    /// </summary>
    public List<SpriteRendererInfo> SpriteRendererInfo;

    protected override void OnAwake()
    {
      base.OnAwake();
      CheckNoChildren();
    }

    protected override void OnStart()
    {
      // Edit-mode instances skip registration and the prefab check, so a point with no prefabs is
      // only reported once the game runs.
      if (!Application.isPlaying)
        return;

      base.OnStart();
      Location.RegisterSpawnPoint(this);

      if (ObjectPrefs.Count == 0)
        throw new ArgumentOutOfRangeException("no prefabs was specified for " + gameObject.name);
    }

    protected override void OnDestroying()
    {
      // Mirrors OnStart: nothing was registered in edit mode, so there is nothing to unregister.
      if (!Application.isPlaying)
        return;

      Location.UnregisterSpawnPoint(this);
      base.OnDestroying();
    }

    public override void Update() =>
      TrySpawnStubInEditMode();

    /// <summary>
    /// Replaces the whole list with one entry; a prefab that is not a GameObject becomes a null
    /// entry because of the as cast.
    /// </summary>
    public void SetPrefab(UnityEngine.Object prefab) =>
      ObjectPrefs = new List<GameObject>() { prefab as GameObject };

    public override void Respawn()
    {
      // A point with no children has lost its previous object; a point whose object still exists
      // is left alone and never gets a duplicate.
      if (RespawnOnPlayerDeath && transform.childCount == 0)
        Spawn();
    }

    private void Spawn()
    {
      GameObject objectPref = ObjectPrefs.PickRandom();
      // Play-mode instances go through Injected.Instantiate, unlike the editor stub, and are
      // parented to the spawn point at its position and rotation.
      GameObject spawnedObject = Injected.Instantiate(objectPref, transform.position, transform.rotation, transform);
      // Copies the prefab's own local x and y scale onto the instance through the ScaleX and
      // ScaleY extensions.
      RestorePrefabScale(spawnedObject, objectPref);
      TrySetupRenderer(spawnedObject);
    }

    private void CollectLayers()
    {
      // Snapshots every sprite renderer under the spawn point, including one on the point itself,
      // keyed by GameObject name.
      SpriteRendererInfo = new List<SpriteRendererInfo>();
      foreach (SpriteRenderer childSpriteRenderer in GetComponentsInChildren<SpriteRenderer>())
        SpriteRendererInfo.Add(new SpriteRendererInfo(childSpriteRenderer.gameObject.name,
          childSpriteRenderer.sortingLayerID, childSpriteRenderer.sortingOrder));
    }

    private static void RestorePrefabScale(GameObject spawnedObject, GameObject objectPref)
    {
      spawnedObject.transform.ScaleX(objectPref.transform.localScale.x);
      spawnedObject.transform.ScaleY(objectPref.transform.localScale.y);
    }

    private void CheckNoChildren()
    {
      if (Application.isPlaying)
        return;

      if (transform.childCount > 0)
        Debug.LogWarning("ObjectSpawn already has children. Stub will not be spawned.", gameObject);
    }

    private void TrySpawnStubInEditMode()
    {
      if (Application.isPlaying)
        return;

      if (ObjectPrefs.Count == 0)
        return;

      if (transform.childCount > 0)
        return;

      GameObject objectPref = ObjectPrefs.PickRandom();
      GameObject spawnedObject = Instantiate(objectPref, transform.position, transform.rotation, transform);
      TrySetupRenderer(spawnedObject);
      // These flags keep the preview out of the saved scene and out of builds; the name suffix
      // marks it in the hierarchy.
      spawnedObject.hideFlags = HideFlags.DontSaveInEditor | HideFlags.DontSaveInBuild;
      spawnedObject.name = objectPref.name + " [Doesn't Save]";
    }

    private void TrySetupRenderer(GameObject spawnedObject)
    {
      var spawnedObjectRenderer = spawnedObject.GetComponent<SpriteRenderer>();
      if (spawnedObjectRenderer == null)
        return;

      // Flip is always written, even when false, so it replaces any flipX the prefab had.
      spawnedObjectRenderer.flipX = Flip;

      if (OverrideColor)
        spawnedObjectRenderer.color = ColorOverride;

      // Sorting overrides only apply when the spawned root has a SpriteRenderer, because of the
      // early return above.
      if (!OverrideOrder) return;

      if (SpriteRendererInfo != null && SpriteRendererInfo.Any())
      {
        ApplySortingOverridesToSpriteRenderers();
      }
      else
      {
        spawnedObjectRenderer.sortingLayerID = SortingLayerOverride;
        spawnedObjectRenderer.sortingOrder = OrderOverride;
      }
    }

    private void ApplySortingOverridesToSpriteRenderers()
    {
      // The search starts at the spawn point itself, so every renderer under it is reassigned, not
      // only the new child.
      SpriteRenderer[] renderers = GetComponentsInChildren<SpriteRenderer>();

      for (int i = 0; i < renderers.Length; i++)
      {
        SpriteRenderer spriteRenderer = renderers[i];
        // Lookup is by name only: children with the same name all get the first matching entry,
        // and unmatched renderers fall back to the shared overrides below.
        SpriteRendererInfo info = SpriteRendererInfo.FirstOrDefault(x => x.GameObjectName == spriteRenderer.gameObject.name);

        if (info != null)
        {
          spriteRenderer.sortingLayerID = info.SortingLayer;
          spriteRenderer.sortingOrder = info.SortingOrder;
        }
        else
        {
          spriteRenderer.sortingLayerID = SortingLayerOverride;
          spriteRenderer.sortingOrder = OrderOverride;
        }
      }
    }

    public override void UpdateProgress(ProgressData progress)
    {
      // Cleared is true only when RespawnOnLoad is off and the child has been removed; with
      // RespawnOnLoad on, the saved flag is always false and the object returns on every load.
      Cleared = !RespawnOnLoad && transform.childCount == 0;
      base.UpdateProgress(progress);
    }

    public override void LoadProgress(ProgressData progress)
    {
      base.LoadProgress(progress);

      // Example: with RespawnOnLoad off and the object removed before saving, Cleared loads as
      // true and nothing spawns.
      if (!Cleared)
        Spawn();
    }
  }

  /// <summary>
  /// Serializable so Unity can store the list on the ObjectSpawn component; the constructor takes
  /// the layer before the order.
  /// </summary>
  [Serializable]
  public class SpriteRendererInfo
  {
    public string GameObjectName;
    public int SortingOrder;
    [SortingLayer] public int SortingLayer;

    public SpriteRendererInfo(string gameObjectName, int sortingLayer, int sortingOrder)
    {
      GameObjectName = gameObjectName;
      SortingLayer = sortingLayer;
      SortingOrder = sortingOrder;
    }
  }
}
