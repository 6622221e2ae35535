/*
 * Extends RampMaterialSwapper to blend into another sprite. When a swap starts, it resets the ramp
 * lerp, chooses the target sprite from currentOffset and binds that sprite's texture to _MainTex2.
 * When the animation completes, it assigns that sprite to the SpriteRenderer and resets the lerp
 * again.
 */
using UnityEngine;

namespace CodeBase.View.Fx
{
  [RequireComponent(typeof(SpriteRenderer))]
  public class SpriteTextureSwapper : RampMaterialSwapper
  {
    public Sprite[] Sprites = System.Array.Empty<Sprite>();

    private static readonly int MainTex2Property = Shader.PropertyToID("_MainTex2");
    private Sprite _currentSprite;
    private SpriteRenderer _spriteRenderer;

    protected override void Awake()
    {
      // The base Awake runs first, before the renderer is fetched.
      base.Awake();
      _spriteRenderer = GetComponent<SpriteRenderer>();
    }

    protected override void StartSwapAnimation()
    {
      base.StartSwapAnimation();
      materialWithRamp.SetRampLerp(0f, rampRenderer.material);
      _currentSprite = SpriteByOffset(currentOffset);
      rampRenderer.material.SetTexture(MainTex2Property,
        _currentSprite.texture);
    }

    protected override void OnAnimationComplete()
    {
      base.OnAnimationComplete();
      _spriteRenderer.sprite = _currentSprite;
      materialWithRamp.SetRampLerp(0f, rampRenderer.material);
    }

    private Sprite SpriteByOffset(float offset)
    {
      // Clamping to 0.99 keeps the index in range. With 4 sprites, offset 0.5 gives index 2 and
      // offset 1 gives index 3. Sprites must not be empty.
      offset = Mathf.Clamp(offset, 0f, 0.99f);
      int index = (int)(offset * Sprites.Length);
      return Sprites[index];
    }
  }
}
