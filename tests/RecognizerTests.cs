/*
 * Checks PointCloudRecognizer.Classify on strokes built by hand against templates loaded from the
 * Gestures resource files, and on an empty template set. Templates and Stroke both build Gesture
 * objects whose points all have z set to 0.
 */
using System.IO;
using System.Linq;
using PDollarGestureRecognizer;
using Xunit;

// The engine's state is static: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class RecognizerTests
{
    static Gesture[] Templates()
    {
        // Each non-empty line holds "x y", and the file name without its extension becomes the
        // gesture class.
        return Directory.GetFiles(Path.Combine(System.AppContext.BaseDirectory, "Resources", "Gestures")).Select(f => new Gesture(
            File.ReadAllLines(f).Where(l => l.Length > 0).Select(l => l.Split(' ')).Select(p => new Point(float.Parse(p[0]), float.Parse(p[1]), 0)).ToArray(),
            Path.GetFileNameWithoutExtension(f))).ToArray();
    }

    static Gesture Stroke(params float[] xy)
    {
        // Values are taken in x,y pairs, so 6 values give 3 points; an odd last value is dropped
        // because Length / 2 rounds down.
        return new Gesture(Enumerable.Range(0, xy.Length / 2).Select(i => new Point(xy[2 * i], xy[2 * i + 1], 0)).ToArray());
    }

    [Fact]
    public void ClassifyPicksTheDrawnShapeAndAnEmptySetGivesNoMatch()
    {
        Result v = PointCloudRecognizer.Classify(Stroke(0, 90, 30, 0, 60, 90), Templates());
        Result circle = PointCloudRecognizer.Classify(Stroke(100, 500, 171, 571, 200, 600, 271, 571, 300, 500, 271, 429, 200, 400, 129, 429, 100, 500), Templates());
        // With no templates to compare against, the result must be "No match" with a score of 0.
        Result none = PointCloudRecognizer.Classify(Stroke(0, 0, 10, 10), new Gesture[0]);

        Assert.Equal("V", v.GestureClass);
        Assert.InRange(v.Score, 0.9f, 1f);
        Assert.Equal("Circle", circle.GestureClass);
        Assert.InRange(circle.Score, 0.9f, 1f);
        Assert.Equal("No match", none.GestureClass);
        Assert.Equal(0f, none.Score);
    }
}
