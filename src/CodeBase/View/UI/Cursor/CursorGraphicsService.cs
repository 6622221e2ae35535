/*
 * Keeps the combat cursor's graphics in step with the equipped weapon. Initialize loads one
 * default config and one config per listed weapon type from Resources, then subscribes to the gear
 * controller's slot-change event. Dispose unsubscribes and drops the configs. On each weapon-slot
 * change, the cursor's combat processor gets the weapon's own custom cursor if it has one.
 * Otherwise it gets the config for the weapon's type, or the default config.
 */
using System;
using System.Collections.Generic;
using Assets.CodeBase.Data.Gear;
using Assets.CodeBase.View.Controllers.Gear;
using Assets.CodeBase.Gameplay.Mechanics.Items;
using UnityEngine;
using Zenject;

namespace CodeBase.View.UI.Cursor
{
    public class CursorGraphicsService : ICursorGraphicsService, IInitializable, IDisposable
    {
        private readonly GearController _gear;
        private readonly Assets.CodeBase.View.UI.Cursor _cursor;
        private CursorGraphicsConfig _defaultConfig;
        private Dictionary<WeaponType, CursorGraphicsConfig> _configs;

        public CursorGraphicsService(GearController gear, Assets.CodeBase.View.UI.Cursor cursor)
        {
            _gear = gear;
            _cursor = cursor;
        }

        public void Initialize()
        {
            // Configs are loaded before subscribing, so the first slot change already finds the
            // table filled.
            LoadGraphicConfigs();
            _gear.SlotItemChanged += RefreshCursorGraphics;
        }

        public void Dispose()
        {
            _gear.SlotItemChanged -= RefreshCursorGraphics;
            _defaultConfig = null;
            _configs.Clear();
        }

        private void RefreshCursorGraphics(Assets.CodeBase.Gameplay.Mechanics.Events.SlotItemChangedArgs args)
        {
            // Changes to any other gear slot leave the cursor graphics untouched.
            if (args.SlotTypeId != GearSlotTypeId.Weapon)
            {
                return;
            }

            // An emptied weapon slot falls back to the default graphics.
            if (!_gear.WeaponIsEquipped)
            {
                _cursor.CombatProcessor.UpdateGraphics(_defaultConfig);
                return;
            }

            // A weapon's own cursor config takes priority over its weapon type.
            if (_gear.Weapon.CustomCursor != null)
            {
                _cursor.CombatProcessor.UpdateGraphics(_gear.Weapon.CustomCursor);
                return;
            }

            // A weapon type with no entry in the table gets the default config.
            _cursor.CombatProcessor.UpdateGraphics(
                _configs.TryGetValue(_gear.Weapon.WeaponType, out var config)
                    ? config
                    : _defaultConfig
            );
        }

        /// <summary>
        /// Runs once from Initialize with fixed Resources paths; the table has entries for five
        /// weapon types.
        /// </summary>
        private void LoadGraphicConfigs()
        {
            _defaultConfig =
                Resources.Load<CursorGraphicsConfig>("GUI/Cursor/weaponCursors/default/defaultCursorConfig");
            _configs = new()
            {
                [WeaponType.Sword] =
                    Resources.Load<CursorGraphicsConfig>("GUI/Cursor/weaponCursors/sword/swordCursorConfig"),
                [WeaponType.Axe] =
                    Resources.Load<CursorGraphicsConfig>("GUI/Cursor/weaponCursors/axe/axeCursorConfig"),
                [WeaponType.Blunt] =
                    Resources.Load<CursorGraphicsConfig>("GUI/Cursor/weaponCursors/blunt/bluntCursorConfig"),
                [WeaponType.Mace] =
                    Resources.Load<CursorGraphicsConfig>("GUI/Cursor/weaponCursors/mace/maceCursorConfig"),
                [WeaponType.Hammer] =
                    Resources.Load<CursorGraphicsConfig>("GUI/Cursor/weaponCursors/hammer/hammerCursorConfig"),
            };
        }
    }
}
