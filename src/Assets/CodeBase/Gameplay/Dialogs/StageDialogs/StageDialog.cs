/*
 * Plays a stage dialog scenario line by line from a stack whose top is the next line. Reset loads
 * the scenario's lines reversed so they pop in order, and SetLines and InsertLines push new lines
 * ahead of the rest. Lines carrying a loop marker are remembered as they are popped, so MoveTo can
 * jump back to them. OmitRedundant makes only the next PopNextLine skip speech, skippable pauses
 * and non-waiting animations of actor "imp".
 */
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.StaticData.EntityIds;
using Gameplay.Dialogs.StageDialogs;
using UnityEngine;

namespace Assets.CodeBase.Gameplay.Dialogs.StageDialogs
{
    public class StageDialog
    {
        private readonly StageDialogScenario _stageDialogScenario;
        private readonly GabbyDictionary<int, DialogLine> _openedLoopMarkers = new GabbyDictionary<int, DialogLine>();
        private bool _includeRedundant = true;
        private Stack<DialogLine> _activeLines;

        public bool Ended => !_activeLines.Any();

        public StageDialog(StageDialogScenario stageDialogScenario)
        {
            _stageDialogScenario = stageDialogScenario;
            Reset();
        }

        public void OmitRedundant()
        {
            _includeRedundant = false;
        }

        public DialogLine PopNextLine()
        {
            DialogLine line = null;

            // Skipped lines are discarded; if the stack runs dry, the last popped line is returned
            // even if redundant, or null if it started empty.
            while (_activeLines.Any())
            {
                line = PopAndCheckForLoopMarker();
                if (IsLineImportant(line))
                    break;
            }

            // Skipping applies to a single call, then turns off again.
            _includeRedundant = true;
            return line;
        }

        private bool IsLineImportant(DialogLine line)
        {
            return _includeRedundant || !IsRedundant(line);
        }

        public void SetLines(IEnumerable<DialogLine> lines)
        {
            foreach (var line in lines.Reverse())
                _activeLines.Push(line);
        }

        public void Reset()
        {
            _includeRedundant = true;
            // Stack's constructor pushes in enumeration order, so the reversal puts the first
            // scenario line on top.
            _activeLines = new Stack<DialogLine>(_stageDialogScenario.Lines.AsEnumerable().Reverse());
        }

        public void MoveTo(int loopMarker)
        {
            _activeLines.Clear();
            _activeLines.Push(_openedLoopMarkers[loopMarker]);
        }

        public void InsertLines(IEnumerable<DialogLine> toInsert)
        {
            foreach (var line in toInsert.Reverse()) _activeLines.Push(line);
        }

        private DialogLine PopAndCheckForLoopMarker()
        {
            var line = _activeLines.Pop();
            if (line.LoopMarker.HasValue) _openedLoopMarkers[line.LoopMarker.Value] = line;

            return line;
        }

        private bool IsRedundant(DialogLine line)
        {
            if (line.Speech != null)
                return true;

            if (line.Pause is { Unskippable: false })
                return true;

            if ("imp" == line.ActorName && line.Animation is { WaitToEnd: false })
                return true;

            return false;
        }
    }

    public class StageDialogScenario
    {
        public List<DialogLine> Lines { get; set; }
        public Vector3? CameraPosition;

        public DialogScenarioId Id { get; set; }
    }
}
