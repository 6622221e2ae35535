/*
 * Plays blood effects through the single Blood instance reached as Game.Blood; the static methods
 * read its back, front and spatter SpriteFX fields and its spatter pool. Back and front blood play
 * at a given position with a sorting order and scale. Spatter is scattered at random points inside
 * the main camera's view, staggered by 0.03 s. When a spatter's sprite animation ends, a tween
 * drives the material's _Phase from 0 to 1, and the pooled variant then returns the spatter to the
 * pool. PlayAll instead plays the instance's own effects where they stand.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.Common;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.View.Components;
using UnityEngine;
using Common;
using Common.Extensions;

namespace Assets.CodeBase.View.Controllers
{
  public class Blood : ControllerBase
  {
    private static readonly int PhaseProperty = Shader.PropertyToID("_Phase");
    private static Blood GameBlood => Assets.CodeBase.Common.Game.Blood;

    private const int BackOrderDefault = 250;
    private const int FrontOrderDefault = 400;

    public const float RiposteScaleDefault = 2.5f;

    public SpriteFX BackBlood1;
    public SpriteFX BackBlood2;
    public SpriteFX FrontBlood;
    public SpriteFX[] BloodSpatter;

    public SpriteFX[] BloodSpatterPrefabs;
    private SpriteFX[] _backBlood;

    public ObjectPool<SpriteFX> SpatterPool;

    protected void Awake()
    {
      _backBlood = new[] { BackBlood1, BackBlood2 };
      // Ten spatters are made up front, each from a randomly picked prefab and parented to this
      // transform.
      SpatterPool = new ObjectPool<SpriteFX>(() => 
        PoolFactory.InitFromPrefab(BloodSpatterPrefabs.PickRandom(), transform),
        initialSize: 10,
        parent: transform);
    }

    /// <summary>
    /// Picks one of the two back effects at random and plays it, then also plays the other at the
    /// same spot.
    /// </summary>
    public static void PlayBackBlood(Vector2 pos, int order = BackOrderDefault, float scale = RiposteScaleDefault)
    {
      var availableBackBlood = GameBlood._backBlood.ToList();
      var randomId1 = UnityEngine.Random.Range(0, availableBackBlood.Count);
      var bb1 = availableBackBlood[randomId1];

      bb1.Order = order;
      // The sign of the current x scale is kept, so a mirrored effect stays mirrored while taking
      // the new size.
      var id1sx = Mathf.Sign(bb1.transform.localScale.x);
      bb1.transform.localScale = new Vector3(id1sx * scale, scale, 1);

      bb1.Play(pos);
      availableBackBlood.Remove(bb1);

      var randomChance = UnityEngine.Random.Range(0f, 0.4f);
      if (randomChance <= 1f)
      {
        var bb2 = availableBackBlood.FirstOrDefault();
        if (bb2 != null)
        {
          bb2.Order = order;
          var id2sx = Mathf.Sign(bb2.transform.localScale.x);
          bb2.transform.localScale = new Vector3(id2sx * scale, scale, 1);
          bb2.Play(pos);
        }
      }
    }

    public static void PlayFront(Vector2 pos, int order = FrontOrderDefault, float scale = RiposteScaleDefault)
    {
      var frontBlood = GameBlood.FrontBlood;
      frontBlood.Order = order;

      // Range(0, 3) with ints excludes 3, giving a rotation of 0, 45 or 90 degrees.
      var rotationZ = UnityEngine.Random.Range(0, 3) * 45;
      frontBlood.transform.eulerAngles = new Vector3(0, 0, rotationZ);
      frontBlood.transform.localScale = new Vector3(scale, scale, 1);

      frontBlood.Play(pos);
    }

    public static void PlaySpatter(int maxSplashes = -1, bool playOnEnemyHalfOnly = false)
    {
      // When maxSplashes is set, the count is capped at one below the spatter count. Otherwise it
      // is a random int from a third of the count up to one below it; for example, 9 spatters
      // gives 3 to 8.
      float num = maxSplashes > 0
        ? Mathf.Min(maxSplashes, GameBlood.BloodSpatter.Length - 1)
        : UnityEngine.Random.Range(GameBlood.BloodSpatter.Length / 3, GameBlood.BloodSpatter.Length);

      var availableSpatters = new List<SpriteFX>();

      // Each ratio num / (Length - i) stays below 1, because num starts below Length and both drop
      // by one each step. So every index is taken until num reaches 0, and the result is the first
      // num spatters in order; for example, num 3 takes indices 0, 1 and 2.
      for (var i = 0; i < GameBlood.BloodSpatter.Length; i++)
      {
        var rndChance = UnityEngine.Random.Range(0f, num / (GameBlood.BloodSpatter.Length - i));
        if (rndChance < 1f)
        {
          availableSpatters.Add(GameBlood.BloodSpatter[i]);
          num--;
        }

        if (num <= 0) break;
      }

      for (var i = 0; i < availableSpatters.Count; i++)
      {
        var spatter = availableSpatters[i];
        var cameraSize = Camera.main!.orthographicSize;
        var camPos = Camera.main.transform.position;
        var camSizeX = cameraSize * 2f;
        var camSizeY = cameraSize * 2f;
        var spritePadding = 0.2f;
        // The lower y bound is raised by a sixth of the height, keeping spatter out of the bottom
        // sixth. The right and top edges keep 0.2 units of padding.
        var topSpritePadding = camSizeY / 6f;
        var randomX = UnityEngine.Random.Range(camPos.x - camSizeX / 2, camPos.x + camSizeX / 2 - spritePadding);
        var randomY = UnityEngine.Random.Range(camPos.y - camSizeY / 2 + topSpritePadding,
          camPos.y + camSizeY / 2 - spritePadding);

        var randomPos = new Vector3(randomX, randomY);

        // The delay grows with the index: the first spatter starts at 0.03 s, the second at 0.06
        // s.
        Delay.For(0.03f * (i + 1), () =>
        {
          // Phase is zeroed before playing, because a spatter that has flowed before was left at
          // 1.
          ResetFlowPhase(spatter);

          spatter.Play(randomPos, true, () => BloodFlowing(spatter));
        });
      }
    }

    public static void PlaySpatterPooled(int maxSplashes = -1, bool playOnEnemyHalfOnly = false)
    {
      // Without maxSplashes, the target is a random int from 6 to 12.
      float num = maxSplashes > 0
        ? maxSplashes
        : UnityEngine.Random.Range(6, 13);

      for (var i = 0; i < num; i++)
      {
        var rndChance = UnityEngine.Random.Range(0f, num / (num - i));
        if (rndChance < 1f)
        {
          // A spatter taken here goes back into the pool through Put only after its flow tween
          // completes.
          var spatter = GameBlood.SpatterPool.Get();
          num--;
          
          var cameraSize = Camera.main!.orthographicSize;
          var camPos = Camera.main.transform.position;
          var camSizeX = cameraSize * 2f;
          var camSizeY = cameraSize * 2f;
          var spritePadding = 0.2f;
          var topSpritePadding = camSizeY / 6f;
          var randomX = UnityEngine.Random.Range(camPos.x - camSizeX / 2, camPos.x + camSizeX / 2 - spritePadding);
          var randomY = UnityEngine.Random.Range(camPos.y - camSizeY / 2 + topSpritePadding,
            camPos.y + camSizeY / 2 - spritePadding);

          var randomPos = new Vector3(randomX, randomY);

          Delay.For(0.03f * (i + 1), () =>
          {
            ResetFlowPhase(spatter);
        
            spatter.Play(randomPos, true, () => BloodFlowing(spatter, () => 
              GameBlood.SpatterPool.Put(spatter)));
          });
        }

        if (num <= 0)
        {
          break;
        }
      }
    }

    private static void ResetFlowPhase(SpriteFX spriteFX)
    {
      spriteFX.SpriteRenderer.material.SetFloat(PhaseProperty, 0f);
    }

    /// <summary>
    /// The tween runs for the sprite's last-frame fade time plus its fade delay. onComplete may be
    /// null.
    /// </summary>
    private static void BloodFlowing(SpriteFX spriteFX, Action onComplete = null)
    {
      LeanTween
        .value(spriteFX.gameObject, delegate(float phase)
        {
          spriteFX.SpriteRenderer.material.SetFloat(PhaseProperty, phase);
        }, 0f, 1f, spriteFX.LastFrameFadeTime + spriteFX.LastFrameFadeDelay)
        .setOnComplete(onComplete);
    }

    /// <summary>
    /// Uses the instance's own effects at their current positions: the first back blood plays now,
    /// the second after 0.15 s, and spatter i after 0.1 * (i + 1) s.
    /// </summary>
    public void PlayAll()
    {
      BackBlood1.Play();

      Delay.For(0.15f, () => BackBlood2.Play());

      for (var i = 0; i < BloodSpatter.Length; i++)
      {
        var spatter = BloodSpatter[i];

        Delay.For(0.1f * (i + 1), () => spatter.Play());
      }
    }
  }
}
