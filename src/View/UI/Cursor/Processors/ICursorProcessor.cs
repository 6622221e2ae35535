/*
 * Processes native and custom cursor data, returning a bool; each processor exposes an integer
 * Priority.
 */
namespace View.UI.Cursor.Processors
{
  public interface ICursorProcessor
  {
    bool Process(NativeCursorData nativeCursorData, CustomCursorData cursorData);

    int Priority { get; }
  }
}
