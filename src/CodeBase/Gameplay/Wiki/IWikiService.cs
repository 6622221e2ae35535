/*
 * Tracks known wiki entries and which of them are unread, adds entries one at a time or as a list
 * by WikiId, and raises a Changed event.
 */
using System;
using System.Collections.Generic;

namespace CodeBase.Gameplay.Wiki
{
    public interface IWikiService
    {
        event Action Changed;
        List<WikiEntry> GetKnownEntries();
        WikiEntry GetEntry(WikiId id);
        bool HasUnreadEntries();
        void AddEntry(WikiId wikiId, bool silent = false);
        void AddEntries(List<WikiId> wikiIds);
        void ReadEntry(WikiId id);
    }
}
