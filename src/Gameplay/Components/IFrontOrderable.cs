namespace Abstract
{
    /// <summary>
    /// A view that hit casts can order: the one with the highest Order is in front.
    /// </summary>
    public interface IFrontOrderable
    {
        int Order { get; }
        int InstanceId { get; }
    }
}
