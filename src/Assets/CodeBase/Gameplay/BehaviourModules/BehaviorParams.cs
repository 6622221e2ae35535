/*
 * Parameter objects that configure behaviour modules. The generic form casts the module to T, so
 * each subclass writes a typed Apply; passing a module of another type throws
 * InvalidCastException.
 */
namespace Assets.CodeBase.Gameplay.BehaviourModules
{
    public abstract class BehaviorParams<T> : BehaviorParams where T : BehaviourModule
    {
        public abstract void Apply(T behaviour);

        public sealed override void Apply(BehaviourModule module)
        {
            Apply((T)module);
        }
    }
    
    public abstract class BehaviorParams
    {
        public bool InitiallyOnCooldown;
        public float Cooldown = -1;
        
        public abstract void Apply(BehaviourModule module);
    }
}
