/*
 * Runs a single AutoCAD command that opens a modal dialog and, when the user confirms it, calls
 * the dialog's drawing method; on any host version other than 18.1 it only shows an
 * incompatibility error.
 */
using System;
using System.Windows.Forms;

using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.Windows;
using Autodesk.AutoCAD.Windows;

using Application = Autodesk.AutoCAD.ApplicationServices.Application;
using Line = Autodesk.AutoCAD.DatabaseServices.Line;

namespace Poliedros
{
    public sealed class Comandos
    {
        /// <summary>
        /// Registered in command group "LorviTia" as POLIEDRO; Modal means it cannot run while
        /// another command is active.
        /// </summary>
        [CommandMethod("LorviTia", "POLIEDRO", CommandFlags.Modal)]
        public static void Poliedro()
        {
            // The dialog opens only for major 18, minor 1; for example 18.2 falls to the next
            // branch and gets the error instead.
            if (Application.Version.Major == 18 && Application.Version.Minor == 1)//IF I
            {//IF I
                using DlgPoliedros frm = new DlgPoliedros();
                // Parents the form to AutoCAD's main window and blocks until it closes; `using`
                // disposes it after drawing.
                DialogResult result = Application.ShowModalDialog(Application.MainWindow.Handle, frm, true);
                if (result == DialogResult.OK)
                {//IF2
                    // Any result other than OK, such as cancel, does nothing further.
                    frm.DibujarPoliedro();
                 }//IF2
            }//IF I
            else if (Application.Version.Major >= 18)
            {//ELSE IF 1
                // Major 18 or later, except 18.1, gets an Autodesk task dialog.
                Autodesk.Windows.TaskDialog taskDialog1 = new Autodesk.Windows.TaskDialog();
                taskDialog1.WindowTitle = "For LORVITIA" ;
                taskDialog1.MainInstruction = "Error! . AutoCAD Version Not compatible";
                taskDialog1.MainIcon = TaskDialogIcon.Error;
                taskDialog1.CommonButtons = TaskDialogCommonButtons.Ok;
                taskDialog1.Show(Application.MainWindow.Handle);
            }//ELSE IF 1
            else
            {//ELSE
                // Major versions below 18 get a plain WinForms message box with the same text.
                MessageBox.Show("Error! . AutoCAD Version Not compatible", "For LORVITIA", MessageBoxButtons.OK, MessageBoxIcon.Error);
             }//ELSE

        }
    }
 }
