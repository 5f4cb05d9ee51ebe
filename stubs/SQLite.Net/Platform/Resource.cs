// Stand-in for the resource ids of SQLite.Net-PCL's Android platform libraries, the fields that the
// app's Resource.UpdateIdValues sets.

namespace SQLite.Net.Platform.XamarinAndroid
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

namespace SQLite.Net.Platform.XamarinAndroidN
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
