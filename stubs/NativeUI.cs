// Stand-in for NativeUI: a fixed 1920x1080 screen, and each Draw() prints what it would put on it.
using System;
using System.Drawing;

namespace NativeUI
{
    public static class UIMenu
    {
        /// <summary>
        /// Always 1920x1080 here; NativeUI works the width out from the screen's aspect ratio.
        /// </summary>
        public static SizeF GetScreenResolutionMantainRatio()
        {
            return new SizeF(1920, 1080);
        }

        public static Point GetSafezoneBounds()
        {
            return new Point(0, 0);
        }
    }

    public class Sprite
    {
        private string _textureDict;
        private string _textureName;

        public Point Position;
        public Size Size;
        public float Heading;
        public Color Color;

        public Sprite(string textureDict, string textureName, Point position, Size size, float heading, Color color)
        {
            _textureDict = textureDict;
            _textureName = textureName;
            Position = position;
            Size = size;
            Heading = heading;
            Color = color;
        }

        public void Draw()
        {
            Console.WriteLine($"sprite {_textureDict}/{_textureName} at {Position.X},{Position.Y} size {Size.Width}x{Size.Height} heading {Heading} alpha {Color.A}");
        }
    }

    public class UIResText
    {
        public enum Alignment
        {
            Left,
            Centered,
            Right
        }

        private string _caption;
        private Point _position;

        public bool DropShadow;
        public bool Outline;

        /// <summary>
        /// This stub ignores scale, color, font and justify. Draw also ignores DropShadow and
        /// Outline, which NativeUI applies.
        /// </summary>
        public UIResText(string caption, Point position, float scale, Color color, GTA.Font font, Alignment justify)
        {
            _caption = caption;
            _position = position;
        }

        public void Draw()
        {
            Console.WriteLine($"text \"{_caption}\" at {_position.X},{_position.Y}");
        }
    }
}
