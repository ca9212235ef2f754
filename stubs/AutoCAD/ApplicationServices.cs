// Stand-in for AutoCAD's application object (Autodesk.AutoCAD.ApplicationServices): its version,
// main window, one open drawing, its preferences and its modal dialogs, with only the members
// that the plug-in calls.
using System;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Interop;

namespace Autodesk.AutoCAD.ApplicationServices
{
    public static class Application
    {
        public static Version Version { get; internal set; } = new Version(18, 1);

        public static Windows.Window MainWindow { get; } = new Windows.Window();

        public static DocumentCollection DocumentManager { get; internal set; } = new DocumentCollection();

        public static object Preferences { get; } = new AcadPreferences();

        public static DialogResult ShowModalDialog(IntPtr owner, Form formToShow, bool persist) =>
            ShowModalDialog(null, formToShow);

        static bool modalLoopRunning;

        /// <summary>
        /// Shows the form modally and answers its DialogResult. As in AutoCAD, the dialog stays
        /// open while it is hidden for a pick on screen, or when a button's handler sets its
        /// DialogResult back to None; closing it answers Cancel. Windows Forms under Mono runs one
        /// such loop a thread, so a dialog opened over it runs ShowDialog's own.
        /// </summary>
        public static DialogResult ShowModalDialog(IWin32Window owner, Form formToShow)
        {
            if (modalLoopRunning)
            {
                return formToShow.ShowDialog(owner);
            }
            ApplicationContext modalLoop = new ApplicationContext();
            using (Timer watch = new Timer { Interval = 20 })
            {
                watch.Tick += (sender, e) =>
                {
                    if (formToShow.IsDisposed || formToShow.DialogResult != DialogResult.None)
                    {
                        modalLoop.ExitThread();
                    }
                };
                formToShow.DialogResult = DialogResult.None;
                CommandLine.FormShown = true;
                formToShow.Show(owner);
                watch.Start();
                modalLoopRunning = true;
                try
                {
                    System.Windows.Forms.Application.Run(modalLoop);
                }
                finally
                {
                    modalLoopRunning = false;
                }
            }
            DialogResult result = formToShow.IsDisposed ? DialogResult.Cancel : formToShow.DialogResult;
            if (!formToShow.IsDisposed)
            {
                formToShow.Hide();
            }
            return result;
        }
    }

    public class DocumentCollection
    {
        public Document MdiActiveDocument { get; } = new Document();
    }

    public class Document
    {
        public Database Database { get; } = new Database();

        public Editor Editor { get; } = new Editor();
    }
}

namespace Autodesk.AutoCAD.Interop
{
    public class AcadPreferences
    {
        public AcadPreferencesDisplay Display { get; } = new AcadPreferencesDisplay();
    }

    /// <summary>Colours as 0x00BBGGRR: a black model space and a white layout.</summary>
    public class AcadPreferencesDisplay
    {
        public uint GraphicsWinModelBackgrndColor => 0x000000;

        public uint GraphicsWinLayoutBackgrndColor => 0xFFFFFF;
    }
}

namespace Autodesk.AutoCAD.Windows
{
    public class Window
    {
        public IntPtr Handle => IntPtr.Zero;
    }

    public static class Visuals
    {
        /// <summary>A small blank bitmap in place of the pick icon.</summary>
        public static System.Drawing.Bitmap PickSetBitmap => new System.Drawing.Bitmap(16, 16);
    }
}

namespace Autodesk.Windows
{
    public enum TaskDialogIcon
    {
        Warning,
        Error,
    }

    [Flags]
    public enum TaskDialogCommonButtons
    {
        Ok = 1,
    }

    /// <summary>Writes its title and instruction on the command line and answers OK.</summary>
    public class TaskDialog
    {
        public string WindowTitle { get; set; }
        public string MainInstruction { get; set; }
        public TaskDialogIcon MainIcon { get; set; }
        public TaskDialogCommonButtons CommonButtons { get; set; }

        public int Show(IntPtr owner)
        {
            Console.WriteLine($"\n[{MainIcon}] {WindowTitle}: {MainInstruction}");
            return (int)DialogResult.OK;
        }
    }
}
