/*
 * These Form1 handlers react to menu, toolbar and status-bar clicks around the map view: clearing
 * post-its, toggling consumer text and legend, opening the marking-queries window, exporting the
 * grid to ESRI shapefiles, applying favourite marking queries, and choosing which context-menu
 * entries appear. Most handlers change state on ViewInterface and then call ViewInterface.Paint,
 * because changing that state does not by itself redraw the picture. The favourites handler first
 * passes the queries to UpdateMarkedObjects for the active subgrid, then adds each matching
 * object, and finally switches marking on.
 */
using ConversionLibrary;
using DalvaNex.ImportExport;
using DalvaNex.Properties;
using DgvFilterPopup;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Xml.Xsl;

namespace DalvaNex
{
    public partial class Form1 : Form
    {
        private void removeAllPostItsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            removeAllPostIts();
        }
        private void removeAllPostIts()
        {
            // Clearing the list does not redraw, so Paint follows to make the removed post-its
            // disappear.
            ViewInterface.MyGrid.PostIts.Clear();
            ViewInterface.Paint();
        }

        private void textConsumerToolStripButton_Click(object sender, EventArgs e)
        {
            // The view flag copies the button's Checked state, so the flag and the button always
            // agree after a click.
            ViewInterface.ShowConsumerResultsText = textConsumerToolStripButton.Checked;
            ViewInterface.Paint();
        }

        private void legendaConsumerToolStripButton_Click(object sender, EventArgs e)
        {
            // Only the legend's visibility changes here, so no repaint is made.
            ViewInterface.ConsumeLegenda.Visible = legendaConsumerToolStripButton.Checked;
            this.pictureBox1.Focus();
        }

        private void markeringenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.ShowDynamicQueriesForm();
        }
        private void ShowDynamicQueriesForm()
        {
            // One window is reused; a new one is built only when none exists yet or the previous
            // one was closed and disposed. Setting Owner keeps it in front of this form and closes
            // it with this form.
            if (this.dynamicQueriesForm == null || this.dynamicQueriesForm.IsDisposed)
            {
                this.dynamicQueriesForm = new frmMarkQueries
                {
                    Owner = this,
                };
            }
            this.dynamicQueriesForm.Show();
        }

        private void ExportNaarESRIshapeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog fbd = new FolderBrowserDialog())
            {
                fbd.Description = Messages.FileDialog14;
                DialogResult res = fbd.ShowDialog();

                // Cancelling or choosing a blank path skips the export and the confirmation
                // message.
                if (res == DialogResult.OK && !string.IsNullOrWhiteSpace(fbd.SelectedPath))
                {
                    ESRIExport.Export(ViewInterface.MyGrid, fbd.SelectedPath, new ProjectionZalrimexEPSG28992());
                    MessageBox.Show(Messages.FileDialog15);
                }
            }
        }
        private void favoriteMarkingsButton_Click(object sender, EventArgs e)
        {
            // queries is a lazy filter, so it is evaluated twice: once by ToList below and again
            // by the foreach loop.
            var queries = MarkQueries.GetQueriesFromSettings().Where(q => q.Favorite);
            IList<SubGrid> subGrids = new List<SubGrid>
            {
                ViewInterface.ActiveSubgrid,
            };
            // Only the active subgrid is passed, so favourite markings never touch other subgrids.
            ViewInterface.UpdateMarkedObjects(subGrids, queries.ToList());
            try
            {
                var subGrid = ViewInterface.ActiveSubgrid;
                foreach (var q in queries)
                {
                    // The query's T name selects which collection of the active subgrid the Q
                    // filter runs over, and each match is added with the query's C value. Names
                    // matching no case are skipped silently.
                    switch (q.T.Name)
                    {
                        case "Pipeline":
                            foreach (IreneObject obj in subGrid.Pipelines.AsQueryable().Where(q.Q))
                            {
                                ViewInterface.AddMarkedObject(obj, q.C);
                            }
                            continue;
                        case "Station":
                            foreach (IreneObject obj in subGrid.Stations.AsQueryable().Where(q.Q))
                            {
                                ViewInterface.AddMarkedObject(obj, q.C);
                            }
                            continue;
                        case "Valve":
                            foreach (IreneObject obj in subGrid.Valves.AsQueryable().Where(q.Q))
                            {
                                ViewInterface.AddMarkedObject(obj, q.C);
                            }
                            continue;
                        case "Consumer":
                            foreach (IreneObject obj in subGrid.Consumers.AsQueryable().Where(q.Q))
                            {
                                ViewInterface.AddMarkedObject(obj, q.C);
                            }
                            continue;
                        case "ProfileConsumer":
                            foreach (IreneObject obj in subGrid.ProfileConsumers.AsQueryable().Where(q.Q))
                            {
                                ViewInterface.AddMarkedObject(obj, q.C);
                            }
                            continue;
                        default:
                            continue;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            // The toolbar button is synced to the flag so it shows marking as active.
            ViewInterface.MarkObjects = true;
            btnShowMarkedObjects.Checked = ViewInterface.MarkObjects;
            ViewInterface.Paint();
        }
        private void pictureContextMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            // Every entry is hidden first, so only those made visible by the checks below end up
            // showing.
            foreach (ToolStripItem cms in pictureContextMenuStrip.Items)
                cms.Visible = false;
            this.editPointsToolStripMenuItem.Visible = false;
            this.tssPictureCMS_2.Visible = toolStripOperations.Visible;
            this.tsmiOpConstructStation.Visible = toolStripOperations.Visible;
            this.tsmiOpConstructValve.Visible = toolStripOperations.Visible;
            this.tsmiOpConstructConsumer.Visible = toolStripOperations.Visible;
            this.tsmiOpConstructProfileConsumer.Visible = toolStripOperations.Visible;
            this.tsmiOpConstructPipeline.Visible = toolStripOperations.Visible;

            // With a selection, pipelines get length and split entries, others get move. The plain
            // split entry and the operations split entry depend on toolStripOperations.Visible in
            // opposite ways, so exactly one of them shows.
            if (ViewInterface.SelectedItems.Count > 0)
            {
                this.propertiesToolStripMenuItem.Visible = true;
                this.deleteToolStripMenuItem.Visible = true;

                if (ViewInterface.SelectedItm is Pipeline)
                {
                    this.addLengthToolStripMenuItem.Visible = true;
                    this.splitToolStripMenuItem.Visible = !toolStripOperations.Visible;
                    this.tsmiOpLeak.Visible = toolStripOperations.Visible;
                    this.tsmiOpBypass.Visible = toolStripOperations.Visible;
                    this.tsmiOpBlock.Visible = toolStripOperations.Visible;
                    this.tsmiOpSplitPipeline.Visible = toolStripOperations.Visible;
                }
                else
                {
                    this.moveToolStripMenuItem.Visible = true;
                }

            }
            else
            {
                this.bedrijfsmiddelenToolStripMenuItem1.Visible = true;
                this.tsmiOpPlaceWorkplan.Visible = toolStripOperations.Visible;
                this.tssPictureCMS_1.Visible = true;
            }
            // Fence entries appear only for a valid fence whose polygon contains _ptStart after
            // conversion to world coordinates; moving objects to a new subgrid also needs at least
            // one subgrid to exist.
            if (ViewInterface.FenceValid)
            {
                if (ViewInterface.ToWorldCoordinates(ViewInterface._ptStart).InPoly(ViewInterface.FenceAsPointD()))
                {
                    this.fenceObjectsDeleteToolStripMenuItem.Visible = true;
                    this.outsideFenceObjectsDeleteToolStripMenuItem.Visible = true;
                    this.toNewSubgridToolStripMenuItem.Visible = ViewInterface.MyGrid.SubGrids.Count > 0;
                }
            }
        }
        private void nomPresIdtoolstripstatuslabel_Click(object sender, EventArgs e)
        {
            // The label acts as a button only while its background differs from the default
            // control colour.
            if (this.nomPresIdtoolstripstatuslabel.BackColor != SystemColors.Control)
            {
                Views.ShowResultaatControle(this);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Designer components are disposed only on an explicit Dispose call, not when
            // disposing is false.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
