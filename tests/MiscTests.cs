/*
 * Tests the TorteDex.Common extension helpers: escaping, number formatting that does not depend on
 * culture, enum name and attribute lookup, cross-thread property setting on a control, and IsIn.
 * The test that changes the thread culture restores it in a finally block, so later code on the
 * same thread is unaffected.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using TorteDex.Common;
using Xunit;

namespace TorteDex.Tests
{
    public class MiscTests
    {
        private enum Sensor
        {
            [Description("Outside temperature")]
            Temperature,
            Humidity
        }

        [Fact]
        public void EscapesCrAndLf()
        {
            Assert.Equal("a\\r\\nb", "a\r\nb".ToStringWithEscapedCharacters());
        }

        [Fact]
        public void NumbersUseADecimalPointInAnyCulture()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // German culture uses a comma as the decimal separator, so the expected "1.5" shows
            // that the helpers ignore the current culture.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Assert.Equal("1.5", 1.5.ToUsaString());
                Assert.Equal("2.25", 2.25f.ToUsaString());
                Assert.Equal("1.5", 1.5.ToSensorString());
                Assert.Equal("2.25", 2.25f.ToSensorString());
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void EnumHelpersReadNameAndAttributes()
        {
            Assert.Equal("Humidity", Sensor.Humidity.GetName());
            Assert.Equal("Outside temperature", Sensor.Temperature.GetDescription());
            Assert.Equal("Outside temperature", Sensor.Temperature.GetAttribute<DescriptionAttribute>().Description);
            // Humidity has no Description attribute, so GetAttribute yields null rather than
            // throwing, and HasDescription is false.
            Assert.Null(Sensor.Humidity.GetAttribute<DescriptionAttribute>());
            Assert.True(Sensor.Temperature.HasDescription());
            Assert.False(Sensor.Humidity.HasDescription());
        }

        [Fact]
        public void SetPropertyThreadSafeAndAsyncSetTheValueFromAWorkerThread()
        {
            using (Label label = new Label())
            {
                // CreateControl gives the label a handle owned by the test thread, which makes the
                // worker's calls cross-thread ones.
                label.CreateControl();
                Thread worker = new Thread(() => label.SetPropertyThreadSafe(() => label.Text, "set"));
                worker.Start();
                // Messages are pumped before the worker is joined, so any call the worker posts to
                // the label's thread can run while it waits.
                WaitFor(() => label.Text == "set");
                Assert.True(worker.Join(5000));

                worker = new Thread(() => label.SetPropertyThreadSafeAsync(() => label.Text, "set async"));
                worker.Start();
                Assert.True(worker.Join(5000));
                WaitFor(() => label.Text == "set async");

                // The selector names Length on the string rather than a property of the label, and
                // the call is expected to reject it.
                Assert.Throws<ArgumentException>(() => label.SetPropertyThreadSafe(() => label.Text.Length, 1));
            }
        }

        [Fact]
        public void IsInFindsTheSourceInTheList()
        {
            Assert.True(2.IsIn(1, 2, 3));
            Assert.False("x".IsIn("a", "b"));
            // A null source throws instead of returning false.
            Assert.Throws<ArgumentNullException>(() => ((string)null).IsIn("a"));
        }

        /// <summary>
        /// Polls for up to five seconds and calls Application.DoEvents so that posted messages run
        /// on this thread. It then asserts the condition a final time, so a timeout fails the test.
        /// </summary>
        private static void WaitFor(Func<bool> condition)
        {
            DateTime end = DateTime.Now.AddSeconds(5);
            while (!condition() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }

            Assert.True(condition());
        }
    }
}
