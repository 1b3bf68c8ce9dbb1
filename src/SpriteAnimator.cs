/*
 * Runs a rhythm lane where arrow sprites slide from the right edge to the left. AddNote spawns
 * them, TryPopNote grades a press by a matching arrow's distance from screen center, and Draw,
 * called each frame, tweens, fades and expires the sprites. Hit sprites sit in both lists, so they
 * keep moving while they fade.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using GTA;
using NativeUI;

namespace LowriderRhythm
{
    public static class SpriteAnimator
    {
        /// <summary>
        /// Milliseconds a new note takes to travel from the right edge to X 0.
        /// </summary>
        public static uint Tempo = 10000;
        public static int Offset = 200;

        private static List<MoveableSprite> _notes = new List<MoveableSprite>();
        /// <summary>
        /// Sprites whose alpha drops by up to 10 on each Draw; starting from 255, a sprite reaches
        /// 0 after 26 frames.
        /// </summary>
        private static List<MoveableSprite> _fadeout = new List<MoveableSprite>();

        private static string _screenText;
        private static int _screenTextTime;

        public static bool NotesEmpty => _notes.Count == 0;

        public static void AddNote(Direction dir)
        {
            var res = UIMenu.GetScreenResolutionMantainRatio();
            // Horizontal arrows are tall and vertical ones wide, so the Y offset below is half the
            // height in each case.
            var size = dir == Direction.Left || dir == Direction.Right ? new Size(64, 128) : new Size(128, 64);

            _notes.Add(new MoveableSprite("mparrow", "mp_arrowxlarge", new Point((int) res.Width, (int) res.Height - Offset - (dir == Direction.Left || dir == Direction.Right ? 64 : 32)), size, (float) dir, Color.Gray)
            {
                Duration = Tempo,
                StartTime = DateTime.Now,
                StartValue = res.Width,
                Change = -res.Width
            });
        }

        public static NoteResult TryPopNote(Direction direction)
        {
            var res = UIMenu.GetScreenResolutionMantainRatio();
            // Only fully opaque notes match, so an arrow that was already hit and is fading cannot
            // score twice; the window is 64 pixels either side of center.
            MoveableSprite goodnote = _notes.FirstOrDefault(n => Math.Abs(n.Position.X + n.Size.Width/2 - res.Width/2) < 64 && n.Heading == direction && n.Color.A >= 255);

            if (goodnote == null)
                return NoteResult.Missed;

            _fadeout.Add(goodnote);

            bool horizontal = goodnote.Heading == Direction.Right || goodnote.Heading == Direction.Left;
            Point pos = new Point(goodnote.Position.X - (horizontal ? 64 : 32), (int) res.Height - Offset - 100);
            MoveableSprite correct = new MoveableSprite("mpinventory", "in_world_circle", pos, new Size(200, 200), 0, Color.DarkGray)
            {
                StartTime = DateTime.Now,
                StartValue = pos.X,
                Change = -pos.X,
                Duration = goodnote.Duration - (uint) DateTime.Now.Subtract(goodnote.StartTime).TotalMilliseconds
            };

            _fadeout.Add(correct);
            _notes.Add(correct);

            // A positive value means the arrow is still right of center, so the press was early. A
            // 64-wide note at X 620 on a 1280-wide screen gives 12, which is Perfect.
            float dist = goodnote.Position.X + goodnote.Size.Width/2 - res.Width/2;

            if (dist > 20)
                return NoteResult.TooSoon;

            if (dist < -20)
                return NoteResult.TooLate;

            return NoteResult.Perfect;
        }

        public static void ShowText(string text)
        {
            _screenText = text;
            _screenTextTime = 100;
        }

        /// <summary>
        /// With start 1280, change -1280 and time 5000 of 10000, the result is 640. Times past the
        /// duration keep going below the end value.
        /// </summary>
        public static float LinearTween(uint time, float startValue, float change, uint duration)
        {
            return change*time/duration + startValue;
        }

        public static void Draw()
        {
            var res = UIMenu.GetScreenResolutionMantainRatio();

            foreach (var sprite in _fadeout)
                sprite.Color = Color.FromArgb(sprite.Color.A - Math.Min(10, (int) sprite.Color.A), sprite.Color);

            foreach (var note in _notes)
            {
                // Position comes from elapsed time rather than a per-frame step, so frame rate
                // does not change speed.
                note.Position = new Point((int) LinearTween(Convert.ToUInt32(DateTime.Now.Subtract(note.StartTime).TotalMilliseconds), note.StartValue, note.Change, note.Duration), note.Position.Y);
                note.Draw();
            }


            if (_screenTextTime > 0 && !string.IsNullOrWhiteSpace(_screenText))
            {
                new UIResText(_screenText, new Point((int) res.Width/2, 300), 0.8f, Color.WhiteSmoke, 0, UIResText.Alignment.Centered) {DropShadow = true, Outline = true}.Draw();
                _screenTextTime--;
            }

            // Sprites 128 pixels past the left edge, or fully faded, are dropped from both lists.
            _notes.RemoveAll(s => s.Position.X <= -128);
            _fadeout.RemoveAll(s => s.Position.X <= -128);
            _fadeout.RemoveAll(s => s.Color.A <= 0);
            _notes.RemoveAll(s => s.Color.A <= 0);
        }

        public static void Clean()
        {
            _notes.Clear();
            _fadeout.Clear();
        }
    }

    public enum NoteResult
    {
        TooLate,
        Perfect,
        TooSoon,
        Missed,
        None
    }
}
