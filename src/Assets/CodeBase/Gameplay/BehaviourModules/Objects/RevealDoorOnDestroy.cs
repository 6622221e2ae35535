/*
 * When the linked destructable object's monster dies, unhides the door. If this component sits
 * under the destructable object, it first moves up a level so it is not destroyed along with it.
 */
using Assets.CodeBase.Gameplay.Mechanics.Events;
using Assets.CodeBase.View.Controllers;
using Assets.CodeBase.View.Controllers.Locations;

namespace Assets.CodeBase.Gameplay.BehaviourModules.Objects
{
    public class RevealDoorOnDestroy : ControllerBase
    {
        public DestructableObject DestructibleObject;
        public Door HiddenDoor;

        protected override void OnAwake()
        {
            base.OnAwake();
            if (DestructibleObject == null)
                DestructibleObject = GetComponent<DestructableObject>();
        }

        protected override void OnStart()
        {
            base.OnStart();
            DestructibleObject.Parent.MonsterKilled += OnDestroyed;
        }

        private void OnDestroyed(MonsterKilledArgs e)
        {
            AdjustParentIfWillBeDestroyed();

            HiddenDoor.SetHidden(false);
        }

        public override void CleanUp()
        {
            DestructibleObject.Parent.MonsterKilled -= OnDestroyed;
            base.CleanUp();
        }

        /// <summary>
        /// Moves this object to the destructable's own parent only when the destructable is its
        /// direct parent; in other cases the hierarchy is left unchanged.
        /// </summary>
        private void AdjustParentIfWillBeDestroyed()
        {
            if (transform.parent == DestructibleObject.transform)
                transform.SetParent(DestructibleObject.transform.parent);
        }
    }
}
