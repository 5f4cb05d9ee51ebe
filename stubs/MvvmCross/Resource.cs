// Stand-in for the resource ids of the MvvmCross SQLite plugin's Android library, the fields that
// the app's Resource.UpdateIdValues sets.

namespace MvvmCross.Plugins.Sqlite.Droid
{
    public partial class Resource
    {
        public partial class String
        {
            public static int ApplicationName = 2131165218;
            public static int Hello = 2131165217;
        }
    }
}
