/*
 * Drives the POLIEDRO command through AcadSession.Run, which types the given lines at the host's
 * command line and hands each form the plug-in shows to a handler; each test works the dialog's
 * controls inside that handler and then checks what the host printed. Controls are found through
 * keys that Messages.GetString turns into control names. Tests that depend on stored settings
 * first call ForgetSettings, so they start from an empty registry state, and the assembly-wide ban
 * on parallel runs keeps sessions one at a time.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using Polyhedra;
using Xunit;

namespace Poliedros.Tests
{
    /// <summary>The POLIEDRO command and its dialogs, reached from the host as a user reaches them.</summary>
    public class CommandAndDialogTests
    {
        /// <summary>
        /// Each value is a key that Messages.GetString turns into a control name for
        /// AcadSession.Find; a key that matches no control, or more than one, makes Find's Single
        /// throw instead of picking some other control.
        /// </summary>
        const int SolidButtons = 3793, LinesStyle = 3967, SolidsStyle = 3948, FirstOutput = 4121, ThirdOutput = 4023,
            Size = 3883, Entries = 3900, Ok = 1560, Cancel = 3488, PickSize = 3530, Info = 4251, Preview = 4230, FileLabel = 4171;
        /// <summary>
        /// Indexed by the same 0 to 4 solid number that AcadSession.Accept uses, in the dialog's
        /// button order; the expected lists below pair with it row by row.
        /// </summary>
        static readonly int[] SolidButtonNames = { 3793, 3751, 3709, 3659, 3613 };

        [Fact]
        public void Poliedro_CancelledOrClosed_DrawsNothing()
        {
            // Both ways out, the Cancel button and closing the window, are checked; if either went
            // on, the lines after POLIEDRO would answer the centre and angle prompts and lines
            // would be drawn.
            foreach (Action<Form> leave in new Action<Form>[] { f => AcadSession.Find<Button>(f, Cancel).PerformClick(), f => f.Close() })
            {
                Form shown = null;
                // shown stays null when no form appears, so IsType then fails instead of the test
                // passing without a dialog.
                string output = AcadSession.Run("POLIEDRO\n10,20\n0\n", f => { shown = f; leave(f); });

                Assert.IsType<DlgPoliedros>(shown);
                // No centre prompt in the output shows the command stopped right after the dialog,
                // before asking for a point.
                Assert.DoesNotContain(Cadenas.PideCentroCara.Trim(), output);
                Assert.DoesNotContain("LINE", output);
            }
        }

        [Fact]
        public void Poliedro_OnOtherVersions_ShowsTheErrorInsteadOfTheDialog()
        {
            Form shown = null;
            // With 19.0 no form may appear at all and the error must go to the command line.
            string output = AcadSession.Run("POLIEDRO\n", f => shown = f, "--version", "19.0");
            Assert.Null(shown);
            Assert.Contains("[Error] For LORVITIA: Error! . AutoCAD Version Not compatible", output);

            // Below the default version the refusal comes as a form of its own rather than as
            // console text; the handler records that form and closes it so the command can end.
            AcadSession.Run("POLIEDRO\n", f => { shown = f; f.Close(); }, "--version", "17.0");
            Assert.IsNotType<DlgPoliedros>(shown);
            Assert.Equal("For LORVITIA", shown.Text);
        }

        [Fact]
        public void ChoosingTheSolid_RebuildsTheListCaptionsLabelAndPreview_KeepingTheEntryWhereItCan()
        {
            // Expected list entries per solid, as Messages keys; keys 1713, 1834, 1899, 1968 and
            // 2029 are in every row, and 2410 is only in the cube's and the dodecahedron's rows,
            // which the last part of the test relies on.
            int[][] lists =
            {
                new[] { 1713, 1756, 1793, 1834, 1899, 1968, 2029 },
                new[] { 1713, 2410, 2451, 1834, 2494, 1899, 1968, 2029 },
                new[] { 1713, 1756, 2778, 1834, 1899, 1968, 2029 },
                new[] { 1713, 1756, 2410, 2894, 1834, 1899, 1968, 2029 },
                new[] { 1713, 1756, 3018, 1834, 1899, 1968, 2029 },
            };
            // Caption keys for the second style button per solid; the first style's caption is one
            // key for every solid and is checked in the loop.
            int[] solidsCaptions = { 2203, 2569, 2569, 2569, 2569 };
            int[] labels = { 2339, 2705, 2821, 2941, 3063 };
            // Assert.Same needs the very same SolidImages objects, first for the lines style and
            // then for the solids style of each solid.
            Image[][] previews =
            {
                new Image[] { SolidImages.Tetraedro1, SolidImages.Tetraedro2 }, new Image[] { SolidImages.Hexaedro1, SolidImages.Hexaedro2 },
                new Image[] { SolidImages.Octaedro1, SolidImages.Octaedro2 }, new Image[] { SolidImages.Dodecaedro1, SolidImages.Dodecaedro2 },
                new Image[] { SolidImages.Icosaedro1, SolidImages.Icosaedro2 },
            };

            AcadSession.Run("POLIEDRO\n", dialog =>
            {
                ComboBox entries = AcadSession.Find<ComboBox>(dialog, Entries);
                // Checking a solid's button must rebuild the list, both captions and the file
                // label at once; switching the style afterwards must swap the preview image.
                for (int solid = 0; solid < 5; solid++)
                {
                    AcadSession.Find<RadioButton>(dialog, SolidButtonNames[solid]).Checked = true;
                    Assert.Equal(lists[solid].Select(Messages.GetString), entries.Items.Cast<string>());
                    Assert.Equal(Messages.GetString(2118), AcadSession.Find<RadioButton>(dialog, LinesStyle).Text);
                    Assert.Equal(Messages.GetString(solidsCaptions[solid]), AcadSession.Find<RadioButton>(dialog, SolidsStyle).Text);
                    Assert.Equal(Messages.GetString(labels[solid]), AcadSession.Find<Label>(dialog, FileLabel).Text);
                    AcadSession.Find<RadioButton>(dialog, LinesStyle).Checked = true;
                    Assert.Same(previews[solid][0], AcadSession.Find<PictureBox>(dialog, Preview).Image);
                    AcadSession.Find<RadioButton>(dialog, SolidsStyle).Checked = true;
                    Assert.Same(previews[solid][1], AcadSession.Find<PictureBox>(dialog, Preview).Image);
                }

                // Entry 2410 is in the cube's list and in the dodecahedron's, so switching from
                // cube to dodecahedron keeps it selected; the octahedron's list lacks it, so
                // switching there falls back to index 0.
                AcadSession.Find<RadioButton>(dialog, SolidButtonNames[1]).Checked = true;
                entries.SelectedItem = Messages.GetString(2410);
                AcadSession.Find<RadioButton>(dialog, SolidButtonNames[3]).Checked = true;
                Assert.Equal(Messages.GetString(2410), entries.SelectedItem);
                AcadSession.Find<RadioButton>(dialog, SolidButtonNames[2]).Checked = true;
                Assert.Equal(0, entries.SelectedIndex);
                dialog.Close();
            });
        }

        [Fact]
        public void Accepting_RefusesTextZeroAndNegativeSizes_KeepingTheDialogOpenAndSavingNothing()
        {
            // OpenSubKey must return a key for GetValueNames to work, so the dialog's opening has
            // to create the key, yet none of the three refused sizes may write a value into it.
            AcadSession.ForgetSettings();
            string output = AcadSession.Run("POLIEDRO\n", dialog =>
            {
                TextBox size = AcadSession.Find<TextBox>(dialog, Size);
                // Text, zero and negative are each refused: DialogResult stays None, so the dialog
                // stays open, and the whole wrong text is selected, its length equal to
                // SelectionLength.
                foreach (string wrong in new[] { "abc", "0", "-5" })
                {
                    size.Text = wrong;
                    AcadSession.Find<Button>(dialog, Ok).PerformClick();
                    Assert.Equal(DialogResult.None, dialog.DialogResult);
                    Assert.Equal(wrong.Length, size.SelectionLength);
                }
                Assert.Empty(Registry.CurrentUser.OpenSubKey(Messages.GetString(3264)).GetValueNames());
                dialog.Close();
            });

            // Each refusal prints the warning once, so splitting on it gives four pieces for three
            // refusals.
            Assert.Equal(3, output.Split(new[] { $"[Warning] {Messages.GetString(3140)}: {Messages.GetString(3179)}" }, StringSplitOptions.None).Length - 1);
        }

        [Fact]
        public void Accepting_DrawsWithTheSize_AndSavesTheFiveSettings_ThatTheNextOpeningRestores()
        {
            AcadSession.ForgetSettings();
            bool firstOpening = true;
            // The first POLIEDRO is accepted and answered with centre 10,20 and angle 0; the
            // second POLIEDRO reopens the dialog only to check what it restored.
            string output = AcadSession.Run("POLIEDRO\n10,20\n0\nPOLIEDRO\n", dialog =>
            {
                ComboBox entries = AcadSession.Find<ComboBox>(dialog, Entries);
                if (firstOpening)
                {
                    firstOpening = false;
                    // Defaults when no settings are stored: first solid, first entry, lines style
                    // and first output.
                    Assert.True(AcadSession.Find<RadioButton>(dialog, SolidButtonNames[0]).Checked);
                    Assert.Equal(0, entries.SelectedIndex);
                    Assert.True(AcadSession.Find<RadioButton>(dialog, LinesStyle).Checked);
                    Assert.True(AcadSession.Find<RadioButton>(dialog, FirstOutput).Checked);
                    // The solid is chosen before the entry index, because choosing a solid
                    // rebuilds the list; Accept then checks the same button, which is already
                    // checked and so raises no change, leaving index 5 in place.
                    AcadSession.Find<RadioButton>(dialog, SolidButtonNames[3]).Checked = true;
                    entries.SelectedIndex = 5;
                    // Dodecahedron, second style, third output and size 12.5 are the five values
                    // the second opening must restore.
                    AcadSession.Accept(dialog, 3, 1, 2, "12.5");
                }
                else
                {
                    Assert.True(AcadSession.Find<RadioButton>(dialog, SolidButtonNames[3]).Checked);
                    Assert.Equal(5, entries.SelectedIndex);
                    // The size comes back in the four-decimal form that Converter.DistanceToString
                    // produces.
                    Assert.Equal("12.5000", AcadSession.Find<TextBox>(dialog, Size).Text);
                    Assert.True(AcadSession.Find<RadioButton>(dialog, SolidsStyle).Checked);
                    Assert.True(AcadSession.Find<RadioButton>(dialog, ThirdOutput).Checked);
                    dialog.Close();
                }
            });

            Assert.False(firstOpening);
            // Third output in the second style gives one 3DSOLID entry, listing the dodecahedron's
            // 20 corners.
            Assert.Equal(20, new Drawing(output).Solids.Single().Length);
        }

        [Fact]
        public void PickingTheSize_AsksForAPositiveDistance_AndTheDialogCanStillBeAccepted()
        {
            AcadSession.ForgetSettings();
            bool shownAgain = false;
            // The distance prompt gets -3, 0 and a blank line, each of which asks again, then 42;
            // after OK, 10,20 and 0 answer the centre and the angle.
            string output = AcadSession.Run("POLIEDRO\n-3\n0\n\n42\n10,20\n0\n", dialog =>
            {
                AcadSession.Find<Button>(dialog, PickSize).PerformClick();
                // Read right after the pick returns: the dialog must be showing again for OK to be
                // pressed.
                shownAgain = dialog.Visible;
                Assert.Equal("42.0000", AcadSession.Find<TextBox>(dialog, Size).Text);
                AcadSession.Find<Button>(dialog, Ok).PerformClick();
            });

            Assert.True(shownAgain);
            // The prompt is key 3422 followed by the lower-cased text of key 1713, the first entry
            // of every solid's list and the one selected after ForgetSettings.
            string prompt = Messages.GetString(3422) + Messages.GetString(1713).ToLower();
            Assert.Equal(4, output.Split(new[] { prompt }, StringSplitOptions.None).Length - 1);
            Drawing drawing = new Drawing(output);
            // With the default first solid the size is the edge length, so every edge being 42 to
            // three places shows the picked distance became the size.
            Assert.All(drawing.Lines, l => Assert.Equal(42, Drawing.Distance(l[0], l[1]), 3));
        }

        [Fact]
        public void PickingTheSize_Cancelled_LeavesTheSizeAsItWas()
        {
            // Nothing follows POLIEDRO in the input, so the distance prompt gets no answer; the
            // text must be unchanged and the dialog still visible.
            AcadSession.Run("POLIEDRO\n", dialog =>
            {
                TextBox size = AcadSession.Find<TextBox>(dialog, Size);
                string before = size.Text;
                AcadSession.Find<Button>(dialog, PickSize).PerformClick();
                Assert.Equal(before, size.Text);
                Assert.True(dialog.Visible);
                dialog.Close();
            });
        }

        [Fact]
        public void About_OpensOverTheDialog_AndEachLinkWarnsWhenNoMailHandlerStarts()
        {
            // The handler runs for both forms: on the main dialog the Info button opens the about
            // box, whose own handler runs while the main dialog's handler waits in PerformClick.
            Form about = null;
            bool ownerDisabled = false;
            string output = AcadSession.Run("POLIEDRO\n", form =>
            {
                if (form is DlgAcercaDe)
                {
                    about = form;
                    // Read while the about box is open, since a form shown modally in Windows
                    // Forms disables its owner only until it closes.
                    ownerDisabled = !form.Owner.Enabled;
                    // OnLinkClicked is protected, so it is invoked through reflection to raise
                    // each link's click without a real mouse click.
                    MethodInfo click = typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.NonPublic | BindingFlags.Instance);
                    foreach (LinkLabel link in form.Controls.OfType<LinkLabel>())
                    {
                        click.Invoke(link, new object[] { new LinkLabelLinkClickedEventArgs(link.Links[0]) });
                    }
                    AcadSession.Find<Button>(form, Ok).PerformClick();
                }
                else
                {
                    // Once the about box is dismissed, the main dialog must still be shown;
                    // closing it ends the command without drawing.
                    AcadSession.Find<Button>(form, Info).PerformClick();
                    Assert.True(form.Visible);
                    form.Close();
                }
            });

            Assert.IsType<DlgAcercaDe>(about);
            Assert.True(ownerDisabled);
            // One warning is expected for each link, since no mail handler starts in the test
            // session.
            Assert.Contains("[Warning] BrareTix: No se pudo encontrar un cliente de correo configurado en este equipo.", output);
            Assert.Contains("[Warning] BrareTix: Error al intentar enviar un correo electrónico!", output);
        }
    }
}
