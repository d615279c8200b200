/*
 * Integer 2D point with value equality, used for pixel coordinates.
 */
namespace DigitalColoring
{
    /// <summary>
    /// 二维向量
    /// </summary>
    public class Vec2
    {
        /// <summary>
        /// 横坐标
        /// </summary>
        public int x;

        /// <summary>
        /// 纵坐标
        /// </summary>
        public int y;

        public Vec2()
        {
        }

        public Vec2(int x, int y)
        {
            this.x = x;
            this.y = y;
        }

        /// <summary>
        /// Two points are equal when both coordinates match; null or another type is never equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            var vec2 = obj as Vec2;
            return vec2 != null &&
                   x == vec2.x &&
                   y == vec2.y;
        }

        /// <summary>
        /// Because x and y are public fields, changing them after a point is stored as a dictionary
        /// key or set element changes its hash, and the point can no longer be found.
        /// </summary>
        public override int GetHashCode()
        {
            var hashCode = 1502939027;
            hashCode = hashCode * -1521134295 + x.GetHashCode();
            hashCode = hashCode * -1521134295 + y.GetHashCode();
            return hashCode;
        }

        public override string ToString()
        {
            // Formats as (3,4), with no spaces.
            return "(" + x + "," + y + ")";
        }
    }
}
