 /*
  * Shows a regulator for editing on a clone and writes the changes back only when the form closes
  * with an accepted result. The RegulatorItem setter loads the clone into the binding source and
  * into the valve-position/flow grid. The radio buttons switch between editing the KG value and
  * editing the nominal capacity and pressure panel. The FormClosing handler validates the name,
  * rebuilds and checks the grid table, clears whichever mode was not chosen and copies the clone
  * onto the original.
  */
 using System;
 using System.Collections.Generic;

 using System.Windows.Forms;


 namespace DalvaNex.DetailForms
 {
     public partial class RegulatorDetail : DetailForm
     {
         /// <summary>
         /// The caller's object; it changes only through CopyTo at the end of a successful close.
         /// </summary>
         private Regulator originalItem;
         /// <summary>
         /// Working copy that the bound controls and the grid edit.
         /// </summary>
         private Regulator _regulatorItem;

         public Regulator RegulatorItem
         {
             get { return _regulatorItem; }
             set
             {
                 originalItem = value;
                 // Cloning means that closing with Cancel leaves the caller's regulator untouched.
                 _regulatorItem = originalItem.Clone();
                 regulatorBindingSource.DataSource = _regulatorItem;
                 dgvVpQr.Rows.Clear();
                 foreach (double[] rij in _regulatorItem.ValvePositionFlowTable)
                 {
                     // The table holds fractions and the grid shows percentages, so 0.25 becomes
                     // 25; the closing handler divides by 100 again.
                     object[] row = new object[] { rij[0] * 100, rij[1] * 100 };
                     dgvVpQr.Rows.Add(row);
                 }
                 // A nonzero KG selects KG mode; a KG of 0 selects the panel mode through the
                 // second button.
                 rbKG.Checked = _regulatorItem.KG != 0;
                 rbKGdef.Checked = !rbKG.Checked;
             }
         }
         public RegulatorDetail()
         {
             InitializeComponent();
             // The bindings are created after InitializeComponent, because the text boxes and the
             // binding source must exist first.
             SetDatabindingUnits();
 		}

         /// <summary>
         /// The binding paths name a unit property of a nested value, such as nominalInletPressure
         /// plus the pressure unit name, so the text boxes show the units from ViewOptions at
         /// construction time.
         /// </summary>
         private void SetDatabindingUnits()
         {
             string pressureunitstring = ViewOptions.Instance.PressureUnits.ToString();
             string flowunitstring = "nominalCapacity." + ViewOptions.Instance.FlowUnits.ToString();
             string pInletPath = "nominalInletPressure." + pressureunitstring;
             string pOutletPath = "nominalOutletPressure." + pressureunitstring;
             string poutACpath = "PoutAC." + pressureunitstring;
             kgValueLabel.Text = String.Format(Properties.Messages.RegulatorDetail1, "-");

             regulatorClassLabel.Text = String.Format(Properties.Messages.RegulatorDetail7, "%");
             nominalValvePositionLabel.Text = String.Format(Properties.Messages.RegulatorDetail2, "%");

             nominalCapacityTextBox.DataBindings.Add("Text", this.regulatorBindingSource, flowunitstring);
             nominalCapacityLabel.Text = String.Format(Properties.Messages.RegulatorDetail3, Flow.UnitString(ViewOptions.Instance.FlowUnits)); ;

             // Pressures are formatted with two decimals and written back to the item on
             // validation.
             nominalInletPressureTextBox.DataBindings.Add("Text", this.regulatorBindingSource, pInletPath, true, DataSourceUpdateMode.OnValidation, null, "F2");
             nominalInletPressureLabel.Text = String.Format(Properties.Messages.RegulatorDetail4, pressureunitstring);

             nominalOutletPressureTextBox.DataBindings.Add("Text", this.regulatorBindingSource, pOutletPath, true, DataSourceUpdateMode.OnValidation, null, "F2");
             nominalOutletPressureLabel.Text = String.Format(Properties.Messages.RegulatorDetail5, pressureunitstring);
         }
      

         private void rbKGdef_CheckedChanged(object sender, EventArgs e)
         {
             // The handler also runs when this button is unchecked; the early return leaves that
             // case to the other button's handler.
             if (!rbKGdef.Checked)
                 return;
             panel1.Enabled = true;
             KGTextBox.Enabled = false;

         }

         private void rbKG_CheckedChanged(object sender, EventArgs e)
         {
             if (!rbKG.Checked)
                 return;

             panel1.Enabled = false;
             KGTextBox.Enabled = true;
         }

         private void RegulatorDetail_FormClosing(object sender, FormClosingEventArgs e)
         {

             // A cancelled dialog closes without validation and without copying anything.
             if (this.DialogResult == DialogResult.Cancel)
                 return;

             if (String.IsNullOrWhiteSpace(nameTextBox.Text))
             {
                 e.Cancel = true;
                 MessageBox.Show("Merknaam is niet ingevuld, corrigeer dit");
                 return;
             }
             // EndEdit pushes any pending text-box edits into the clone before the table and the
             // mode are applied.
             regulatorBindingSource.EndEdit();
             _regulatorItem.ValvePositionFlowTable.Clear();
             foreach (DataGridViewRow row in dgvVpQr.Rows)
             {
                 // The empty placeholder row at the bottom of the grid is not data.
                 if (row.IsNewRow)
                     continue;

                 double[] VpQrrow = new double[2];
                 VpQrrow[0] = Convert.ToDouble(row.Cells[0].Value) / 100.0;
                 VpQrrow[1] = Convert.ToDouble(row.Cells[1].Value) / 100.0;
                 _regulatorItem.ValvePositionFlowTable.Add(VpQrrow);
             }
             // The rows are sorted by valve position, so rows entered as 80 then 20 are stored as
             // 0.2 then 0.8.
             _regulatorItem.ValvePositionFlowTable.Sort((Va, Vb) => Va[0].CompareTo(Vb[0]));
             e.Cancel = !_regulatorItem.CheckValvePositionFlowTable();
             // A failed check keeps the form open and reloads the grid from the sorted table, so
             // the user sees the rows in the order that was checked.
             if (e.Cancel)
             {
                 dgvVpQr.Rows.Clear();
                 foreach (double[] rij in _regulatorItem.ValvePositionFlowTable)
                 {
                     object[] row = new object[] { rij[0] * 100, rij[1] * 100 };
                     dgvVpQr.Rows.Add(row);
                 }
                 return;
             }

             // Only one mode is stored: KG mode zeroes the nominal outlet pressure, and the other
             // mode zeroes KG.
             if (rbKG.Checked)
                 _regulatorItem.nominalOutletPressure.Pa = 0;
             else
                 _regulatorItem.KG = 0;
             _regulatorItem.CopyTo(originalItem);
         }
     }
    
 }
