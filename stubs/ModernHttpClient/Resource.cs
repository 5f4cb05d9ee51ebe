// Stand-in for the resource ids of ModernHttpClient's Android library, the field that the app's
// Resource.UpdateIdValues sets; the app makes its HTTP calls with System.Net.Http.

namespace ModernHttpClient
{
    public partial class Resource
    {
        public partial class String
        {
            public static int library_name = 2131165219;
        }
    }
}
