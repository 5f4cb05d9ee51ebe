using Android.Graphics;
using Android.Runtime;
using Com.Jallaren.Mkloader.Callback;
using Com.Jallaren.Mkloader.Model;
using Xunit;

namespace Garrafen.Tests.Bindings
{
    public class MkloaderBindingTests
    {
        [Fact]
        public void ALineDrawnThroughTheBindingReachesTheCanvas()
        {
            var line = new Line();
            line.Point1 = new PointF(1, 2);
            line.Point2 = new PointF(10, 5.5f);
            var canvas = new Canvas();

            line.Draw(canvas);

            Assert.Equal(10, line.Point2.X);
            var drawn = ((Jvm.Graphics.Canvas)JNIEnv.GetJavaObject(canvas.Handle)).Drawn;
            Assert.Equal(new[] { "drawLine 1,2 10,5.5" }, drawn);
        }

        [Fact]
        public void ReDrawCalledFromJavaRaisesTheListenersHandler()
        {
            var sender = new object();
            object raisedBy = null;
            var listener = new IInvalidateListenerImplementor(sender);
            listener.Handler += (s, e) => raisedBy = s;

            var javaSide = JNIEnv.GetJavaObject(listener.Handle);
            // Calling reDraw on the Java object behind the implementor stands in for the library
            // asking for a redraw.
            JNIEnv.CallJava(javaSide, "reDraw", "()V");

            Assert.Same(sender, raisedBy);
            // handed back from Java, the listener is the same managed object
            Assert.Same(listener, Java.Lang.Object.GetObject<IInvalidateListener>(JNIEnv.ToLocalJniHandle(listener), JniHandleOwnership.TransferLocalRef));
        }
    }
}
