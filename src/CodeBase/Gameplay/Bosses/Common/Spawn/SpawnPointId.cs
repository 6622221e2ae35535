/*
 * Names spawn points Zero to FortyFive: 46 members whose values equal their names.
 */
namespace CodeBase.Gameplay.Bosses.Common.Spawn
{
    public enum SpawnPointId
    {
        Zero=0, One=1, Two = 2, Three = 3, Four = 4, Five = 5, Six = 6, Seven = 7,
        /// <summary>
        /// Values are explicit up to Sixteen and implicit after that, each one more than the last,
        /// so Seventeen is 17 and FortyFive is 45.
        /// </summary>
        Eight=8, Nine=9, Ten = 10, Eleven = 11, Twelve = 12, Thirteen = 13,Fourteen =14,Fifteen =15,Sixteen = 16,Seventeen, Eighteen,Nineteen,Twenty,
        TwentyOne, TwentyTwo, TwentyThree, TwentyFour, TwentyFive, TwentySix, TwentySeven, TwentyEight, TwentyNine, Thirty,
        ThirtyOne, ThirtyTwo, ThirtyThree, ThirtyFour, ThirtyFive, ThirtySix, ThirtySeven, ThirtyEight, ThirtyNine, Forty,
        FortyOne, FortyTwo, FortyThree, FortyFour, FortyFive
    }
}
