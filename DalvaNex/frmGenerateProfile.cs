/*
 * Runs a dialog that edits a GenerateProfile object through data binding and charts its inputs and
 * results. Load attaches MyGenProf to the binding sources, so the settings boxes, the demand grid,
 * the day definitions and the special days all edit that one object. The weekday grid is a
 * separate list built at load time, and edits to it are written back to the dictionary one cell at
 * a time. Pasting into the demand grid replaces Data. The calculate button fills the day
 * definitions, and double-clicking the chart cycles chartMode through three views. Every view
 * reads the current day definition, so navigating days redraws the chart.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using ExtensionMethods;

namespace DalvaNex
{
    public partial class frmGenerateProfile : Form
    {
        /// <summary>
        /// Passed to GenerateProfile.Calculate by the calculate button; the bound editors work on
        /// MyGenProf and its DebietProfile.
        /// </summary>
        private DebietProfile MyProfile = new DebietProfile();
        private GenerateProfile MyGenProf = new GenerateProfile();
        /// <summary>
        /// Selects the chart view: 0 shows the input series, 1 shows the hourly parameters of a
        /// day, and 2 shows the demand against temperature for one hour. Only a double-click on the
        /// chart changes it.
        /// </summary>
        private int chartMode;
        /// <summary>
        /// Must be assigned by the caller before the copy button is used, because btnCopy_Click
        /// enumerates it.
        /// </summary>
        public List<SubGrid> MySubGrids;

        public frmGenerateProfile()
        {
            InitializeComponent();
            debietProfileBindingSource.FollowMemberOf("DebietProfile");
            dayDefinitionsBindingSource.FollowMemberOf("DayDefinitions", dgvDayDef);
            hoursBindingSource.FollowMemberOf("Hours", dgvHours);
            dataBindingSource.FollowMemberOf("Data", dgvDQT);
            specialDaysBindingSource.FollowMemberOf("SpecialDays", dgvSpecialDays);
            this.FormatBoundValues();
        }

        private void frmGenerateProfile_Load(object sender, EventArgs e)
        {
            // Binding here, not in the designer, makes every control chained under
            // generateProfileBindingSource show this instance's values.
            generateProfileBindingSource.DataSource = MyGenProf;
            // ValueMember "This" makes each cell hold the ProfileDay object itself rather than its
            // Id text. The delete check and the weekday write-back compare these objects by
            // reference.
            dgvcbcSpecialDaysDayType.DataSource = MyGenProf.DebietProfile.DayDefinitions;
            dgvcbcSpecialDaysDayType.ValueType = typeof(ProfileDay);
            dgvcbcSpecialDaysDayType.ValueMember = "This";
            dgvcbcSpecialDaysDayType.DisplayMember = "Id";

            // Builds a new list of rows, one per dictionary entry. The grid does not edit the
            // dictionary itself, so dgvProfileDayOfWeek_CellValidated copies each change back into
            // it.
            dgvProfileDayOfWeek.DataSource = MyGenProf.ProfileDayOfWeek.ToList().ConvertAll<GenerateProfile.DayOfWeekProfileDay>((KeyValuePair<DayOfWeek, ProfileDay> kv) => { return new GenerateProfile.DayOfWeekProfileDay() { W = kv.Key, T = kv.Value }; });
            // Column 1 is the day-type combo column; the weekday column is index 0.
            var cb = dgvProfileDayOfWeek.Columns[1] as DataGridViewComboBoxColumn;
            cb.DataSource = MyGenProf.DebietProfile.DayDefinitions;
            cb.ValueType = typeof(ProfileDay);
            cb.ValueMember = "This";
            cb.DisplayMember = "Id";
        }

        private void btnCalculate_Click(object sender, EventArgs e)
        {
            // Shows the wait cursor during the calculation and restores the default cursor
            // afterwards.
            Cursor = Cursors.WaitCursor;
            GenerateProfile.Calculate(MyProfile);
            Cursor = Cursors.Default;
            // Redraws whichever view chartMode selects, so results show without toggling the view.
            SetChart();
        }

        private void dgvProfileDayOfWeek_CellValidated(object sender, DataGridViewCellEventArgs e)
        {
            // Reacts only to the day-type column, and skips the header row, whose index is -1.
            if (e.ColumnIndex != 1)
                return;
            if (e.RowIndex < 0)
                return;
            var o = dgvProfileDayOfWeek.Rows[e.RowIndex].DataBoundItem as GenerateProfile.DayOfWeekProfileDay;
            if (o == null)
                return;
            // Writes the chosen ProfileDay back into the dictionary under that row's weekday,
            // replacing the earlier entry.
            MyGenProf.ProfileDayOfWeek[o.W] = o.T;
        }

        private void dayDefinitionsBindingSource_AddingNew(object sender, AddingNewEventArgs e)
        {
            // Makes a row added in dgvDayDef create a ProfileDay, so the list holds only that
            // type.
            e.NewObject = new ProfileDay();
        }

        private void btnDeleteDay_Click(object sender, EventArgs e)
        {
            // Refuses, with no message, to delete a day definition that a weekday row still uses.
            // The check compares by reference.
            if ((dgvProfileDayOfWeek.DataSource as List<GenerateProfile.DayOfWeekProfileDay>).Exists((wt) => wt.T == dayDefinitionsBindingSource.Current))
                return;
            // Likewise refuses while any special day refers to the current day definition.
            if ((specialDaysBindingSource.List as List<GenerateProfile.DayValue>).Exists((dt) => dt.T == dayDefinitionsBindingSource.Current))
                return;
            dayDefinitionsBindingSource.RemoveCurrent();
        }

        private void btnReset_Click(object sender, EventArgs e)
        {
            GenerateProfile.ResetHours(MyGenProf.DebietProfile);
            // Passing false tells the bound controls that the values changed but the schema did
            // not, so they re-read MyGenProf.
            generateProfileBindingSource.ResetBindings(false);
        }

        private void chGenprof_DoubleClick(object sender, EventArgs e)
        {
            // Steps 0 to 1 to 2, then back to 0; for example, (2 + 1) % 3 = 0.
            chartMode = (chartMode + 1) % 3;
            SetChart();
        }

        private void SetChart()
        {
            // Views 1 and 2 require dayDefinitionsBindingSource to have a current ProfileDay. Any
            // chartMode value other than 0, 1 or 2 leaves the chart unchanged.
            switch (chartMode)
            {
                default:
                    return;
                case 0:
                    bnvDayDefC.Visible = false;
                    nudHour.Visible = false;
                    chGenprof.Titles[0].Text = "Input Data";
                    chGenprof.BackColor = System.Drawing.Color.White;
                    // Hides the two extra series so that only Q and T appear.
                    chGenprof.Series[2].Enabled = false;
                    chGenprof.Series[3].Enabled = false;
                    chGenprof.Series[0].LegendText = "Q";
                    chGenprof.Series[1].LegendText = "T";
                    chGenprof.Series[0].Points.Clear();
                    chGenprof.Series[1].Points.Clear();
                    chGenprof.Series[0].XValueType = ChartValueType.DateTime;
                    chGenprof.Series[1].XValueType = ChartValueType.DateTime;
                    chGenprof.Series[0].YAxisType = AxisType.Primary;
                    // T is plotted on the secondary axis so that its scale does not squash the Q
                    // line.
                    chGenprof.Series[1].YAxisType = AxisType.Secondary;
                    // Restores the line chart type, because view 2 switches Series[1] to points.
                    chGenprof.Series[1].ChartType = SeriesChartType.Line;
                    chGenprof.ChartAreas[0].AxisX.Interval = 0;
                    // NaN lets the axis limits scale automatically to the date range, clearing the
                    // fixed limits of the other views.
                    chGenprof.ChartAreas[0].AxisX.Minimum = Double.NaN;
                    chGenprof.ChartAreas[0].AxisX.Maximum = Double.NaN;
                    // Plots only when Data is a non-empty List of DemandValue; otherwise the
                    // series stay empty.
                    if (dataBindingSource.List is List<GenerateProfile.DemandValue> && (dataBindingSource.List as List<GenerateProfile.DemandValue>).Count != 0)
                    {
                        foreach (GenerateProfile.DemandValue dv in dataBindingSource.List as List<GenerateProfile.DemandValue>)
                        {
                            chGenprof.Series[0].Points.AddXY(dv.D, dv.Q);
                            chGenprof.Series[1].Points.AddXY(dv.D, dv.T);
                        }
                        chGenprof.ChartAreas[0].AxisX.LabelStyle.Format = "";
                    }
                    break;
                case 1:
                    bnvDayDefC.Visible = true;
                    nudHour.Visible = false;
                    chGenprof.Titles[0].Text = (dayDefinitionsBindingSource.Current as ProfileDay).Id;
                    chGenprof.BackColor = System.Drawing.Color.Linen;
                    chGenprof.Series[0].LegendText = "Tmin";
                    chGenprof.Series[1].LegendText = "Sfmax";
                    chGenprof.Series[2].LegendText = "Tmax";
                    chGenprof.Series[3].LegendText = "Sfbase";
                    chGenprof.Series[2].Enabled = true;
                    chGenprof.Series[3].Enabled = true;
                    chGenprof.Series[0].Points.Clear();
                    chGenprof.Series[1].Points.Clear();
                    chGenprof.Series[2].Points.Clear();
                    chGenprof.Series[3].Points.Clear();
                    chGenprof.Series[0].XValueType = ChartValueType.Double;
                    chGenprof.Series[1].XValueType = ChartValueType.Double;
                    chGenprof.Series[2].XValueType = ChartValueType.Double;
                    chGenprof.Series[3].XValueType = ChartValueType.Double;
                    // Temperatures go on the secondary axis and the factors on the primary axis.
                    chGenprof.Series[0].YAxisType = AxisType.Secondary;
                    chGenprof.Series[1].YAxisType = AxisType.Primary;
                    chGenprof.Series[2].YAxisType = AxisType.Secondary;
                    chGenprof.Series[3].YAxisType = AxisType.Primary;
                    chGenprof.Series[1].ChartType = SeriesChartType.Line;
                    chGenprof.ChartAreas[0].AxisX.Minimum = 0;
                    chGenprof.ChartAreas[0].AxisX.Maximum = 24;
                    chGenprof.ChartAreas[0].AxisX.Interval = 3;
                    foreach (ProfileHour hour in (dayDefinitionsBindingSource.Current as ProfileDay).Hours)
                    {
                        // Plots each hour at its midpoint, so hour 0 is drawn at 0.5 and hour 23
                        // at 23.5, inside the 0 to 24 axis.
                        chGenprof.Series[0].Points.AddXY(hour.Hr + 0.5, hour.TminAsCelsius);
                        chGenprof.Series[1].Points.AddXY(hour.Hr + 0.5, hour.Sfmax);
                        chGenprof.Series[2].Points.AddXY(hour.Hr + 0.5, hour.TmaxAsCelsius);
                        chGenprof.Series[3].Points.AddXY(hour.Hr + 0.5, hour.Sfbase);
                    }
                    chGenprof.ChartAreas[0].AxisX.IntervalType = DateTimeIntervalType.Auto;
                    chGenprof.ChartAreas[0].AxisX.LabelStyle.Format = "#";
                    break;
                case 2:
                    bnvDayDefC.Visible = true;
                    nudHour.Visible = true;
                    chGenprof.Titles[0].Text = (dayDefinitionsBindingSource.Current as ProfileDay).Id;
                    chGenprof.BackColor = System.Drawing.Color.WhiteSmoke;
                    chGenprof.Series[0].LegendText = "Qprof";
                    chGenprof.Series[1].LegendText = "Qmeas";
                    chGenprof.Series[2].Enabled = false;
                    chGenprof.Series[3].Enabled = false;
                    chGenprof.Series[0].Points.Clear();
                    chGenprof.Series[1].Points.Clear();
                    chGenprof.Series[0].XValueType = ChartValueType.Double;
                    chGenprof.Series[1].XValueType = ChartValueType.Double;
                    chGenprof.Series[0].YAxisType = AxisType.Primary;
                    chGenprof.Series[1].YAxisType = AxisType.Primary;
                    chGenprof.Series[1].ChartType = SeriesChartType.Point;
                    chGenprof.ChartAreas[0].AxisX.Minimum = -15;
                    chGenprof.ChartAreas[0].AxisX.Maximum = 25;
                    chGenprof.ChartAreas[0].AxisX.Interval = 5;
                    // nudHour ranges from 0 to 23, so Hours must hold an entry for each hour that
                    // can be selected.
                    ProfileHour hr = (dayDefinitionsBindingSource.Current as ProfileDay).Hours[(int)nudHour.Value];
                    // Draws the profile as four points. For example, with Peak 100, Sfmax 0.8,
                    // Sfbase 0.2, Tmin -5 and Tmax 15, the line runs flat at 80 from -15 to -5,
                    // falls to 20 at 15, and stays flat to 25.
                    chGenprof.Series[0].Points.AddXY(-15, hr.Sfmax * MyGenProf.Peak);
                    chGenprof.Series[0].Points.AddXY(hr.TminAsCelsius, hr.Sfmax * MyGenProf.Peak);
                    chGenprof.Series[0].Points.AddXY(hr.TmaxAsCelsius, hr.Sfbase * MyGenProf.Peak);
                    chGenprof.Series[0].Points.AddXY(25, hr.Sfbase * MyGenProf.Peak);
                    if (dataBindingSource.List is List<GenerateProfile.DemandValue> && (dataBindingSource.List as List<GenerateProfile.DemandValue>).Count != 0)
                    {
                        foreach (GenerateProfile.DemandValue dv in dataBindingSource.List as List<GenerateProfile.DemandValue>)
                        {
                            // Overlays only measured values tagged with the current day definition
                            // and the selected hour, drawn as scattered (T, Q) points.
                            if (dv.PD == dayDefinitionsBindingSource.Current)
                            {
                                if (dv.D.Hour == nudHour.Value)
                                {
                                    chGenprof.Series[1].Points.AddXY(dv.T, dv.Q);
                                }
                            }
                        }
                        chGenprof.ChartAreas[0].AxisX.LabelStyle.Format = "";
                    }
                    break;
            }
        }

        private void dayDefinitionsBindingSource_PositionChanged(object sender, EventArgs e)
        {
            // Both navigators and dgvDayDef share this binding source, so moving to another day
            // through any of them redraws the chart.
            SetChart();
        }

        private void dgvDQT_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Character 22 is the Ctrl+V control character; all other keys pass through.
            if (e.KeyChar != 22)
                return;
            if (!Clipboard.ContainsText())
                return;
            string[] lines = Clipboard.GetText().Split(new char[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
            // Ignores a clipboard holding only one line, once empty lines from CR/LF pairs are
            // dropped.
            if (lines.Length <= 1)
                return;
            var Data = new List<GenerateProfile.DemandValue>();
            foreach (string line in lines)
            {
                string[] fields = line.Split('\t');
                DateTime d;
                double q;
                double t;
                // Each line needs at least three tab-separated fields, parsed in the current
                // culture. Lines that fail to parse, such as a "D\tQ\tT" header, are skipped.
                if ((fields.Length >= 3) && DateTime.TryParse(fields[0], out d) && double.TryParse(fields[1], out q) && double.TryParse(fields[2], out t))
                {
                    Data.Add(new GenerateProfile.DemandValue() { D = d, Q = q, T = t });
                }
            }
            // Replaces all existing data, even if no line parsed, which leaves Data empty.
            MyGenProf.Data.Clear();
            MyGenProf.Data.AddRange(Data);
            generateProfileBindingSource.ResetBindings(false);
            SetChart();
        }

        private void nudHour_ValueChanged(object sender, EventArgs e)
        {
            // Only view 2 depends on the selected hour.
            if (chartMode == 2)
                SetChart();
        }

        private void btnCopy_Click(object sender, EventArgs e)
        {
            foreach (SubGrid sg in MySubGrids)
            {
                // Removes any profile with the same name first, so repeated copying leaves one
                // entry per subgrid.
                sg.DebietProfiles.RemoveAll((dp) => dp.name == MyGenProf.DebietProfile.name);
                // Sets Parent to the target subgrid before cloning, so each clone is made while
                // Parent points at that subgrid.
                MyGenProf.DebietProfile.Parent = sg;
                sg.DebietProfiles.Add(MyGenProf.DebietProfile.Clone());
            }
            // Clears the working profile's parent once all copies are made.
            MyGenProf.DebietProfile.Parent = null;
        }

        private void tabControl1_Deselected(object sender, TabControlEventArgs e)
        {
            // Copies the edited special-days list back to MyGenProf when the user leaves the Days
            // tab.
            if(e.TabPage == tpDays)
                MyGenProf.SpecialDays = specialDaysBindingSource.List as List<GenerateProfile.DayValue>;
        }
    }
}
