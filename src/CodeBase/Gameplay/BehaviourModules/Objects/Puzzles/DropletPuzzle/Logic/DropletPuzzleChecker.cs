/*
 * Checks whether the cube grades pass through a fixed series of digit patterns in order. Awake
 * parses each Patterns string into a DropletPuzzlePattern with one digit per cube and subscribes
 * to every cube's grade changes. On each change, all current grades are copied into an array, and
 * DropletPuzzleParser compares them with the pattern it is waiting for. Reaching that pattern
 * advances the step, and any grade above it resets to the first step. Reaching the last pattern
 * invokes OnPuzzleSolve, which FiredOnce limits to the first solve until Solved is cleared.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;

namespace CodeBase.Gameplay.BehaviourModules.Objects.Puzzles.DropletPuzzle.Logic
{
  public class DropletPuzzleChecker : MonoBehaviour, ISolvable
  {
    public string[] Patterns = Array.Empty<string>();

    private DropletPuzzlePattern[] _puzzlePatterns;
    private DropletPuzzleParser _puzzleParser;
    private DropletPuzzleController _controller;
    /// <summary>
    /// Reused buffer holding one grade per cube, in the controller's cube order.
    /// </summary>
    private int[] _cubesGrades;
    public UnityEvent OnPuzzleSolve;
    public bool FiredOnce;
    
    private bool _fired;

    public bool Solved
    {
      get => _fired;
      set => _fired = value;
    }
    
    public DropletPuzzlePattern CurrentPattern => _puzzleParser.CurrentPattern();

    private void Awake()
    {
      _puzzlePatterns = Patterns.Select(s => new DropletPuzzlePattern(s)).ToArray();
      _puzzleParser = new DropletPuzzleParser(_puzzlePatterns);
      _controller = GetComponent<DropletPuzzleController>();

      // Sized from the cube count at Awake.
      _cubesGrades = new int[_controller.Cubes.Length];
      foreach (DropletPuzzleCube cube in _controller.Cubes)
      {
        cube.OnGradeChanged += CheckSolved;
      }
    }

    public void ResetState()
    {
      _puzzleParser.Reset();
    }

    /// <summary>
    /// The passed grade is ignored; every grade is reread so the check sees the whole board.
    /// </summary>
    private void CheckSolved(int grade)
    {
      for (int i = 0; i < _controller.Cubes.Length; i++)
      {
        _cubesGrades[i] = _controller.Cubes[i].CurrentGrade;
      }

      if (IsSolved(_cubesGrades))
      {
        NotifyEvent();
      }
      else
      {
        Debug.Log($"Puzzle not solved - current patterns is {CurrentPattern}");
      }
    }
    private void NotifyEvent()
    {
      // With FiredOnce off, the event fires on every solved check.
      if (_fired && FiredOnce)
      {
        return;
      }
      OnPuzzleSolve?.Invoke();
      _fired = true;
    }

    private bool IsSolved(int[] values)
    {
      return _puzzleParser.CheckSolved(values);
    }
  }

  public class DropletPuzzleParser
  {
    private readonly DropletPuzzlePattern[] _patterns;
    /// <summary>
    /// Index of the pattern being waited for; it is 0 after construction or Reset.
    /// </summary>
    private int _current;

    public DropletPuzzleParser(DropletPuzzlePattern[] patterns)
    {
      _patterns = patterns;
    }

    public void Reset()
    {
      _current = 0;
    }

    public bool CheckSolved(int[] values)
    {
      return CheckSolved(values, _current);
    }

    private bool CheckSolved(int[] values, int currentPattern)
    {
      // Each pattern needs at least as many digits as there are values, or the indexing below
      // throws.
      DropletPuzzlePattern pattern = _patterns[currentPattern];

      // Stays true only if no grade is below its target. Any lower grade means this step is not
      // reached yet.
      bool allNotLower = true;
      for (int i = 0; i < values.Length; i++)
      {
        if (values[i] != pattern[i])
        {
          //Если текущее значение больше ожидаемого - сброс и решение не найдено
          if (values[i] > pattern[i])
          {
            // Any grade above its target restarts the whole series from the first pattern.
            _current = 0;
            return false;
          }

          // The target this cube had in the previous step, or 0 before the first step.
          int previous = currentPattern == 0 ? 0 : _patterns[currentPattern - 1][i];
          //Если текущее значение равно предыдущему - проверка предыдущей паттерна
          if (pattern[i] == previous)
          {
            // A lower grade whose target did not change from the previous step sends the check
            // back to that step. With patterns 10 then 11, at step 1 and grades 00, cube 0's
            // target 1 equals its step-0 target, so step 0 is checked.
            return CheckSolved(values, currentPattern - 1);
          }

          //если меньше - продолжение проверки
          allNotLower = false;
        }
      }

      //если не все меньше - не все решены
      if (!allNotLower)
      {
        return false;
      }

      // Compares _current, not the index being checked; matching the last pattern means the puzzle
      // is solved.
      if (_current == _patterns.Length - 1)
      {
        return true;
      }

      // Matching an intermediate pattern moves on to the next one and still reports not solved.
      _current++;
      return false;
    }

    public DropletPuzzlePattern CurrentPattern()
    {
      return _patterns[_current];
    }
  }
  
  public class DropletPuzzlePattern
  {
    private readonly int[] _values;

    public DropletPuzzlePattern(string pattern)
    {
      _values = new int[pattern.Length];
      for (int i = 0; i < _values.Length; i++)
      {
        // Each character is read as a decimal digit, and non-digits become -1.
        _values[i] = CharUnicodeInfo.GetDecimalDigitValue(pattern[i]);
      }
    }
    public int this[int key] => _values[key];
    /// <summary>
    /// Digits are joined with no separator, so 1, 0, 2 prints as 102.
    /// </summary>
    public override string ToString() => string.Join("", _values);
  }
}
