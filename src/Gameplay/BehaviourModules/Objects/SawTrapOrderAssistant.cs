/*
 * Keeps the saw's two lines and its sprite mask sorted around the saw. The front line and the
 * mask's front order are placed one above the saw, and the back line and the mask's back order one
 * below it. For example, SawOrder = 5 gives LineFront 6, LineBack 4 and a mask range of 4 to 6.
 * Every change to the order goes through SetOrderWithDependants.
 */
using UnityEngine;

namespace Gameplay.BehaviourModules.Objects
{
    public class SawTrapOrderAssistant : MonoBehaviour
    {
        public int SawOrder
        {
            get => Saw.sortingOrder;
            set => SetOrderWithDependants(value);
        }

        public SpriteRenderer LineFront;
        public SpriteRenderer LineBack;
        public SpriteRenderer Saw;
        public SpriteMask Mask;

        void IncreaseOrder() => SetOrderWithDependants(Saw.sortingOrder + 1);

        void DecreaseOrder() => SetOrderWithDependants(Saw.sortingOrder - 1);

        void SetOrderWithDependants(int order)
        {
            Saw.sortingOrder = order;
            SetDependantOrders();
        }

        void SetDependantOrders()
        {
            LineFront.sortingOrder = Saw.sortingOrder + 1;
            LineBack.sortingOrder = Saw.sortingOrder - 1;
            Mask.backSortingOrder = Saw.sortingOrder - 1;
            Mask.frontSortingOrder = Saw.sortingOrder + 1;
        }

    }
}
