/*
 * Requires a settable lower-case name, which UnityEngine.Object.name already provides, so Unity
 * objects fit this interface directly.
 */
namespace CodeBase.StaticData
{
    public interface IDesign
    {
        string name { get; set; }
    }
}
