// Stand-in for Android.Content.Context of Mono.Android: the app's access to the phone (system
// services, resources, assets, activities, services, broadcasts and files), through the seam
// Android.App.Phone.
using System;
using System.IO;
using Android.App;
using Android.Content.Res;
using Android.Runtime;

namespace Android.Content
{
    [Register("android/content/Context", DoNotGenerateAcw = true)]
    public abstract class Context : Java.Lang.Object
    {
        public const string LayoutInflaterService = "layout_inflater";
        public const string LocationService = "location";

        protected Context()
        {
        }

        protected Context(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// The application this context belongs to: the phone's current application.
        /// </summary>
        public virtual Context ApplicationContext
        {
            get { return Phone.CurrentApplication; }
        }

        public virtual AssetManager Assets
        {
            get { return AssetManager.Current; }
        }

        public virtual Resources Resources
        {
            get { return Resources.Current; }
        }

        /// <summary>
        /// The location service is the phone's location manager; the layout inflater service is an
        /// inflater for this context; there are no others.
        /// </summary>
        public virtual Java.Lang.Object GetSystemService(string name)
        {
            switch (name)
            {
                case LocationService:
                    return Phone.LocationManager;
                case LayoutInflaterService:
                    return Views.LayoutInflater.From(this);
                default:
                    return null;
            }
        }

        public string GetString(int resId)
        {
            return Resources.GetString(resId);
        }

        public virtual void StartActivity(Intent intent)
        {
            Phone.StartActivity(this, intent, -1);
        }

        public void StartActivity(Type type)
        {
            StartActivity(new Intent(this, type));
        }

        public virtual ComponentName StartService(Intent service)
        {
            Phone.StartedServices.Add(service);
            if (Phone.ServiceStarting != null)
                Phone.ServiceStarting(this, service);
            return service.ComponentType == null ? null : new ComponentName(this, service.ComponentType);
        }

        public virtual bool StopService(Intent name)
        {
            Phone.StoppedServices.Add(name);
            if (Phone.ServiceStopping != null)
                Phone.ServiceStopping(this, name);
            return true;
        }

        /// <summary>
        /// The receiver gets every broadcast whose action the filter has, until it is
        /// unregistered; registering it again adds another filter.
        /// </summary>
        public virtual Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter)
        {
            Phone.Receivers.Add(new Phone.Registration(this, receiver, filter));
            return null;
        }

        public virtual void UnregisterReceiver(BroadcastReceiver receiver)
        {
            if (Phone.Receivers.RemoveAll(r => r.Receiver == receiver) == 0)
                throw new Java.Lang.IllegalArgumentException("Receiver not registered: " + receiver);
        }

        public virtual void SendBroadcast(Intent intent)
        {
            Phone.SendBroadcast(intent);
        }

        /// <summary>
        /// An absolute path is taken as it is; a name is a database in the phone's data folder.
        /// </summary>
        public virtual Java.IO.File GetDatabasePath(string name)
        {
            if (Path.IsPathRooted(name))
                return new Java.IO.File(name);
            var folder = Path.Combine(Phone.DataFolder, "databases");
            Directory.CreateDirectory(folder);
            return new Java.IO.File(Path.Combine(folder, name));
        }

        /// <summary>
        /// The app's own files folder, in the phone's data folder.
        /// </summary>
        public virtual Java.IO.File FilesDir
        {
            get
            {
                var folder = Path.Combine(Phone.DataFolder, "files");
                Directory.CreateDirectory(folder);
                return new Java.IO.File(folder);
            }
        }
    }
}
