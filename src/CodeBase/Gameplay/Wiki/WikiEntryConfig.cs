/*
 * Design asset for one wiki entry: id, texts with their localization terms, a video clip and a
 * sprite. The IDesign name maps to the asset's own name. The BuildFull helpers form terms from the
 * id, so an id X gives Wikis/X_title.
 */
using CodeBase.StaticData;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Video;

namespace CodeBase.Gameplay.Wiki
{
  [CreateAssetMenu(menuName = "Greedventory/Wiki entry config")]
  public class WikiEntryConfig : SerializedScriptableObject, IDesign
  {
    public WikiId Id;

    public string Title;
    public string TitleTerm;
    
    public string Subtitle;
    public string SubtitleTerm;

    public string Description;
    public string DescriptionTerm;

    public VideoClip Clip;
    public Sprite Sprite;

    string IDesign.name
    {
      get => name;
      set => name = value;
    }

    public string BuildFullTitleTerm() => $"Wikis/{Id}_title";
    public string BuildFullSubtitleTerm() => $"Wikis/{Id}_subtitle";
    public string BuildFullDescriptionTerm() => $"Wikis/{Id}_description";
  }
}
