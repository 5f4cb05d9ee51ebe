namespace Mobile.Common.Util
{
    /// <summary>
    /// Month helpers; the app imports the class statically and calls none of them yet.
    /// </summary>
    public static class MonthUtil
    {
    }
}
