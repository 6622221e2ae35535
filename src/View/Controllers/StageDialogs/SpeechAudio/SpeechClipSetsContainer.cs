using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Zenject;

namespace View.Controllers.StageDialogs.SpeechAudio
{
    /*
        Speech clips come in sets, each set being a child of this container.
        The prefab name determines the set name.
        We quickly locate prefab by set name in a dictionary created in Initialize.
        First found set prefab is the default one, used when no set name is given or the name is unknown.
     */
    public class SpeechClipSetsContainer: MonoBehaviour, IInitializable
    {
        private SpeechAudioClipSet _defaultClipSet;
        private Dictionary<string, SpeechAudioClipSet> _clipSets;

        public void Initialize()
        {
            SpeechAudioClipSet[] clipSets = GetComponentsInChildren<SpeechAudioClipSet>();
            // First() throws when the container has no child sets, so at least one
            // SpeechAudioClipSet child is required.
            _defaultClipSet = clipSets.First();
            // ToDictionary throws on duplicate keys, so two sets whose objects share a name fail
            // Initialize.
            _clipSets = clipSets.ToDictionary(set => set.gameObject.name);
        }

        /// <summary>
        /// Valid only after Initialize; a null or empty name and an unknown name both fall back to
        /// the default set.
        /// </summary>
        public SpeechAudioClipSet GetClipSet(string setName)
        {
            if(string.IsNullOrEmpty(setName))
                return _defaultClipSet;

            if(_clipSets.TryGetValue(setName, out SpeechAudioClipSet clipSet))
                return clipSet;
        
            Debug.LogWarning($"No Clip Set with name {setName} found. Using default one.");
            return _defaultClipSet;
        }
    }
}
