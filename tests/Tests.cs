/*
 * Tests the game through the stubs, reading what was drawn from the console lines printed by the
 * NativeUI stub. Timing tests sleep on a Stopwatch against real time. SpriteAnimator, StatTracker,
 * Game.PressedControls and Console.Out are all global, so parallel runs are disabled and the
 * constructor resets them.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using GTA;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LowriderRhythm.Tests
{
    public class Tests
    {
        public Tests()
        {
            SpriteAnimator.Clean();
            SpriteAnimator.Tempo = 10000;
            // Showing empty text replaces any message left over from an earlier test.
            SpriteAnimator.ShowText(string.Empty);
            StatTracker.Score = 0;
            StatTracker.OppositionScore = 0;
            StatTracker.ScoreDelta.Clear();
            Game.PressedControls.Clear();
        }

        [Fact]
        public void GradesPressesByDistanceFromCentre()
        {
            // At the default Tempo a note moves 0.192 units a millisecond: a horizontal note's centre
            // reaches the screen centre after about 5167 ms, a vertical one's after about 5333 ms.
            var clock = Stopwatch.StartNew();
            SpriteAnimator.AddNote(Direction.Left);
            SpriteAnimator.AddNote(Direction.Up);
            SpriteAnimator.AddNote(Direction.Down);

            // The note is far from centre, so this press is Missed. The next line still finds the
            // Left note, so this miss did not remove it.
            Assert.Equal(NoteResult.Missed, SpriteAnimator.TryPopNote(Direction.Left));
            // 220 ms at 0.192 units a millisecond puts the note about 42 units from centre, which
            // is still graded TooSoon here and TooLate on the late side.
            Assert.Equal(NoteResult.TooSoon, PressAt(clock, 5167 - 220, Direction.Left));
            // The Left hit's marker heads Right, but it has begun fading, so it can't be hit.
            Assert.Equal(NoteResult.Missed, PressAt(clock, 5167, Direction.Right));
            Assert.Equal(NoteResult.Perfect, PressAt(clock, 5333, Direction.Up));
            Assert.Equal(NoteResult.TooLate, PressAt(clock, 5333 + 220, Direction.Down));

            // Drawing repeatedly lets the hit markers finish before NotesEmpty is checked.
            for (int i = 0; i < 26; i++)
                SpriteAnimator.Draw();
            Assert.True(SpriteAnimator.NotesEmpty);
        }

        /// <summary>
        /// The cases -3 (Bad), 4 (Good), average 4.5 (Perfect) and average -3.5 (Terrible) bound
        /// the rating thresholds; the stub prints the rating at 960,200.
        /// </summary>
        [Theory]
        [InlineData(new[] {-3}, "~r~Bad")]
        [InlineData(new[] {0}, "~b~Good")]
        [InlineData(new[] {4}, "~b~Good")]
        [InlineData(new[] {4, 5}, "~y~Perfect")]
        [InlineData(new[] {-3, -4}, "~r~Terrible")]
        [InlineData(new int[0], "")]
        public void RatesTheAverageDelta(int[] deltas, string rating)
        {
            foreach (var delta in deltas)
                StatTracker.ScoreDelta.Enqueue(delta);

            // If nothing is drawn at 960,200, Groups[1].Value is an empty string, so the
            // empty-queue case also passes.
            Assert.Equal(rating, Regex.Match(Capture(StatTracker.DrawScore), "text \"(.*)\" at 960,200").Groups[1].Value);
        }

        [Fact]
        public void ContextStartsABattleAndAMissCostsFivePoints()
        {
            var main = new Main();
            // The arrow sprite appears on the Context tick itself, because _lastNote starts at its
            // default.
            Assert.Contains("sprite mparrow/mp_arrowxlarge", Tick(main, Control.Context));

            // A press right after the note is added is Missed, which scores -5 and is queued as a
            // delta.
            var drawn = Tick(main, Control.FrontendLeft);
            Assert.Equal(-5, StatTracker.Score);
            Assert.Equal(new[] {-5}, StatTracker.ScoreDelta);
            Assert.Contains("text \"Missed\" at 960,300", drawn);
        }

        [Fact]
        public void BattleEndsInAWinOrALoss()
        {
            // Tempo 100 puts notes about 10 ms apart, so the battle can end within the 5 s polling
            // limit; either outcome passes, since the opponent is random.
            SpriteAnimator.Tempo = 100;
            var main = new Main();
            var drawn = Tick(main, Control.Context);
            var clock = Stopwatch.StartNew();
            while (!drawn.Contains("\"You ") && clock.ElapsedMilliseconds < 5000)
            {
                Thread.Sleep(10);
                drawn = Tick(main);
            }

            Assert.Matches("text \"You (win|lose)\" at 960,300", drawn);
        }

        [Fact]
        public void LinearTweenGivesTheExampleInItsComment()
        {
            Assert.Equal(640, SpriteAnimator.LinearTween(5000, 1280, -1280, 10000));
        }

        /// <summary>
        /// Sleeps until the given time since the clock started, or not at all if that time has
        /// passed. It then draws once so positions update before the press.
        /// </summary>
        private static NoteResult PressAt(Stopwatch clock, int milliseconds, Direction direction)
        {
            Thread.Sleep(Math.Max(0, milliseconds - (int) clock.ElapsedMilliseconds));
            SpriteAnimator.Draw();
            return SpriteAnimator.TryPopNote(direction);
        }

        /// <summary>
        /// Holds the controls down for exactly one tick, as the host does, and returns what that
        /// tick printed.
        /// </summary>
        private static string Tick(Script script, params Control[] controls)
        {
            Game.PressedControls.UnionWith(controls);
            var drawn = Capture(script.RaiseTick);
            Game.PressedControls.Clear();
            return drawn;
        }

        private static string Capture(Action draw)
        {
            var output = new StringWriter();
            var console = Console.Out;
            Console.SetOut(output);
            draw();
            Console.SetOut(console);
            return output.ToString();
        }
    }
}
