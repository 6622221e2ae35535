/*
 * Lets callers set a fuse time, destroy the object at once, or toggle the component. The enabled
 * member matches Unity's Behaviour.enabled, so a MonoBehaviour fulfils it directly.
 */
namespace Assets.CodeBase.View.Components
{
    public interface ISelfDestruct
    {
        void SetFuseTime(float time);
        bool enabled { get; set; }
        
        void DestructImmediate();
    }
}
