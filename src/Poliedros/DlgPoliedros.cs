/*
 * Builds and runs a modal WinForms dialog inside AutoCAD where the user chooses one of five
 * polyhedron families, a variant from a list, a radius, a drawing style and an output mode, then
 * draws the result. The constructor restores the last choices saved through Registro. Checking a
 * family button fires rbTipoPoliedro_CheckedChanged, which refills cbPoliedro and calls
 * rbCheckedChanged to refresh the preview image. Pressing OK runs btnAceptar_Click, which checks
 * the radius, stores it in the radio field and writes every choice back under the same keys the
 * constructor reads. DibujarPoliedro then passes the controls' state and radio to one of five
 * drawing classes.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.ApplicationServices;
using acadApp = Autodesk.AutoCAD.ApplicationServices.Application;
using Autodesk.AutoCAD.Windows;
using Autodesk.AutoCAD.Interop;
using Autodesk.Windows;
using Microsoft.Win32;
using Autodesk.AutoCAD.EditorInput;
using Polyhedra;

namespace Poliedros
{
    public sealed class DlgPoliedros : Form
    {
        /// <summary>
        /// Radius used by DibujarPoliedro. Only btnAceptar_Click sets it, and only with a value
        /// above zero; until then it keeps the default 0.
        /// </summary>
        double radio;

        /// <summary>
        /// Owns the toolTip created in InitializeComponent, so Dispose releases the tooltip through
        /// it.
        /// </summary>
        IContainer components;
        private Button btnAceptar;
        private Button btnCancelar;
        private ToolTip toolTip;
        GroupBox gpbTipoPoliedro;
        RadioButton rbIcosaedro;
        RadioButton rbDodecaedro;
        RadioButton rbOctaedro;
        RadioButton rbHexaedro;
        RadioButton rbTetraedro;
        GroupBox gpbPoliedro;
        Button btnEditRadio;
        TextBox txtRadio;
        ComboBox cbPoliedro;
        GroupBox gpbTipoDibujo;
        RadioButton rbLinesDr;
        RadioButton rb3DSolidDr;
        GroupBox gpbOutput;
        RadioButton rbOutput2;
        RadioButton rbOutput1;
        RadioButton rbPolyDr;
        PictureBox pbImagen;
        Label lbFile;
        GroupBox gpbFile;
        Button btnInfo;

        public DlgPoliedros()
        {
            InitializeComponent();
            // Replaces the title that InitializeComponent assigned at its end.
            Text = Messages.GetString(637);
            // Gives the radius-pick button AutoCAD's pick-set bitmap, since InitializeComponent
            // sets no image for it.
            btnEditRadio.Image = Autodesk.AutoCAD.Windows.Visuals.PickSetBitmap;

            Database db = acadApp.DocumentManager.MdiActiveDocument.Database;
            AcadPreferences pref = (AcadPreferences)acadApp.Preferences;
            // Look at the BackGroundColor and create a matching color
            int bkColor = 0;
            // TileMode true means model space is current, so the model background preference
            // applies; otherwise the layout one does.
            if (db.TileMode == true)
            {
                bkColor = (int)pref.Display.GraphicsWinModelBackgrndColor;
            }
            else
            {
                bkColor = (int)pref.Display.GraphicsWinLayoutBackgrndColor;
            }
            // The preference packs red in the low byte, green in the next and blue in the third,
            // e.g. 0x302010 gives R=0x10, G=0x20, B=0x30.
            pbImagen.BackColor = System.Drawing.Color.FromArgb(bkColor & 0xFF, (bkColor & 0xFF00) >> 8, (bkColor & 0xFF0000) >> 16);
            // The picture box ends up with this fixed color, whatever the previous line computed.
            pbImagen.BackColor = System.Drawing.Color.FromArgb(254, 252, 240);

            // Overrides the designer's Multiline = true so the radius box holds a single line.
            txtRadio.Multiline = false;

            // Default radius text, kept if the registry read below throws before the radius is
            // reached.
            txtRadio.Text = Messages.GetString(4326);

            // All four codes start at 0. The reads run in order, so an exception keeps the values
            // already read, leaves the rest at 0, and is swallowed by the empty catch.
            int valor = 0, formato = 0, output = 0, accion = 0;
            try
            {
                Registro reg = new Registro(Messages.GetString(3264));
                valor = reg.LeerEntero(Messages.GetString(3291));
                formato = reg.LeerEntero(Messages.GetString(3308));
                output = reg.LeerEntero(Messages.GetString(3351));
                accion = reg.LeerEntero(Messages.GetString(3328));
                // The radius is read last and formatted through Converter before it goes into the
                // text box.
                txtRadio.Text = Converter.DistanceToString(reg.LeerReal(Messages.GetString(3317), 100d));
            }
            catch { }

            // Checking a variant button fires rbTipoPoliedro_CheckedChanged, which fills cbPoliedro. This
            // must run before line 116 so that the saved index has items to point at. Codes 0 to 3
            // pick a button, and any other value picks the last one.
            switch (valor)
            {
                case 0:
                    rbTetraedro.Checked = true;
                    break;
                case 1:
                    rbHexaedro.Checked = true;
                    break;
                case 2:
                    rbOctaedro.Checked = true;
                    break;
                case 3:
                    rbDodecaedro.Checked = true;
                    break;
                default:
                    rbIcosaedro.Checked = true;
                    break;
            }

            // Code 0 selects line drawing and any other value selects solids. Each change fires
            // rbCheckedChanged, which refreshes the preview.
            if (accion == 0)
            {
                rbLinesDr.Checked = true;
            }
            else
            {
                rb3DSolidDr.Checked = true;
            }

            // The index refers to the list the family switch just filled: seven items for the
            // tetrahedron, octahedron and icosahedron families, eight for the hexahedron and
            // dodecahedron.
            cbPoliedro.SelectedIndex = formato;

            // Codes match those btnAceptar_Click writes: 0 for rbPolyDr, 1 for rbOutput1, anything
            // else for rbOutput2.
            switch (output)
            {
                case 0:
                    rbPolyDr.Checked = true;
                    break;
                case 1:
                    rbOutput1.Checked = true;
                    break;
                default:
                    rbOutput2.Checked = true;
                    break;
            }
        }

        /// <summary>
        /// Runs for every family button whose Checked state changes, so one click fires it for both
        /// the button being cleared and the one being set. It remembers the selected variant's
        /// text, rebuilds the list and the labels for whichever family is checked, and selects the
        /// same text again if the new list has it. Otherwise it falls back to the first item. For
        /// example, the item from string 1834 sits at index 3 for the tetrahedron and index 4 for
        /// the dodecahedron, so it stays selected across that switch.
        /// </summary>
        void rbTipoPoliedro_CheckedChanged(object sender, EventArgs e)
        {
            // Stays empty when nothing is selected yet.
            String myPoliedron = "";
            if (cbPoliedro.SelectedIndex >= 0)
            {
                myPoliedron = cbPoliedro.SelectedItem.ToString();
            }

            if (rbTetraedro.Checked)
            {
                cbPoliedro.Items.Clear();
                cbPoliedro.Items.Add(Messages.GetString(1713));
                cbPoliedro.Items.Add(Messages.GetString(1756));
                cbPoliedro.Items.Add(Messages.GetString(1793));
                cbPoliedro.Items.Add(Messages.GetString(1834));
                cbPoliedro.Items.Add(Messages.GetString(1899));
                cbPoliedro.Items.Add(Messages.GetString(1968));
                cbPoliedro.Items.Add(Messages.GetString(2029));
                rbLinesDr.Text = Messages.GetString(2118);
                // The tetrahedron uses its own solid-option label (2203). The other four families
                // share 2569.
                rb3DSolidDr.Text = Messages.GetString(2203);
                lbFile.Text = Messages.GetString(2339);
            }
            else if (rbHexaedro.Checked)
            {
                cbPoliedro.Items.Clear();
                cbPoliedro.Items.Add(Messages.GetString(1713));
                cbPoliedro.Items.Add(Messages.GetString(2410));
                cbPoliedro.Items.Add(Messages.GetString(2451));
                cbPoliedro.Items.Add(Messages.GetString(1834));
                cbPoliedro.Items.Add(Messages.GetString(2494));
                cbPoliedro.Items.Add(Messages.GetString(1899));
                cbPoliedro.Items.Add(Messages.GetString(1968));
                cbPoliedro.Items.Add(Messages.GetString(2029));
                rbLinesDr.Text = Messages.GetString(2118);
                rb3DSolidDr.Text = Messages.GetString(2569);
                lbFile.Text = Messages.GetString(2705);
            }
            else if (rbOctaedro.Checked)
            {
                cbPoliedro.Items.Clear();
                cbPoliedro.Items.Add(Messages.GetString(1713));
                cbPoliedro.Items.Add(Messages.GetString(1756));
                cbPoliedro.Items.Add(Messages.GetString(2778));
                cbPoliedro.Items.Add(Messages.GetString(1834));
                cbPoliedro.Items.Add(Messages.GetString(1899));
                cbPoliedro.Items.Add(Messages.GetString(1968));
                cbPoliedro.Items.Add(Messages.GetString(2029));
                rbLinesDr.Text = Messages.GetString(2118);
                rb3DSolidDr.Text = Messages.GetString(2569);
                lbFile.Text = Messages.GetString(2821);
            }
            else if (rbDodecaedro.Checked)
            {
                cbPoliedro.Items.Clear();
                cbPoliedro.Items.Add(Messages.GetString(1713));
                cbPoliedro.Items.Add(Messages.GetString(1756));
                cbPoliedro.Items.Add(Messages.GetString(2410));
                cbPoliedro.Items.Add(Messages.GetString(2894));
                cbPoliedro.Items.Add(Messages.GetString(1834));
                cbPoliedro.Items.Add(Messages.GetString(1899));
                cbPoliedro.Items.Add(Messages.GetString(1968));
                cbPoliedro.Items.Add(Messages.GetString(2029));
                rbLinesDr.Text = Messages.GetString(2118);
                rb3DSolidDr.Text = Messages.GetString(2569);
                lbFile.Text = Messages.GetString(2941);
            }
            else
            {
                cbPoliedro.Items.Clear();
                cbPoliedro.Items.Add(Messages.GetString(1713));
                cbPoliedro.Items.Add(Messages.GetString(1756));
                cbPoliedro.Items.Add(Messages.GetString(3018));
                cbPoliedro.Items.Add(Messages.GetString(1834));
                cbPoliedro.Items.Add(Messages.GetString(1899));
                cbPoliedro.Items.Add(Messages.GetString(1968));
                cbPoliedro.Items.Add(Messages.GetString(2029));
                rbLinesDr.Text = Messages.GetString(2118);
                rb3DSolidDr.Text = Messages.GetString(2569);
                lbFile.Text = Messages.GetString(3063);
            }

            // Matching is by text, not by index, because the same variant sits at different
            // positions in different families' lists.
            if (cbPoliedro.Items.Contains(myPoliedron))
            {
                cbPoliedro.SelectedIndex = cbPoliedro.Items.IndexOf(myPoliedron);
            }
            else
            {
                cbPoliedro.SelectedIndex = 0;
            }

            // Updates the preview for the family just chosen, using the current drawing style.
            rbCheckedChanged(sender, e);
        }

        /// <summary>
        /// Picks the preview from family and drawing style: images ending in 1 when lines are
        /// checked, in 2 otherwise. Icosahedron images are the fallback when none of the first four
        /// family buttons is checked.
        /// </summary>
        void rbCheckedChanged(object sender, EventArgs e)
        {
            if (rbTetraedro.Checked)
            {
                if (rbLinesDr.Checked)
                {
                    pbImagen.Image = SolidImages.Tetraedro1;
                }
                else
                {
                    pbImagen.Image = SolidImages.Tetraedro2;
                }
            }
            else if (rbHexaedro.Checked)
            {
                if (rbLinesDr.Checked)
                {
                    pbImagen.Image = SolidImages.Hexaedro1;
                }
                else
                {
                    pbImagen.Image = SolidImages.Hexaedro2;
                }
            }
            else if (rbOctaedro.Checked)
            {
                if (rbLinesDr.Checked)
                {
                    pbImagen.Image = SolidImages.Octaedro1;
                }
                else
                {
                    pbImagen.Image = SolidImages.Octaedro2;
                }
            }
            else if (rbDodecaedro.Checked)
            {
                if (rbLinesDr.Checked)
                {
                    pbImagen.Image = SolidImages.Dodecaedro1;
                }
                else
                {
                    pbImagen.Image = SolidImages.Dodecaedro2;
                }
            }
            else if (rbLinesDr.Checked)
            {
                pbImagen.Image = SolidImages.Icosaedro1;
            }
            else
            {
                pbImagen.Image = SolidImages.Icosaedro2;
            }
        }

        /// <summary>
        /// btnAceptar has DialogResult.OK, so the form closes after this handler unless it resets
        /// DialogResult to None. Both failure paths do this, keeping the dialog open with the
        /// radius text selected. A zero or negative value and any exception in the try show the
        /// same warning. That includes a parse failure from Converter and a failure while writing
        /// the registry.
        /// </summary>
        void btnAceptar_Click(object sender, EventArgs e)
        {
            string myStr = txtRadio.Text.Trim();
            try
            {
                double valor = Converter.StringToDistance(myStr);

                if (valor <= 0)
                {
                    TaskDialog taskDialog1 = new TaskDialog();
                    taskDialog1.WindowTitle = Messages.GetString(3140);
                    taskDialog1.MainInstruction = Messages.GetString(3179);
                    taskDialog1.MainIcon = TaskDialogIcon.Warning;
                    taskDialog1.CommonButtons = TaskDialogCommonButtons.Ok;
                    taskDialog1.Show(Handle);

                    DialogResult = DialogResult.None;
                    txtRadio.Focus();
                    txtRadio.SelectAll();
                }
                else
                {
                    // Stored only after validation, so DibujarPoliedro never gets a non-positive
                    // radius from this path.
                    radio = valor;
                    // Family code 0 to 4, the same order the constructor's switch reads back.
                    int valor2 = 0;
                    if (rbHexaedro.Checked)
                    {
                        valor2 = 1;
                    }
                    if (rbOctaedro.Checked)
                    {
                        valor2 = 2;
                    }
                    if (rbDodecaedro.Checked)
                    {
                        valor2 = 3;
                    }
                    if (rbIcosaedro.Checked)
                    {
                        valor2 = 4;
                    }

                    // Output code 0 to 2, matching the constructor's output switch.
                    int valor3 = 0;
                    if (rbOutput1.Checked)
                    {
                        valor3 = 1;
                    }
                    if (rbOutput2.Checked)
                    {
                        valor3 = 2;
                    }

                    // Writes the five values under the same key strings the constructor reads, so
                    // the next opening restores these choices.
                    Registro reg = new Registro(Messages.GetString(3264));
                    reg.EscribirDato(Messages.GetString(3291), valor2);
                    reg.EscribirDato(Messages.GetString(3308), cbPoliedro.SelectedIndex);
                    reg.EscribirDato(Messages.GetString(3317), radio);
                    reg.EscribirDato(Messages.GetString(3328), rbLinesDr.Checked ? 0 : 1); // lineas/Solids
                    reg.EscribirDato(Messages.GetString(3351), valor3);
                }
            }
            catch
            {
                TaskDialog taskDialog1 = new TaskDialog();
                taskDialog1.WindowTitle = Messages.GetString(3140);
                taskDialog1.MainInstruction = Messages.GetString(3179);
                taskDialog1.MainIcon = TaskDialogIcon.Warning;
                taskDialog1.CommonButtons = TaskDialogCommonButtons.Ok;
                taskDialog1.Show(Handle);

                DialogResult = DialogResult.None;
                txtRadio.Focus();
                txtRadio.SelectAll();
            }
        }

        /// <summary>
        /// Builds its arguments from the current controls plus radio, so it relies on
        /// btnAceptar_Click having accepted a radius first; otherwise radio is still 0. It uses the
        /// same family, style and output codes that go to the registry.
        /// </summary>
        public void DibujarPoliedro()
        {
            int filetype = 0;
            if (rbHexaedro.Checked)
            {
                filetype = 1;
            }
            if (rbOctaedro.Checked)
            {
                filetype = 2;
            }
            if (rbDodecaedro.Checked)
            {
                filetype = 3;
            }
            if (rbIcosaedro.Checked)
            {
                filetype = 4;
            }
            // The variant's display text is passed to the drawing class as its name, so the list
            // strings and those classes must agree.
            string poliedro = cbPoliedro.SelectedItem.ToString();
            int printlines = rbLinesDr.Checked ? 0 : 1;
            int actionType = 0;
            if (rbOutput1.Checked)
            {
                actionType = 1;
            }
            if (rbOutput2.Checked)
            {
                actionType = 2;
            }

            // Each family goes to a different class, and family 0 and family 4 use different entry
            // methods (Execute, DrawInteractively) from the other three.
            switch (filetype)
            {
                case 0:
                    {
                        PolyhedronCommand dibuja = new PolyhedronCommand(poliedro, radio, actionType, printlines);
                        dibuja.Execute();
                    }
                    break;

                case 1:
                    {
                        PolyhedronBuilder dibuja = new PolyhedronBuilder(poliedro, radio, actionType, printlines);
                        dibuja.DrawPolyhedron();
                    }
                    break;

                case 2:
                    {
                        PolyhedronBuilder3 dibuja = new PolyhedronBuilder3(poliedro, radio, actionType, printlines);
                        dibuja.DrawPolyhedron();
                    }
                    break;

                case 3:
                    {
                        RegularPolyhedron dibuja = new RegularPolyhedron(poliedro, radio, actionType, printlines);
                        dibuja.DrawPolyhedron();
                    }
                    break;

                case 4:
                    {
                        PolyhedronBuilder2 dibuja = new PolyhedronBuilder2(poliedro, radio, actionType, printlines);
                        dibuja.DrawInteractively();
                    }
                    break;
            }
        }

        /// <summary>
        /// Hides the dialog so the user can pick a distance in the drawing. It prompts through the
        /// Editor, rejecting negative, zero and empty input, writes the formatted result to
        /// txtRadio only when the status is OK, and then shows the dialog again. A cancelled prompt
        /// leaves the old text.
        /// </summary>
        void btnEditRadio_Click(object sender, EventArgs e)
        {
            Hide();
            /* Prompt user for radius */
            String myStr = cbPoliedro.SelectedItem.ToString().ToLower();
            // The first eight characters of the lowercased variant name decide which of two prompt
            // prefixes goes before the name.
            if (myStr.Substring(0, 8).Equals(Messages.GetString(3380)))
            {
                myStr = Messages.GetString(3397) + myStr;
            }
            else
            {
                myStr = Messages.GetString(3422) + myStr;
            }
            Editor myEd = acadApp.DocumentManager.MdiActiveDocument.Editor;
            PromptDistanceOptions myDistOptions = new PromptDistanceOptions(myStr);
            myDistOptions.AllowNegative = false;
            myDistOptions.AllowNone = false;
            myDistOptions.AllowZero = false;
            PromptDoubleResult myDist = myEd.GetDistance(myDistOptions);
            if (myDist.Status == PromptStatus.OK)
            {
                txtRadio.Text = Converter.DistanceToString(myDist.Value);
            }
            Show();
            // Sets the same tooltip text InitializeComponent assigned.
            toolTip.SetToolTip(btnEditRadio, Messages.GetString(3447));
        }

        /// <summary>
        /// Opens the about dialog through AutoCAD's ShowModalDialog with this form as owner; the
        /// using declaration disposes it after it closes.
        /// </summary>
        void btnInfo_Click(object sender, EventArgs e)
        {
            using DlgAcercaDe d = new DlgAcercaDe();
            acadApp.ShowModalDialog(this, d);
        }

        /// <summary>
        /// Disposes components, and with it the tooltip, before the base Form releases the
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the controls, takes every Name and Text from Messages, and wires
        /// the handlers. The five family buttons go to rbTipoPoliedro_CheckedChanged and the two
        /// style buttons to rbCheckedChanged; the three output buttons get no handler, so changing
        /// them updates nothing until OK. AcceptButton and CancelButton bind Enter and Esc to
        /// btnAceptar and btnCancelar, and layout is suspended until every control is added.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            btnAceptar = new Button();
            btnCancelar = new Button();
            gpbTipoPoliedro = new GroupBox();
            rbIcosaedro = new RadioButton();
            rbDodecaedro = new RadioButton();
            rbOctaedro = new RadioButton();
            rbHexaedro = new RadioButton();
            rbTetraedro = new RadioButton();
            toolTip = new ToolTip(components);
            gpbPoliedro = new GroupBox();
            btnEditRadio = new Button();
            txtRadio = new TextBox();
            cbPoliedro = new ComboBox();
            gpbTipoDibujo = new GroupBox();
            rb3DSolidDr = new RadioButton();
            rbLinesDr = new RadioButton();
            gpbOutput = new GroupBox();
            rbOutput2 = new RadioButton();
            rbOutput1 = new RadioButton();
            rbPolyDr = new RadioButton();
            lbFile = new Label();
            gpbFile = new GroupBox();
            pbImagen = new PictureBox();
            btnInfo = new Button();
            gpbTipoPoliedro.SuspendLayout();
            gpbPoliedro.SuspendLayout();
            gpbTipoDibujo.SuspendLayout();
            gpbOutput.SuspendLayout();
            gpbFile.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(pbImagen)).BeginInit();
            SuspendLayout();
            btnAceptar.DialogResult = DialogResult.OK;
            btnAceptar.Location = new System.Drawing.Point(192, 295);
            btnAceptar.Name = Messages.GetString(1560);
            btnAceptar.Size = new System.Drawing.Size(80, 23);
            btnAceptar.TabIndex = 5;
            btnAceptar.Text = Messages.GetString(1583);
            btnAceptar.UseVisualStyleBackColor = true;
            btnAceptar.Click += new EventHandler(btnAceptar_Click);
            btnCancelar.DialogResult = DialogResult.Cancel;
            btnCancelar.Location = new System.Drawing.Point(283, 295);
            btnCancelar.Name = Messages.GetString(3488);
            btnCancelar.Size = new System.Drawing.Size(80, 23);
            btnCancelar.TabIndex = 6;
            btnCancelar.Text = Messages.GetString(3513);
            btnCancelar.UseVisualStyleBackColor = true;
            toolTip.ShowAlways = true;
            btnEditRadio.Location = new System.Drawing.Point(367, 22);
            btnEditRadio.Name = Messages.GetString(3530);
            btnEditRadio.Size = new System.Drawing.Size(26, 26);
            btnEditRadio.TabIndex = 12;
            toolTip.SetToolTip(btnEditRadio, Messages.GetString(3447));
            btnEditRadio.UseVisualStyleBackColor = true;
            btnEditRadio.Click += new EventHandler(btnEditRadio_Click);
            gpbTipoPoliedro.Controls.Add(rbIcosaedro);
            gpbTipoPoliedro.Controls.Add(rbDodecaedro);
            gpbTipoPoliedro.Controls.Add(rbOctaedro);
            gpbTipoPoliedro.Controls.Add(rbHexaedro);
            gpbTipoPoliedro.Controls.Add(rbTetraedro);
            gpbTipoPoliedro.Location = new System.Drawing.Point(12, 12);
            gpbTipoPoliedro.Name = Messages.GetString(3555);
            gpbTipoPoliedro.Size = new System.Drawing.Size(403, 57);
            gpbTipoPoliedro.TabIndex = 0;
            gpbTipoPoliedro.TabStop = false;
            gpbTipoPoliedro.Text = Messages.GetString(3580);
            rbIcosaedro.AutoSize = true;
            rbIcosaedro.Location = new System.Drawing.Point(327, 23);
            rbIcosaedro.Name = Messages.GetString(3613);
            rbIcosaedro.Size = new System.Drawing.Size(72, 17);
            rbIcosaedro.TabIndex = 4;
            rbIcosaedro.TabStop = true;
            rbIcosaedro.Text = Messages.GetString(3640);
            rbIcosaedro.UseVisualStyleBackColor = true;
            rbIcosaedro.CheckedChanged += new EventHandler(rbTipoPoliedro_CheckedChanged);
            rbDodecaedro.AutoSize = true;
            rbDodecaedro.Location = new System.Drawing.Point(237, 23);
            rbDodecaedro.Name = Messages.GetString(3659);
            rbDodecaedro.Size = new System.Drawing.Size(84, 17);
            rbDodecaedro.TabIndex = 3;
            rbDodecaedro.TabStop = true;
            rbDodecaedro.Text = Messages.GetString(3688);
            rbDodecaedro.UseVisualStyleBackColor = true;
            rbDodecaedro.CheckedChanged += new EventHandler(rbTipoPoliedro_CheckedChanged);
            rbOctaedro.AutoSize = true;
            rbOctaedro.Location = new System.Drawing.Point(162, 23);
            rbOctaedro.Name = Messages.GetString(3709);
            rbOctaedro.Size = new System.Drawing.Size(69, 17);
            rbOctaedro.TabIndex = 2;
            rbOctaedro.TabStop = true;
            rbOctaedro.Text = Messages.GetString(3734);
            rbOctaedro.UseVisualStyleBackColor = true;
            rbOctaedro.CheckedChanged += new EventHandler(rbTipoPoliedro_CheckedChanged);
            rbHexaedro.AutoSize = true;
            rbHexaedro.Location = new System.Drawing.Point(85, 23);
            rbHexaedro.Name = Messages.GetString(3751);
            rbHexaedro.Size = new System.Drawing.Size(71, 17);
            rbHexaedro.TabIndex = 1;
            rbHexaedro.TabStop = true;
            rbHexaedro.Text = Messages.GetString(3776);
            rbHexaedro.UseVisualStyleBackColor = true;
            rbHexaedro.CheckedChanged += new EventHandler(rbTipoPoliedro_CheckedChanged);
            rbTetraedro.AutoSize = true;
            rbTetraedro.Location = new System.Drawing.Point(8, 23);
            rbTetraedro.Name = Messages.GetString(3793);
            rbTetraedro.Size = new System.Drawing.Size(71, 17);
            rbTetraedro.TabIndex = 0;
            rbTetraedro.TabStop = true;
            rbTetraedro.Text = Messages.GetString(3820);
            rbTetraedro.UseVisualStyleBackColor = true;
            rbTetraedro.CheckedChanged += new EventHandler(rbTipoPoliedro_CheckedChanged);
            gpbPoliedro.Controls.Add(btnEditRadio);
            gpbPoliedro.Controls.Add(txtRadio);
            gpbPoliedro.Controls.Add(cbPoliedro);
            gpbPoliedro.Location = new System.Drawing.Point(12, 76);
            gpbPoliedro.Name = Messages.GetString(3839);
            gpbPoliedro.Size = new System.Drawing.Size(403, 57);
            gpbPoliedro.TabIndex = 1;
            gpbPoliedro.TabStop = false;
            gpbPoliedro.Text = Messages.GetString(3856);
            txtRadio.Location = new System.Drawing.Point(286, 25);
            txtRadio.Multiline = true;
            txtRadio.Name = Messages.GetString(3883);
            txtRadio.Size = new System.Drawing.Size(75, 21);
            txtRadio.TabIndex = 11;
            cbPoliedro.DropDownStyle = ComboBoxStyle.DropDownList;
            cbPoliedro.FormattingEnabled = true;
            cbPoliedro.Location = new System.Drawing.Point(10, 25);
            cbPoliedro.Name = Messages.GetString(3900);
            cbPoliedro.Size = new System.Drawing.Size(270, 21);
            cbPoliedro.TabIndex = 4;
            gpbTipoDibujo.Controls.Add(rb3DSolidDr);
            gpbTipoDibujo.Controls.Add(rbLinesDr);
            gpbTipoDibujo.Location = new System.Drawing.Point(12, 140);
            gpbTipoDibujo.Name = Messages.GetString(3917);
            gpbTipoDibujo.Size = new System.Drawing.Size(403, 78);
            gpbTipoDibujo.TabIndex = 2;
            gpbTipoDibujo.TabStop = false;
            gpbTipoDibujo.Text = Messages.GetString(3328);
            rb3DSolidDr.AutoSize = true;
            rb3DSolidDr.Location = new System.Drawing.Point(8, 46);
            rb3DSolidDr.Name = Messages.GetString(3948);
            rb3DSolidDr.Size = new System.Drawing.Size(343, 17);
            rb3DSolidDr.TabIndex = 1;
            rb3DSolidDr.TabStop = true;
            rb3DSolidDr.Text = Messages.GetString(2203);
            rb3DSolidDr.UseVisualStyleBackColor = true;
            rb3DSolidDr.CheckedChanged += new EventHandler(rbCheckedChanged);
            rbLinesDr.AutoSize = true;
            rbLinesDr.Location = new System.Drawing.Point(8, 23);
            rbLinesDr.Name = Messages.GetString(3967);
            rbLinesDr.Size = new System.Drawing.Size(237, 17);
            rbLinesDr.TabIndex = 0;
            rbLinesDr.TabStop = true;
            rbLinesDr.Text = Messages.GetString(2118);
            rbLinesDr.UseVisualStyleBackColor = true;
            rbLinesDr.CheckedChanged += new EventHandler(rbCheckedChanged);
            rbOutput2.AutoSize = true;
            rbOutput2.Location = new System.Drawing.Point(307, 23);
            rbOutput2.Name = Messages.GetString(4023);
            rbOutput2.Size = new System.Drawing.Size(90, 17);
            rbOutput2.TabIndex = 2;
            rbOutput2.TabStop = true;
            rbOutput2.Text = Messages.GetString(4040);
            rbOutput2.UseVisualStyleBackColor = true;
            rbOutput1.AutoSize = true;
            rbOutput1.Location = new System.Drawing.Point(159, 23);
            rbOutput1.Name = Messages.GetString(4067);
            rbOutput1.Size = new System.Drawing.Size(110, 17);
            rbOutput1.TabIndex = 1;
            rbOutput1.TabStop = true;
            rbOutput1.Text = Messages.GetString(4084);
            rbOutput1.UseVisualStyleBackColor = true;
            rbPolyDr.AutoSize = true;
            rbPolyDr.Location = new System.Drawing.Point(8, 23);
            rbPolyDr.Name = Messages.GetString(4121);
            rbPolyDr.Size = new System.Drawing.Size(108, 17);
            rbPolyDr.TabIndex = 0;
            rbPolyDr.TabStop = true;
            rbPolyDr.Text = Messages.GetString(4138);
            rbPolyDr.UseVisualStyleBackColor = true;
            lbFile.AutoSize = true;
            lbFile.Location = new System.Drawing.Point(11, 25);
            lbFile.Name = Messages.GetString(4171);
            lbFile.Size = new System.Drawing.Size(175, 13);
            lbFile.TabIndex = 16;
            lbFile.Text = Messages.GetString(2941);
            gpbFile.Controls.Add(lbFile);
            gpbFile.Location = new System.Drawing.Point(428, 225);
            gpbFile.Name = Messages.GetString(4190);
            gpbFile.Size = new System.Drawing.Size(202, 57);
            gpbFile.TabIndex = 4;
            gpbFile.TabStop = false;
            gpbFile.Text = Messages.GetString(4207);
            pbImagen.BorderStyle = BorderStyle.Fixed3D;
            pbImagen.Location = new System.Drawing.Point(426, 17);
            pbImagen.Name = Messages.GetString(4230);
            pbImagen.Size = new System.Drawing.Size(202, 201);
            pbImagen.TabIndex = 15;
            pbImagen.TabStop = false;
            gpbOutput.Controls.Add(rbOutput2);
            gpbOutput.Controls.Add(rbOutput1);
            gpbOutput.Controls.Add(rbPolyDr);
            gpbOutput.Location = new System.Drawing.Point(12, 225);
            gpbOutput.Name = Messages.GetString(3986);
            gpbOutput.Size = new System.Drawing.Size(403, 57);
            gpbOutput.TabIndex = 3;
            gpbOutput.TabStop = false;
            gpbOutput.Text = Messages.GetString(3351);
            btnInfo.Location = new System.Drawing.Point(374, 295);
            btnInfo.Name = Messages.GetString(4251);
            btnInfo.Size = new System.Drawing.Size(80, 23);
            btnInfo.TabIndex = 7;
            btnInfo.Text = Messages.GetString(4276);
            btnInfo.UseVisualStyleBackColor = true;
            btnInfo.Click += new EventHandler(btnInfo_Click);

            AcceptButton = btnAceptar;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btnCancelar;
            ClientSize = new System.Drawing.Size(641, 328);
            Controls.Add(btnInfo);
            Controls.Add(gpbFile);
            Controls.Add(pbImagen);
            Controls.Add(gpbOutput);
            Controls.Add(gpbTipoDibujo);
            Controls.Add(gpbPoliedro);
            Controls.Add(gpbTipoPoliedro);
            Controls.Add(btnCancelar);
            Controls.Add(btnAceptar);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = Messages.GetString(4301);
            ShowInTaskbar = false;
            SizeGripStyle = SizeGripStyle.Hide;
            StartPosition = FormStartPosition.CenterParent;
            Text = Messages.GetString(1640);
            gpbTipoPoliedro.ResumeLayout(false);
            gpbTipoPoliedro.PerformLayout();
            gpbPoliedro.ResumeLayout(false);
            gpbPoliedro.PerformLayout();
            gpbTipoDibujo.ResumeLayout(false);
            gpbTipoDibujo.PerformLayout();
            gpbOutput.ResumeLayout(false);
            gpbOutput.PerformLayout();
            gpbFile.ResumeLayout(false);
            gpbFile.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(pbImagen)).EndInit();
            ResumeLayout(false);
        }
    }
}
