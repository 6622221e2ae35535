/*
 * Asset, created from the editor's Create menu, that holds six GameObject references: a default,
 * green and brown blow-up, and a fire variant of each.
 */
using Sirenix.OdinInspector;
using UnityEngine;

namespace CodeBase.View.Controllers.Enemies.Death
{
  [CreateAssetMenu(fileName = "blowUpConfig", menuName = "Greedventory/BlowUp Config")]
  public class BlowUpConfig : SerializedScriptableObject
  {
    public GameObject DefaultBlowUp;
    public GameObject GreenBlowUp;
    public GameObject BrownBlowUp;
    
    public GameObject DefaultBlowUpFire;
    public GameObject GreenBlowUpFire;
    public GameObject BrownBlowUpFire;
  }
}
