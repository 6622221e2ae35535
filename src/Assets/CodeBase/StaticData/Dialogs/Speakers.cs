namespace Assets.CodeBase.StaticData.Dialogs
{
    /// <summary>
    /// Actor names of the stage, for scripts that name their speakers instead of spelling them.
    /// </summary>
    public static class Speakers
    {
        public const string Uncle = "uncle";
        public const string Door = "door";
    }
}
