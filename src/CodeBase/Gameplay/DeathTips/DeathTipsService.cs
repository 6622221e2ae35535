/*
 * Picks a random localized death tip. It prefers the tips attached to the player's last respawn
 * point and falls back to the dungeon's own list.
 */
using System;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay;
using Assets.CodeBase.StaticData.Repositories;
using Assets.CodeBase.View.Controllers.Locations;

namespace CodeBase.Gameplay.DeathTips
{
    public class DeathTipsService
    {
        private readonly LocationContainer _dungeon;

        public DeathTipsService(LocationContainer dungeon)
        {
            _dungeon = dungeon;
        }
        
        public string GetTip()
        {
            // The save point is used only when it is found and has tips; otherwise control drops
            // through to the dungeon list.
            if (!Player.Get.GameData.World.LastRespawnPointId.IsNullOrEmpty())
            {
                SavePoint savePoint = _dungeon.FindSavePoint(Player.Get.GameData.World.LastRespawnPointId);
                if (savePoint != null && !savePoint.DeathTipsIds.IsNullOrEmpty())
                    return GetLocalizedTip(savePoint.DeathTipsIds.PickRandom());
            }
            
            if (!_dungeon.DeathTipsIds.IsNullOrEmpty())
                return GetLocalizedTip(_dungeon.DeathTipsIds.PickRandom());
            
            // Returns an empty string when neither source has any tips.
            return "";
        }

        private string GetLocalizedTip(DeathTipsId deathTipsId)
        {
            DeathTipsEntryConfig cfg = Repo.DeathTips.GetById(deathTipsId);
            if (cfg == null)
                throw new ArgumentException($"Wrong DeathTipsId {deathTipsId}");
            
            // Falls back to the config's plain Description when the lookup returns no translation.
            return I2.Loc.LocalizationManager.GetTranslation(cfg.DescriptionTerm) ?? cfg.Description;
        }
    }
}
