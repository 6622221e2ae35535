/// <summary>
/// Marks a component as belonging to the Entitas context named Attack.
/// </summary>
public sealed class AttackAttribute : Entitas.CodeGeneration.Attributes.ContextAttribute
{
    public AttackAttribute() : base("Attack")
    {
    }
}
