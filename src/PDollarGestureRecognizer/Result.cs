namespace PDollarGestureRecognizer
{
    /// <summary>
    /// The class of the nearest template and a score in 0..1.
    /// </summary>
    public class Result
    {
        public string GestureClass;
        public float Score;
    }
}
