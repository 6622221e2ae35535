/*
 * Sprite player advanced by external Update calls, exposing an RSG playback promise.
 */
using RSG;

namespace View.Components.VisualFx.SpritePlayers
{
  public interface ISpriteFramePlayer
  {
    Promise PlayingPromise { get; }
    void Pause();
    void Resume();
    void Terminate();
    void Update(float deltaTime);
    void RunChangeSpriteTimer();
  }
}
