/*
 * Edits one Profile in a tabbed form with three views: hourly values, a sequence of days built by
 * dragging day definitions, and per-hour editing of the day definitions with a chart. The
 * constructor hooks the binding sources to their grids and hides the day tabs without the
 * GreenPlus module, Load sets defaults and binds the profile chart, and Shown rebuilds the tab set
 * from Item.UseDays. Edits to day definitions refresh daysBindingSource, whose ListChanged handler
 * redraws the profile chart. btnCalcHours turns the day sequence into hourly values and switches
 * the profile to hourly mode. The hs field carries the hour picked on chart mouse-down over to
 * mouse-up, and ViewOptions.Instance supplies the temperature unit and decimal count.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using ExtensionMethods;

namespace DalvaNex.DetailForms
{
    public partial class ProfileDetail : DetailForm
    {
        /// <summary>
        /// Hour index 0..23 picked by chHours_MouseDown, or -1 when no drag is active;
        /// chHours_MouseUp reads it and then resets it to -1.
        /// </summary>
        private int hs = -1;
        // Gets the Profile being edited
        public Profile Item
        {
            // The "as" cast yields null while the data source is not a Profile instance, so
            // callers must check Item for null.
            get { return profileBindingSource.DataSource as Profile; }
            set { profileBindingSource.DataSource = value; }
        }

        public ProfileDetail()
        {
            InitializeComponent();
            // Runs after InitializeComponent, so the binding sources and grids it wires up already
            // exist.
            profileValuesBindingSource.FollowMemberOf("profileValues", dataGridView1);
            dayDefinitionsBindingSource.FollowMemberOf("DayDefinitions", dayDefinitionsDataGridView, dayDefinitionsDataGridView2);
            hoursBindingSource.FollowMemberOf("Hours", hoursDataGridView);
            mySfBindingSource.FollowMemberOf("MySf");
            daysBindingSource.FollowMemberOf("Days", daysDataGridView);

            // Greenplus module enabled ?
            if (!License.Instance.GreenPlusModule)
            {
                // Without the module only the hourly tab remains; ProfileDetail_Shown returns
                // early in that case and keeps this layout.
                tabControl.TabPages.Remove(tabPageByDays);
                tabControl.TabPages.Remove(tabPageDayDefs);
            }
        }

        /// <summary>
        /// Read through profileDetailBindingSource, which Load points at this form; the profile
        /// chart plots Item1 and Item2 of each pair. Returns null when no profile is loaded.
        /// </summary>
        public List<Tuple<double, double>> MySf
        {
            get
            {
                if (this.Item == null)
                    return null;
                else return Item.SfHr();
            }
        }

        /// <summary>
        /// Needs both Item and Item.Parent to be non-null.
        /// </summary>
        public CML.ClimateDataType MyClimate { get { return Item.Parent.Climate; } }
        
        
        /// <summary>
        /// Receives a ProfileDay started by dayDefinitionsDataGridView_CellMouseDown and appends it
        /// to the day sequence. ResetBindings raises ListChanged, which redraws chProfile.
        /// </summary>
        private void daysDataGridView_DragDrop(object sender, DragEventArgs e)
        {
            ProfileDay d =(ProfileDay) e.Data.GetData(typeof(ProfileDay));
            if (d == null)
                return;
            Item.Days.Add(d);
            daysBindingSource.ResetBindings(false);
        }

        /// <summary>
        /// Only a ProfileDay payload gets the Copy effect; anything else keeps the default effect,
        /// so the drop is refused.
        /// </summary>
        private void daysDataGridView_DragEnter(object sender, DragEventArgs e)
        {
            ProfileDay d = (ProfileDay)e.Data.GetData(typeof(ProfileDay));
            if (d == null)
                return;
            e.Effect = DragDropEffects.Copy;

        }

        /// <summary>
        /// Fires on every change to the day sequence, including the ResetBindings calls made after
        /// hour edits, so the chart always shows a freshly computed MySf.
        /// </summary>
        private void daysBindingSource_ListChanged(object sender, ListChangedEventArgs e)
        {
            chProfile.DataSource = MySf;
            chProfile.DataBind();
        }

        /// <summary>
        /// Defaults: 10 percent for the Sfbase link, Tmax 18 and Tmin -12, entered in the unit
        /// shown on the labels.
        /// </summary>
        private void ProfileDetail_Load(object sender, EventArgs e)
        {
            ViewOptions VO = ViewOptions.Instance;
            fieldPercentage.Text = (10.0).ToString();
            fieldTmax.Text = (18.0).ToString();
            fieldTmin.Text = (-12.0).ToString();
            labelTmax.Text = string.Format("Tmax [{0}]", VO.UnitTemperature );
            labelTmin.Text = string.Format("Tmin [{0}]", VO.UnitTemperature );


            DataGridViewCellStyle d = new DataGridViewCellStyle();
            d.Format = Temperature.Format(VO.TemperatureUnits);
                  
            DataGridViewCellStyle f = new DataGridViewCellStyle();
            f.Format = string.Format("F{0}",VO.Decimals);
            // Columns 2 and 3 are Sfmax and Sfbase; for example, Decimals = 3 gives format "F3",
            // so 0.1234 is shown as 0.123.
            hoursDataGridView.Columns[2].DefaultCellStyle = f;
            hoursDataGridView.Columns[3].DefaultCellStyle = f;

            // Lets mySfBindingSource resolve MySf against this form.
            profileDetailBindingSource.DataSource = this;

            chProfile.DataSource = MySf;
            chProfile.DataBind();
        }

        /// <summary>
        /// Rebuilds the hourly values from the day sequence, starting at 1 January of the current
        /// year, 00:00 UTC, and adding one value per ProfileHour in order. For example, two days of
        /// 24 hours each give 48 values from 1 Jan 00:00 to 2 Jan 23:00.
        /// </summary>
        private void btnCalcHours_Click(object sender, EventArgs e)
        {
            this.Item.profileValues.Clear();
            DateTime Ti = new DateTime(DateTime.Today.Year, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            double inverseFactor = Item.InverseFactor;
            foreach (ProfileDay J in Item.Days)
            {
                foreach (ProfileHour H in J.Hours)
                {
                    // Example with Sfmax 0.8, Sfbase 0.2, Tmax 18, Tmin -12 and factor 1: rer =
                    // 0.6 / 30 = 0.02, top = 0.2, tst = 18. Equal Tmax and Tmin give a
                    // floating-point division by zero, which yields infinity or NaN rather than an
                    // exception.
                    double rer = (H.Sfmax - H.Sfbase) / (H.Tmax.Celsius - H.Tmin.Celsius) * inverseFactor;
                    double tst = H.Tmax.Celsius;
                    double top = H.Sfbase*inverseFactor;
                    Item.profileValues.Add(new ProfileValue { dateUTC = Ti, rer = rer, top = top, tst=tst });
                    Ti = Ti.AddHours(1.0);
                }
            }
            // Switches the profile to hourly mode, then shows the hourly tab so the new values are
            // visible.
            Item.UseDays = false;
            profileValuesBindingSource.ResetBindings(false);
            if (!tabControl.TabPages.Contains(tabPageByHour))
                tabControl.TabPages.Add(tabPageByHour);
            tabControl.SelectedTab = tabPageByHour;
        }

        /// <summary>
        /// Falls back to 10 when the text does not parse in the current culture.
        /// </summary>
        public double Percentage 
        { 
            get 
            {
                double P;
                if (double.TryParse(fieldPercentage.Text, out P))
                    return P;
                else
                    return 10.0;
            } 
        }

        /// <summary>
        /// Sets Tmax on every hour of the selected day definition. The value is read in the display
        /// unit, unknown units are treated as Celsius, and it is stored through Kelvin as the
        /// common base. Does nothing when no definition is selected.
        /// </summary>
        public void UpdateTmax(double Value)
        {
            if (dayDefinitionsBindingSource.Current == null)
                return;
            Temperature.eTemperatureUnit unit = ViewOptions.Instance.TemperatureUnits;
            Temperature Tvalue = unit == Temperature.eTemperatureUnit.celsius
                ? new Temperature { Celsius = Value }
                : unit == Temperature.eTemperatureUnit.fahrenheit
                    ? new Temperature { Fahrenheit = Value }
                    : unit == Temperature.eTemperatureUnit.kelvin
                       ? new Temperature { Kelvin = Value }
                       : new Temperature { Celsius = Value };
            
            foreach (ProfileHour H in hoursBindingSource.List)
            {
                H.Tmax.Kelvin = Tvalue.Kelvin;
            }
            // Resetting daysBindingSource as well triggers the profile chart redraw.
            hoursBindingSource.ResetBindings(false);
            daysBindingSource.ResetBindings(false);
        }

        /// <summary>
        /// Same as UpdateTmax, for Tmin.
        /// </summary>
        public void UpdateTmin(double Value)
        {
            if (dayDefinitionsBindingSource.Current == null)
                return;
            Temperature.eTemperatureUnit unit = ViewOptions.Instance.TemperatureUnits;
            Temperature Tvalue = unit == Temperature.eTemperatureUnit.celsius
            ? new Temperature { Celsius = Value }
            : unit == Temperature.eTemperatureUnit.fahrenheit
            ? new Temperature { Fahrenheit = Value }
            : unit == Temperature.eTemperatureUnit.kelvin
            ? new Temperature { Kelvin = Value }
            : new Temperature { Celsius = Value };

            foreach (ProfileHour H in hoursBindingSource.List)
            {
                H.Tmin.Kelvin = Tvalue.Kelvin;
            }
            hoursBindingSource.ResetBindings(false);
            daysBindingSource.ResetBindings(false);
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // AddNew also makes the new day current, so the text boxes then show its first hour's
            // temperatures in the display unit; First() needs the new day to have at least one
            // hour.
            ProfileDay NewDay = (ProfileDay)dayDefinitionsBindingSource.AddNew();
            fieldTmin.Text = NewDay.Hours.First().Tmin.GetValueInUnit(ViewOptions.Instance.TemperatureUnits).ToString();
            fieldTmax.Text = NewDay.Hours.First().Tmax.GetValueInUnit(ViewOptions.Instance.TemperatureUnits).ToString();
            if (!tabControl.TabPages.Contains(tabPageByDays))
                tabControl.TabPages.Insert(0, tabPageByDays);
        }

        /// <summary>
        /// Hides the day sequence tab once the last definition is deleted.
        /// </summary>
        private void dayDefinitionsDataGridView2_UserDeletedRow(object sender, DataGridViewRowEventArgs e)
        {
            if (Item.DayDefinitions.Count == 0 && tabControl.TabPages.Contains(tabPageByDays))
                tabControl.TabPages.Remove(tabPageByDays);
        }

        /// <summary>
        /// When checked, Sfbase (column 3) becomes read-only and is derived from Sfmax and
        /// Percentage by the chart, the cell parser and button2.
        /// </summary>
        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox ChB = sender as CheckBox;
            hoursDataGridView.Columns[3].ReadOnly = ChB.Checked;
        }

        private void hoursDataGridView_KeyUp(object sender, KeyEventArgs e)
        {
            // Ctrl+C copies the selected cells; Ctrl+V pastes hour rows into the selected day
            // definition.
            if (e.Modifiers == Keys.Control)
                if (e.KeyCode == Keys.C)
                    CopyToClipboard(hoursDataGridView);
                else
                if (e.KeyCode == Keys.V)
                    PasteDayProfileFromClipboard();        
        }

        /// <summary>
        /// Shared by both toolbar buttons; the sender tells whether to add or remove a decimal, and
        /// any other sender is ignored.
        /// </summary>
        private void btnDec_Click(object sender, EventArgs e)
        {
            ViewOptions VO = ViewOptions.Instance;
            if (sender == btnIncDec)
                VO.Decimals += 1;
            else
                if (sender == btnDecDec)
                    VO.Decimals -= 1;
                else
                    return;

            // Update view..
            hoursDataGridView.Columns[2].DefaultCellStyle.Format = string.Format("F{0}",VO.Decimals);
            hoursDataGridView.Columns[3].DefaultCellStyle.Format = string.Format("F{0}",VO.Decimals);
            hoursDataGridView.Refresh();
        }

        /// <summary>
        /// Each clipboard line must hold tab-separated hour, Sfmax, Sfbase, Tmin, Tmax, for example
        /// "5\t0.8\t0.2\t-12\t18". Temperatures are always read as Celsius, whatever the display
        /// unit.
        /// </summary>
        private void PasteDayProfileFromClipboard()
        {
            if (dayDefinitionsBindingSource.Current == null)
                return;
            if (Clipboard.ContainsText())
            {
                string[] lineas = Clipboard.GetText(TextDataFormat.Text).Split('\n');
                int Pasted = 0;
                foreach (string linea in lineas)
                {
                    string[] datos = linea.Split('\t');
                    // 0 h, 1 sfmax 2 sfbase 3 Tmin 4 Tmax 
                    try
                    {
                        if (datos.Length < 5) continue;
                        int hr = Convert.ToInt32(datos[0]);
                        ProfileHour Point = (dayDefinitionsBindingSource.Current  as ProfileDay).Hours.Find
                        (h =>{return h.Hr== hr;} );
                        // Lines whose hour does not exist in the day are skipped without counting.
                        if (Point == null) continue;
                        Point.Sfmax = Convert.ToDouble(datos[1]);
                        Point.Sfbase = Convert.ToDouble(datos[2]);
                        Point.Tmin.Celsius = Convert.ToDouble(datos[3]);
                        Point.Tmax.Celsius = Convert.ToDouble(datos[4]);
                        Pasted++;
                    }
                    catch (FormatException)
                    {
                        DialogResult R = MessageBox.Show
                            (string.Format(Properties.Messages.Profile_DaysDefinition1, linea), 
                             Properties.Messages.MessageboxCaptionWarning, 
                             MessageBoxButtons.OKCancel);
                        // Cancel stops the paste, but lines already applied stay changed.
                        if (R == DialogResult.Cancel) break;
                    }
                }
                MessageBox.Show(string.Format(Properties.Messages.ConsumerGridView06,Pasted));
                hoursBindingSource.ResetBindings(false);
                daysBindingSource.ResetBindings(false);
            }
        }

        private void dayDefinitionsBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            if (dayDefinitionsBindingSource.Current == null)
                return;
            // The chart binds directly to the selected day's Hours list.
            chHours.DataSource = (dayDefinitionsBindingSource.Current as ProfileDay).Hours;
            chHours.DataBind();
        }

        private void hoursDataGridView_RowValidated(object sender, DataGridViewCellEventArgs e)
        {
            // Rebinds so that cell edits committed in the row show up on the chart.
            chHours.DataBind();
        }
        private void profileBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            if (profileBindingSource.Current==null)
                this.Text = Properties.Messages.Profile_Detail1;
            else
                this.Text = string.Format(Properties.Messages.Profile_Detail2, (profileBindingSource.Current as Profile).name);
        }


        /// <summary>
        /// Runs after Load and replaces the tabs: day mode shows the sequence tab only if
        /// definitions exist and always shows the definitions tab, selecting the first one present;
        /// hourly mode shows only the hourly tab.
        /// </summary>
        private void ProfileDetail_Shown(object sender, EventArgs e)
        {
            if (!License.Instance.GreenPlusModule)
                return; // By default, this form shown profileHours

            if (Item == null)
                return;
            tabControl.TabPages.Clear();
            if (Item.UseDays)
            {
                if (Item.DayDefinitions.Count > 0)
                    tabControl.TabPages.Add(tabPageByDays);
                tabControl.TabPages.Add(tabPageDayDefs);
                tabControl.SelectedTab = (Item.DayDefinitions.Count > 0)? tabPageByDays: tabPageDayDefs;

            }
            else
            {
                tabControl.TabPages.Add(tabPageByHour);
                tabControl.SelectedTab = tabPageByHour;

            }

        }



        /// <summary>
        /// A left press on a definition row starts a drag carrying the current ProfileDay, which
        /// daysDataGridView accepts.
        /// </summary>
        private void dayDefinitionsDataGridView_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (dayDefinitionsBindingSource.Current != null)
                if (e.Button == System.Windows.Forms.MouseButtons.Left)
                    dayDefinitionsDataGridView.DoDragDrop(dayDefinitionsBindingSource.Current, DragDropEffects.Copy);
        }

        /// <summary>
        /// ElementPosition values are percentages: the outer one of the chart and the inner one of
        /// the outer area, so the products are scaled by 10000. For example, width 1000 with outer
        /// X 0 and width 100 and inner X 10 and width 80 puts the plot at pixels 100..900, and a
        /// click at x = 500 gives floor(24 * 400 / 800) = hour 12.
        /// </summary>
        private void chHours_MouseDown(object sender, MouseEventArgs e)
        {
            ElementPosition inner = chHours.ChartAreas[0].InnerPlotPosition;
            ElementPosition outer = chHours.ChartAreas[0].Position;
            hs = (int)Math.Floor(24f * (e.X * 10000 - chHours.Width * (outer.X * 100 + outer.Width * inner.X)) / (chHours.Width * outer.Width * inner.Width));
            // Clicks outside the plot leave no hour selected.
            if (hs>23 || hs<0)
                hs = -1;
        }

        /// <summary>
        /// Only the release Y position matters; the hour comes from MouseDown.
        /// hoursBindingSource[hs] needs the day to have more than hs hours.
        /// </summary>
        private void chHours_MouseUp(object sender, MouseEventArgs e)
        {
            if (hs == -1)
                return;
            if (hoursBindingSource.Count == 0)
                return;
            ProfileHour H = (ProfileHour)hoursBindingSource[hs];
            ElementPosition inner = chHours.ChartAreas[0].InnerPlotPosition;
            ElementPosition outer = chHours.ChartAreas[0].Position;
            // Fraction measured up from the plot bottom. For example, height 400 with outer Y 0
            // and height 100 and inner Bottom 90 and height 85 puts the bottom at pixel 360 over
            // 340 pixels, so a release at y = 190 gives (360 - 190) / 340 = 0.5.
            double m = ((chHours.Height * (outer.Y*100 + outer.Height * inner.Bottom) - e.Y * 10000) / (chHours.Height * outer.Height * inner.Height));
            // Releases above or below the plot change nothing.
            if (m >= 0 && m <= 1)
            {
                m = chHours.ChartAreas[0].AxisY.Minimum + m * (chHours.ChartAreas[0].AxisY.Maximum - chHours.ChartAreas[0].AxisY.Minimum);
                // The left button sets Sfmax, plus Sfbase when linked; the right button sets
                // Sfbase only when not linked.
                if (e.Button == System.Windows.Forms.MouseButtons.Left)
                {
                    H.Sfmax = m;
                    if (checkBox1.Checked)
                        H.Sfbase = H.Sfmax*Percentage/100.0;
                }
                    
                if (e.Button == System.Windows.Forms.MouseButtons.Right)
                    if (!checkBox1.Checked)
                        H.Sfbase = m;
                daysBindingSource.ResetBindings(false);
                hoursBindingSource.ResetBindings(false);
            }

            hs = -1; // Moment over
        }

        /// <summary>
        /// Copy sfmax to sfBase using Percentage
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            // For example, Sfmax 0.8 at 10 percent gives Sfbase 0.08 on every hour of the selected
            // day.
            double Pct = Percentage;
            foreach (ProfileHour H in hoursBindingSource.List)
            {
                H.Sfbase = H.Sfmax * Pct / 100.0;
            }
            hoursBindingSource.ResetBindings(false);
            daysBindingSource.ResetBindings(false);
        }

        /// <summary>
        /// Ctrl+A selects all, Ctrl+C copies without headers, and Ctrl+V merges pasted rows into
        /// the hourly values.
        /// </summary>
        private void dataGridView1_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.A && e.Modifiers == Keys.Control)
                dataGridView1.SelectAll();
            if (e.KeyCode == Keys.C && e.Modifiers == Keys.Control)
            {
                DataGridView dgv = dataGridView1;
                dgv.ClipboardCopyMode = DataGridViewClipboardCopyMode.EnableWithoutHeaderText;
                if (dgv.GetCellCount(DataGridViewElementStates.Selected) > 0)
                {
                    try
                    {
                        Clipboard.SetDataObject(dgv.GetClipboardContent());
                    }
                    catch (System.Runtime.InteropServices.ExternalException)
                    {
                        MessageBox.Show(DalvaNex.Properties.Messages.ProfileDetail1);
                    }
                }
            }
            if (e.KeyCode == Keys.V && e.Modifiers == Keys.Control)
            {
                if (Clipboard.ContainsText())
                {
                    string[] lineas = Clipboard.GetText(TextDataFormat.Text).Split('\n');
                    int ReadOk = 0;
                    int UpdatedOk = 0;
                    foreach (string linea in lineas)
                    {
                        string[] datos = linea.Split('\t');
                        int Datalength = datos.Length;
                        try
                        {
                            // The first field is the date and the last three are top, rer and tst,
                            // so any fields in between are ignored; at least four fields are
                            // needed.
                            if (Datalength < 4) continue;
                            ProfileValue newPoint = new ProfileValue();
                            newPoint.dateUTC = Convert.ToDateTime(datos[0]);
                            newPoint.top = Convert.ToDouble(datos[Datalength-3]);
                            newPoint.rer = Convert.ToDouble(datos[Datalength-2]);
                            newPoint.tst = Convert.ToDouble(datos[Datalength-1]);
                            // A row with a matching UTC time overwrites that value; otherwise it
                            // is appended. Both counts are reported at the end.
                            ProfileValue existing = Item.FindByUTC(newPoint.dateUTC);
                            if (existing == null)
                            {
                                Item.profileValues.Add(newPoint);
                                ReadOk++;
                            }
                            else
                            {
                                existing.top = newPoint.top;
                                existing.rer = newPoint.rer;
                                existing.tst = newPoint.tst;
                                UpdatedOk++;
                            }
                        }
                        catch (FormatException)
                        {
                            if (MessageBox.Show(
                                string.Format(Properties.Messages.ProfileDetail2, linea),
                                Properties.Messages.MessageboxCaptionWarning,
                                MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                                break;
                        }
                    }
                    MessageBox.Show(string.Format(Properties.Messages.ProfileDetail4, ReadOk,UpdatedOk));
                    profileValuesBindingSource.ResetBindings(false);
                }
            }
        }

        /// <summary>
        /// Supplies the row added by the navigator: a clone of the current value one hour later, so
        /// repeated adds build consecutive hours. An empty list starts today at 00:00 UTC with tst
        /// 18.
        /// </summary>
        private void profileValuesBindingSource_AddingNew(object sender, AddingNewEventArgs e)
        {
            ProfileValue P = (ProfileValue)profileValuesBindingSource.Current;
            ProfileValue Q;
            if (P != null)
            {
                 Q = P.Clone();
                Q.dateUTC = P.dateUTC.AddHours(1);
            }
            else
            {
                DateTime Fecha = new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day, 0, 0, 0, DateTimeKind.Utc);
                Q = new ProfileValue { dateUTC = Fecha, tst = 18.0 };
            }
            e.NewObject = Q;
        }

        /// <summary>
        /// Cancels deleting a definition that is still used in the day sequence and names its Id.
        /// </summary>
        private void dayDefinitionsDataGridView2_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
        {
            ProfileDay PD =(ProfileDay) e.Row.DataBoundItem;
            if (daysBindingSource.Contains(PD))
            {
                MessageBox.Show(string.Format(Properties.Messages.Profile_Detail6,PD.Id));
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Shared by the hours grid and the definitions grid. Temperature cells are read in the
        /// display unit; text that does not parse leaves ParsingApplied false, so the grid's own
        /// parsing and the DataError handler take over.
        /// </summary>
        private void dgv_CellParsing(object sender, DataGridViewCellParsingEventArgs e)
        {
            DataGridView dgv = (sender as DataGridView);
            if (dgv == null)
                return;
            if ((e.DesiredType == typeof(Temperature)) )
            {
                double amount;
                if (!double.TryParse(dgv[e.ColumnIndex, e.RowIndex].EditedFormattedValue.ToString(), out amount))
                    return;
                switch (ViewOptions.Instance.TemperatureUnits)
                {
                    case Temperature.eTemperatureUnit.celsius:
                        e.Value = new Temperature { Celsius = amount };
                        break;
                    case Temperature.eTemperatureUnit.fahrenheit:
                        e.Value = new Temperature { Fahrenheit = amount };
                        break;
                    case Temperature.eTemperatureUnit.kelvin:
                        e.Value = new Temperature { Kelvin = amount };
                        break;
                }
                e.ParsingApplied = true;
            }
            if ((e.DesiredType == typeof(double)))
            {
                double amount;
                if (!double.TryParse(dgv[e.ColumnIndex, e.RowIndex].EditedFormattedValue.ToString(), out amount))
                    return;
                // With the link on, typing Sfmax also sets Sfbase; for example, 0.6 at 10 percent
                // gives 0.06.
                if (dgv.Columns[e.ColumnIndex].Name == "sfmax" && checkBox1.Checked)
                {
                    ProfileHour Q = (ProfileHour)dgv.Rows[e.RowIndex].DataBoundItem;
                    Q.Sfbase = amount * Percentage / 100.0;
                }
                e.ParsingApplied = true;
            }
        }

        /// <summary>
        /// Does nothing when no cells are selected; a clipboard failure shows a message instead of
        /// throwing.
        /// </summary>
        private void CopyToClipboard(DataGridView dgv)
        {
            dgv.ClipboardCopyMode = DataGridViewClipboardCopyMode.EnableWithoutHeaderText;
            if (dgv.GetCellCount(DataGridViewElementStates.Selected) > 0)
            {
                try
                {
                    Clipboard.SetDataObject(dgv.GetClipboardContent());
                }
                catch (System.Runtime.InteropServices.ExternalException)
                {
                    MessageBox.Show(DalvaNex.Properties.Messages.ConsumerGridView02);
                }
            }
        }


        /// <summary>
        /// Runs after focus leaves the box and applies the value to all hours of the selected day;
        /// unparseable text shows a message and leaves the hours unchanged.
        /// </summary>
        private void fieldTmin_Validated(object sender, EventArgs e)
        {
            double V;
            if (!double.TryParse(fieldTmin.Text, out V))
            {
                MessageBox.Show(Properties.Messages.Profile_Detail3);
                return;
            }
            UpdateTmin(V);
        }

        private void fieldTmax_Validated(object sender, EventArgs e)
        {
            double V;
            if (!double.TryParse(fieldTmax.Text, out V))
            {
                MessageBox.Show(Properties.Messages.Profile_Detail4);
                return;
            }
            UpdateTmax(V);
        }

        /// <summary>
        /// Shared by all grids: only parsing errors show a message, and other error contexts are
        /// handled here without one.
        /// </summary>
        private void dgv_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            if ((e.Context & DataGridViewDataErrorContexts.Parsing) == DataGridViewDataErrorContexts.Parsing)
            {
                MessageBox.Show(Properties.Messages.Profile_Detail5);                
            }
        }



    }
}
