/*
 * Saved state of one wiki entry in player progress: texts and terms copied from its config, plus a
 * read flag. The video clip is not serialized. It is cleared before saving and fetched again from
 * the wiki repository by id after loading. The Clip getter also refetches it whenever the cached
 * value is null.
 */
using System;
using Assets.CodeBase.StaticData.Repositories;
using UnityEngine;
using UnityEngine.Video;

namespace CodeBase.Gameplay.Wiki
{
  [Serializable]
  public class WikiEntry : ISerializationCallbackReceiver
  {
    public WikiId Id;
    public string Title;
    public string TitleTerm;

    public string Subtitle;
    public string SubtitleTerm;

    public string Description;
    public string DescriptionTerm;

    public bool Read;

    [NonSerialized]
    private VideoClip _clip;

    public VideoClip Clip
    {
      get
      {
        if (_clip == null)
          _clip = Repo.Wiki.GetById(Id)?.Clip;

        return _clip;
      }
      set => _clip = value;
    }


    public WikiEntry(WikiEntryConfig config, bool read)
    {
      Id = config.Id;
      Title = config.Title;
      TitleTerm = config.TitleTerm;
      Subtitle = config.Subtitle;
      SubtitleTerm = config.SubtitleTerm;
      Description = config.Description;
      DescriptionTerm = config.DescriptionTerm;
      Clip = config.Clip;
      Read = read;
    }

    public WikiEntry() { }

    public void MarkRead() => 
      Read = true;

    public void OnBeforeSerialize() =>
      Clip = null;

    public void OnAfterDeserialize() => 
      Clip = Repo.Wiki.GetById(Id).Clip;
  }
}
