/*
 * Describes an audio command that either plays an optional named clip with optional looping, or
 * stops.
 */
namespace Gameplay.Dialogs.StageDialogs
{
  public class ControlAudioArgs
  {
    public CommandType Command;
    public bool? Loop;
    public string ClipName;

    /// <summary>
    /// Stop ignores ClipName and Loop; a null ClipName prints as default and a null Loop prints
    /// empty.
    /// </summary>
    public override string ToString() =>
      Command == CommandType.Stop
        ? "Stop Audio"
        : $"Play Audio {(ClipName != null ? $"\"{ClipName}\"" : "default")}, loop: {Loop}";

    public enum CommandType
    {
      Play, Stop
    }
  }
}
