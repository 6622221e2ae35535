/*
 * Turns on a torch-cursor darkness effect whenever the object is enabled and reveals Shapes once
 * the effect's fade-in time has passed. Deactivate hides Shapes, turns the effect off and disables
 * the object after a delay of 1, so enabling it again replays the whole sequence.
 */
using CodeBase.View.TechArt.PostProcessing.TorchCursor;
using Gameplay.BehaviourModules.Objects.Bombs;
using UnityEngine;

namespace CodeBase.Gameplay.BehaviourModules.Objects.Puzzles
{
    public class DarknessShapesPuzzle : MonoBehaviour, IToggleable, IActivatable
    {
        public TorchCursorToggle TorchCursorToggle;
        public GameObject Shapes;

        private void Start()
        {
            // Unity calls OnEnable before Start, so this hides Shapes after Activate has already
            // scheduled their delayed reveal.
            Shapes.SetActive(false);
        }

        private void OnEnable()
        {
            Activate();
        }

        public void Activate()
        { 
            Debug.Log("Activate");
            TorchCursorToggle.Activate();
            global::Common.Delay.For(TorchCursorToggle.FadeInTime, ActivateShapes);
        }

        private void ActivateShapes()
        {
            Shapes.SetActive(true);
        }

        public void Deactivate()
        {
            Shapes.SetActive(false);
            TorchCursorToggle.Deactivate();
            global::Common.Delay.WithCoroutineFor(1, () => gameObject.SetActive(false));
        }

        public bool IsActivated() => 
            TorchCursorToggle.IsActive;
    }
}
