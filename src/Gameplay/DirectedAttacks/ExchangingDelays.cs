/*
 * Flag set on a shuffle stack entity from the array's ExchangeDelays setting.
 */
using Entitas;

namespace Gameplay.DirectedAttacks
{
    public class ExchangingDelays : IComponent
    {
    }
}
