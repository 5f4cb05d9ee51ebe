/*
 * Wraps a Java printer class through JNI. The constructor turns a .NET input and output stream
 * into Java streams and creates the Java object on them, and each method calls the Java method of
 * the same name on that object. Method and constructor ids are looked up on first use and kept in
 * static fields shared by all instances, and the Java class reference is found through class_ref
 * and cached in java_class_handle. Arguments converted to Java objects are local references, which
 * the call that made them deletes when it ends, even if the Java call throws.
 */
using Android.Runtime;
using System;

namespace Com.Sybedor.Api.Printer
{
	/// <summary>
	/// Prints on the streams it is given: a protocol channel's streams, or the adapter's raw
	/// streams when the printer speaks no protocol.
	/// </summary>
	[Register("com/sybedor/api/printer/Printer", DoNotGenerateAcw = true)]
	public class Printer : Java.Lang.Object
	{
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref
		{
			get
			{
				return JNIEnv.FindClass("com/sybedor/api/printer/Printer", ref java_class_handle);
			}
		}

		static IntPtr id_ctor_Ljava_io_InputStream_Ljava_io_OutputStream_;
		static IntPtr id_printText_Ljava_lang_String_;
		static IntPtr id_printLogo;
		static IntPtr id_feedPaper_I;
		static IntPtr id_setLineSpace_I;
		static IntPtr id_flush;
		static IntPtr id_release;

		protected override IntPtr ThresholdClass
		{
			get
			{
				return class_ref;
			}
		}

		protected override Type ThresholdType
		{
			get
			{
				return typeof(Printer);
			}
		}

		/// <summary>
		/// Lets the binding runtime wrap an existing Java reference; transfer says whether this
		/// wrapper takes over that reference.
		/// </summary>
		protected Printer(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		[Register(".ctor", "(Ljava/io/InputStream;Ljava/io/OutputStream;)V", "")]
		public unsafe Printer(System.IO.Stream p0, System.IO.Stream p1) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle that is already set means a Java instance is attached to this object, so
			// the constructor stops rather than create a second one.
			if (Handle != IntPtr.Zero)
				return;

			var native_p0 = InputStreamAdapter.ToLocalJniHandle(p0);
			var native_p1 = OutputStreamAdapter.ToLocalJniHandle(p1);

			try
			{
				JValue* __args = stackalloc JValue[2];
				__args[0] = new JValue(native_p0);
				__args[1] = new JValue(native_p1);

				// A managed subclass is created by its own type with this signature so that its
				// Java peer is made, while an exact Printer uses the cached constructor id on
				// class_ref.
				if (GetType() != typeof(Printer))
				{
					SetHandle(
						JNIEnv.StartCreateInstance(GetType(), "(Ljava/io/InputStream;Ljava/io/OutputStream;)V", __args),
						JniHandleOwnership.TransferLocalRef);

					JNIEnv.FinishCreateInstance(Handle, "(Ljava/io/InputStream;Ljava/io/OutputStream;)V", __args);

					return;
				}

				if (id_ctor_Ljava_io_InputStream_Ljava_io_OutputStream_ == IntPtr.Zero)
				{
					id_ctor_Ljava_io_InputStream_Ljava_io_OutputStream_ = JNIEnv.GetMethodID(class_ref, "<init>", "(Ljava/io/InputStream;Ljava/io/OutputStream;)V");
				}
				SetHandle(
					JNIEnv.StartCreateInstance(class_ref, id_ctor_Ljava_io_InputStream_Ljava_io_OutputStream_, __args),
					JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance(Handle, class_ref, id_ctor_Ljava_io_InputStream_Ljava_io_OutputStream_, __args);
			}
			finally
			{
				// Deleting the local references in finally keeps them from filling the JNI local
				// reference table, whether creation succeeded or threw.
				JNIEnv.DeleteLocalRef(native_p0);
				JNIEnv.DeleteLocalRef(native_p1);
			}
		}

		[Register("printText", "(Ljava/lang/String;)V", "")]
		public unsafe void PrintText(string p0)
		{
			if (id_printText_Ljava_lang_String_ == IntPtr.Zero)
				id_printText_Ljava_lang_String_ = JNIEnv.GetMethodID(class_ref, "printText", "(Ljava/lang/String;)V");

			IntPtr native_p0 = JNIEnv.NewString(p0);
			try
			{
				JValue* __args = stackalloc JValue[1];
				__args[0] = new JValue(native_p0);
				JNIEnv.CallVoidMethod(Handle, id_printText_Ljava_lang_String_, __args);
			}
			finally
			{
				JNIEnv.DeleteLocalRef(native_p0);
			}
		}

		[Register("printLogo", "()V", "")]
		public void PrintLogo()
		{
			if (id_printLogo == IntPtr.Zero)
				id_printLogo = JNIEnv.GetMethodID(class_ref, "printLogo", "()V");
			JNIEnv.CallVoidMethod(Handle, id_printLogo);
		}

		[Register("feedPaper", "(I)V", "")]
		public unsafe void FeedPaper(int p0)
		{
			if (id_feedPaper_I == IntPtr.Zero)
				id_feedPaper_I = JNIEnv.GetMethodID(class_ref, "feedPaper", "(I)V");

			// The single int argument is placed in stack memory, so a call allocates nothing on
			// the managed heap.
			JValue* __args = stackalloc JValue[1];
			__args[0] = new JValue(p0);
			JNIEnv.CallVoidMethod(Handle, id_feedPaper_I, __args);
		}

		[Register("setLineSpace", "(I)V", "")]
		public unsafe void SetLineSpace(int p0)
		{
			if (id_setLineSpace_I == IntPtr.Zero)
				id_setLineSpace_I = JNIEnv.GetMethodID(class_ref, "setLineSpace", "(I)V");

			JValue* __args = stackalloc JValue[1];
			__args[0] = new JValue(p0);
			JNIEnv.CallVoidMethod(Handle, id_setLineSpace_I, __args);
		}

		[Register("flush", "()V", "")]
		public void Flush()
		{
			if (id_flush == IntPtr.Zero)
				id_flush = JNIEnv.GetMethodID(class_ref, "flush", "()V");
			JNIEnv.CallVoidMethod(Handle, id_flush);
		}

		/// <summary>
		/// Call once printing is done; the printer should not be used after this.
		/// </summary>
		[Register("release", "()V", "")]
		public void Release()
		{
			if (id_release == IntPtr.Zero)
				id_release = JNIEnv.GetMethodID(class_ref, "release", "()V");
			JNIEnv.CallVoidMethod(Handle, id_release);
		}
	}
}
