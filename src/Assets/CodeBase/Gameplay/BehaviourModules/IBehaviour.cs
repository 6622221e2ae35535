namespace Assets.CodeBase.Gameplay.BehaviourModules
{
    /// <summary>
    /// An enemy action the AbilityArbiter can pick: the ready one with the highest priority acts,
    /// then the arbiter waits AfterActionDelay.
    /// </summary>
    public interface IBehaviour
    {
        ActionPriority Priority { get; set; }
        float? AfterActionDelay { get; set; }
        bool IsActive { get; set; }
        bool IsReady();
        void Act();
        void CleanUp();
    }
}
