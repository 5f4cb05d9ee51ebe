// Stand-in for Android.App.Application and Android.App.ApplicationAttribute of Mono.Android: the
// app's one application object; the phone creates it, sets Phone.CurrentApplication and calls
// OnCreate.
using System;
using Android.Content;
using Android.Runtime;

namespace Android.App
{
    public class Application : ContextWrapper
    {
        public Application()
            : base((Context)null)
        {
        }

        protected Application(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// The running application, as a context.
        /// </summary>
        public static Context Context
        {
            get { return Phone.CurrentApplication; }
        }

        public override Context ApplicationContext
        {
            get { return this; }
        }

        public virtual void OnCreate()
        {
        }

        public virtual void OnTerminate()
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class ApplicationAttribute : Attribute
    {
        public string Label { get; set; }

        public string Icon { get; set; }

        public string Theme { get; set; }

        public bool Debuggable { get; set; }
    }
}
