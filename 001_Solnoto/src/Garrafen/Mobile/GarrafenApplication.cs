using System;
using Android.App;
using Android.Content;
using Android.Runtime;
using Garrafen.Core.Dependencies;
using Garrafen.Core.Error;
using Garrafen.Core.MasterData.Entities;
using Garrafen.Core.Storage;
using Garrafen.Mobile.Core.Sync;
using Garrafen.Mobile.Login;
using Garrafen.Mobile.Storage;
using Garrafen.Mobile.Sync;
using Garrafen.Mobile.Sync.Incoming;
using Mobile.Common.Core;
using Mobile.Common.Net;
using StructureMap;

namespace Garrafen.Mobile
{
    /// <summary>
    /// The app: builds the dependency container the screens and services resolve from, keeps the
    /// signed-in clerk, downloads the master data a new clerk needs before the first screen, and
    /// logs an uncaught exception so that the next start can show it.
    /// </summary>
    [Application(Label = "Garrafen")]
    public class GarrafenApplication : BaseApplication<MobileUser>
    {
        private DependencyContainer _container;

        public GarrafenApplication()
        {
        }

        public GarrafenApplication(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public override void OnCreate()
        {
            base.OnCreate();
            _container = new DependencyContainerBuilder().AddModule(new PlatformModule()).Build();
            AppDomain.CurrentDomain.UnhandledException += (sender, args) => LogUncaughtException(args.ExceptionObject as Exception);
        }

        public override TService Resolve<TService>()
        {
            return _container.Resolve<TService>();
        }

        /// <summary>
        /// A clerk new to this handheld gets the master data first; LoginActivity waits for it.
        /// </summary>
        public override void InitialiseFor(MobileUser user)
        {
            base.InitialiseFor(user);
            if (user.IsNewUser)
            {
                Register(this);
                StartService(new Intent(this, typeof(MasterDataDownloadService)));
            }
        }

        /// <summary>
        /// The master data carries the clerk's own user record, which replaces the one the login
        /// answer gave.
        /// </summary>
        public void OnEvent(SyncCompletedEvent<MasterDataUpdate> completed)
        {
            Unregister(this);
            var synced = Resolve<ILoginRepository>().FindUser(User.Username);
            if (synced != null)
                User = synced;
        }

        public void OnEvent(SyncFailedEvent<MasterDataUpdate> failed)
        {
            Unregister(this);
        }

        public void LogUncaughtException(Exception exception)
        {
            if (exception != null)
                Resolve<Database>().Insert(new UncaughtExceptionLogEntry(exception));
        }

        /// <summary>
        /// What the platform itself provides: where the database lives and whether there is a
        /// network.
        /// </summary>
        private class PlatformModule : Registry
        {
            public PlatformModule()
            {
                For<IFileSystemLocations>().Use<AndroidFileLocations>();
                For<IConnectivityMonitor>().Use<ConnectivityMonitor>();
            }
        }
    }
}
