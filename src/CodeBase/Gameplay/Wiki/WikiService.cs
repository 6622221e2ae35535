/*
 * Manages the player's known wiki entries, stored in progress data. AddEntry looks up the config,
 * throws on an unknown id, and only warns on a duplicate. Otherwise it appends an unread entry
 * and, unless silent, plays the new-entry sound and shows a scene message with the entry's sprite.
 * Each successful add or read raises Changed. AddEntries adds a batch silently, then plays one
 * sound and shows one message for the whole batch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.Common;
using Assets.CodeBase.Sound;
using Assets.CodeBase.StaticData.Dialogs;
using Assets.CodeBase.StaticData.Repositories;
using Data.Services;
using Infrastructure.Injection;
using Sound;
using UnityEngine;
using View.SceneText;

namespace CodeBase.Gameplay.Wiki
{
  public class WikiService : IWikiService
  {
    private readonly IProgressService _progressService;
    private readonly ISoundService _sounds;
    private readonly LazyResolve<SceneTextMaker> _sceneTextMaker;

    public event Action Changed;

    public WikiService(IProgressService progressService, ISoundService sounds,
      LazyResolve<SceneTextMaker> sceneTextMaker)
    {
      _progressService = progressService;
      _sounds = sounds;
      _sceneTextMaker = sceneTextMaker;
    }

    public List<WikiEntry> GetKnownEntries() => 
      _progressService.Progress.WikiData.KnownEntries;

    /// <summary>
    /// Linear search by id that returns null for an unknown entry; AddEntry uses this as its
    /// duplicate test.
    /// </summary>
    public WikiEntry GetEntry(WikiId id) => 
      _progressService.Progress.WikiData.KnownEntries.FirstOrDefault(x => x.Id == id);

    public bool HasUnreadEntries() => 
      _progressService.Progress.WikiData.KnownEntries.Any(x => x.Read == false);

    public void AddEntry(WikiId wikiId, bool silent = false)
    {
      WikiEntryConfig config = Repo.Wiki.GetById(wikiId);
      if (config == null)
      {
        throw new ArgumentException($"Wrong WikiId {wikiId}");
      }

      if(GetEntry(wikiId) != null)
      {
        Debug.LogWarning($"Trying to add again wiki entry {wikiId}");
        return;
      }

      _progressService.Progress.WikiData.KnownEntries.Add(new WikiEntry(config, false));
      if (!silent)
      {
        _sounds.SoundUI.Play(GeneralSoundClip.NewEntryWiki);
        _sceneTextMaker.Value.PlayerMessage(
          "SceneMessag/WikiEntryAdded".LocalizeOrWarnAndUseTerm(), 
          Colors.LightGreen,
          -1f,
          true,
          false,
          config.Sprite,
          new Vector2(20, -30));
      }

      Changed?.Invoke();
    }

    public void AddEntries(List<WikiId> wikiIds)
    {
      if (wikiIds.Count == 0)
        return;

      foreach (WikiId id in wikiIds) 
        AddEntry(id, true);
      
      _sounds.SoundUI.Play(GeneralSoundClip.NewEntryWiki);
      // The message uses the first id's sprite, whether or not that id was newly added.
      WikiEntryConfig config = Repo.Wiki.GetById(wikiIds.FirstOrDefault());
      _sceneTextMaker.Value.PlayerMessage(
        "SceneMessag/WikiEntryAdded".LocalizeOrWarnAndUseTerm(),
        Colors.LightGreen,
        -1f,
        true,
        false,
        config.Sprite,
        new Vector2(20, -30));
    }

    public void ReadEntry(WikiId id)
    {
      // An unknown id logs an error and returns without raising Changed.
      WikiEntry entry = _progressService.Progress.WikiData.KnownEntries.FirstOrDefault(x => x.Id == id);
      if (entry == null)
      {
        Debug.LogError($"An entry with {id} wasn't found in WikiData.KnownEntries");
        return;
      }

      entry.MarkRead();
      Changed?.Invoke();
    }
  }
}
