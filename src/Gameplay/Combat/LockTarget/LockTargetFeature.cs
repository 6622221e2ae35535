/*
 * Groups the lock-target and defence systems; Entitas executes them in the order they are added
 * here.
 */
using Assets.CodeBase.Common;
using Infrastructure.Injection.Systems;

namespace Gameplay.Combat.LockTarget
{
    public sealed class LockTargetFeature : Feature
	{
		public LockTargetFeature(GameContext game, ISystemFactory systems)
		{
            // These two systems are built directly with Game.Camera instead of through the
            // factory. They run ahead of every other system in this feature, so
            // FocusDefendFromTargetSystem reads a DefencePivotScreenPosition refreshed this frame.
            Add(new UpdateScreenPivotPositionSystem(game, Game.Camera));
            Add(new UpdateScreenDefencePivotPositionSystem(game, Game.Camera));

            Add(systems.Create<UpdateRubberPivotSystem>());
            Add(systems.Create<NotifyLockTargetButtonPressedSystem>());
            Add(systems.Create<NotifySwitchTargetButtonPressedSystem>());
            Add(systems.Create<NotifyShieldButtonDownSystem>());
            Add(systems.Create<NotifyShieldButtonUpSystem>());
            Add(systems.Create<ToggleTargetLockSystem>());
            Add(systems.Create<SwitchTargetLockLeftSystem>());
            Add(systems.Create<SwitchTargetLockRightSystem>());
            Add(systems.Create<UnlockTargetSystem>());

            // Defence requests are consumed here, before CleanupDefenceRequestsSystem destroys any
            // remaining StartDefenceMode and FinishDefenceMode entities.
            Add(systems.Create<FocusDefendFromTargetSystem>());
            Add(systems.Create<StopDefendingFromTargetSystem>());

            Add(systems.Create<SwitchRubberModeOnTargetLockSystem>());
            Add(systems.Create<SwitchDefenceRubberModeOnTargetDefenceSystem>());
            Add(systems.Create<SpawnMarkOnTargetLockSystem>());

            Add(systems.Create<UpdateRubberDefencePivotSystem>());

            Add(systems.Create<RemoveRubberModeOnTargetUnlockSystem>());
            Add(systems.Create<RemoveRubberDefenceModeOnTargetDefenceRemoveSystem>());
            Add(systems.Create<RemoveMarkOnTargetUnlockSystem>());
            // Cleanup and the focus deactivation come last, so the FocusTarget mode is dropped
            // only after every other system in the feature has run this frame.
            Add(systems.Create<CleanupDefenceRequestsSystem>());
            Add(systems.Create<DeactivateFocusWhenNoTargetsLockedSystem>());
        }
    }
}
