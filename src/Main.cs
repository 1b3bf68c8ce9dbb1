/*
 * Runs a rhythm battle, one step per game tick, against a random opponent. A Context press resets
 * the static scores in StatTracker and the notes in SpriteAnimator, then queues 20 notes. While
 * notes remain, one with a random direction is added every Tempo/10 ms, and the opponent scores a
 * random result for it. Each arrow press is graded through SpriteAnimator.TryPopNote and scored.
 * Once all 20 notes are out and none are left, the result is shown, and both classes draw on every
 * tick.
 */
using System;
using System.Collections.Generic;
using GTA;

namespace LowriderRhythm
{
    public class Main : Script
    {
        private static readonly Dictionary<Control, Direction> _arrows = new Dictionary<Control, Direction>
        {
            {Control.FrontendRight, Direction.Right},
            {Control.FrontendDown, Direction.Down},
            {Control.FrontendLeft, Direction.Left},
            {Control.FrontendUp, Direction.Up}
        };

        private readonly Random _random = new Random();
        private bool _battle;
        private int _notesToCome;
        /// <summary>
        /// Starts as the default DateTime, so the first note is added on the same tick as the
        /// Context press.
        /// </summary>
        private DateTime _lastNote;

        public Main()
        {
            Tick += OnTick;
        }

        private void OnTick(object sender, EventArgs e)
        {
            if (Game.IsControlJustPressed(0, Control.Context))
            {
                SpriteAnimator.Clean();
                StatTracker.Score = 0;
                StatTracker.OppositionScore = 0;
                StatTracker.ScoreDelta.Clear();
                _battle = true;
                _notesToCome = 20;
            }

            // With Tempo 10000, notes come at least 1000 ms apart, so 20 notes take at least 19 s.
            // Ticks are discrete, so the gap can run longer.
            if (_notesToCome > 0 && DateTime.Now.Subtract(_lastNote).TotalMilliseconds >= SpriteAnimator.Tempo/10)
            {
                var directions = (Direction[]) Enum.GetValues(typeof(Direction));
                SpriteAnimator.AddNote(directions[_random.Next(directions.Length)]);
                // The opponent plays each note too, with a random result.
                StatTracker.OppositionScore += Points((NoteResult) _random.Next((int) NoteResult.None));
                _lastNote = DateTime.Now;
                _notesToCome--;
            }

            foreach (var arrow in _arrows)
            {
                if (!Game.IsControlJustPressed(0, arrow.Key))
                    continue;

                var result = SpriteAnimator.TryPopNote(arrow.Value);
                var points = Points(result);
                StatTracker.Score += points;
                // Only the player's results go into ScoreDelta, capped at the last 10; the rating
                // drawn by StatTracker averages them.
                StatTracker.ScoreDelta.Enqueue(points);
                if (StatTracker.ScoreDelta.Count > 10)
                    StatTracker.ScoreDelta.Dequeue();
                SpriteAnimator.ShowText(result.ToString());
            }

            // Clearing _battle makes the result show only once. A tie gives "You lose", because
            // the test is strictly greater.
            if (_battle && _notesToCome == 0 && SpriteAnimator.NotesEmpty)
            {
                SpriteAnimator.ShowText(StatTracker.Score > StatTracker.OppositionScore ? "You win" : "You lose");
                _battle = false;
            }

            SpriteAnimator.Draw();
            StatTracker.DrawScore();
        }

        /// <summary>
        /// Perfect gives 5, TooSoon or TooLate gives 2, Missed gives -5, and any other value gives
        /// 0.
        /// </summary>
        private static int Points(NoteResult result)
        {
            switch (result)
            {
                case NoteResult.Perfect:
                    return 5;
                case NoteResult.TooSoon:
                case NoteResult.TooLate:
                    return 2;
                case NoteResult.Missed:
                    return -5;
                default:
                    return 0;
            }
        }
    }
}
