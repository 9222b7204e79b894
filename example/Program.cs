/*
 * Runs a sequence of library helpers and prints each result to the console: string escaping,
 * sensor-style number formatting, an enum description, an XML first-value lookup, a collection
 * with delayed notifications, and a property set on a WinForms label from a worker thread. The
 * form closes itself once the worker has set the label, and Application.Run then returns.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using TorteDex.Common;
using TorteDex.ComponentModel;

namespace TorteDex.Example
{
    public static class Program
    {
        private enum Sensor
        {
            [Description("Outside temperature")]
            Temperature
        }

        [STAThread]
        public static void Main()
        {
            Console.WriteLine("Escaped: " + "first line\r\nsecond line".ToStringWithEscapedCharacters());
            Console.WriteLine("Sensor string: " + 21.5.ToSensorString());
            Console.WriteLine("Description: " + Sensor.Temperature.GetDescription());

            double value;
            // Two "value" elements match, and the printed value is the first one, 7.
            if (XmlUtil.GetFirstValue(XDocument.Parse("<sensors><value>7</value><value>8</value></sensors>"), "value", out value))
            {
                Console.WriteLine("First value: " + value);
            }

            EnhancedObservableCollection<string> readings = new EnhancedObservableCollection<string>();
            readings.CollectionChanged += (sender, e) =>
                Console.WriteLine("Pushed: " + e.Action + " " + string.Join(", ", e.NewItems.Cast<string>()));
            readings.DelayNotifications();
            readings.AddRange(new[] { "inside", "outside" });
            // Count is already 2 here even though the handler has not run; the "Pushed" line
            // appears only after PushNotifications.
            Console.WriteLine("Readings held: " + readings.Count);
            readings.PushNotifications();

            using (Form form = new Form())
            {
                Label label = new Label { Text = "Waiting", Dock = DockStyle.Fill };
                form.Controls.Add(label);
                // The worker starts only after the form is shown, so the label already has a
                // window handle when the worker sets its text.
                form.Shown += (sender, e) => new Thread(() =>
                {
                    label.SetPropertyThreadSafe(() => label.Text, "Set from a worker thread");
                    // Close is queued with BeginInvoke so that it runs on the UI thread, not on
                    // the worker.
                    form.BeginInvoke(new Action(form.Close));
                }).Start();
                // The label is still undisposed when this fires, because the using block ends only
                // after Application.Run returns.
                form.FormClosed += (sender, e) => Console.WriteLine("Label: " + label.Text);
                Application.Run(form);
            }
        }
    }
}
