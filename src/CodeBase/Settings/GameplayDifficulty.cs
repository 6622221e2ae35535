/*
 * Difficulty levels rising from Easy (0, the default) to Hard (2).
 */
namespace CodeBase.Settings
{
    public enum GameplayDifficulty
    {
        Easy = 0,
        Normal = 1,
        Hard = 2
    }
}
