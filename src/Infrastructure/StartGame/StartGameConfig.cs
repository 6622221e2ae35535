/*
 * Asset created from the editor's asset menu that holds start-of-game data: a start scene name,
 * initial and equipped item prototype ids, known wiki entries and a proving ground scene name.
 */
using System.Collections.Generic;
using CodeBase.Gameplay.Wiki;
using Assets.CodeBase.StaticData.EntityIds;
using UnityEngine;
using Sirenix.OdinInspector;

namespace Infrastructure.StartGame
{
    [CreateAssetMenu(fileName = "startGameConfig", menuName = "Greedventory/Start Game Config")]
    public class StartGameConfig : SerializedScriptableObject
    {
        public string StartScene;

        public List<ItemPrototypeId> InitialItems;
        
        public List<ItemPrototypeId> EquippedItems;

        public List<WikiId> KnownWikiEntries;

        public string ProvingGroundScene;
    }
}
