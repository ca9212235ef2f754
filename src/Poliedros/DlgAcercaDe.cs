/*
 * Shows a fixed-size information dialog with an icon, five labels, two link labels and an OK
 * button. Both links try to open the mail client through a mailto: address and show a warning task
 * dialog when that throws. Most control names, fonts and texts are read from Messages by number
 * while the controls are built.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using Autodesk.Windows;
using Polyhedra;

namespace Poliedros
{
    public sealed class DlgAcercaDe : Form
    {
        private IContainer components;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private LinkLabel linkLabel2;
        private LinkLabel linkLabel1;
        private Button button1;
        private PictureBox pictureBox1;

        public DlgAcercaDe()
        {
            InitializeComponent();
            // The icon is set after InitializeComponent because the layout code leaves the picture
            // box without an image.
            pictureBox1.Image = SystemIcons.Information.ToBitmap();
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try 
            { 
                Process.Start("mailto:braretix@mail.example"); 
            } 
            catch 
            {
                // Any exception from Process.Start, such as no handler for mailto:, lands here,
                // and the warning is owned by this form's window handle.
                TaskDialog td = new TaskDialog();
                td.WindowTitle = "BrareTix";
                td.MainInstruction = "No se pudo encontrar un cliente de correo configurado en este equipo.";
                td.MainIcon = TaskDialogIcon.Warning;
                td.CommonButtons = TaskDialogCommonButtons.Ok;
                td.Show(this.Handle);
            }
        }

        private void linkLabel2_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try 
            { 
                // The mailto: scheme hands the address to the registered mail client; a failure
                // shows the warning box instead.
                Process.Start("mailto:braretix@mail.example"); 
            } 
            catch 
            {
                TaskDialog td = new TaskDialog();
                td.WindowTitle = "BrareTix";
                td.MainInstruction = "Error al intentar enviar un correo electrónico!";
                td.MainIcon = TaskDialogIcon.Warning;
                td.CommonButtons = TaskDialogCommonButtons.Ok;
                td.Show(this.Handle);
            }
        }

        /// <summary>
        /// Disposes the component container only on an explicit Dispose, not from the finalizer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// button1 has DialogResult OK and is the AcceptButton, so clicking it or pressing Enter
        /// closes a ShowDialog call with DialogResult.OK.
        /// </summary>
        private void InitializeComponent()
        {
            label1 = new Label();
            label2 = new Label();
            label3 = new Label();
            label4 = new Label();
            label5 = new Label();
            linkLabel2 = new LinkLabel();
            linkLabel1 = new LinkLabel();
            button1 = new Button();
            pictureBox1 = new PictureBox();
            ((ISupportInitialize)pictureBox1).BeginInit();
            SuspendLayout();
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Font = new Font(Messages.GetString(1008), 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            label1.Location = new Point(61, 12);
            label1.Name = Messages.GetString(1049);
            label1.Size = new Size(247, 13);
            label1.TabIndex = 1;
            label1.Text = Messages.GetString(1072);
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Font = new Font(Messages.GetString(1008), 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            label2.Location = new Point(61, 31);
            label2.Name = Messages.GetString(1173);
            label2.Size = new Size(159, 13);
            label2.TabIndex = 2;
            label2.Text = Messages.GetString(1196);
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Font = new Font(Messages.GetString(1008), 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            label3.Location = new Point(61, 64);
            label3.Name = Messages.GetString(1257);
            label3.Size = new Size(201, 13);
            label3.TabIndex = 3;
            label3.Text = Messages.GetString(1280);
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Font = new Font(Messages.GetString(1008), 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            label4.Location = new Point(61, 82);
            label4.Name = Messages.GetString(1359);
            label4.Size = new Size(79, 13);
            label4.TabIndex = 4;
            label4.Text = Messages.GetString(1382);
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Font = new Font(Messages.GetString(1008), 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            label5.Location = new Point(61, 100);
            label5.Name = Messages.GetString(1415);
            label5.Size = new Size(117, 13);
            label5.TabIndex = 5;
            label5.Text = Messages.GetString(1438);
            // 
            // linkLabel2
            // 
            linkLabel2.AutoSize = true;
            linkLabel2.Font = new Font(Messages.GetString(1008), 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            linkLabel2.Location = new Point(61, 130);
            linkLabel2.Name = Messages.GetString(1481);
            linkLabel2.Size = new Size(156, 13);
            linkLabel2.TabIndex = 6;
            linkLabel2.TabStop = true;
            linkLabel2.Text = "braretix@mail.example";
            linkLabel2.LinkClicked += new LinkLabelLinkClickedEventHandler(linkLabel2_LinkClicked);
            // 
            // linkLabel1
            // 
            linkLabel1.AutoSize = true;
            linkLabel1.Font = new Font(Messages.GetString(1008), 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            linkLabel1.Location = new Point(61, 148);
            linkLabel1.Name = Messages.GetString(1500);
            linkLabel1.Size = new Size(98, 13);
            linkLabel1.TabIndex = 7;
            linkLabel1.TabStop = true;
            linkLabel1.Text = Messages.GetString(1525);
            linkLabel1.LinkClicked += new LinkLabelLinkClickedEventHandler(linkLabel1_LinkClicked);
            // 
            // button1
            // 
            button1.DialogResult = DialogResult.OK;
            button1.Location = new Point(277, 141);
            button1.Name = Messages.GetString(1560);
            button1.Size = new Size(75, 23);
            button1.TabIndex = 0;
            button1.Text = Messages.GetString(1583);
            button1.UseVisualStyleBackColor = true;
            // 
            // pictureBox1
            // 
            pictureBox1.BackColor = Color.Transparent;
            pictureBox1.Location = new Point(12, 11);
            pictureBox1.Name = Messages.GetString(1598);
            pictureBox1.Size = new Size(32, 32);
            pictureBox1.TabIndex = 9;
            pictureBox1.TabStop = false;
            // 
            // DlgAcercaDe
            // 
            AcceptButton = button1;
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(364, 176);
            Controls.Add(pictureBox1);
            Controls.Add(button1);
            Controls.Add(linkLabel1);
            Controls.Add(linkLabel2);
            Controls.Add(label5);
            Controls.Add(label4);
            Controls.Add(label3);
            Controls.Add(label2);
            Controls.Add(label1);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = Messages.GetString(1617);
            ShowInTaskbar = false;
            SizeGripStyle = SizeGripStyle.Hide;
            StartPosition = FormStartPosition.CenterParent;
            Text = Messages.GetString(1640);
            ((ISupportInitialize)pictureBox1).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
