namespace CodeBase.View.UI.Cursor
{
    /// <summary>
    /// Keeps the combat cursor graphics in step with the equipped weapon.
    /// </summary>
    public interface ICursorGraphicsService
    {
    }
}
