using System;
using System.IO;
using System.Reflection;
using DeviceLib;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Peltalia.Tests
{
    /// <summary>
    /// Every test shares the Factory singleton and the program's data folder under HOME, which
    /// .ci/test points at a new temporary folder (Mono reads HOME once, at start).
    /// </summary>
    public static class TestHome
    {
        public static readonly string Root = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

        static TestHome()
        {
            if (!Root.StartsWith(Path.GetTempPath()))
                throw new InvalidOperationException("Run the tests through .ci/test: HOME must be a temporary folder, not " + Root);
        }

        /// <summary>
        /// A new Factory reads everything from the files again, as a new start of the program does.
        /// </summary>
        public static Factory Restart()
        {
            typeof(Factory).GetField("mInstance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            return Factory.GetInstance();
        }

        /// <summary>
        /// A first start: no data folder, a new Factory.
        /// </summary>
        public static Factory Fresh()
        {
            if (Directory.Exists(Root + "/Peltalia")) Directory.Delete(Root + "/Peltalia", true);
            return Restart();
        }
    }
}
