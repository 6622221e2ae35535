/*
 * Maps each hero command id to a command object and runs the mapped command against a given hero
 * controller. The constructor fills the table with concrete commands. The disable methods swap
 * entries for one shared no-op command, and SetDefaultControls restores the full table. Control is
 * toggled by replacing values, never by removing keys.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.View.PlayerInput.Commands;
using CodeBase.View.Controllers.Hero;

namespace Assets.CodeBase.View.PlayerInput
{
    public class InputCommands
    {
        /// <summary>
        /// Execute indexes this table directly, so an id that SetDefaultControls never added would
        /// throw KeyNotFoundException.
        /// </summary>
        private readonly Dictionary<HeroCommandId, IHeroCommand> _commandsById = new Dictionary<HeroCommandId, IHeroCommand>();
        private readonly IHeroCommand _nullCommand = new NullCommand();

        public InputCommands()
        {
            SetDefaultControls();
        }
        public void DisableControl()
        {
            // The keys are copied to a list first so that the dictionary can be written to inside
            // the loop.
            foreach (HeroCommandId heroCommandId in _commandsById.Keys.ToList())
                _commandsById[heroCommandId] = _nullCommand;
        }
        public void DisableMovement()
        {
            // Only the two movement ids are replaced; attacks, defence, shield and dodge stay
            // active.
            _commandsById[HeroCommandId.MoveForward] = _nullCommand;
            _commandsById[HeroCommandId.MoveBack] = _nullCommand;
        }
        public void SetDefaultControls()
        {
            // Each call creates fresh command instances rather than reusing the previous ones.
            _commandsById[HeroCommandId.MoveForward] = new MoveForwardCommand();
            _commandsById[HeroCommandId.MoveBack] = new MoveBackCommand();
            _commandsById[HeroCommandId.FastAttack] = new FastAttackCommand();
            _commandsById[HeroCommandId.StopFastAttack] = new StopFastAttackCommand();
            _commandsById[HeroCommandId.ChargeAttack] = new ChargeAttackCommand();
            _commandsById[HeroCommandId.ReleaseChargeAttack] = new ReleaseChargeAttackCommand();
            _commandsById[HeroCommandId.UseTargeting] = new UseTargetingCommand();
            _commandsById[HeroCommandId.StartDefenceMode] = new StartDefenceModeCommand();
            _commandsById[HeroCommandId.StopDefenceMode] = new StopDefenceModeCommand();
            _commandsById[HeroCommandId.BringShield] = new BringShieldCommand();
            _commandsById[HeroCommandId.HideShield] = new HideShieldCommand();
            _commandsById[HeroCommandId.Dodge] = new DodgeCommand();
            // The Null id maps to the same shared command that the disable methods use.
            _commandsById[HeroCommandId.Null] = _nullCommand;
        }
        public void Execute(HeroCommandId commandId, HeroController hero)
        {
            _commandsById[commandId].Execute(hero);
        }
    }
}
