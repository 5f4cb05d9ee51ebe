/*
 * Binds a Java callback interface with one no-argument reDraw method in both directions.
 * IInvalidateListenerInvoker wraps an existing Java object: it checks the instance type, keeps a
 * global reference to its runtime class, and forwards ReDraw through JNI. When Java calls reDraw
 * on a managed implementation, the call passes through the delegate cached by GetReDrawHandler
 * into n_ReDraw, which finds the managed peer. IInvalidateListenerImplementor creates its own Java
 * peer and turns each reDraw into a call of its Handler with the stored sender.
 */
using System;
using Android.Runtime;

namespace Com.Jallaren.Mkloader.Callback
{
	[Register("com/jallaren/mkloader/callback/InvalidateListener", "", "Com.Jallaren.Mkloader.Callback.IInvalidateListenerInvoker")]
	public interface IInvalidateListener : IJavaObject, IDisposable
	{
		/// <summary>
		/// The third Register argument names the static method and assembly that supply the native
		/// delegate used when Java calls reDraw.
		/// </summary>
		[Register("reDraw", "()V", "GetReDrawHandler:Com.Jallaren.Mkloader.Callback.IInvalidateListenerInvoker, BindingMkloader")]
		void ReDraw();
	}

	[Register("com/jallaren/mkloader/callback/InvalidateListener", DoNotGenerateAcw = true)]
	internal class IInvalidateListenerInvoker : Java.Lang.Object, IInvalidateListener
	{
		static IntPtr java_class_ref = JNIEnv.FindClass("com/jallaren/mkloader/callback/InvalidateListener");
		static Delegate cb_reDraw;

		/// <summary>
		/// Global reference to the wrapped object's actual runtime class, which may be a subclass;
		/// it is released in Dispose.
		/// </summary>
		IntPtr class_ref;
		/// <summary>
		/// Per-instance method ID, looked up from class_ref on the first ReDraw and reused
		/// afterwards.
		/// </summary>
		IntPtr id_reDraw;

		protected override IntPtr ThresholdClass
		{
			get { return class_ref; }
		}

		protected override System.Type ThresholdType
		{
			get { return typeof(IInvalidateListenerInvoker); }
		}

		public static IInvalidateListener GetObject(IntPtr handle, JniHandleOwnership transfer)
		{
			return Java.Lang.Object.GetObject<IInvalidateListener>(handle, transfer);
		}

		static IntPtr Validate(IntPtr handle)
		{
			// Runs before the base constructor, so a handle of the wrong type throws
			// InvalidCastException before any wrapper is attached to it.
			if (!JNIEnv.IsInstanceOf(handle, java_class_ref))
				throw new InvalidCastException(string.Format("Unable to convert instance of type '{0}' to type '{1}'.",
					JNIEnv.GetClassNameFromInstance(handle), "com.jallaren.mkloader.callback.InvalidateListener"));
			return handle;
		}

		protected override void Dispose(bool disposing)
		{
			if (class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef(class_ref);
			// Zeroing after deletion keeps a second Dispose from deleting the same global
			// reference again.
			class_ref = IntPtr.Zero;
			base.Dispose(disposing);
		}

		public IInvalidateListenerInvoker(IntPtr handle, JniHandleOwnership transfer) : base(Validate(handle), transfer)
		{
			// The local class reference is promoted to a global one so it stays valid beyond the
			// current JNI frame, then released at once.
			IntPtr localRef = JNIEnv.GetObjectClass(Handle);
			class_ref = JNIEnv.NewGlobalRef(localRef);
			JNIEnv.DeleteLocalRef(localRef);
		}

		static Delegate GetReDrawHandler()
		{
			if (cb_reDraw == null)
				cb_reDraw = JNINativeWrapper.CreateDelegate(new Action<IntPtr, IntPtr>(n_ReDraw));
			return cb_reDraw;
		}

		static void n_ReDraw(IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer because the handle still belongs to the Java caller.
			IInvalidateListener self = Java.Lang.Object.GetObject<IInvalidateListener>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			self.ReDraw();
		}

		public void ReDraw()
		{
			if (id_reDraw == IntPtr.Zero)
				id_reDraw = JNIEnv.GetMethodID(class_ref, "reDraw", "()V");
			JNIEnv.CallVoidMethod(Handle, id_reDraw);
		}
	}

	[Register("mono/com/jallaren/mkloader/callback/InvalidateListenerImplementor")]
	internal sealed class IInvalidateListenerImplementor : Java.Lang.Object, IInvalidateListener
	{
		object sender;

		public EventHandler Handler;

		public IInvalidateListenerImplementor(object sender)
			: base(JNIEnv.StartCreateInstance("mono/com/jallaren/mkloader/callback/InvalidateListenerImplementor", "()V"), JniHandleOwnership.TransferLocalRef)
		{
			JNIEnv.FinishCreateInstance(Handle, "()V");
			this.sender = sender;
		}

		public void ReDraw()
		{
			// Copying to a local first means a Handler cleared between the check and the call
			// cannot cause a null invocation.
			EventHandler handler = Handler;
			if (handler != null)
				handler(sender, new EventArgs());
		}

		internal static bool __IsEmpty(IInvalidateListenerImplementor value)
		{
			// True when nothing is attached; a null value throws NullReferenceException.
			return value.Handler == null;
		}
	}
}
