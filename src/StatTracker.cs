/*
 * Draws a bottom-right panel of player and opponent scores on semi-transparent bars, inset by the
 * safe zone. If ScoreDelta has entries, it also draws a large centered rating from their average.
 * The fields are public and only read here.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using NativeUI;

namespace LowriderRhythm
{
    public static class StatTracker
    {
        public static Queue<int> ScoreDelta = new Queue<int>();
        public static int Score = 0;
        public static int OppositionScore = 0;

        public static void DrawScore()
        {
            var res = UIMenu.GetScreenResolutionMantainRatio();
            var safezone = UIMenu.GetSafezoneBounds();

            // Each row puts the label 90 pixels from the right and the larger value 20 pixels from
            // the right and 12 pixels higher, over a 250-wide bar. The opponent row sits 45 pixels
            // above.
            new UIResText("PLAYER", new Point(Convert.ToInt32(res.Width) - safezone.X - 90, Convert.ToInt32(res.Height) - safezone.Y - 90), 0.3f, Color.White, 0, UIResText.Alignment.Right).Draw();
            new UIResText(Score.ToString(), new Point(Convert.ToInt32(res.Width) - safezone.X - 20, Convert.ToInt32(res.Height) - safezone.Y - 102), 0.5f, Color.White, 0, UIResText.Alignment.Right).Draw();
            new Sprite("timerbars", "all_black_bg", new Point(Convert.ToInt32(res.Width) - safezone.X - 248, Convert.ToInt32(res.Height) - safezone.Y - 100), new Size(250, 37), 0, Color.FromArgb(180, 255, 255, 255)).Draw();

            new UIResText("OPPONENTS", new Point(Convert.ToInt32(res.Width) - safezone.X - 90, Convert.ToInt32(res.Height) - safezone.Y - 135), 0.3f, Color.White, 0, UIResText.Alignment.Right).Draw();
            new UIResText(OppositionScore.ToString(), new Point(Convert.ToInt32(res.Width) - safezone.X - 20, Convert.ToInt32(res.Height) - safezone.Y - 147), 0.5f, Color.White, 0, UIResText.Alignment.Right).Draw();
            new Sprite("timerbars", "all_black_bg", new Point(Convert.ToInt32(res.Width) - safezone.X - 248, Convert.ToInt32(res.Height) - safezone.Y - 145), new Size(250, 37), 0, Color.FromArgb(180, 255, 255, 255)).Draw();

            // An empty queue would make Average throw, so the rating is skipped.
            if (ScoreDelta.Count == 0) return;

            string text = string.Empty;
            var avg = ScoreDelta.Average();

            // Bands are: below -3 Terrible, -3 to under 0 Bad, 0 to 4 Good, above 4 Perfect. An
            // average of 2.5 shows Good, and the tilde codes set the text color.
            if (avg < -3)
                text = "~r~Terrible";
            if (avg >= -3 && avg < 0)
                text = "~r~Bad";
            if (avg >= 0 && avg <= 4)
                text = "~b~Good";
            if (avg > 4)
                text = "~y~Perfect";

            new UIResText(text, new Point((int) res.Width/2, 200), 2f, Color.White, GTA.Font.Pricedown, UIResText.Alignment.Centered) {Outline = true}.Draw();
        }
    }
}
