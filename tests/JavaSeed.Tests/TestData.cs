using System.IO;

namespace JavaSeed.Tests
{
    /// <summary>Paths of the test data copied beside the test assembly.</summary>
    internal static class TestData
    {
        public static string PathOf(string name)
        {
            return Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "Data", name);
        }
    }
}
