/*
 * IRouteMover is a Unity object tied to a Monster, with activate and deactivate calls and a
 * settable move phase. ISetProducer receives an IAffectable as its producer.
 */
using Assets.CodeBase.Gameplay.Mechanics.Monsters;
using UnityEngine;

namespace CodeBase.Gameplay.Common.Behaviours {
    public interface IRouteMover {
        GameObject gameObject { get; }
        Transform transform { get; }
        void Activate();
        void Deactivate();
        void SetMovePhase(float phase);
        Monster Monster { get; }
    }


    public interface ISetProducer {
        void SetProducer(Assets.CodeBase.Gameplay.Mechanics.IAffectable producer);
    }
}
