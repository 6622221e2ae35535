/*
 * Hides both the system cursor and the sprite cursor while the hero is defending, and returns true
 * with nothing visible. With its default priority of 95, the comparer sorts it after targeting
 * (100) and before the door (90) and combat (50) processors.
 */
using Assets.CodeBase;
using Assets.CodeBase.View.Controllers;
using Assets.CodeBase.View.UI;
using CodeBase.View.Controllers.Hero;
using UnityEngine;
using Zenject;

namespace View.UI.Cursor.Processors
{
    public class DefenceCursorProcessor : MonoBehaviour, ICursorProcessor
    {
        public int PriorityValue = 95;
        private Battle _battle;
        private HeroController _hero;

        [Inject]
        private void Construct(Battle battle, HeroController hero)
        {
            _battle = battle;
            _hero = hero;
        }

        public bool Process(NativeCursorData nativeCursorData, CustomCursorData cursorData)
        {
            if (!_hero.HeroDefense.Defending) 
                return false;
            
            nativeCursorData.Visibility = false;
            cursorData.Visibility = false;
            cursorData.EnchantVisibility = false;
            return true;
        }

        public int Priority => PriorityValue;
    }
}
