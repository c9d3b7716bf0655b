/*
 * NUnit test that runs the application entry point Main with null arguments.
 */
using NUnit.Framework;

namespace Velvotec.Applications.Simple.Tests
{
    [TestFixture]
    public class StartupTester
    {
        [Test]
        public void TestMain()
        {
            OrderCalculator.Startup.Main(null);
        }
    }
}
