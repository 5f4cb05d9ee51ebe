/*
 * Managed counterpart of a Java exception type that has a no-argument constructor. The Java class
 * is looked up on first use through class_ref and cached in java_class_handle. The public
 * constructor keeps a handle that is already set, builds the Java peer of a managed subclass by
 * its type, or otherwise calls this class's own cached <init> method ID.
 */
using System;
using Android.Runtime;

namespace Com.Jallaren.Mkloader.Exception
{
	[Register("com/jallaren/mkloader/exception/InvalidNumberOfPulseException", DoNotGenerateAcw = true)]
	public class InvalidNumberOfPulseException : Java.Lang.Exception
	{
		internal static IntPtr java_class_handle;
		static IntPtr id_ctor;

		internal static IntPtr class_ref
		{
			get { return JNIEnv.FindClass("com/jallaren/mkloader/exception/InvalidNumberOfPulseException", ref java_class_handle); }
		}

		protected override IntPtr ThresholdClass
		{
			get { return class_ref; }
		}

		protected override System.Type ThresholdType
		{
			get { return typeof(InvalidNumberOfPulseException); }
		}

		protected InvalidNumberOfPulseException(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		[Register(".ctor", "()V", "")]
		public InvalidNumberOfPulseException() : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			// A managed subclass has its own Java type, so it is created from GetType() rather
			// than from this class's constructor ID.
			if (GetType() != typeof(InvalidNumberOfPulseException))
			{
				SetHandle(JNIEnv.StartCreateInstance(GetType(), "()V"), JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance(Handle, "()V");
				return;
			}

			// The constructor ID is static, found on first construction and shared by all later
			// ones.
			if (id_ctor == IntPtr.Zero)
				id_ctor = JNIEnv.GetMethodID(class_ref, "<init>", "()V");
			SetHandle(JNIEnv.StartCreateInstance(class_ref, id_ctor), JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance(Handle, class_ref, id_ctor);
		}
	}
}
