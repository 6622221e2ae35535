/*
 * Enemy states with explicit values in blocks: casts from 300, abilities from 401, dialog states
 * from 501 and a special state at 601. No member is zero, so an unset field holds an unnamed
 * state.
 */
namespace Mechanics
{
    public enum EnemyState
    {
        Idle = 1,
        Attack = 2,
        /// <summary>
        /// Each cast N takes three values starting at 300 plus 3 times (N minus 1); for example,
        /// BeginCast2 is 303, and cast 4 ends at 311.
        /// </summary>
        BeginCast1 = 300,
        Cast1 = 301,
        EndCast1 = 302,
        BeginCast2 = 303,
        Cast2 = 304,
        EndCast2 = 305,
        BeginCast3 = 306,
        Cast3 = 307,
        EndCast3 = 308,
        BeginCast4 = 309,
        Cast4 = 310,
        EndCast4 = 311,

        Ability1 = 401,
        Ability2 = 402,
        Ability3 = 403,
        Ability4 = 404,
        Ability5 = 405,
        Ability6 = 406,
        Ability7 = 407,
        Ability8 = 408,
        Ability9 = 409,

        /// <summary>
        /// These are listed after the ability block but numbered 9 to 20, with 14 unused.
        /// </summary>
        Disabled = 9,
        Hit = 10,
        Parried = 11,
        Riposted = 12,
        DialogIdle = 13,
        DialogAnimation = 15,
        Interrupted = 16,
        EnterParried = 17,
        ExitParried = 18,
        EnterRiposted = 19,
        ExitRiposted = 20,
        
        DialogState1 = 501,
        DialogState2 = 502,
        DialogState3 = 503,
        DialogState4 = 504,

        SpecialState1 = 601,
    }
}
