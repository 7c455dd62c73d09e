// Stand-in for the Facebook.Unity SDK: the scripts only name its namespace.
namespace Facebook.Unity
{
    public static class FB { }
}
