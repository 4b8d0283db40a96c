/*
 * Static distance helpers between two gesture points in the plane; the Euclidean form takes the
 * square root of the squared form.
 */
using UnityEngine;

namespace PDollarGestureRecognizer
{
    public class Geometry
    {
        public static float SqrEuclideanDistance(Point a, Point b)
        {
            return (a.X - b.X) * (a.X - b.X) + (a.Y - b.Y) * (a.Y - b.Y);
        }

        /// <summary>
        /// Euclidean distance between two points (nearness)
        /// </summary>
        public static float EuclideanDistance(Point a, Point b)
        {
            return (float)System.Math.Sqrt(SqrEuclideanDistance(a, b));
        }
    }
}
