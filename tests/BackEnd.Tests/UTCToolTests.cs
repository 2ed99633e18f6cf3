/*
 * Tests exercise the UTCTool form and its SQL script class through reflection, because the
 * controls and CallSql are private. The script test checks the numbered sql_UpdateN properties
 * that CallSql looks up by name. The form tests capture log4net output in memory and record the
 * captions of every message box the form opens. RunForm hosts the form on an STA thread with a
 * timer that closes those boxes. EnsureDisplay starts a private Xvfb first when no X display is
 * set.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using log4net.Appender;
using UTCTool;
using Xunit;

namespace BackEnd.Tests
{
    public class UTCToolTests
    {
        /// <summary>
        /// Form1's controls and CallSql are private instance members.
        /// </summary>
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

        [Fact]
        public void EveryScriptTheConvertLoopReadsStartsWithItsTitleLine()
        {
            for (int i = 1; i <= 22; i++)
            {
                // The same lookup as Form1.CallSql.
                PropertyInfo prop = new SQL().GetType().GetProperty(string.Format("sql_Update{0}", i));
                Assert.NotNull(prop);
                // The properties are static, so the value is read with a null target.
                string script = (string)prop.GetValue(null);
                Assert.StartsWith("-- ", script);
                // The first line break must come after index 3, so the "-- " title line holds some
                // text.
                Assert.True(script.IndexOf("\r\n") > 3, script);
            }
            // No 23rd script exists, so the loop over 22 scripts reads all of them.
            Assert.Null(typeof(SQL).GetProperty("sql_Update23"));
            Assert.StartsWith("SELECT ", SQL.sql_GetServerTZ.Split(new[] { "\r\n" }, StringSplitOptions.None).Last());
        }

        [Fact]
        public void FormOpensWithTheTimeZoneListAndConvertRunsTheScriptsInOrder()
        {
            var log = new MemoryAppender();
            // Routes every log message into the MemoryAppender so the test can read the convert
            // loop's progress.
            log4net.Config.BasicConfigurator.Configure(log);

            List<string> boxes = RunForm(form =>
            {
                // The time zone list is filled when the form loads, while the SQL list starts
                // empty.
                Assert.Equal(87, Field<ComboBox>(form, "ddlTimeZone").Items.Count);
                Assert.Empty(Field<ComboBox>(form, "ddlSql").Items);
                Field<RadioButton>(form, "rbManual").Checked = true;
                Field<TextBox>(form, "txtSqlServer").Text = "localhost";
                typeof(Form1).GetMethod("CallSql", Private).Invoke(form, null);
            });

            string[] lines = log.GetEvents().Select(e => e.RenderedMessage).ToArray();
            // The scripts must be logged in ascending order 1 to 22 with no gaps.
            Assert.Equal(Enumerable.Range(1, 22).Select(i => "updating script: sql_Update" + i),
                lines.Where(l => l.StartsWith("updating script")));
            // Each script went to the server (there is none), and each failure was reported.
            Assert.Equal(22, lines.Count(l => l.StartsWith("Eror UTC Update")));
            Assert.StartsWith("Error CallSQL", lines.Last());
            // The test expects 23 message boxes, one more than the number of scripts.
            Assert.Equal(23, boxes.Count);
        }

        [Fact]
        public void TestConnectionWithNoServerShowsTheConnectionError()
        {
            List<string> boxes = RunForm(form =>
            {
                Field<RadioButton>(form, "rbManual").Checked = true;
                Field<TextBox>(form, "txtSqlServer").Text = "localhost";
                Field<Button>(form, "btnTestConn").PerformClick();
                // The progress bar is expected to reach 100 even though the connection fails.
                Assert.Equal(100, Field<ProgressBar>(form, "progressBar1").Value);
                // Default Set with no SQL instance found here: the missing selection is reported too.
                Field<RadioButton>(form, "rbDefault").Checked = true;
                Field<Button>(form, "btnTestConn").PerformClick();
            });

            Assert.Equal(new[] { "Error Connection", "Error Connection" }, boxes);
        }

        private static T Field<T>(Form1 form, string name)
        {
            return (T)typeof(Form1).GetField(name, Private).GetValue(form);
        }

        /// <summary>
        /// Shows Form1 on its own thread (under a private Xvfb when no display is set), runs the
        /// action, and closes each message box the form opens, returning their captions.
        /// </summary>
        private static List<string> RunForm(Action<Form1> action)
        {
            EnsureDisplay();
            var boxes = new List<string>();
            Exception error = null;
            var thread = new Thread(() =>
            {
                try
                {
                    using (var form = new Form1())
                    using (var closer = new System.Windows.Forms.Timer { Interval = 100 })
                    {
                        closer.Tick += (s, e) =>
                        {
                            // The modal message box keeps pumping messages, so this timer still
                            // ticks and closes every open form except the main one.
                            foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f != form).ToList())
                            {
                                boxes.Add(box.Text);
                                box.Close();
                            }
                        };
                        closer.Start();
                        form.Show();
                        action(form);
                    }
                }
                catch (Exception ex)
                {
                    // The exception is caught so that assertion failures inside the action can be
                    // rethrown on the test thread.
                    error = ex;
                }
            });
            // WinForms needs a single-threaded apartment thread.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            // A form that never finishes fails the test after 120 seconds instead of hanging it.
            Assert.True(thread.Join(TimeSpan.FromSeconds(120)), "the form did not finish");
            if (error != null)
            {
                throw error;
            }
            return boxes;
        }

        /// <summary>
        /// Tests running in parallel share this lock, so only the first one starts Xvfb. The others
        /// find DISPLAY already set and return.
        /// </summary>
        private static readonly object DisplayLock = new object();

        private static void EnsureDisplay()
        {
            lock (DisplayLock)
            {
                if (!string.IsNullOrEmpty(Environment.GetEnvironmentVariable("DISPLAY")))
                {
                    return;
                }
                // The display number is taken from the process id and falls between 100 and 499.
                // For example, pid 12345 gives 12345 % 400 = 345, so the display is ":445".
                string display = ":" + (100 + Process.GetCurrentProcess().Id % 400);
                // The shell ends the server once this process is gone.
                string script = string.Format("Xvfb {0} -nolisten tcp & x=$!; while kill -0 {1} 2>/dev/null; do sleep 1; done; kill $x",
                    display, Process.GetCurrentProcess().Id);
                Process.Start(new ProcessStartInfo("sh", "-c \"" + script + "\"") { UseShellExecute = false });
                var watch = Stopwatch.StartNew();
                // Waits up to 10 seconds for the display's socket to appear, for example X445.
                while (!File.Exists("/tmp/.X11-unix/X" + display.Substring(1)) && watch.Elapsed < TimeSpan.FromSeconds(10))
                {
                    Thread.Sleep(100);
                }
                // DISPLAY is set even if the wait timed out, so later forms still try this
                // display.
                Environment.SetEnvironmentVariable("DISPLAY", display);
            }
        }
    }
}
