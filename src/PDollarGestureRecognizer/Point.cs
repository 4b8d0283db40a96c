/*
 * A 2D gesture point tagged with the stroke it belongs to.
 */
namespace PDollarGestureRecognizer
{
    public class Point
    {
        public float X;
        public float Y;
        public int StrokeID;

        public Point(float x, float y, int strokeId)
        {
            X = x;
            Y = y;
            StrokeID = strokeId;
        }
    }
}
