using System.Collections.Generic;

namespace PDollarGestureRecognizer
{
    /// <summary>
    /// A named point cloud, normalised so that clouds of any size and place compare.
    /// </summary>
    public class Gesture
    {
        public Point[] Points;
        public string Name;

        const int SAMPLING_RESOLUTION = 32;

        /// <summary>
        /// Resamples the points to 32 along each stroke, scales them to the unit box and translates
        /// them to their centroid, so that how densely a stroke was sampled does not count.
        /// </summary>
        public Gesture(Point[] points, string gestureName = "")
        {
            Name = gestureName;
            Point[] scaled = Scale(Resample(points, SAMPLING_RESOLUTION));
            Points = TranslateTo(scaled, Centroid(scaled));
        }

        static Point[] Scale(Point[] points)
        {
            float minX = float.MaxValue, minY = float.MaxValue, maxX = float.MinValue, maxY = float.MinValue;
            foreach (Point p in points)
            {
                minX = System.Math.Min(minX, p.X);
                minY = System.Math.Min(minY, p.Y);
                maxX = System.Math.Max(maxX, p.X);
                maxY = System.Math.Max(maxY, p.Y);
            }

            float scale = System.Math.Max(maxX - minX, maxY - minY);
            Point[] result = new Point[points.Length];
            for (int i = 0; i < points.Length; i++)
                result[i] = new Point((points[i].X - minX) / scale, (points[i].Y - minY) / scale, points[i].StrokeID);
            return result;
        }

        static Point Centroid(Point[] points)
        {
            float x = 0, y = 0;
            foreach (Point p in points)
            {
                x += p.X;
                y += p.Y;
            }
            return new Point(x / points.Length, y / points.Length, 0);
        }

        static Point[] TranslateTo(Point[] points, Point p)
        {
            Point[] result = new Point[points.Length];
            for (int i = 0; i < points.Length; i++)
                result[i] = new Point(points[i].X - p.X, points[i].Y - p.Y, points[i].StrokeID);
            return result;
        }

        /// <summary>
        /// n points evenly spaced along the path; the path does not jump between strokes.
        /// </summary>
        static Point[] Resample(Point[] points, int n)
        {
            float interval = PathLength(points) / (n - 1);
            float distance = 0;
            List<Point> result = new List<Point> { points[0] };
            List<Point> path = new List<Point>(points);

            for (int i = 1; i < path.Count; i++)
            {
                if (path[i].StrokeID != path[i - 1].StrokeID)
                    continue;

                float d = Geometry.EuclideanDistance(path[i - 1], path[i]);
                if (distance + d >= interval && d > 0)
                {
                    float t = (interval - distance) / d;
                    Point q = new Point(path[i - 1].X + t * (path[i].X - path[i - 1].X), path[i - 1].Y + t * (path[i].Y - path[i - 1].Y), path[i].StrokeID);
                    result.Add(q);
                    path.Insert(i, q);
                    distance = 0;
                }
                else
                    distance += d;
            }

            // Rounding can leave the last point out.
            while (result.Count < n)
                result.Add(points[points.Length - 1]);
            return result.GetRange(0, n).ToArray();
        }

        static float PathLength(Point[] points)
        {
            float length = 0;
            for (int i = 1; i < points.Length; i++)
                if (points[i].StrokeID == points[i - 1].StrokeID)
                    length += Geometry.EuclideanDistance(points[i - 1], points[i]);
            return length;
        }
    }
}
