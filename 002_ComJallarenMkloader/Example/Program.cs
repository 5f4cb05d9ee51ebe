using System;
using Android.Graphics;
using Android.Runtime;
using Com.Jallaren.Mkloader.Model;

namespace MkloaderExample
{
    /// <summary>
    /// Draws one line through the MKLoader binding and prints what the canvas was given.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            var line = new Line();
            line.Point1 = new PointF(0, 0);
            line.Point2 = new PointF(120, 40);

            var canvas = new Canvas();
            line.Draw(canvas);

            foreach (var call in ((Jvm.Graphics.Canvas)JNIEnv.GetJavaObject(canvas.Handle)).Drawn)
                Console.WriteLine(call);
        }
    }
}
