/*
 * Exposes a Java printer protocol adapter and its per-channel objects to .NET through JNI. A
 * ProtocolAdapter is built from a pair of .NET streams, which are turned into Java stream
 * references and passed to the Java constructor. GetChannel then hands back Channel wrappers whose
 * streams, status bytes and open, close and setChannel calls all go to the matching Java methods.
 * Each wrapper looks up a JNI method ID the first time a member runs and caches it, and takes over
 * the local reference of every Java object it returns. Callbacks travel through IChannelListener:
 * an implementor turns Java calls into .NET EventHandler invocations, while an invoker lets .NET
 * call a listener that lives on the Java side.
 */
using Android.Runtime;
using Java.IO;
using System;

namespace Com.Sybedor.Api.Printer
{
	/// <summary>
	/// Every member forwards to the Java object held in Handle, so that object must exist, created
	/// by the public constructor or wrapped by the internal one, before any member is used.
	/// </summary>
	[Register("com/sybedor/api/printer/ProtocolAdapter", DoNotGenerateAcw =true)]
	public sealed class ProtocolAdapter : Java.Lang.Object
	{
		/// <summary>
		/// Carries the single boolean from the Java onLowBattery callback, unchanged, to
		/// OnLowBatteryHandler subscribers.
		/// </summary>
		public class LowBatteryEventArgs : EventArgs
		{
			private bool p0;

			public LowBatteryEventArgs(bool p0)
			{
				this.p0 = p0;
			}

			public bool P0
			{
				get
				{
					return this.p0;
				}
			}
		}

		/// <summary>
		/// Carries the boolean from onOverHeated to OnOverHeatedHandler subscribers, exactly as
		/// Java passed it.
		/// </summary>
		public class OverHeatedEventArgs : EventArgs
		{
			private bool p0;

			public OverHeatedEventArgs(bool p0)
			{
				this.p0 = p0;
			}

			public bool P0
			{
				get
				{
					return this.p0;
				}
			}
		}

		/// <summary>
		/// Carries the boolean from onPaperReady to OnPaperReadyHandler subscribers, exactly as
		/// Java passed it.
		/// </summary>
		public class PaperReadyEventArgs : EventArgs
		{
			private bool p0;

			public PaperReadyEventArgs(bool p0)
			{
				this.p0 = p0;
			}

			public bool P0
			{
				get
				{
					return this.p0;
				}
			}
		}

		/// <summary>
		/// Wraps an existing Java reference; transfer decides whether this wrapper takes over, and
		/// later frees, that reference or only borrows it.
		/// </summary>
		internal ProtocolAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		/// <summary>
		/// Converts both .NET streams to Java stream references, creates the Java adapter with them
		/// and binds it to this wrapper.
		/// </summary>
		[Register(".ctor", "(Ljava/io/InputStream;Ljava/io/OutputStream;)V", "")]
		public unsafe ProtocolAdapter(System.IO.Stream p0, System.IO.Stream p1) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means a Java peer is already bound, so creating a second one would
			// orphan it.
			if (Handle != IntPtr.Zero)
				return;

			// Both conversions yield local JNI references that stay valid only until they are
			// deleted in the finally block.
			var native_p0 = InputStreamAdapter.ToLocalJniHandle(p0);
			var native_p1 = OutputStreamAdapter.ToLocalJniHandle(p1);

			try
			{
				JValue* __args = stackalloc JValue[2];
				__args[0] = new JValue(native_p0);
				__args[1] = new JValue(native_p1);

				if (GetType() != typeof(ProtocolAdapter))
				{
					SetHandle(
						JNIEnv.StartCreateInstance(GetType(), "(Ljava/io/InputStream;Ljava/io/OutputStream;)V", __args),
						JniHandleOwnership.TransferLocalRef);

					JNIEnv.FinishCreateInstance(Handle, "(Ljava/io/InputStream;Ljava/io/OutputStream;)V", __args);

					return;
				}

				// The constructor ID is resolved once against class_ref and then shared by every
				// later construction.
				if (id_ctor_Ljava_io_InputStream_Ljava_io_OutputStream_ == IntPtr.Zero)
				{
					id_ctor_Ljava_io_InputStream_Ljava_io_OutputStream_ = JNIEnv.GetMethodID(class_ref, "<init>", "(Ljava/io/InputStream;Ljava/io/OutputStream;)V");
				}
				// The object is allocated and bound to this wrapper first, and
				// FinishCreateInstance then runs the Java constructor with the two stream
				// arguments; TransferLocalRef gives the new local reference to the wrapper.
				SetHandle(
					JNIEnv.StartCreateInstance(class_ref, id_ctor_Ljava_io_InputStream_Ljava_io_OutputStream_, __args),
					JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance(Handle, class_ref, id_ctor_Ljava_io_InputStream_Ljava_io_OutputStream_, __args);
			}
			finally
			{
				// Deleting the local references even when construction throws keeps them from
				// piling up in the JNI local reference table; the Java object keeps its own
				// references to the streams.
				JNIEnv.DeleteLocalRef(native_p0);
				JNIEnv.DeleteLocalRef(native_p1);
			}
		}

		internal static IntPtr java_class_handle;
		/// <summary>
		/// FindClass stores the class it finds in java_class_handle on first use and returns that
		/// stored value afterwards.
		/// </summary>
		internal static IntPtr class_ref
		{
			get
			{
				return JNIEnv.FindClass("com/sybedor/api/printer/ProtocolAdapter", ref java_class_handle);
			}
		}

		/// <summary>
		/// Together with ThresholdType, tells the Java.Lang.Object base which Java class and .NET
		/// type this wrapper binds, which the base consults when dispatching calls.
		/// </summary>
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
				return typeof(ProtocolAdapter);
			}
		}

		/// <summary>
		/// Mirror the Java static fields named in Register; being const, their values are compiled
		/// into every caller.
		/// </summary>
		[Register("CHANNEL_PRINTER")]
		public const int ChannelPrinter = 1;

		[Register("CHANNEL_UNIVERSAL_READER")]
		public const int ChannelUniversalReader = 16;

		/// <summary>
		/// Each read makes a fresh JNI call, so the result reflects the Java object's state at that
		/// moment.
		/// </summary>
		public bool IsProtocolEnabled
		{
			[Register("isProtocolEnabled", "()Z", "GetIsProtocolEnabledHandler")]
			get
			{
				if (id_isProtocolEnabled == IntPtr.Zero)
					id_isProtocolEnabled = JNIEnv.GetMethodID(class_ref, "isProtocolEnabled", "()Z");
				return JNIEnv.CallBooleanMethod(Handle, id_isProtocolEnabled);
			}
		}

		/// <summary>
		/// Each read wraps whatever reference Java returns in a new stream wrapper that owns that
		/// local reference.
		/// </summary>
		public System.IO.Stream RawInputStream
		{
			[Register("getRawInputStream", "()Ljava/io/InputStream;", "GetGetRawInputStreamHandler")]
			get
			{
				if (id_getRawInputStream == IntPtr.Zero)
					id_getRawInputStream = JNIEnv.GetMethodID(class_ref, "getRawInputStream", "()Ljava/io/InputStream;");
				return InputStreamInvoker.FromJniHandle(JNIEnv.CallObjectMethod(Handle, id_getRawInputStream), JniHandleOwnership.TransferLocalRef);
			}
		}

		public System.IO.Stream RawOutputStream
		{
			[Register("getRawOutputStream", "()Ljava/io/OutputStream;", "GetGetRawOutputStreamHandler")]
			get
			{
				if (id_getRawOutputStream == IntPtr.Zero)
					id_getRawOutputStream = JNIEnv.GetMethodID(class_ref, "getRawOutputStream", "()Ljava/io/OutputStream;");
				return OutputStreamInvoker.FromJniHandle(JNIEnv.CallObjectMethod(Handle, id_getRawOutputStream), JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// p0 is passed to Java as a plain int; GetObject returns the managed peer already
		/// registered for the returned Java object if there is one, otherwise a new Channel
		/// wrapper.
		/// </summary>
		[Register("getChannel", "(I)Lcom/sybedor/api/printer/ProtocolAdapter$Channel;", "")]
		public unsafe ProtocolAdapter.Channel GetChannel(int p0)
		{
			if (id_getChannel_I == IntPtr.Zero)
				id_getChannel_I = JNIEnv.GetMethodID(class_ref, "getChannel", "(I)Lcom/sybedor/api/printer/ProtocolAdapter$Channel;");

			JValue* __args = stackalloc JValue[1];
			__args[0] = new JValue(p0);
			return Java.Lang.Object.GetObject<ProtocolAdapter.Channel>(JNIEnv.CallObjectMethod(Handle, id_getChannel_I, __args), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Forwards to Java release; nothing on the .NET side is freed here, so the wrapper itself
		/// still needs disposing.
		/// </summary>
		[Register("release", "()V", "")]
		public void Release()
		{
			if (id_release == IntPtr.Zero)
				id_release = JNIEnv.GetMethodID(class_ref, "release", "()V");
			JNIEnv.CallVoidMethod(Handle, id_release);
		}

		/// <summary>
		/// Static JNI method IDs, zero until first use and shared by all instances; sharing holds
		/// because the class is sealed and every ID is resolved against class_ref.
		/// </summary>
		static IntPtr id_ctor_Ljava_io_InputStream_Ljava_io_OutputStream_;
		static IntPtr id_isProtocolEnabled;
		static IntPtr id_getRawInputStream;
		static IntPtr id_getRawOutputStream;
		static IntPtr id_getChannel_I;
		static IntPtr id_release;

		/// <summary>
		/// Wrapper for a Java channel object; instances come only from Java references, through the
		/// internal constructor, for example via ProtocolAdapter.GetChannel.
		/// </summary>
		[Register("com/sybedor/api/printer/ProtocolAdapter$Channel", DoNotGenerateAcw = true)]
		public sealed class Channel : Java.Lang.Object
		{
			internal static IntPtr java_class_handle;
			internal static IntPtr class_ref
			{
				get
				{
					return JNIEnv.FindClass("com/sybedor/api/printer/ProtocolAdapter$Channel", ref java_class_handle);
				}
			}

			/// <summary>
			/// Lazily filled method IDs for the channel, each resolved once against this class's
			/// class_ref.
			/// </summary>
			static IntPtr id_getInputStream;
			static IntPtr id_getOutputStream;
			static IntPtr id_close;
			static IntPtr id_getChannel;
			static IntPtr id_getStatus;
			static IntPtr id_open;
			static IntPtr id_pullEvent;
			static IntPtr id_setChannel_II;
			static IntPtr id_setListener_Lcom_sybedor_api_printer_ProtocolAdapter_ChannelListener_;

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
					return typeof(ProtocolAdapter.Channel);
				}
			}

			/// <summary>
			/// The only constructor, so .NET code cannot create a channel without an existing Java
			/// reference.
			/// </summary>
			internal Channel(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
			{
			}

			/// <summary>
			/// As with RawInputStream, each read yields a new wrapper over the reference Java
			/// returns for this channel.
			/// </summary>
			public System.IO.Stream InputStream
			{
				[Register("getInputStream", "()Ljava/io/InputStream;", "GetGetInputStreamHandler")]
				get
				{
					if (id_getInputStream == IntPtr.Zero)
						id_getInputStream = JNIEnv.GetMethodID(class_ref, "getInputStream", "()Ljava/io/InputStream;");
					return InputStreamInvoker.FromJniHandle(JNIEnv.CallObjectMethod(Handle, id_getInputStream), JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Each read wraps the Java output stream of this channel in a new stream wrapper that
			/// owns the returned reference.
			/// </summary>
			public System.IO.Stream OutputStream
			{
				[Register("getOutputStream", "()Ljava/io/OutputStream;", "GetGetOutputStreamHandler")]
				get
				{
					if (id_getOutputStream == IntPtr.Zero)
						id_getOutputStream = JNIEnv.GetMethodID(class_ref, "getOutputStream", "()Ljava/io/OutputStream;");
					return OutputStreamInvoker.FromJniHandle(JNIEnv.CallObjectMethod(Handle, id_getOutputStream), JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Forwards to Java close; the managed wrapper and its Handle remain and must still be
			/// disposed separately.
			/// </summary>
			[Register("close", "()V", "")]
			public void Close()
			{
				if (id_close == IntPtr.Zero)
					id_close = JNIEnv.GetMethodID(class_ref, "close", "()V");
				JNIEnv.CallVoidMethod(Handle, id_close);
			}

			/// <summary>
			/// Returns the int the Java object reports, with no conversion or range check on the
			/// .NET side.
			/// </summary>
			[Register("getChannel", "()I", "")]
			public int GetChannel()
			{
				if (id_getChannel == IntPtr.Zero)
					id_getChannel = JNIEnv.GetMethodID(class_ref, "getChannel", "()I");
				return JNIEnv.CallIntMethod(Handle, id_getChannel);
			}

			/// <summary>
			/// GetArray copies the Java byte array into a new .NET array and takes the local
			/// reference, so later changes on the Java side are not seen in the returned array.
			/// </summary>
			[Register("getStatus", "()[B", "")]
			public byte[] GetStatus()
			{
				if (id_getStatus == IntPtr.Zero)
					id_getStatus = JNIEnv.GetMethodID(class_ref, "getStatus", "()[B");
				return (byte[]) JNIEnv.GetArray(JNIEnv.CallObjectMethod(Handle, id_getStatus), JniHandleOwnership.TransferLocalRef, typeof(byte));
			}

			/// <summary>
			/// Forwards to Java open; any ordering against Close, PullEvent or stream use is up to
			/// the Java object.
			/// </summary>
			[Register("open", "()V", "")]
			public void Open()
			{
				if (id_open == IntPtr.Zero)
					id_open = JNIEnv.GetMethodID(class_ref, "open", "()V");
				JNIEnv.CallVoidMethod(Handle, id_open);
			}

			/// <summary>
			/// Forwards to Java pullEvent; any listener callbacks it leads to arrive through the
			/// implementor or invoker methods below.
			/// </summary>
			[Register("pullEvent", "()V", "")]
			public void PullEvent()
			{
				if (id_pullEvent == IntPtr.Zero)
					id_pullEvent = JNIEnv.GetMethodID(class_ref, "pullEvent", "()V");
				JNIEnv.CallVoidMethod(Handle, id_pullEvent);
			}

			/// <summary>
			/// Both ints go to Java in argument order, p0 first, as the "(II)V" signature requires.
			/// </summary>
			[Register("setChannel", "(II)V", "")]
			public unsafe void SetChannel(int p0, int p1)
			{
				if (id_setChannel_II == IntPtr.Zero)
					id_setChannel_II = JNIEnv.GetMethodID(class_ref, "setChannel", "(II)V");

				JValue* __args = stackalloc JValue[2];
				__args[0] = new JValue(p0);
				__args[1] = new JValue(p1);
				JNIEnv.CallVoidMethod(Handle, id_setChannel_II, __args);
			}

			/// <summary>
			/// The listener is passed as its Java reference, so a .NET implementation must be a
			/// Java.Lang.Object for Java to call back into it.
			/// </summary>
			[Register("setListener", "(Lcom/sybedor/api/printer/ProtocolAdapter$ChannelListener;)V", "")]
			public unsafe void SetListener(ProtocolAdapter.IChannelListener p0)
			{
				if (id_setListener_Lcom_sybedor_api_printer_ProtocolAdapter_ChannelListener_ == IntPtr.Zero)
					id_setListener_Lcom_sybedor_api_printer_ProtocolAdapter_ChannelListener_ = JNIEnv.GetMethodID(class_ref, "setListener", "(Lcom/sybedor/api/printer/ProtocolAdapter$ChannelListener;)V");

				JValue* __args = stackalloc JValue[1];
				__args[0] = new JValue(p0);
				JNIEnv.CallVoidMethod(Handle, id_setListener_Lcom_sybedor_api_printer_ProtocolAdapter_ChannelListener_, __args);
			}

			/// <summary>
			/// Builds an implementor whose events report this channel as sender.
			/// </summary>
			ProtocolAdapter.IChannelListenerImplementor __CreateIChannelListenerImplementor()
			{
				return new ProtocolAdapter.IChannelListenerImplementor(this);
			}
		}

		/// <summary>
		/// Register's last argument names the invoker used whenever a Java listener object has to
		/// be viewed as this interface; each method's Register names the static invoker member that
		/// supplies its native callback.
		/// </summary>
		[Register("com/sybedor/api/printer/ProtocolAdapter$ChannelListener", "", "Com.Sybedor.Api.Printer.ProtocolAdapter/IChannelListenerInvoker")]
		public interface IChannelListener : IJavaObject, IDisposable
		{

			[Register("onLowBattery", "(Z)V", "GetOnLowBattery_ZHandler:Com.Sybedor.Api.Printer.ProtocolAdapter/IChannelListenerInvoker, DPP250Binding")]
			void OnLowBattery(bool p0);

			[Register("onOverHeated", "(Z)V", "GetOnOverHeated_ZHandler:Com.Sybedor.Api.Printer.ProtocolAdapter/IChannelListenerInvoker, DPP250Binding")]
			void OnOverHeated(bool p0);

			[Register("onPaperReady", "(Z)V", "GetOnPaperReady_ZHandler:Com.Sybedor.Api.Printer.ProtocolAdapter/IChannelListenerInvoker, DPP250Binding")]
			void OnPaperReady(bool p0);

			[Register("onReadBarcode", "()V", "GetOnReadBarcodeHandler:Com.Sybedor.Api.Printer.ProtocolAdapter/IChannelListenerInvoker, DPP250Binding")]
			void OnReadBarcode();

			[Register("onReadCard", "()V", "GetOnReadCardHandler:Com.Sybedor.Api.Printer.ProtocolAdapter/IChannelListenerInvoker, DPP250Binding")]
			void OnReadCard();

			[Register("onReadEncryptedCard", "()V", "GetOnReadEncryptedCardHandler:Com.Sybedor.Api.Printer.ProtocolAdapter/IChannelListenerInvoker, DPP250Binding")]
			void OnReadEncryptedCard();

		}

		/// <summary>
		/// Java-side listener whose callbacks raise .NET events; register() names the Java class
		/// that is instantiated for it.
		/// </summary>
		[global::Android.Runtime.Register ("mono/com/sybedor/api/printer/ProtocolAdapter_ChannelListenerImplementor")]
		internal sealed class IChannelListenerImplementor : global::Java.Lang.Object, IChannelListener
		{
			/// <summary>
			/// Passed as the sender argument of every event this implementor raises.
			/// </summary>
			object sender;

			/// <summary>
			/// Public fields so handlers can be attached with +=; each stays null until something
			/// subscribes.
			/// </summary>
			public EventHandler<global::Com.Sybedor.Api.Printer.ProtocolAdapter.LowBatteryEventArgs> OnLowBatteryHandler;
			public EventHandler<global::Com.Sybedor.Api.Printer.ProtocolAdapter.OverHeatedEventArgs> OnOverHeatedHandler;
			public EventHandler<global::Com.Sybedor.Api.Printer.ProtocolAdapter.PaperReadyEventArgs> OnPaperReadyHandler;
			public EventHandler OnReadBarcodeHandler;
			public EventHandler OnReadCardHandler;
			public EventHandler OnReadEncryptedCardHandler;

			/// <summary>
			/// Creates the Java peer with its no-argument constructor before storing sender, so the
			/// handle exists as soon as the constructor returns.
			/// </summary>
			public IChannelListenerImplementor (object sender)
				: base (
					global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/sybedor/api/printer/ProtocolAdapter_ChannelListenerImplementor", "()V"),
					JniHandleOwnership.TransferLocalRef)
			{
				global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "()V");
				this.sender = sender;
			}

			public void OnLowBattery (bool p0)
			{
				// Copying the delegate first means a handler removed between the null check and
				// the call cannot cause a NullReferenceException.
				var __h = OnLowBatteryHandler;
				if (__h != null)
					__h (sender, new global::Com.Sybedor.Api.Printer.ProtocolAdapter.LowBatteryEventArgs (p0));
			}

			public void OnOverHeated (bool p0)
			{
				var __h = OnOverHeatedHandler;
				if (__h != null)
					__h (sender, new global::Com.Sybedor.Api.Printer.ProtocolAdapter.OverHeatedEventArgs (p0));
			}

			public void OnPaperReady (bool p0)
			{
				var __h = OnPaperReadyHandler;
				if (__h != null)
					__h (sender, new global::Com.Sybedor.Api.Printer.ProtocolAdapter.PaperReadyEventArgs (p0));
			}

			public void OnReadBarcode ()
			{
				var __h = OnReadBarcodeHandler;
				if (__h != null)
					__h (sender, new EventArgs ());
			}

			public void OnReadCard ()
			{
				var __h = OnReadCardHandler;
				// Same copy-then-check pattern as the handlers above; nothing happens when no one
				// subscribed.
				if (__h != null)
					__h (sender, new EventArgs ());
			}

			public void OnReadEncryptedCard ()
			{
				var __h = OnReadEncryptedCardHandler;
				// Raises OnReadEncryptedCardHandler with this implementor's sender and a new empty
				// EventArgs, or does nothing when no handler is attached.
				if (__h != null)
					__h (sender, new EventArgs ());
			}

			/// <summary>
			/// True only when all six handler fields are null, that is, when raising any event
			/// would do nothing.
			/// </summary>
			internal static bool __IsEmpty (ProtocolAdapter.IChannelListenerImplementor value)
			{
				return value.OnLowBatteryHandler == null && value.OnOverHeatedHandler == null && value.OnPaperReadyHandler == null && value.OnReadBarcodeHandler == null && value.OnReadCardHandler == null && value.OnReadEncryptedCardHandler == null;
			}
		}

		/// <summary>
		/// Lets .NET call a listener implemented in Java; each interface method is forwarded by JNI
		/// to the wrapped object.
		/// </summary>
		[Register("com/sybedor/api/printer/ProtocolAdapter$ChannelListener", DoNotGenerateAcw = true)]
		internal class IChannelListenerInvoker : Java.Lang.Object, IChannelListener
		{
			/// <summary>
			/// Resolved once when the type initializes; used only to check that wrapped handles
			/// implement the Java listener interface.
			/// </summary>
			static IntPtr java_class_ref = JNIEnv.FindClass("com/sybedor/api/printer/ProtocolAdapter$ChannelListener");

			/// <summary>
			/// Global reference to the wrapped object's own runtime class, so method IDs come from
			/// the class that actually implements the callbacks.
			/// </summary>
			IntPtr class_ref;

			/// <summary>
			/// Returns an existing managed peer for the handle if one is registered, otherwise one
			/// built through this invoker.
			/// </summary>
			public static ProtocolAdapter.IChannelListener GetObject(IntPtr handle, JniHandleOwnership transfer)
			{
				return Java.Lang.Object.GetObject<IChannelListener>(handle, transfer);
			}

			/// <summary>
			/// Runs before the base constructor takes the handle, so a handle of the wrong type is
			/// rejected with InvalidCastException naming both types.
			/// </summary>
			static IntPtr Validate(IntPtr handle)
			{
				if (!JNIEnv.IsInstanceOf(handle, java_class_ref))
					throw new InvalidCastException(string.Format("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance(handle), "com.sybedor.api.printer.ProtocolAdapter.ChannelListener"));
				return handle;
			}

			/// <summary>
			/// Deletes the global class reference and zeroes it, so a second Dispose skips the
			/// delete.
			/// </summary>
			protected override void Dispose(bool disposing)
			{
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef(this.class_ref);
				this.class_ref = IntPtr.Zero;
				base.Dispose(disposing);
			}

			/// <summary>
			/// The class reference from GetObjectClass is local, so it is promoted to a global
			/// reference that outlives the current JNI frame, and the local one is dropped at once.
			/// </summary>
			public IChannelListenerInvoker(IntPtr handle, JniHandleOwnership transfer) : base(Validate(handle), transfer)
			{
				IntPtr local_ref = JNIEnv.GetObjectClass(Handle);
				this.class_ref = JNIEnv.NewGlobalRef(local_ref);
				JNIEnv.DeleteLocalRef(local_ref);
			}

			protected override IntPtr ThresholdClass
			{
				get { return this.class_ref; }
			}

			protected override Type ThresholdType
			{
				get { return typeof(IChannelListenerInvoker); }
			}

			/// <summary>
			/// Cached delegate for Java calls into onLowBattery; created on the first request and
			/// reused afterwards.
			/// </summary>
			static Delegate cb_onLowBattery_Z;
#pragma warning disable 0169
			/// <summary>
			/// Found by the name given in the interface's Register attribute rather than by direct
			/// calls; wraps n_OnLowBattery_Z so the runtime can expose it as a native callback.
			/// </summary>
			static Delegate GetOnLowBattery_ZHandler ()
			{
				if (cb_onLowBattery_Z == null)
					cb_onLowBattery_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_OnLowBattery_Z);
				return cb_onLowBattery_Z;
			}

			/// <summary>
			/// Looks up the managed peer for the Java this pointer without taking ownership of the
			/// reference, which Java still owns, and forwards the flag.
			/// </summary>
			static void n_OnLowBattery_Z (IntPtr jnienv, IntPtr native__this, bool p0)
			{
				ProtocolAdapter.IChannelListener __this = global::Java.Lang.Object.GetObject<ProtocolAdapter.IChannelListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				__this.OnLowBattery (p0);
			}
#pragma warning restore 0169

			/// <summary>
			/// Cached per instance, not statically, because class_ref is each wrapped object's own
			/// class and may differ between instances.
			/// </summary>
			IntPtr id_onLowBattery_Z;
			/// <summary>
			/// Boxes the bool into a JValue and calls the Java listener's onLowBattery on the
			/// wrapped object.
			/// </summary>
			public unsafe void OnLowBattery (bool p0)
			{
				if (id_onLowBattery_Z == IntPtr.Zero)
					id_onLowBattery_Z = JNIEnv.GetMethodID (class_ref, "onLowBattery", "(Z)V");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				JNIEnv.CallVoidMethod  (Handle, id_onLowBattery_Z, __args);
			}

			static Delegate cb_onOverHeated_Z;
#pragma warning disable 0169
			/// <summary>
			/// Same lazy, cached delegate creation as for onLowBattery, here for onOverHeated.
			/// </summary>
			static Delegate GetOnOverHeated_ZHandler ()
			{
				if (cb_onOverHeated_Z == null)
					cb_onOverHeated_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_OnOverHeated_Z);
				return cb_onOverHeated_Z;
			}

			/// <summary>
			/// Forwards a Java onOverHeated call to the managed listener found for native__this,
			/// passing the flag unchanged.
			/// </summary>
			static void n_OnOverHeated_Z (IntPtr jnienv, IntPtr native__this, bool p0)
			{
				ProtocolAdapter.IChannelListener __this = global::Java.Lang.Object.GetObject<ProtocolAdapter.IChannelListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				__this.OnOverHeated (p0);
			}
#pragma warning restore 0169

			IntPtr id_onOverHeated_Z;
			/// <summary>
			/// Resolves onOverHeated on this instance's class the first time, then calls it with
			/// the single bool argument.
			/// </summary>
			public unsafe void OnOverHeated (bool p0)
			{
				if (id_onOverHeated_Z == IntPtr.Zero)
					id_onOverHeated_Z = JNIEnv.GetMethodID (class_ref, "onOverHeated", "(Z)V");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				JNIEnv.CallVoidMethod  (Handle, id_onOverHeated_Z, __args);
			}

			static Delegate cb_onPaperReady_Z;
#pragma warning disable 0169
			/// <summary>
			/// Creates and caches the delegate that routes Java onPaperReady calls to
			/// n_OnPaperReady_Z.
			/// </summary>
			static Delegate GetOnPaperReady_ZHandler ()
			{
				if (cb_onPaperReady_Z == null)
					cb_onPaperReady_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_OnPaperReady_Z);
				return cb_onPaperReady_Z;
			}

			static void n_OnPaperReady_Z (IntPtr jnienv, IntPtr native__this, bool p0)
			{
				ProtocolAdapter.IChannelListener __this = global::Java.Lang.Object.GetObject<ProtocolAdapter.IChannelListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				__this.OnPaperReady (p0);
			}
#pragma warning restore 0169

			IntPtr id_onPaperReady_Z;
			/// <summary>
			/// Calls the Java listener's onPaperReady with p0, resolving the method ID on first
			/// use.
			/// </summary>
			public unsafe void OnPaperReady (bool p0)
			{
				if (id_onPaperReady_Z == IntPtr.Zero)
					id_onPaperReady_Z = JNIEnv.GetMethodID (class_ref, "onPaperReady", "(Z)V");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				JNIEnv.CallVoidMethod  (Handle, id_onPaperReady_Z, __args);
			}

			static Delegate cb_onReadBarcode;
#pragma warning disable 0169
			/// <summary>
			/// The delegate type has no bool parameter because onReadBarcode takes no arguments.
			/// </summary>
			static Delegate GetOnReadBarcodeHandler ()
			{
				if (cb_onReadBarcode == null)
					cb_onReadBarcode = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnReadBarcode);
				return cb_onReadBarcode;
			}

			static void n_OnReadBarcode (IntPtr jnienv, IntPtr native__this)
			{
				ProtocolAdapter.IChannelListener __this = global::Java.Lang.Object.GetObject<ProtocolAdapter.IChannelListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				__this.OnReadBarcode ();
			}
#pragma warning restore 0169

			IntPtr id_onReadBarcode;
			/// <summary>
			/// No argument array is needed since onReadBarcode has the "()V" signature.
			/// </summary>
			public void OnReadBarcode ()
			{
				if (id_onReadBarcode == IntPtr.Zero)
					id_onReadBarcode = JNIEnv.GetMethodID (class_ref, "onReadBarcode", "()V");
				JNIEnv.CallVoidMethod  (Handle, id_onReadBarcode);
			}

			static Delegate cb_onReadCard;
#pragma warning disable 0169
			/// <summary>
			/// Creates and caches the delegate that routes Java onReadCard calls to n_OnReadCard.
			/// </summary>
			static Delegate GetOnReadCardHandler ()
			{
				if (cb_onReadCard == null)
					cb_onReadCard = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnReadCard);
				return cb_onReadCard;
			}

			static void n_OnReadCard (IntPtr jnienv, IntPtr native__this)
			{
				ProtocolAdapter.IChannelListener __this = global::Java.Lang.Object.GetObject<ProtocolAdapter.IChannelListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				__this.OnReadCard ();
			}
#pragma warning restore 0169

			IntPtr id_onReadCard;
			/// <summary>
			/// Calls the Java listener's onReadCard with no arguments, resolving the method ID on
			/// first use.
			/// </summary>
			public void OnReadCard ()
			{
				if (id_onReadCard == IntPtr.Zero)
					id_onReadCard = JNIEnv.GetMethodID (class_ref, "onReadCard", "()V");
				JNIEnv.CallVoidMethod  (Handle, id_onReadCard);
			}

			static Delegate cb_onReadEncryptedCard;
#pragma warning disable 0169
			/// <summary>
			/// Creates and caches the delegate that routes Java onReadEncryptedCard calls to
			/// n_OnReadEncryptedCard.
			/// </summary>
			static Delegate GetOnReadEncryptedCardHandler ()
			{
				if (cb_onReadEncryptedCard == null)
					cb_onReadEncryptedCard = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnReadEncryptedCard);
				return cb_onReadEncryptedCard;
			}

			/// <summary>
			/// Forwards a Java onReadEncryptedCard call to the managed listener registered for
			/// native__this.
			/// </summary>
			static void n_OnReadEncryptedCard (IntPtr jnienv, IntPtr native__this)
			{
				ProtocolAdapter.IChannelListener __this = global::Java.Lang.Object.GetObject<ProtocolAdapter.IChannelListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				__this.OnReadEncryptedCard ();
			}
#pragma warning restore 0169

			IntPtr id_onReadEncryptedCard;
			/// <summary>
			/// Calls the Java listener's onReadEncryptedCard with no arguments, resolving the
			/// method ID on this instance's class the first time.
			/// </summary>
			public void OnReadEncryptedCard ()
			{
				if (id_onReadEncryptedCard == IntPtr.Zero)
					id_onReadEncryptedCard = JNIEnv.GetMethodID (class_ref, "onReadEncryptedCard", "()V");
				JNIEnv.CallVoidMethod  (Handle, id_onReadEncryptedCard);
			}
		}
	}
}
