// Stand-in for Android.Resource of Mono.Android: the platform's own resource ids (android.R),
// with their real values. Besides the ids the app names, it has those of the views that the
// platform's dialogs are built from (title, message, list, custom view, buttons), by which the
// phone finds them.
namespace Android
{
    public sealed class Resource
    {
        private Resource()
        {
        }

        public sealed class Id
        {
            public const int Button1 = 16908313;
            public const int Button2 = 16908314;
            public const int Button3 = 16908315;
            public const int Content = 16908290;
            public const int Custom = 16908331;
            public const int List = 16908298;
            public const int Message = 16908299;
            public const int Text1 = 16908308;
            public const int Title = 16908310;

            private Id()
            {
            }
        }

        public sealed class Layout
        {
            public const int SelectDialogItem = 17367057;
            public const int SimpleListItem1 = 17367043;
            public const int SimpleListItemSingleChoice = 17367055;

            private Layout()
            {
            }
        }

        public sealed class Style
        {
            public const int ThemeDeviceDefaultLightDialogAlert = 16974546;
            public const int ThemeHoloLightDialog = 16973935;

            private Style()
            {
            }
        }
    }
}
