// Stand-in for Entitas' Unity visual debugging: src/ only imports the namespace and uses none of its types.
namespace Entitas.VisualDebugging.Unity
{
}
