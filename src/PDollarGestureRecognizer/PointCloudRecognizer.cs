using UnityEngine;

namespace PDollarGestureRecognizer
{
    public class PointCloudRecognizer
    {
        /// <summary>
        /// Match a candidate gesture with training set and return the closest match (with score)
        /// </summary>
        public static Result Classify(Gesture candidate, Gesture[] trainingSet)
        {
            float minDistance = float.MaxValue;
            string gestureClass = string.Empty;

            foreach (var template in trainingSet)
            {
                // Calculate the shape distance with Greedy Cloud Matching
                var dist = GreedyCloudMatch(candidate.Points, template.Points);
                if (dist < minDistance)
                {
                    minDistance = dist;
                    gestureClass = template.Name;
                }
            }

            // Score maps distance 0 to 1 and distance 2 or more to 0, so distance 0.6 gives (0.6 -
            // 2) / -2 = 0.7. An empty training set yields "No match" with score 0.
            return gestureClass == string.Empty ?
                new Result { GestureClass = "No match", Score = 0.0f }
                : new Result { GestureClass = gestureClass, Score = Mathf.Max((minDistance - 2.0f) / -2.0f, 0.0f) };
        }

        /// <summary>
        /// Greedy match between the points of two clouds, tried from several starting points
        /// </summary>
        private static float GreedyCloudMatch(Point[] points1, Point[] points2)
        {
            int n = points1.Length;
            float epsilon = 0.5f;
            // step = floor(sqrt(n)). With 32 points it tries every 5th start (0, 5, ..., 30),
            // which is 7 starts. An empty cloud skips the loop and returns float.MaxValue.
            int step = (int)System.Math.Floor(System.Math.Pow(n, 1.0f - epsilon));

            // find the minimum distance of all points between points1 and points2
            float minDistance = float.MaxValue;
            for (int i = 0; i < n; i += step)
            {
                // do matching both ways: points1 -> points2 and points2 -> points1
                // will return the minimum distance from both ways
                float dist1 = CloudDistance(points1, points2, i);
                // Greedy matching is not symmetric, so both directions are tried and the smaller
                // result is kept.
                float dist2 = CloudDistance(points2, points1, i);
                minDistance = System.Math.Min(minDistance, System.Math.Min(dist1, dist2));
            }

            return minDistance;
        }

        /// <summary>
        /// Calculate the weighted squared Euclidean distance by matching each point from points1[] with an unmatched point from points2[]
        /// which have the minimal distance with the aforementioned point in order to achieve the distance of points1[] to points2[]
        /// </summary>
        private static float CloudDistance(Point[] points1, Point[] points2, int startIndex)
        {
            // The clouds must have equal point counts, because the mask and the inner loop are
            // sized from points1.
            int n = points1.Length; // Both points1 and points2 are the same length

            // Create a mask for all the matched points
            // Avoid duplicated points from points2 getting matched
            bool[] mask = new bool[n];
            System.Array.Clear(mask, 0, n);

            float sum = 0.0f;
            int i = startIndex;

            // Find the distance between points1 and points2
            // For each point from points1, find its closest point from points2
            do
            {
                // find the closest unmatched point to points1[i]
                int minIndex = -1;
                float min = float.MaxValue;

                for (int j = 0; j < n; j++)
                    if (!mask[j])
                    {
                        float dist = Geometry.SqrEuclideanDistance(points1[i], points2[j]);
                        if (dist < min)
                        {
                            // find the minimum distance and store the associated point index
                            min = dist;
                            minIndex = j;
                        }
                    }

                // found minimum index, mask it
                mask[minIndex] = true;

                // use a weight to avoid long-distance points being over-considered
                float weight = 1 - ((i - startIndex + n) % n) / (1.0f * n);
                sum += weight * min;
                // The walk wraps around so every point of points1 is matched exactly once,
                // starting at startIndex.
                i = (i + 1) % n;
            } while (i != startIndex);

            return sum;
        }
    }
}
