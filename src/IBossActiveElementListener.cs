/// <summary>
/// Callback that receives a boss entity together with an active element value.
/// </summary>
public interface IBossActiveElementListener
{
    void OnActiveElement(BossEntity entity, Mechanics.Element value);
}
