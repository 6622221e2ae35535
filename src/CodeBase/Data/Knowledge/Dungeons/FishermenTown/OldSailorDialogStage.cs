/*
 * Stages of the old sailor dialog, numbered from 1, so the default 0 is not a named stage.
 */
namespace CodeBase.Data.Knowledge.Dungeons.FishermenTown
{
    public enum OldSailorDialogStage
    {
        WantsToTalk = 1,
        Talked = 2,
        Deal = 3,
        Helped = 4,
        Killed = 5,
        NoHelped = 6
    }
}
