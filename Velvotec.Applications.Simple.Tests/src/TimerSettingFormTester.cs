/*
 * NUnit test that creates the alarm settings form and opens it with ShowDialog, asserting nothing.
 */
using Velvotec.Applications.OrderCalculator.Data; 
using NUnit.Framework;

namespace Velvotec.Applications.Simple.Tests
{
    [TestFixture]
    public class TimerSettingFormTester
    {
        [Test]
        public void Test()
        {
            var form = new AlarmSettingForm();

            form.ShowDialog();
        }
    }
}
