/*
 * Arrow directions whose values are the rotation in degrees used for drawing.
 */
namespace LowriderRhythm
{
    public enum Direction
    {
        Right = 0,
        Down = 90,
        Left = 180,
        Up = 270
    }
}
