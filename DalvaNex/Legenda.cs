/*
 * Floating legend window for the active map theme. It shows one coloured swatch per theme colour
 * with a value label beside each, plus editable lower and upper limits and a slider for the number
 * of colours. Assigning th, editing a limit, resetting, or releasing the slider all end in
 * LegendaUpdated. That method refreshes the limit text, asks ViewInterface to recolour and repaint
 * the map, and rebuilds the swatches and labels. The theme object is shared with ViewInterface, so
 * changes made here are seen by the map at once.
 */
namespace DalvaNex
{
    using DalvaNex.Properties;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using ExtensionMethods;

    public class Legenda : SubForm
    {
        private IContainer components;
        private Theme _th;
        private ErrorProvider errorProvider1;
        private Button btnResetLimits;
        private TextBox txtLowerLimit;
        private TextBox txtUpperLimit;
        private TrackBar sldrNrOfContinousColors;
        private ToolTip toolTipSldr;
        private Panel pLabels;
        private Panel pColors;

        public Theme th
        {
            get { return _th; }
            set
            {
                _th = value;
                if (_th != null)
                {
                    // Limits are hidden for DiscreteFixed themes. The colour slider appears only
                    // for Discrete and Graded themes.
                    ShowLimits(th.Type != Theme.eType.DiscreteFixed);
                    ShowColorSldr(th.Type == Theme.eType.Discrete || th.Type == Theme.eType.Graded);
                    LegendaUpdated();
                }
            }
        }

        public Legenda() : base()
        {
            this.InitializeComponent();
            // Marking wheel events as handled stops the mouse wheel from changing the colour
            // count.
            sldrNrOfContinousColors.MouseWheel += new MouseEventHandler((sender, e) => { ((HandledMouseEventArgs)e).Handled = true; });
        }

        public void SetLimits()
        {
            string format;
            // Discrete limits are shown as whole numbers; other types use the number of decimals
            // set in ViewOptions.
            if (th.Type == Theme.eType.Discrete)
            {
                format = "0";
            }
            else
            {
                format = "F" + ViewOptions.Instance.Decimals;
            }
            if (th != null)
            {
                txtLowerLimit.Text = th.MinValue.ToString(format);
                txtUpperLimit.Text = th.MaxValue.ToString(format);
            }
        }

        public void ShowLimits(bool val)
        {
            txtLowerLimit.Visible = val;
            txtUpperLimit.Visible = val;
            btnResetLimits.Visible = val;
        }

        public void ShowColorSldr(bool val)
        {
            // With no theme, the slider is always hidden. When shown, it takes the theme's current
            // colour count.
            if (_th != null)
            {
                sldrNrOfContinousColors.Visible = val;
                if (sldrNrOfContinousColors.Visible)
                {
                    sldrNrOfContinousColors.Value = th.NumberOfColors;
                }
            }
            else
            {
                sldrNrOfContinousColors.Visible = false;
            }
        }

        private void PaintLegenda()
        {
            if (th != null)
            {
                Graphics grfx = this.CreateGraphics();
                int lblHeight = 12;
                //off set label positions
                int lblStartPosition = (int)(0.5 * lblHeight);

                string format = "F" + ViewOptions.Instance.Decimals;
                if (th.Type == Theme.eType.Discrete)
                {
                    format = "0";
                }

                SetTitle();
                SizeF sizeTitle = grfx.MeasureString(Text, Font);
                if (th.Type != Theme.eType.DiscreteFixed)
                {
                    lblStartPosition += (int)(0.5 * lblHeight);
                }
                // Height covers the title, both limit boxes, the reset button and NumberOfColors +
                // 2 rows, plus a 20-pixel margin. For example, 25 colours give 27 × 12 = 324
                // pixels of rows.
                Height = (int)sizeTitle.Height + txtLowerLimit.Height + txtUpperLimit.Height + btnResetLimits.Height + (th.NumberOfColors + 2) * lblHeight + 20; //veiligheidhalve 20 extra toegevoegd
                string lblText = "";
                // The legend is rebuilt from scratch on every paint.
                pLabels.Controls.Clear();
                pColors.Controls.Clear();

                for (int i = 0; i < th.NumberOfColors; i++)
                {
                    PictureBox pbcolor = CreatePictureBoxColor(lblHeight, 0, ((int)(lblHeight * 0.5) + (i * lblHeight)), th.GetColor(i));
                    if (th.Labels.Count == 0)
                    {
                        if (th.Type == Theme.eType.DiscreteFixed || th.Type == Theme.eType.Discrete)
                        {
                            // Discrete types label each colour with its upper bound. For example,
                            // min 0, max 10 and 5 colours give 2, 4, 6, 8 and 10.
                            lblText = (th.MinValue + ((th.MaxValue - th.MinValue) * (i + 1)) / th.NumberOfColors).ToString(format);
                        }
                        else if (i < (th.NumberOfColors - 1))
                        {
                            // Graded themes spread the range over N − 2 steps and leave the last
                            // label blank. For example, min 0, max 10 and 6 colours give 0, 2.5,
                            // 5, 7.5, 10 and an empty label.
                            lblText = (th.MinValue + ((th.MaxValue - th.MinValue) * i) / (th.NumberOfColors - 2)).ToString(format);
                        }
                        else
                        {
                            lblText = "";
                        }
                    }
                    else
                    {
                        if (th.Type == Theme.eType.Discrete)
                        {
                            // For Discrete themes, existing labels are overwritten with each class
                            // centre. For example, min 1, max 4 and 4 labels give 1, 2, 3 and 4.
                            th.Labels[i] = (th.MinValue - 0.5 + (th.MaxValue - th.MinValue + 1) * (i + 0.5) / th.Labels.Count).ToString(format);
                        }
                        lblText = th.Labels[i];
                    }
                    SizeF size = grfx.MeasureString(lblText, Font);
                    // The label panel widens to fit the longest label, never narrows. Labels
                    // created after this use the new width.
                    pLabels.Width = Math.Max(pLabels.Width, (int)size.Width);
                    Label lb = CreateLabel(lblHeight, 0, lblStartPosition + i * lblHeight, lblText);
                    pLabels.Controls.Add(lb);
                    pColors.Controls.Add(pbcolor);
                }

                if (sldrNrOfContinousColors.Visible)
                {
                    // The labels sit right of the slider when it is visible, and the swatches sit
                    // right of the labels.
                    pLabels.Left = sldrNrOfContinousColors.Right + 5;
                }
                else
                {
                    pLabels.Left = 5;
                }
                pColors.Left = pLabels.Right + 5;

                int newWidth = pLabels.Width + pColors.Width + 5 + 5 + 5 + 50+5; //'veiligheidhalve (+50)
                // The window is at least 165 pixels wide and at least as wide as the title.
                newWidth = Math.Max(newWidth, Math.Max(165, (int)sizeTitle.Width));
                if (newWidth != Width)
                {
                    Width = newWidth;
                }
            }
        }

        private PictureBox CreatePictureBoxColor(int lblHeight, int x, int y, Color clr)
        {
            PictureBox pbcolor = new PictureBox();
            pbcolor.BackColor = clr;
            pbcolor.Height = lblHeight;
            // Swatches take the colour panel's full width.
            pbcolor.Width = pColors.Width;
            pbcolor.Location = new Point(x, y);
            return pbcolor;
        }

        private Label CreateLabel(int lblHeight, int x, int y, string s)
        {
            Label lb = new Label();
            lb.Width = pLabels.Width;
            lb.Text = s;
            lb.Height = lblHeight;
            lb.Font = Font;
            lb.Location = new Point(x, y);
            lb.TextAlign = ContentAlignment.MiddleRight;
            return lb;
        }

        private void SetTitle()
        {
            this.Text = th.Title;
            // A unit is appended based on the type of the theme's ValueTypeMax. The
            // pressure-gradient category gets pressure per length.
            if (th.ValueTypeMax is Velocity)
            {
                this.Text += " " + Velocity.UnitString(ViewOptions.Instance.SpeedUnits);
            }
            else if (th.ValueTypeMax is Pressure)
            {
                this.Text += " " + Pressure.UnitString(ViewOptions.Instance.PressureUnits);
            }
            else if (th.ValueTypeMax is Flow)
            {
                this.Text += " " + Flow.UnitString(ViewOptions.Instance.FlowUnits);
            }
            else if (th.ValueTypeMax is System.TimeSpan)
            {
                this.Text += " h";
            }
            else if (th.ThemeCategory == Theme.eThemeCategory.LDrukGradient)
            {
                this.Text += " " + Pressure.UnitString(ViewOptions.Instance.PressureUnits) + "/" + Length.UnitString(ViewOptions.Instance.LengthUnits);
            }
            // Only titles exactly "CML" or "ML" get the extra text, so MLB and MLO stay as they
            // are.
            if (this.Text == "CML")
            {
                this.Text += " " + Messages.Theme_52;
            }
            else if (this.Text == "ML") //do it just like this, because also MLB and MLO are possible,but should ot be aupplemented with CML/CML
            {
                this.Text += " " + Messages.Theme_53;
            }
        }

        private void NumberValidating(object sender, CancelEventArgs e)
        {
            // Validation is skipped while the form is closing with Cancel.
            if ((sender is TextBox) && (this.DialogResult != DialogResult.Cancel))
            {
                TextBox tb = (TextBox)sender;
                ExtensionMethods.TextBoxExtensions.NumberValidation(tb, sender, e, errorProvider1);
            }
        }

        private void txtLimit_Validated(object sender, EventArgs e)
        {
            double min = double.Parse(txtLowerLimit.Text);
            double max = double.Parse(txtUpperLimit.Text);
            // Limits entered the wrong way round are swapped. For example, lower 8 and upper 3
            // become min 3 and max 8.
            if (max < min)
            {
                double tmp = min;
                min = max;
                max = tmp;
            }
            th.MaxValue = max;
            th.MinValue = min;
            // Marks the limits as user-set before the view is refreshed.
            th.ValidLimits = true;
            LegendaUpdated();
        }

        private void UpdateView()
        {
            // Shows a wait cursor while the map recolours, then restores the previous cursor.
            Cursor saveCursor = this.Cursor;
            this.Cursor = Cursors.WaitCursor;
            ViewInterface.UpdateTheme(th);
            ViewInterface.Paint();
            this.Cursor = saveCursor;
        }

        private void btnResetLimits_Click(object sender, EventArgs e)
        {
            ResetLegenda();
        }

        public void ResetLegenda()
        {
            if (th != null)
            {
                if (th.Type == Theme.eType.Discrete || th.Type == Theme.eType.Graded)
                {
                    // Discrete and Graded themes go back to ViewInterface's default colour count,
                    // and the slider follows.
                    th.NumberOfColors = ViewInterface.ThemeNumberOfContinousColors;
                    sldrNrOfContinousColors.Value = th.NumberOfColors;
                }
                ViewInterface.ResetLimits(th);
                LegendaUpdated();
            }
        }

        private void txtLowerLimit_Click(object sender, EventArgs e)
        {
            // Clicking or pressing into a limit box clears ViewInterface.PictureBoxCanHaveFocus.
            ViewInterface.PictureBoxCanHaveFocus = false;
        }

        private void txtUpperLimit_Click(object sender, EventArgs e)
        {
            ViewInterface.PictureBoxCanHaveFocus = false;
        }

        private void txtUpperLimit_MouseDown(object sender, MouseEventArgs e)
        {
            ViewInterface.PictureBoxCanHaveFocus = false;
        }

        private void txtLowerLimit_MouseDown(object sender, MouseEventArgs e)
        {
            ViewInterface.PictureBoxCanHaveFocus = false;
        }

        private void txtUpperLimit_KeyDown(object sender, KeyEventArgs e)
        {
            // Return in either limit box triggers ValidateActive instead of waiting for focus to
            // leave.
            if (e.KeyCode == Keys.Return)
            {
                this.ValidateActive();
            }
        }

        private void txtLowerLimit_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                this.ValidateActive();
            }
        }

        private void Legenda_Load(object sender, EventArgs e)
        {
            this.CenterToParent();
            PaintLegenda();
        }

        private void sldrNrOfContinousColors_MouseUp(object sender, MouseEventArgs e)
        {
            // The colour count is applied only when the slider is released and its value has
            // changed. Scroll only updates the tooltip, so dragging does not redraw the map at
            // every step.
            if (_th != null && sldrNrOfContinousColors.Value != th.NumberOfColors)
            {
                th.NumberOfColors = sldrNrOfContinousColors.Value;
                LegendaUpdated();
            }
        }

        private void LegendaUpdated()
        {
            // Order: limit text first, then the map, then the legend rebuilt from the updated
            // theme.
            SetLimits();
            UpdateView();
            PaintLegenda();
        }

        private void sldrNrOfContinousColors_Scroll(object sender, EventArgs e)
        {
            this.toolTipSldr.SetToolTip(this.sldrNrOfContinousColors, sldrNrOfContinousColors.Value.ToString());
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The slider runs from 6 to 40 colours and starts at 25. Both limit boxes
        /// share the NumberValidating and txtLimit_Validated handlers. KeyPreview sends keys to the
        /// form first.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DalvaNex.Legenda));
            this.txtLowerLimit = new System.Windows.Forms.TextBox();
            this.txtUpperLimit = new System.Windows.Forms.TextBox();
            this.btnResetLimits = new System.Windows.Forms.Button();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.sldrNrOfContinousColors = new System.Windows.Forms.TrackBar();
            this.toolTipSldr = new System.Windows.Forms.ToolTip(this.components);
            this.pLabels = new System.Windows.Forms.Panel();
            this.pColors = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sldrNrOfContinousColors)).BeginInit();
            this.SuspendLayout();
            // 
            // txtLowerLimit
            // 
            this.txtLowerLimit.AcceptsReturn = true;
            resources.ApplyResources(this.txtLowerLimit, "txtLowerLimit");
            this.txtLowerLimit.Name = "txtLowerLimit";
            this.txtLowerLimit.Click += new System.EventHandler(this.txtLowerLimit_Click);
            this.txtLowerLimit.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtLowerLimit_KeyDown);
            this.txtLowerLimit.MouseDown += new System.Windows.Forms.MouseEventHandler(this.txtLowerLimit_MouseDown);
            this.txtLowerLimit.Validating += new System.ComponentModel.CancelEventHandler(this.NumberValidating);
            this.txtLowerLimit.Validated += new System.EventHandler(this.txtLimit_Validated);
            // 
            // txtUpperLimit
            // 
            this.txtUpperLimit.AcceptsReturn = true;
            resources.ApplyResources(this.txtUpperLimit, "txtUpperLimit");
            this.txtUpperLimit.Name = "txtUpperLimit";
            this.txtUpperLimit.Click += new System.EventHandler(this.txtUpperLimit_Click);
            this.txtUpperLimit.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtUpperLimit_KeyDown);
            this.txtUpperLimit.MouseDown += new System.Windows.Forms.MouseEventHandler(this.txtUpperLimit_MouseDown);
            this.txtUpperLimit.Validating += new System.ComponentModel.CancelEventHandler(this.NumberValidating);
            this.txtUpperLimit.Validated += new System.EventHandler(this.txtLimit_Validated);
            // 
            // btnResetLimits
            // 
            resources.ApplyResources(this.btnResetLimits, "btnResetLimits");
            this.btnResetLimits.Name = "btnResetLimits";
            this.btnResetLimits.UseVisualStyleBackColor = true;
            this.btnResetLimits.Click += new System.EventHandler(this.btnResetLimits_Click);
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // sldrNrOfContinousColors
            // 
            resources.ApplyResources(this.sldrNrOfContinousColors, "sldrNrOfContinousColors");
            this.sldrNrOfContinousColors.Maximum = 40;
            this.sldrNrOfContinousColors.Minimum = 6;
            this.sldrNrOfContinousColors.Name = "sldrNrOfContinousColors";
            this.toolTipSldr.SetToolTip(this.sldrNrOfContinousColors, resources.GetString("sldrNrOfContinousColors.ToolTip"));
            this.sldrNrOfContinousColors.Value = 25;
            this.sldrNrOfContinousColors.Scroll += new System.EventHandler(this.sldrNrOfContinousColors_Scroll);
            this.sldrNrOfContinousColors.MouseUp += new System.Windows.Forms.MouseEventHandler(this.sldrNrOfContinousColors_MouseUp);
            // 
            // pLabels
            // 
            resources.ApplyResources(this.pLabels, "pLabels");
            this.pLabels.Name = "pLabels";
            // 
            // pColors
            // 
            resources.ApplyResources(this.pColors, "pColors");
            this.pColors.BackColor = System.Drawing.SystemColors.Control;
            this.pColors.Name = "pColors";
            // 
            // Legenda
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.pColors);
            this.Controls.Add(this.pLabels);
            this.Controls.Add(this.sldrNrOfContinousColors);
            this.Controls.Add(this.txtUpperLimit);
            this.Controls.Add(this.btnResetLimits);
            this.Controls.Add(this.txtLowerLimit);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.Name = "Legenda";
            this.TopMost = false;
            this.Load += new System.EventHandler(this.Legenda_Load);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sldrNrOfContinousColors)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

    }

}
