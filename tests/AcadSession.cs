using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Autodesk.AutoCAD.Geometry;
using Poliedros;
using Polyhedra;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Poliedros.Tests
{
    /// <summary>
    /// Runs the stand-in host on the plug-in as its start command does, with the given lines typed
    /// at its command line, and hands each form that the plug-in shows to the test.
    /// </summary>
    static class AcadSession
    {
        // Windows Forms under Mono keeps to the thread that first used it, so every session runs
        // on this one.
        static readonly BlockingCollection<Action> uiWork = new BlockingCollection<Action>();

        static AcadSession()
        {
            Thread ui = new Thread(() =>
            {
                foreach (Action work in uiWork.GetConsumingEnumerable())
                {
                    work();
                }
            });
            ui.IsBackground = true;
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
        }

        static void RunOnUiThread(Action work)
        {
            Exception crash = null;
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                uiWork.Add(() =>
                {
                    try
                    {
                        work();
                    }
                    catch (Exception e)
                    {
                        crash = e;
                    }
                    done.Set();
                });
                done.Wait();
            }
            if (crash != null)
            {
                throw new Exception("The session failed", crash);
            }
        }

        public static string Run(string input, Action<Form> onForm = null, params string[] hostArgs)
        {
            StringWriter output = new StringWriter();
            Exception failure = null;
            RunOnUiThread(() =>
            {
                TextReader stdin = Console.In;
                TextWriter stdout = Console.Out;
                Console.SetIn(new StringReader(input));
                Console.SetOut(output);
                HashSet<Form> seen = new HashSet<Form>();
                using (System.Windows.Forms.Timer watch = new System.Windows.Forms.Timer { Interval = 50 })
                {
                    watch.Tick += (sender, e) =>
                    {
                        // Handed on through the message loop, so that this timer goes on ticking
                        // while a form that the handler opens runs its own loop.
                        foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Visible && seen.Add(f)).ToList())
                        {
                            form.BeginInvoke((Action)(() =>
                            {
                                try
                                {
                                    (onForm ?? (f => f.Close()))(form);
                                }
                                catch (Exception ex)
                                {
                                    failure = ex;
                                    form.Close();
                                }
                            }));
                        }
                    };
                    watch.Start();
                    try
                    {
                        Autodesk.AutoCAD.Host.Main(new[] { typeof(DlgPoliedros).Assembly.Location }.Concat(hostArgs).ToArray());
                    }
                    finally
                    {
                        Console.SetIn(stdin);
                        Console.SetOut(stdout);
                    }
                }
            });
            if (failure != null)
            {
                throw new Exception("A form handler failed", failure);
            }
            return output.ToString();
        }

        /// <summary>Removes the dialog's saved settings, as on a machine where it never ran.</summary>
        public static void ForgetSettings() =>
            Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(Messages.GetString(3264), false);

        public static T Find<T>(Form form, int name) where T : Control =>
            (T)form.Controls.Find(Messages.GetString(name), true).Single();

        /// <summary>Sets the dialog as a user would and accepts it. solid, style and output count
        /// the buttons of their groups from 0.</summary>
        public static void Accept(Form dialog, int solid, int style = 0, int output = 0, string size = "25")
        {
            Find<RadioButton>(dialog, new[] { 3793, 3751, 3709, 3659, 3613 }[solid]).Checked = true;
            Find<RadioButton>(dialog, new[] { 3967, 3948 }[style]).Checked = true;
            Find<RadioButton>(dialog, new[] { 4121, 4067, 4023 }[output]).Checked = true;
            Find<TextBox>(dialog, 3883).Text = size;
            Find<Button>(dialog, 1560).PerformClick();
        }

        /// <summary>Runs POLIEDRO once with the dialog accepted as given; the answers follow it.</summary>
        public static Drawing Draw(int solid, int style, int output, string answers, Action<Form> alsoOnDialog = null) =>
            new Drawing(Run("POLIEDRO\n" + answers, f =>
            {
                alsoOnDialog?.Invoke(f);
                Accept(f, solid, style, output);
            }));

        static readonly Regex PointPattern = new Regex(@"\(([-\d.E]+),([-\d.E]+),([-\d.E]+)\)");

        public static Point3d[] Points(string text) =>
            PointPattern.Matches(text).Cast<Match>().Select(m => new Point3d(
                double.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture),
                double.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture),
                double.Parse(m.Groups[3].Value, CultureInfo.InvariantCulture))).ToArray();
    }

    /// <summary>What the host listed after the command.</summary>
    class Drawing
    {
        public Drawing(string output)
        {
            Output = output;
            string[] lines = output.Split('\n');
            Lines = lines.Where(l => l.StartsWith("LINE ")).Select(AcadSession.Points).ToList();
            Faces = lines.Where(l => l.StartsWith("  FACE ")).Select(AcadSession.Points).ToList();
            Solids = lines.Where(l => l.StartsWith("3DSOLID")).Select(AcadSession.Points).ToList();
        }

        public string Output { get; }
        public List<Point3d[]> Lines { get; }
        public List<Point3d[]> Faces { get; }
        public List<Point3d[]> Solids { get; }

        public List<Point3d> Corners =>
            Lines.SelectMany(l => l).Aggregate(new List<Point3d>(), (all, p) =>
            {
                if (!all.Any(q => Distance(p, q) < 1e-4)) all.Add(p);
                return all;
            });

        public static double Distance(Point3d a, Point3d b) => a.GetVectorTo(b).Length;
    }
}
