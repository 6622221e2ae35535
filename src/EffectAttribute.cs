/// <summary>
/// Marks components as belonging to the context named "Effect".
/// </summary>
public sealed class EffectAttribute : Entitas.CodeGeneration.Attributes.ContextAttribute {

    public EffectAttribute() : base("Effect") {
    }
}
