using System;
using System.Drawing;
using NativeUI;

namespace LowriderRhythm
{
    /// <summary>
    /// A sprite that SpriteAnimator tweens along X from StartValue by Change over Duration milliseconds.
    /// </summary>
    public class MoveableSprite : Sprite
    {
        public uint Duration;
        public DateTime StartTime;
        public float StartValue;
        public float Change;

        public new Direction Heading => (Direction) base.Heading;

        public MoveableSprite(string textureDict, string textureName, Point position, Size size, float heading, Color color) : base(textureDict, textureName, position, size, heading, color)
        {
        }
    }
}
