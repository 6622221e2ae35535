namespace Mechanics
{
    public enum EntityQuestMark
    {
        None = 0,
        /// <summary>
        /// The note on this value says other code depends on it.
        /// </summary>
        SedateAnimal = 1, // dependencies are in code
    }
}
