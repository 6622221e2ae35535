/*
 * Parameters for switching a daze effect on or off, optionally on an additional camera, with a
 * factory method for each case.
 */
namespace Gameplay.Dialogs.StageDialogs
{
  public class Daze
  {
    public float Length;
    
    public bool SwitchOn;

    public bool ToAdditionalCamera;

    public Daze(float length, bool switchOn, bool toAdditionalCamera)
    {
      Length = length;
      SwitchOn = switchOn;
      ToAdditionalCamera = toAdditionalCamera;
    }

    public static Daze DazeOn(float length, bool toAdditionalCamera) => 
      new Daze(length, true, toAdditionalCamera);
    /// <summary>
    /// Switching off always uses length 0, and the camera flag names the camera to switch from.
    /// </summary>
    public static Daze DazeOff(bool fromAdditionalCamera) => 
      new Daze(0, false, fromAdditionalCamera);
  }
}
