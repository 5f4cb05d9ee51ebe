/*
 * Binds a Java line type that has two PointF endpoints and a draw method. Each property accessor
 * and Draw caches its method ID in a static field and calls Java through JNI. When the instance is
 * a managed subclass, the call is made non-virtually on ThresholdClass, so a managed override that
 * calls base still reaches the Java implementation. Calls from Java go through the Get...Handler
 * methods, whose cached delegates lead to the n_ methods; these find the managed Line and forward
 * to the C# property or Draw.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Com.Jallaren.Mkloader.Callback;

namespace Com.Jallaren.Mkloader.Model
{
	[Register("com/jallaren/mkloader/model/Line", DoNotGenerateAcw = true)]
	public class Line : GraphicObject
	{
		/// <summary>
		/// `new` hides the GraphicObject field, so Line caches its own Java class and leaves the
		/// base class reference alone.
		/// </summary>
		internal static new IntPtr java_class_handle;
		static IntPtr id_ctor;
		static Delegate cb_getPoint1;
		static Delegate cb_setPoint1_Landroid_graphics_PointF_;
		static IntPtr id_getPoint1;
		static IntPtr id_setPoint1_Landroid_graphics_PointF_;
		static Delegate cb_getPoint2;
		static Delegate cb_setPoint2_Landroid_graphics_PointF_;
		static IntPtr id_getPoint2;
		static IntPtr id_setPoint2_Landroid_graphics_PointF_;
		static Delegate cb_draw_Landroid_graphics_Canvas_;
		static IntPtr id_draw_Landroid_graphics_Canvas_;

		internal static new IntPtr class_ref
		{
			get { return JNIEnv.FindClass("com/jallaren/mkloader/model/Line", ref java_class_handle); }
		}

		protected override IntPtr ThresholdClass
		{
			get { return class_ref; }
		}

		protected override System.Type ThresholdType
		{
			get { return typeof(Line); }
		}

		/// <summary>
		/// Used to wrap an existing Java object; transfer decides whether the wrapper takes
		/// ownership of the reference.
		/// </summary>
		protected Line(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		[Register(".ctor", "()V", "")]
		public Line() : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle that is already set means the Java object exists, so none is created here.
			if (Handle != IntPtr.Zero)
				return;

			// A managed subclass has its own Java type, so its peer is created by type rather than
			// through Line's constructor ID.
			if (GetType() != typeof(Line))
			{
				SetHandle(JNIEnv.StartCreateInstance(GetType(), "()V"), JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance(Handle, "()V");
				return;
			}

			if (id_ctor == IntPtr.Zero)
				id_ctor = JNIEnv.GetMethodID(class_ref, "<init>", "()V");
			SetHandle(JNIEnv.StartCreateInstance(class_ref, id_ctor), JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance(Handle, class_ref, id_ctor);
		}

		static Delegate GetGetPoint1Handler()
		{
			if (cb_getPoint1 == null)
				cb_getPoint1 = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, IntPtr>(n_GetPoint1));
			return cb_getPoint1;
		}

		static IntPtr n_GetPoint1(IntPtr jnienv, IntPtr native__this)
		{
			Line self = Java.Lang.Object.GetObject<Line>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Reading through the managed property honours any managed override; ToLocalJniHandle
			// gives Java a fresh local reference to receive.
			return JNIEnv.ToLocalJniHandle(self.Point1);
		}

		static Delegate GetSetPoint1_Landroid_graphics_PointF_Handler()
		{
			if (cb_setPoint1_Landroid_graphics_PointF_ == null)
				cb_setPoint1_Landroid_graphics_PointF_ = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr, IntPtr>(n_SetPoint1_Landroid_graphics_PointF_));
			return cb_setPoint1_Landroid_graphics_PointF_;
		}

		static void n_SetPoint1_Landroid_graphics_PointF_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			Line self = Java.Lang.Object.GetObject<Line>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Both handles stay owned by the Java caller, hence DoNotTransfer for each.
			PointF point = Java.Lang.Object.GetObject<PointF>(native_p0, JniHandleOwnership.DoNotTransfer);
			self.Point1 = point;
		}

		public virtual unsafe PointF Point1
		{
			[Register("getPoint1", "()Landroid/graphics/PointF;", "GetGetPoint1Handler")]
			get
			{
				if (id_getPoint1 == IntPtr.Zero)
					id_getPoint1 = JNIEnv.GetMethodID(class_ref, "getPoint1", "()Landroid/graphics/PointF;");
				IntPtr result;
				// An exact Line uses the cached ID with a virtual call. A subclass looks the ID up
				// on ThresholdClass on every call and calls non-virtually, so dispatch does not
				// return to the managed override.
				if (GetType() == ThresholdType)
					result = JNIEnv.CallObjectMethod(Handle, id_getPoint1);
				else
					result = JNIEnv.CallNonvirtualObjectMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "getPoint1", "()Landroid/graphics/PointF;"));
				// TransferLocalRef hands the local reference returned by Java to the wrapper,
				// which becomes responsible for releasing it.
				return Java.Lang.Object.GetObject<PointF>(result, JniHandleOwnership.TransferLocalRef);
			}
			[Register("setPoint1", "(Landroid/graphics/PointF;)V", "GetSetPoint1_Landroid_graphics_PointF_Handler")]
			set
			{
				if (id_setPoint1_Landroid_graphics_PointF_ == IntPtr.Zero)
					id_setPoint1_Landroid_graphics_PointF_ = JNIEnv.GetMethodID(class_ref, "setPoint1", "(Landroid/graphics/PointF;)V");
				// Argument array for the setter's one parameter, placed on the stack.
				JValue* args = stackalloc JValue[1];
				args[0] = new JValue(value);
				// The same exact-type versus subclass choice as the getter, here for the void
				// setter.
				if (GetType() == ThresholdType)
					JNIEnv.CallVoidMethod(Handle, id_setPoint1_Landroid_graphics_PointF_, args);
				else
					JNIEnv.CallNonvirtualVoidMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setPoint1", "(Landroid/graphics/PointF;)V"), args);
			}
		}

		static Delegate GetGetPoint2Handler()
		{
			if (cb_getPoint2 == null)
				cb_getPoint2 = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, IntPtr>(n_GetPoint2));
			return cb_getPoint2;
		}

		static IntPtr n_GetPoint2(IntPtr jnienv, IntPtr native__this)
		{
			Line self = Java.Lang.Object.GetObject<Line>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle(self.Point2);
		}

		static Delegate GetSetPoint2_Landroid_graphics_PointF_Handler()
		{
			if (cb_setPoint2_Landroid_graphics_PointF_ == null)
				cb_setPoint2_Landroid_graphics_PointF_ = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr, IntPtr>(n_SetPoint2_Landroid_graphics_PointF_));
			return cb_setPoint2_Landroid_graphics_PointF_;
		}

		static void n_SetPoint2_Landroid_graphics_PointF_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			Line self = Java.Lang.Object.GetObject<Line>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			PointF point = Java.Lang.Object.GetObject<PointF>(native_p0, JniHandleOwnership.DoNotTransfer);
			self.Point2 = point;
		}

		/// <summary>
		/// Mirrors Point1 for the second endpoint, with its own cached IDs and delegates.
		/// </summary>
		public virtual unsafe PointF Point2
		{
			[Register("getPoint2", "()Landroid/graphics/PointF;", "GetGetPoint2Handler")]
			get
			{
				if (id_getPoint2 == IntPtr.Zero)
					id_getPoint2 = JNIEnv.GetMethodID(class_ref, "getPoint2", "()Landroid/graphics/PointF;");
				IntPtr result;
				if (GetType() == ThresholdType)
					result = JNIEnv.CallObjectMethod(Handle, id_getPoint2);
				else
					result = JNIEnv.CallNonvirtualObjectMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "getPoint2", "()Landroid/graphics/PointF;"));
				return Java.Lang.Object.GetObject<PointF>(result, JniHandleOwnership.TransferLocalRef);
			}
			[Register("setPoint2", "(Landroid/graphics/PointF;)V", "GetSetPoint2_Landroid_graphics_PointF_Handler")]
			set
			{
				if (id_setPoint2_Landroid_graphics_PointF_ == IntPtr.Zero)
					id_setPoint2_Landroid_graphics_PointF_ = JNIEnv.GetMethodID(class_ref, "setPoint2", "(Landroid/graphics/PointF;)V");
				JValue* args = stackalloc JValue[1];
				args[0] = new JValue(value);
				if (GetType() == ThresholdType)
					JNIEnv.CallVoidMethod(Handle, id_setPoint2_Landroid_graphics_PointF_, args);
				else
					JNIEnv.CallNonvirtualVoidMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "setPoint2", "(Landroid/graphics/PointF;)V"), args);
			}
		}

		static Delegate GetDraw_Landroid_graphics_Canvas_Handler()
		{
			if (cb_draw_Landroid_graphics_Canvas_ == null)
				cb_draw_Landroid_graphics_Canvas_ = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr, IntPtr>(n_Draw_Landroid_graphics_Canvas_));
			return cb_draw_Landroid_graphics_Canvas_;
		}

		static void n_Draw_Landroid_graphics_Canvas_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			Line self = Java.Lang.Object.GetObject<Line>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The canvas handle is owned by the Java caller, so it is wrapped without taking
			// ownership before being passed to the managed Draw, which may be overridden.
			Canvas canvas = Java.Lang.Object.GetObject<Canvas>(native_p0, JniHandleOwnership.DoNotTransfer);
			self.Draw(canvas);
		}

		[Register("draw", "(Landroid/graphics/Canvas;)V", "GetDraw_Landroid_graphics_Canvas_Handler")]
		public override unsafe void Draw(Canvas p0)
		{
			if (id_draw_Landroid_graphics_Canvas_ == IntPtr.Zero)
				id_draw_Landroid_graphics_Canvas_ = JNIEnv.GetMethodID(class_ref, "draw", "(Landroid/graphics/Canvas;)V");
			JValue* args = stackalloc JValue[1];
			args[0] = new JValue(p0);
			// An exact Line dispatches virtually; a managed subclass calls Line's Java draw
			// non-virtually, so a base.Draw call from an override reaches Java.
			if (GetType() == ThresholdType)
				JNIEnv.CallVoidMethod(Handle, id_draw_Landroid_graphics_Canvas_, args);
			else
				JNIEnv.CallNonvirtualVoidMethod(Handle, ThresholdClass, JNIEnv.GetMethodID(ThresholdClass, "draw", "(Landroid/graphics/Canvas;)V"), args);
		}

	}
}
