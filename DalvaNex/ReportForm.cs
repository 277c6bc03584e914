/*
 * Lets the user pick a sub grid and the report parts to export, then saves the report to a chosen
 * file. The Rapportage setter copies the report's flags into the controls, and GetReportValues
 * copies them back just before export. The sub grid list feeds a binding source, whose current
 * item is the one exported.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;

namespace DalvaNex {
    public partial class ReportForm : DalvaNex.SubForm
    {
        private Report _rapportage = null;
        private List<DalvaNex.SubGrid> _subGrids;

        /// <summary>
        /// The binding source drives the combo box and the municipality label, so assigning a new
        /// list changes what they show.
        /// </summary>
        public List<DalvaNex.SubGrid> subGrids
        {
            set
            {
                _subGrids = value;
                subGridsBindingSource.DataSource = _subGrids;
            }
        }

        public Report Rapportage
        {
            get
            {
                return _rapportage;
            }
            set
            {
                // The value must not be null, because SetReportValues reads it immediately.
                _rapportage = value;
                SetReportValues();
            }
        }

        private void SetReportValues()
        {
            checkBoxNetkenmerken.Checked = _rapportage.ExportNetSettings;
            checkBoxRekencondities.Checked = _rapportage.ExportCalculationSettings;
            checkBoxLeidingen.Checked = _rapportage.ExportMains;
            checkBoxStations.Checked = _rapportage.ExportStations;
            checkBoxAfsluiters.Checked = _rapportage.ExportValves;
            checkBoxGrootverbruikers.Checked = _rapportage.ExportLargeConsumers;
            checkBoxProfielverbruikers.Checked = _rapportage.ExportProfileConsumers;
            checkBoxMaterialen.Checked = _rapportage.ExportMaterials;
            checkBoxRegelaars.Checked = _rapportage.ExportRegulators;
            checkBoxDefinitieKleinverbruikers.Checked = _rapportage.ExportDefSmallCustomers;
            checkBoxDefinitieGrootverbruikers.Checked = _rapportage.ExportDefLargeCustomers;
            checkBoxHoogtes.Checked = _rapportage.ExportHeightNodes;
            checkBoxExportDuplicateMains.Checked = _rapportage.ExportDuplicateMains;

            // The inside/outside choice is enabled only while fence use is checked; fence use can
            // be enabled only when ViewInterface.FenceValid is true.
            if (_rapportage.UseFence)
            {
                fieldUseFence.Checked = true;
                fieldInside.Enabled = true;
                fieldOutside.Enabled = true;
            }
            else
            {
                fieldUseFence.Checked = false;
                fieldInside.Enabled = false;
                fieldOutside.Enabled = false;
            }
            fieldInside.Checked = _rapportage.SelectionInside;
            fieldUseFence.Enabled = ViewInterface.FenceValid;
        }

        /// <summary>
        /// Copies the control state back into the report; the save handler calls it so the export
        /// uses the current selections.
        /// </summary>
        private void GetReportValues()
        {
            _rapportage.ExportNetSettings = checkBoxNetkenmerken.Checked;
            _rapportage.ExportCalculationSettings = checkBoxRekencondities.Checked;
            _rapportage.ExportMains = checkBoxLeidingen.Checked;
            _rapportage.ExportStations = checkBoxStations.Checked;
            _rapportage.ExportValves = checkBoxAfsluiters.Checked;
            _rapportage.ExportLargeConsumers = checkBoxGrootverbruikers.Checked;
            _rapportage.ExportProfileConsumers = checkBoxProfielverbruikers.Checked;
            _rapportage.ExportMaterials = checkBoxMaterialen.Checked;
            _rapportage.ExportRegulators = checkBoxRegelaars.Checked;
            _rapportage.ExportDefSmallCustomers = checkBoxDefinitieKleinverbruikers.Checked;
            _rapportage.ExportDefLargeCustomers = checkBoxDefinitieGrootverbruikers.Checked;
            _rapportage.ExportHeightNodes = checkBoxHoogtes.Checked;
            _rapportage.ExportDuplicateMains = checkBoxExportDuplicateMains.Checked ;

            _rapportage.UseFence = fieldUseFence.Checked;
            _rapportage.SelectionInside = fieldInside.Checked;
        }

        public ReportForm()
        {
            // Controls must exist before Rapportage is assigned, because its setter writes to
            // them.
            InitializeComponent();
            Rapportage = new Report();
        }

        /// <summary>
        /// Sets only the ten table boxes of groupBox2, not net settings or calculation settings, so
        /// unchecking it also clears every individual table choice.
        /// </summary>
        private void checkBoxAlleTabellen_CheckedChanged(object sender, EventArgs e)
        {
            checkBoxLeidingen.Checked = checkBoxAlleTabellen.Checked;
            checkBoxStations.Checked = checkBoxAlleTabellen.Checked;
            checkBoxAfsluiters.Checked = checkBoxAlleTabellen.Checked;
            checkBoxGrootverbruikers.Checked = checkBoxAlleTabellen.Checked;
            checkBoxProfielverbruikers.Checked = checkBoxAlleTabellen.Checked;
            checkBoxMaterialen.Checked = checkBoxAlleTabellen.Checked;
            checkBoxRegelaars.Checked = checkBoxAlleTabellen.Checked;
            checkBoxDefinitieKleinverbruikers.Checked = checkBoxAlleTabellen.Checked;
            checkBoxDefinitieGrootverbruikers.Checked = checkBoxAlleTabellen.Checked;
            checkBoxHoogtes.Checked = checkBoxAlleTabellen.Checked;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // Nothing changes when the save dialog is cancelled.
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                _rapportage.LabelProgress = labelProgress;
                _rapportage.FileName = saveFileDialog1.FileName;
                GetReportValues();
                Cursor.Current = Cursors.WaitCursor;
                // The finally block restores the default cursor even when Export throws; the
                // exception still propagates.
                try
                {
                    // Current is null when the list is empty, and then nothing is exported.
                    SubGrid sg = (SubGrid)subGridsBindingSource.Current;
                    if (sg != null)
                        Rapportage.Export(sg);
                }
                finally { Cursor.Current = Cursors.Default; }
            }
        }

        private void fieldUseFence_CheckedChanged(object sender, EventArgs e)
        {
            if (fieldUseFence.Checked)
            {
                fieldInside.Enabled = true; fieldOutside.Enabled = true;
            }
            else
            {
                fieldInside.Enabled = false; fieldOutside.Enabled = false;
            }
        }
    }
}
