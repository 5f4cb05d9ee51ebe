/*
 * Asks the user to turn on GPS with a two-button alert: yes runs StartGpsServiceEventHandler and
 * logout runs LogoutEventHandler. Both delegates must be assigned before a button is tapped,
 * because invoking an unset delegate throws. Setup builds and shows a separate AlertDialog from
 * the stored context instead of showing this Dialog instance. On Android N and later, that
 * AlertDialog uses the device-default light alert theme.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Resource = Garrafen.Mobile.Resource;

namespace Solnoto.Mobile.GPS
{
    public class EnableGpsDialog : Dialog
    {
        public StartGpsServiceEventHandler StartGpsServiceEventHandler;
        public LogoutEventHandler LogoutEventHandler;
        private readonly Context _context;
        public EnableGpsDialog(Context context) : base(new ContextThemeWrapper(context,Resource.Style.MvxMaterialDialog))
        {
            _context = context;
        }

        protected BuildVersionCodes AndroidVersion => Build.VERSION.SdkInt;
        

        protected int DialogTheme => Android.Resource.Style.ThemeDeviceDefaultLightDialogAlert;
      

        public void Setup()
        {
            var alert = new AlertDialog.Builder(_context);
            if (AndroidVersion >= BuildVersionCodes.N)
            {
                alert = new AlertDialog.Builder(_context, DialogTheme);
            }
            alert.SetMessage(Resource.String.enable_gps);

            alert.SetPositiveButton((int)Resource.String.btn_yes, (senderAlert, args) =>
            {
                StartGpsServiceEventHandler();
            });


            alert.SetNegativeButton((int)Resource.String.logout, (senderAlert, args) =>
            {
                LogoutEventHandler();
            });

            var dialog = alert.Create();
            dialog.Show();

        }




    }

}
