/*
 * Carries a node id and timing hint settings into a payloaded attack state.
 */
using CodeBase.Gameplay.Combat.HeroAttacks.Services;

namespace CodeBase.Gameplay.Combat.HeroAttacks.States
{
    public struct MovePayload
    {
        public string NodeId;
        public bool TimingHintInTheEnd;
        public float TimingHintOffset;

        public MovePayload(string nodeId, TimingHintInfo hintInfo )
        {
            NodeId = nodeId;
            TimingHintInTheEnd = hintInfo.IsNeeded;
            TimingHintOffset = hintInfo.TimeOffset;
        }

        /// <summary>
        /// This overload fixes the hint offset at 0.25. FromNodeId uses it with the hint turned
        /// off.
        /// </summary>
        public MovePayload(string nodeId, bool timingHintInTheEnd)
        {
            NodeId = nodeId;
            TimingHintInTheEnd = timingHintInTheEnd;
            TimingHintOffset = 0.25f;
        }

        public static MovePayload FromNodeId(string nodeId) => new MovePayload(nodeId, false);
    }
}
