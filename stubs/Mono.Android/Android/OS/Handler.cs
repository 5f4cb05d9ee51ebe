// Stand-in for Android.OS.Handler and Android.OS.Message of Mono.Android: a message sent to a
// handler is handled at once, on the sender's thread (the phone has no message loop of its own).
using System;

namespace Android.OS
{
    public class Handler : Java.Lang.Object
    {
        public Handler()
        {
        }

        public virtual void HandleMessage(Message msg)
        {
        }

        public virtual void DispatchMessage(Message msg)
        {
            HandleMessage(msg);
        }

        public Message ObtainMessage(int what)
        {
            return new Message { Target = this, What = what };
        }

        public Message ObtainMessage(int what, int arg1, int arg2)
        {
            return new Message { Target = this, What = what, Arg1 = arg1, Arg2 = arg2 };
        }

        public Message ObtainMessage(int what, int arg1, int arg2, Java.Lang.Object obj)
        {
            return new Message { Target = this, What = what, Arg1 = arg1, Arg2 = arg2, Obj = obj };
        }

        public bool SendMessage(Message msg)
        {
            msg.Target = this;
            DispatchMessage(msg);
            return true;
        }

        public bool SendEmptyMessage(int what)
        {
            return SendMessage(ObtainMessage(what));
        }

        /// <summary>
        /// Runs the action at once, like a message.
        /// </summary>
        public bool Post(Action action)
        {
            action();
            return true;
        }
    }

    public sealed class Message : Java.Lang.Object, IParcelable
    {
        private Bundle _data;

        public Message()
        {
        }

        public int What { get; set; }

        public int Arg1 { get; set; }

        public int Arg2 { get; set; }

        public Java.Lang.Object Obj { get; set; }

        public Handler Target { get; set; }

        /// <summary>
        /// The message's bundle, made empty on first use.
        /// </summary>
        public Bundle Data
        {
            get { return _data ?? (_data = new Bundle()); }
            set { _data = value; }
        }

        public void SendToTarget()
        {
            Target.SendMessage(this);
        }
    }
}
