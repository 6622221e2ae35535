/*
 * Post-effect mask coverage; Zone is 0 and the default.
 */
namespace View.TechArt.PostProcessing
{
  public enum PostFxMaskMode
  {
    Zone,
    FullScreen // весь экран
  }
}
