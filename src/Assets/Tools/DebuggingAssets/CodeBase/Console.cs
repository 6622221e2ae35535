/*
 * An in-game developer console drawn with immediate-mode GUI. A toggle key, read in Update, shows
 * or hides a text field at the bottom of the screen over a translucent bar. While the field is
 * shown, OnGUI lists methods whose names match the typed prefix, lets the arrow keys pick one and
 * Tab complete it. On Enter it closes the console, stores the line in history and runs the method
 * by reflection on every matching scene object. Method descriptions come from the ConsoleManager,
 * which Compile fills and OnStart reads into _methods. Typed arguments are split by BreakParams
 * and converted by GetParameter.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.Managers;
using Assets.CodeBase.View.Controllers;
using UnityEngine;

namespace Assets.Tools.DebuggingAssets.CodeBase
{
  public class Console : ControllerBase
  {
    /// <summary>
    /// When a new command is stored and the count goes past this, the oldest entry is dropped.
    /// </summary>
    private const int MaxHistoryCount = 100;

    public ConsoleManager Manager;
    private bool _bShowConsole = false;
    private List<string> _history = new();
    private int _selectedIndex = 0;
    private Texture2D _fadeTex;
    /// <summary>
    /// Set when Update toggles the console, so that OnGUI's own toggle-key check skips that
    /// keypress instead of toggling straight back. OnGUI clears it after handling a key event.
    /// </summary>
    private bool _bJustToggled = false;
    public KeyCode ToggleKey;
    private bool _consoleEnabled = false;

    /// <summary>
    /// Index in _history of the entry the next Up arrow shows. 0 is the newest command.
    /// </summary>
    private int _currentHistoryIndex = 0;

    private string _consoleString = "";


    private List<ConsoleMethods> _methods = new();

    protected override void OnAwake()
    {
    }

    /// <summary>
    /// Without a Manager the method list stays empty, so nothing matches and every command reports
    /// a missing method. The 1x1 white texture is tinted through GUI.color to draw the backdrops.
    /// </summary>
    protected override void OnStart()
    {
      if (Manager == null)
        Debug.Log("You haven't added a compiled console manager");
      else
        _methods = Manager.GetMethods();

      _fadeTex = new Texture2D(1, 1);
      _fadeTex.SetPixel(0, 0, Color.white);
      _fadeTex.Apply();
    }

    public override void Update()
    {
      if (!_consoleEnabled)
        return;

      if (Manager != null)
      {
        if (Input.GetKeyDown(ToggleKey))
        {
          ToggleConsole();
          _bJustToggled = true;
        }
      }
    }

    private void OnGUI()
    {
      // A lower GUI.depth draws this GUI above scripts that have a higher depth.
      GUI.depth = -35;
      if (_bShowConsole)
      {
        bool bNeedCursorFixing = false;

        _consoleString = _consoleString.Replace("`", "");

        Color faded = new Color(0, 0, 0, 0.5f);

        GUI.skin.textField.fontSize = (int) ScaleHeight(30);
        GUI.skin.textField.alignment = TextAnchor.MiddleLeft;

        if (_fadeTex != null)
        {
          GUI.color = faded;
          GUI.DrawTexture(
            new Rect(0, Screen.height - ScaleHeight(50), Screen.width, ScaleHeight(50)),
            _fadeTex);
          GUI.color = Color.white;
        }

        char[] Splitters = new[] {' ', ',', '.', '('};

        // Suggestions are looked up from the text before the first space, comma, dot or
        // parenthesis only.
        List<string> matchingMethods = GetMatchingMethods(_consoleString.Split(Splitters)[0]);
        GUIStyle matchStyle;

        if (matchingMethods.Count > 0)
        {
          if (_selectedIndex == -1)
            _selectedIndex = 0;

          if ((Event.current.isKey) && (Event.current.type == EventType.KeyDown))
          {
            // Rows stack upward from the input field, so Up moves to a higher index; both keys
            // stop at the ends of the list. The same arrow keys also step through the history
            // further below.
            if ((Event.current.keyCode == KeyCode.UpArrow) &&
                (_selectedIndex + 1 < matchingMethods.Count))
              _selectedIndex++;
            if ((Event.current.keyCode == KeyCode.DownArrow) && (_selectedIndex - 1 >= 0))
              _selectedIndex--;
          }

          if (_fadeTex != null)
          {
            // The backdrop starts at the top of the last row. With 3 matches on a 1080-pixel
            // screen it starts at 1080 - 75 - 60 = 945, is 90 tall and ends at 1035, the bottom of
            // the first row.
            float y = Screen.height - ScaleHeight(75) - ScaleHeight(30) * (matchingMethods.Count - 1);
            float height = ScaleHeight(30) * matchingMethods.Count;

            GUI.color = faded;
            GUI.DrawTexture(new Rect(0, y, Screen.width, height), _fadeTex);
            GUI.color = Color.white;
          }


          matchStyle = new GUIStyle(GUI.skin.label);
          matchStyle.fontSize = (int) ScaleHeight(20);

          for (int i = 0; i < matchingMethods.Count; i++)
          {
            float y = Screen.height - ScaleHeight(75) - ScaleHeight(30) * i;

            if (i == _selectedIndex)
            {
              if (_fadeTex != null)
              {
                GUI.color = new Color(.1f, .1f, .1f, .75f);
                GUI.DrawTexture(new Rect(0, y, Screen.width, ScaleHeight(30)), _fadeTex);
                GUI.color = Color.white;
              }

              if ((Event.current.isKey) &&
                  (Event.current.keyCode == KeyCode.Tab))
              {
                // The suggestion string looks like " #C93247 Name #!   (..."; after splitting on
                // spaces, index 2 is the bare method name of the highlighted suggestion.
                _consoleString = matchingMethods[i].Split(Splitters)[2];
                // Setting the string does not move the caret, so the caret is pushed to the end
                // after the field is drawn.
                bNeedCursorFixing = true;
              }
            }

            MultiColouredLabel(new Rect(ScaleHeight(5), y, Screen.width - ScaleHeight(10), 30),
              matchingMethods[i], matchStyle);
          }
        }
        else
          _selectedIndex = -1;

        GUI.SetNextControlName("Console");

        GUIStyle fontStyle = new GUIStyle(GUI.skin.textField);
        fontStyle.fontSize = (int) ScaleHeight(24);
        fontStyle.alignment = TextAnchor.MiddleLeft;

        _consoleString = GUI.TextField(
          new Rect(ScaleHeight(5), Screen.height - ScaleHeight(45), Screen.width - ScaleHeight(10),
            ScaleHeight(40)), _consoleString, fontStyle);
        GUI.FocusControl("Console");
        if (bNeedCursorFixing)
        {
          TextEditor ed =
            (TextEditor) GUIUtility.GetStateObject(typeof(TextEditor), GUIUtility.keyboardControl);
          if (ed != null)
            ed.MoveCursorToPosition(new Vector2(5555, 5555));

          bNeedCursorFixing = false;
        }

        if (Event.current.isKey)
        {
          if (Event.current.keyCode == KeyCode.Return ||
              Event.current.keyCode == KeyCode.KeypadEnter)
          {
            // Copied first, because ToggleConsole clears _consoleString.
            string str = _consoleString;

            if (_consoleEnabled)
              ToggleConsole();

            int selectedIndex = GetSelectedMethod(str);
            if (selectedIndex != -1)
            {
              // Only lines that name a known method are stored. The newest goes to index 0 and the
              // history cursor resets to it.
              _history.Insert(0, str);
              _currentHistoryIndex = 0;
              if (_history.Count > MaxHistoryCount)
                _history.RemoveAt(_history.Count - 1);

              if (_methods[selectedIndex].GetParameters().Length != 0)
                CallFunctionWithParemeters(selectedIndex, str);
              else
                CallFunction(selectedIndex);
            }
            else
              AddErrorMessage("Method does not exist");
          }

          // With an empty history the rest of the key handling is skipped, including the
          // toggle-key close and the reset of _bJustToggled.
          if (!_history.Any())
            return;

          if (Event.current.keyCode == KeyCode.UpArrow)
          {
            // Up shows the entry at the cursor and then moves to an older one. Down moves to a
            // newer one first and then shows it, and both clamp at the ends. Example with history
            // [c, b, a]: three Ups show c, b, a and leave the cursor at 2; a Down then shows b.
            _consoleString = _history[_currentHistoryIndex];
            _currentHistoryIndex++;
            if (_currentHistoryIndex > _history.Count - 1)
              _currentHistoryIndex = _history.Count - 1;
          }

          if (Event.current.keyCode == KeyCode.DownArrow)
          {
            _currentHistoryIndex--;
            if (_currentHistoryIndex < 0)
              _currentHistoryIndex = 0;
            _consoleString = _history[_currentHistoryIndex];
          }

          // Closes with the toggle key only on a press that Update did not already handle.
          if (Event.current.keyCode == ToggleKey && Event.current.type == EventType.KeyDown)
            if (!_bJustToggled)
              if (_consoleEnabled)
                ToggleConsole();

          _bJustToggled = false;
        }
      }
    }

    /// <summary>
    /// FindObjectsOfTypeAll also returns inactive objects and assets. Only those with no hide flags
    /// are called, each through MonoBehaviour.Invoke by name with zero delay.
    /// </summary>
    private void CallFunction(int methodIndex)
    {
      System.Type tmp = _methods[methodIndex].GetClassType();
      for (int i = 0; i < Resources.FindObjectsOfTypeAll(tmp).Length; i++)
      {
        MonoBehaviour trans = (MonoBehaviour) Resources.FindObjectsOfTypeAll(tmp)[i];
        if (trans.hideFlags == HideFlags.None)
          trans.Invoke(_methods[methodIndex].MethodName, 0);
      }
    }

    private void CallFunctionWithParemeters(int methodIndex, string passedString)
    {
      List<string> passedParams = BreakParams(_methods[methodIndex].MethodName, passedString);

      // Runs nothing unless the split argument count equals the parameter count. Each argument is
      // converted to its parameter type, then the method is found by name and invoked on every
      // object that has no hide flags.
      if (passedParams.Count == _methods[methodIndex].GetParameters().Length)
      {
        object[] tmpParams = new object[passedParams.Count];
        for (int i = 0; i < tmpParams.Length; i++)
          tmpParams[i] = GetParameter(_methods[methodIndex].GetParameters()[i], passedParams[i]);

        System.Type tmpType = _methods[methodIndex].GetClassType();
        for (int i = 0; i < Resources.FindObjectsOfTypeAll(tmpType).Length; i++)
        {
          MonoBehaviour trans = (MonoBehaviour) Resources.FindObjectsOfTypeAll(tmpType)[i];
          if (trans.hideFlags == HideFlags.None)
            trans.GetType().GetMethod(_methods[methodIndex].MethodName)
              .Invoke(trans, tmpParams);
        }
      }
      else
        AddErrorMessage("Parameter Mismatch");
    }

    private void AddErrorMessage(string text) =>
      Debug.Log(text);

    /// <summary>
    /// A line without a space gives no arguments. Otherwise the whole line is lowercased, so string
    /// arguments arrive lowercased too. The method name and all spaces are removed, and comma
    /// pieces are rejoined while inside parentheses. Example: "Spawn 3, (1,2,0), hi" becomes
    /// "3,(1,2,0),hi", splits into 3, (1, 2, 0), hi and returns 3, (1,2,0), hi.
    /// </summary>
    private static List<string> BreakParams(string methodName, string tmpString)
    {
      var brokenParams = new List<string>();

      if (tmpString.Contains(" "))
      {
        tmpString = tmpString.ToLower().Replace(methodName.ToLower(), "");
        tmpString = tmpString.Replace(" ", "");

        char[] seperater = new char[] {','};
        string[] tmpParams = tmpString.Split(seperater);

        string vector = null;
        for (int i = 0; i < tmpParams.Length; i++)
        {
          if (tmpParams[i].Contains("("))
            vector = tmpParams[i];
          else if (tmpParams[i].Contains(")"))
          {
            vector += ("," + tmpParams[i]);
            brokenParams.Add(vector);
            vector = null;
          }
          else if (vector != null)
            vector += ("," + tmpParams[i]);
          else
            brokenParams.Add(tmpParams[i]);
        }
      }

      return brokenParams;
    }

    /// <summary>
    /// Handles int, float, string, Vector2, Vector3 and bool, and returns null for any other type.
    /// Parse throws on non-numeric text. A vector needs exactly 2 or 3 comma parts, or it comes
    /// back as zero. A bool is true only for "true" in any case.
    /// </summary>
    private static object GetParameter(System.Type tmpType, string tmpString)
    {
      if (tmpType == typeof(int)) return int.Parse(tmpString);
      if (tmpType == typeof(float)) return float.Parse(tmpString);
      if (tmpType == typeof(string)) return tmpString;

      if (tmpType == typeof(Vector3))
      {
        char[] seperater = new char[] {','};
        string[] tmpParts = tmpString.Split(seperater);

        if (tmpParts.Length == 3)
        {
          Vector3 tmpVector = Vector3.zero;

          for (int i = 0; i < tmpParts.Length; i++)
          {
            tmpParts[i] = tmpParts[i].Replace("(", "");
            tmpParts[i] = tmpParts[i].Replace(")", "");
            tmpParts[i] = tmpParts[i].Replace(",", "");

            if (i == 0)
              tmpVector.x = float.Parse(tmpParts[i]);

            if (i == 1)
              tmpVector.y = float.Parse(tmpParts[i]);

            if (i == 2)
              tmpVector.z = float.Parse(tmpParts[i]);
          }

          return tmpVector;
        }

        return Vector3.zero;
      }

      if (tmpType == typeof(Vector2))
      {
        char[] seperater = new char[] {','};
        string[] tmpParts = tmpString.Split(seperater);

        if (tmpParts.Length == 2)
        {
          Vector2 tmpVector = Vector2.zero;
          for (int i = 0; i < tmpParts.Length; i++)
          {
            tmpParts[i] = tmpParts[i].Replace("(", "");
            tmpParts[i] = tmpParts[i].Replace(")", "");
            tmpParts[i] = tmpParts[i].Replace(",", "");

            if (i == 0)
              tmpVector.x = float.Parse(tmpParts[i]);

            if (i == 1)
              tmpVector.y = float.Parse(tmpParts[i]);
          }

          return tmpVector;
        }

        return Vector2.zero;
      }

      if (tmpType == typeof(bool))
      {
        bool tmpBool = false;
        if (tmpString.ToLower() == "true") tmpBool = true;
        return tmpBool;
      }

      return null;
    }

    private void ToggleConsole()
    {
      _bShowConsole = !_bShowConsole;
      _consoleString = "";
    }

    [ConsoleFunction]
    public void Reload() =>
      UnityEngine.SceneManagement.SceneManager.LoadScene(
        UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);

    /// <summary>
    /// Scales a size designed for a 1080-pixel-high screen to the current height. On a 720-pixel
    /// screen, 30 becomes 20.
    /// </summary>
    private static float ScaleHeight(float value) =>
      value / 1080f * Screen.height;


    /// <summary>
    /// Each typed character must equal the name's character at that position, ignoring case, or be
    /// '*'. Characters past the end of the name go unchecked, so "r*l" and "reloadxyz" both match
    /// Reload, while empty input matches nothing. Each match becomes a label whose '#' words are
    /// colour markers for MultiColouredLabel, and identical labels are listed once.
    /// </summary>
    private List<string> GetMatchingMethods(string matchString)
    {
      List<string> matchingMethods = new List<string>();

      if (matchString != "")
      {
        for (int z = 0; z < _methods.Count; z++)
        {
          bool bMatch = true;

          for (int i = 0; i < matchString.Length; i++)
          {
            if ((i < _methods[z].MethodName.Length) &&
                (matchString.ToLower()[i] != _methods[z].MethodName.ToLower()[i]) &&
                (matchString[i] != '*'))
              bMatch = false;
          }

          if (bMatch)
          {
            string finalString = _methods[z].MethodName;

            if (_methods[z].GetParameters() != null)
            {
              finalString = " #C93247 " + finalString + " #!   (";

              for (int i = 0; i < _methods[z].GetParameters().Length; i++)
              {
                string pName = _methods[z].GetParameters()[i].Name.ToString();
                string pSampleValue = _methods[z].ParamNames[i];

                finalString += " < #329CC9 " + pName + " #! > #32C935 " + pSampleValue + " #! ";

                if (i + 1 < _methods[z].GetParameters().Length)
                  finalString += ",";
              }

              finalString += " )";
            }

            if (!matchingMethods.Contains(finalString))
              matchingMethods.Add(finalString);
          }
        }
      }

      return matchingMethods;
    }

    /// <summary>
    /// Compares the first word, cut at a space or '(', with each method name, ignoring case.
    /// Returns the first index that matches, or -1; both branches make the same comparison.
    /// </summary>
    private int GetSelectedMethod(string matchString)
    {
      for (int z = 0; z < _methods.Count; z++)
      {
        string methodString = matchString.Split(new char[] {' ', '('})[0];

        if (_methods[z].GetParameters() == null || _methods[z].GetParameters().Length == 0)
        {
          if (methodString.ToUpper() == _methods[z].MethodName.ToUpper())
            return z;
        }
        else if (methodString.ToUpper() == _methods[z].MethodName.ToUpper())
          return z;
      }

      return -1;
    }

    /// <summary>
    /// Draws the words left to right, advancing by each word's measured width and putting a space
    /// before all but the first. A word containing '#' is not drawn; it sets GUI.color for the
    /// words after it.
    /// </summary>
    public static void MultiColouredLabel(Rect position, string text, GUIStyle style)
    {
      string[] labelParts = text.Split(new char[] {' '});
      bool isFirstWord = false;

      for (int i = 0; i < labelParts.Length; i++)
      {
        if (!labelParts[i].Contains("#"))
        {
          string tempString = labelParts[i];
          if (isFirstWord)
            tempString = " " + labelParts[i];
          else
            isFirstWord = true;

          Vector2 textsize = style.CalcSize(new GUIContent(tempString));

          GUI.Label(position, tempString, style);
          position.x += textsize.x;
        }
        else
          GUI.color = ParseColour(labelParts[i].ToUpper());
      }

      GUI.color = Color.white;
    }

    /// <summary>
    /// Needs six hex digits once '#' is removed; "!" or any other length gives white. Each pair is
    /// high * 16 + low over 255, so "#FF0080" gives r = 1, g = 0, b ≈ 0.5.
    /// </summary>
    private static Color ParseColour(string colourString)
    {
      colourString = colourString.Replace("#", "");

      if (colourString != "!" && colourString.Length == 6)
      {
        Color tmpColour = Color.white;

        tmpColour.r = (HexToInt(colourString[1]) + HexToInt(colourString[0]) * 16f) / 255.0f;
        tmpColour.g = (HexToInt(colourString[3]) + HexToInt(colourString[2]) * 16f) / 255.0f;
        tmpColour.b = (HexToInt(colourString[5]) + HexToInt(colourString[4]) * 16f) / 255.0f;

        return tmpColour;
      }

      return Color.white;
    }

    /// <summary>
    /// Expects uppercase digits, which ParseColour supplies; any other character counts as 15.
    /// </summary>
    private static int HexToInt(char hexChar)
    {
      switch (hexChar.ToString())
      {
        case "0": return 0;
        case "1": return 1;
        case "2": return 2;
        case "3": return 3;
        case "4": return 4;
        case "5": return 5;
        case "6": return 6;
        case "7": return 7;
        case "8": return 8;
        case "9": return 9;
        case "A": return 10;
        case "B": return 11;
        case "C": return 12;
        case "D": return 13;
        case "E": return 14;
        case "F": return 15;
        default: return 15;
      }
    }

    /// <summary>
    /// Clears the manager's list, then scans every loaded assembly for the InGameConsoleManager
    /// type. It adds each public instance method carrying ConsoleFunction that the manager does not
    /// already hold.
    /// </summary>
    public void Compile()
    {
      Manager.ClearMethods();

      System.Reflection.Assembly[] AS = System.AppDomain.CurrentDomain.GetAssemblies();
      List<System.Type> Types = new List<System.Type>();

      foreach (var A in AS)
      {
        foreach (var T in A.GetTypes())
        {
          if (T == typeof(InGameConsoleManager))
            Types.Add(T);
        }
      }

      for (int z = 0; z < Types.Count; z++)
      {
        System.Type CurrentType = Types[z];
        System.Reflection.MethodInfo[] Methods = CurrentType.GetMethods();

        for (int i = 0; i < Methods.Length; i++)
        {
          ConsoleMethods methodData =
            new ConsoleMethods(CurrentType, Methods[i].Name, Methods[i].GetParameters());

          if (!Manager.GetMethods().Contains(methodData))
          {
            var Attributes = Methods[i].GetCustomAttributes(true);
            for (int z1 = 0; z1 < Attributes.Length; z1++)
            {
              if (Attributes[z1] is ConsoleFunction)
              {
                if (Methods[i].IsStatic == false)
                  Manager.AddMethod(methodData);
              }
            }
          }
        }
      }
    }
  }
}
