namespace CodeBase.Data.Knowledge.Dungeons
{
    /// <summary>
    /// What the player can put into the chemical puzzle.
    /// </summary>
    public enum Ingredients
    {
        LesserBlood,
        ZarnerMilk,
        Coagulant,
        BrownMucus,
        CradiumDust
    }
}
