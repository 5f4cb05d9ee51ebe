/*
 * Wraps an abstract Java drawing type whose single operation draws onto an Android Canvas.
 * GraphicObject holds the class reference, which is found on first use. GraphicObjectInvoker is
 * the concrete wrapper for Java instances of this type, and it forwards Draw to the Java draw
 * method through JNI with the canvas as the only argument.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Com.Jallaren.Mkloader.Callback;
using Java.Lang;

namespace Com.Jallaren.Mkloader.Model
{
	[Register("com/jallaren/mkloader/model/GraphicObject", DoNotGenerateAcw = true)]
	public abstract class GraphicObject : Java.Lang.Object
	{
		internal static IntPtr java_class_handle;

		internal static IntPtr class_ref
		{
			get { return JNIEnv.FindClass("com/jallaren/mkloader/model/GraphicObject", ref java_class_handle); }
		}

		protected GraphicObject(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		#region ABSTRACT METHODS

		public abstract void Draw(Canvas p0);
		#endregion

	}

	[Register("com/jallaren/mkloader/model/GraphicObject", DoNotGenerateAcw = true)]
	internal class GraphicObjectInvoker : GraphicObject
	{
		/// <summary>
		/// Static, found once on the GraphicObject class and shared by every invoker instance.
		/// </summary>
		static IntPtr id_draw_Landroid_graphics_Canvas_;

		public GraphicObjectInvoker(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
		{
		}

		protected override System.Type ThresholdType
		{
			get { return typeof(GraphicObjectInvoker); }
		}

		[Register("draw", "(Landroid/graphics/Canvas;)V", "GetDraw_Landroid_graphics_Canvas_Handler")]
		public override unsafe void Draw(Canvas p0)
		{
			if (id_draw_Landroid_graphics_Canvas_ == IntPtr.Zero)
				id_draw_Landroid_graphics_Canvas_ = JNIEnv.GetMethodID(GraphicObject.class_ref, "draw", "(Landroid/graphics/Canvas;)V");
			// The single argument lives on the stack, so each Draw call allocates nothing on the
			// heap.
			JValue* args = stackalloc JValue[1];
			args[0] = new JValue(p0);
			JNIEnv.CallVoidMethod(Handle, id_draw_Landroid_graphics_Canvas_, args);
		}
	}
}
