// Part of the JNI stand-in: the phone's android.graphics.PointF, and a Canvas that records what
// it is asked to draw instead of drawing pixels.
using System.Collections.Generic;
using System.Globalization;

namespace Jvm.Graphics
{
    [JavaClass("android/graphics/PointF")]
    public class PointF
    {
        [JavaMethod("<init>", "()V")]
        public PointF()
        {
        }

        [JavaMethod("<init>", "(FF)V")]
        public PointF(float x, float y)
        {
            X = x;
            Y = y;
        }

        public float X { get; set; }

        public float Y { get; set; }
    }

    [JavaClass("android/graphics/Canvas")]
    public class Canvas
    {
        [JavaMethod("<init>", "()V")]
        public Canvas()
        {
            Drawn = new List<string>();
        }

        /// <summary>
        /// One line of text for each drawing call, such as "drawLine 0,0 10,5".
        /// </summary>
        public List<string> Drawn { get; private set; }

        [JavaMethod("drawLine", "(FFFFLandroid/graphics/Paint;)V")]
        public void DrawLine(float startX, float startY, float stopX, float stopY, object paint)
        {
            Drawn.Add(string.Format(CultureInfo.InvariantCulture, "drawLine {0},{1} {2},{3}", startX, startY, stopX, stopY));
        }
    }
}
