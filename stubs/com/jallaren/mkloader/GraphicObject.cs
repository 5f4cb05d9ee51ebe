// Stand-in for the Java classes com.jallaren.mkloader.model.GraphicObject and Line, written from
// the MKLoader binding's calls: a line between two points that draws itself on a canvas.
using Jvm.Graphics;

namespace Jvm.Mkloader
{
    [JavaClass("com/jallaren/mkloader/model/GraphicObject")]
    public abstract class GraphicObject
    {
        [JavaMethod("draw", "(Landroid/graphics/Canvas;)V")]
        public abstract void Draw(Canvas canvas);
    }

    [JavaClass("com/jallaren/mkloader/model/Line")]
    public class Line : GraphicObject
    {
        [JavaMethod("<init>", "()V")]
        public Line()
        {
            Point1 = new PointF();
            Point2 = new PointF();
        }

        public PointF Point1 { get; set; }

        public PointF Point2 { get; set; }

        [JavaMethod("getPoint1", "()Landroid/graphics/PointF;")]
        public PointF GetPoint1()
        {
            return Point1;
        }

        [JavaMethod("setPoint1", "(Landroid/graphics/PointF;)V")]
        public void SetPoint1(PointF point)
        {
            Point1 = point;
        }

        [JavaMethod("getPoint2", "()Landroid/graphics/PointF;")]
        public PointF GetPoint2()
        {
            return Point2;
        }

        [JavaMethod("setPoint2", "(Landroid/graphics/PointF;)V")]
        public void SetPoint2(PointF point)
        {
            Point2 = point;
        }

        [JavaMethod("draw", "(Landroid/graphics/Canvas;)V")]
        public override void Draw(Canvas canvas)
        {
            // Passes null where the library's Line draws with the paint its GraphicObject holds;
            // nothing in this stub keeps a paint.
            canvas.DrawLine(Point1.X, Point1.Y, Point2.X, Point2.Y, null);
        }
    }
}
