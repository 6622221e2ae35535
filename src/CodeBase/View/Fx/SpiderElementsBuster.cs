/*
 * Each frame, calls ApplyPower on six GroupMaterialIntensity groups: fire, poison and frost for
 * the body materials, then the same three for the leg materials. Every group is created inline, so
 * none is null even when left unset.
 */
using UnityEngine;

namespace CodeBase.View.Fx
{
  public class SpiderElementsBuster : MonoBehaviour
  {
    public GroupMaterialIntensity FireMaterials = new GroupMaterialIntensity();
    public GroupMaterialIntensity PoisonMaterials = new GroupMaterialIntensity();
    public GroupMaterialIntensity FrostMaterials = new GroupMaterialIntensity();
    public GroupMaterialIntensity FireLegMaterials = new GroupMaterialIntensity();
    public GroupMaterialIntensity PoisonLegMaterials = new GroupMaterialIntensity();
    public GroupMaterialIntensity FrostLegMaterials = new GroupMaterialIntensity();

    private void Update()
    {
      FireMaterials.ApplyPower();
      PoisonMaterials.ApplyPower();
      FrostMaterials.ApplyPower();
      FireLegMaterials.ApplyPower();
      PoisonLegMaterials.ApplyPower();
      FrostLegMaterials.ApplyPower();
    }
  }
}
