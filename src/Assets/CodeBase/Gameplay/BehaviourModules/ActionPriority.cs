namespace Assets.CodeBase.Gameplay.BehaviourModules
{
    /// <summary>
    /// Higher values win when the arbiter picks among ready modules; a priority stepped down to
    /// zero wraps back to Medium.
    /// </summary>
    public enum ActionPriority
    {
        Medium = 1,
        High = 2,
        Bold = 3
    }
}
