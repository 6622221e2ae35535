/*
 * Receives the MinionController it acts for through Initialize.
 */
namespace Assets.CodeBase.View.Controllers.Enemies
{
    public interface IDeathLogic
    {
        void Initialize(MinionController controller);
    }
}
