/*
 * Wraps a single Sprite in an object whose public field carries the SpriteBox attribute.
 */
using CodeBase.StaticData.EditorBeatifications;

namespace StaticData.EditorBeatifications
{
  public class SpritePreview
  {
    [SpriteBox] public UnityEngine.Sprite Sprite;

    public SpritePreview(UnityEngine.Sprite sprite)
    {
      Sprite = sprite;
    }
  }
}
