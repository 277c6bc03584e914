/*
 * Manages the main form's file work: resetting to an empty grid, opening and importing grid files,
 * saving in grid, template, image, PDF or DXF form, keeping the recent-files list, and a few
 * toolbar handlers. Unsaved changes are found by comparing a fresh grid hash with calculatedHash,
 * which is refreshed after each reset, load and grid save. The first ordinary file opened stays
 * held in mainXMLfile with FileShare.Read until the next reset. Opening runs CloseAndSaveCurrent
 * or SaveChanges, then InitializeEnvironment, a dialog, DoImport and OpenFiles, and ends with
 * UpdateEnvironmentAfterImport. Saving runs SaveFileAs, whose FileOk handler checks the extension
 * before SaveFile picks the format from FilterIndex.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Schema;
using ExtensionMethods;
using DalvaNex.GeoObjects;
using DalvaNex.IreneObjects;
using DalvaNex.Properties;
using DalvaNex.Validators;
using Message = DalvaNex.Properties.Messages;
using System.Security.Policy;
using System.Net;

namespace DalvaNex
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Puts the form back to an empty, unnamed, editable grid. The handlers are removed from
        /// the grid held before ViewInterface.Initialize and added to the one held after it, so a
        /// reused grid is not subscribed twice and a replaced one stops calling these handlers.
        /// </summary>
        private void InitializeEnvironment()
        {
            // MyGrid can be null here, for instance before the first initialization, so there is
            // nothing to detach yet.
            if (ViewInterface.MyGrid != null)
            {
                ViewInterface.MyGrid.CalculationPropertyChanged -= CalculationValueChanged;
                ViewInterface.MyGrid.SubGridChanged -= SubGridChanged;
                ViewInterface.MyGrid.ActiveSubgridChanged -= Grid_ActiveSubgridChanged;
                ViewInterface.MyGrid.PresentationChanged -= HandlePresentationChanged;
                ViewInterface.MyGrid.PostIts.CollectionChanged -= postItsChanged;
            }

            // The undo history refers to the old grid, so it is cleared before the new one is set
            // up.
            UndoRedo.Instance.Clear();
            ViewInterface.Initialize();
            // The empty grid counts as unchanged, so a later open does not offer to save it.
            calculatedHash = GridTools.GetHashOfGrid(ViewInterface.MyGrid);

            CloseCalculationForms(null);
            

            // sluit het AssetsForm als deze open is:
            foreach (var form in Application.OpenForms.Cast<Form>().ToArray())
            {
                // Forms are matched by their Name. ToArray takes a snapshot because closing a form
                // removes it from Application.OpenForms while the loop runs.
                if (form.Name == "AssetsForm")
                    form.Close();
            }
            IsReadOnly = false;
            MainXMLFileName = string.Empty;
            UpdateTitle();
            // Releasing the held stream lifts the lock this form kept on the previously opened
            // file.
            if (mainXMLfile != null)
            {
                mainXMLfile.Close();
                mainXMLfile = null;
            }
            // The flag is raised while the binding source is re-pointed, so handlers that check it
            // can ignore the position changes this causes; the finally block lowers it even if the
            // reset throws.
            resettingBindings = true;
            try
            {
                subGridsBindingSource.DataSource = ViewInterface.MyGrid.SubGrids;
                subGridsBindingSource.ResetBindings(false);
            }
            finally
            {
                resettingBindings = false;
            }
            // When the new grid has no subgrids, Current is null and the active subgrid becomes
            // null.
            ViewInterface.ActiveSubgrid = (SubGrid)subGridsBindingSource.Current;
            ViewInterface.MyGrid.CalculationPropertyChanged += CalculationValueChanged;
            ViewInterface.MyGrid.SubGridChanged += SubGridChanged;
            ViewInterface.MyGrid.ActiveSubgridChanged += Grid_ActiveSubgridChanged;
            ViewInterface.MyGrid.PresentationChanged += HandlePresentationChanged;
            ViewInterface.MyGrid.PostIts.CollectionChanged += postItsChanged;
            ResetActiveLegenda();
            EnableMenus(false);
            UpdateStatus();
            ViewInterface.Paint();
        }

        /// <summary>
        /// Any edit that changes the hash counts as a change. An edit that is undone back to the
        /// same content does not, because only the hash is compared.
        /// </summary>
        private bool IsGridChanged()
        {
            string gridHash = GridTools.GetHashOfGrid(ViewInterface.MyGrid);
            return (gridHash != calculatedHash);
        }

        private DialogResult DoSaveChanges()
        {
            return MessageBox.Show(Message.Form138, Message.MessageboxCaptionSave, MessageBoxButtons.YesNoCancel);
        }

        /// <summary>
        /// Returns None when nothing changed, so callers only need to test for Cancel. Yes saves
        /// into the open file when one is held and not read-only, and otherwise goes through Save
        /// As. No discards the changes and returns No.
        /// </summary>
        private DialogResult SaveChanges()
        {
            if (!IsGridChanged()) return DialogResult.None;

            DialogResult result = DoSaveChanges();

            if (result == DialogResult.Yes)
            {
                if (mainXMLfile != null && !IsReadOnly)
                {
                    // The save happens through the XMLExport constructor; no method is called on
                    // the object.
                    XMLExport export = new XMLExport(ViewInterface.MyGrid, true);
                }
                else
                {
                    // A cancelled or refused Save As is turned into Cancel so the caller stops
                    // what it was about to do.
                    if (!SaveFileAs()) { return DialogResult.Cancel; }
                }
            }
            return result;

        }

        private void HandlePresentationChanged(object sender, EventArgs e)
        {
            ViewInterface.Paint();
        }

        /// <summary>
        /// Reads one path per line from IreneRecent.txt in the user's ApplicationData folder and
        /// drops paths whose files no longer exist. Any error, such as the file not existing yet,
        /// is swallowed and leaves whatever was read so far.
        /// </summary>
        private void LoadRecentList()
        {
            MRUList.Clear();
            try
            {
                 string setupDataLocation = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

                StreamReader sr = new StreamReader(setupDataLocation + "\\IreneRecent.txt");
                string line;               
                while ((line = sr.ReadLine()) != null)
                {
                    if (File.Exists(line))
                    {
                        MRUList.Enqueue(line);
                    }
                }
                sr.Close();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Een bestand gaat naar de eerste positie
        /// in de MRU lijst met de 6 meest recente bestanden.
        /// De MRU files worden weggeschreven naar het bestand
        /// IreneRecent.txt in de map ApplicationData van de gebruiker.
        /// </summary>
        /// <param name="path"></param>
        private void SaveRecentFile(string path)
        {
            // Templates are never put in the recent list, and ToLower makes the extension check
            // case-insensitive.
            string extention = Path.GetExtension(path);
            if (extention.ToLower() == ".template")
                return;
            // The list is reloaded from disk before it is changed, which also drops entries whose
            // files have disappeared.
            LoadRecentList();
            // Removes an earlier copy of the path so it appears once. The comparison is exact, so
            // the same file written with different casing is kept twice.
            MRUList = new Queue<string>(from p in MRUList
                                        where p != path
                                        select p);
            // The queue holds the oldest entry at the front. With A to F stored and G saved, G
            // goes to the back and A is dequeued, leaving B to G.
            MRUList.Enqueue(path);
            while (MRUList.Count > 6)
            {
                MRUList.Dequeue();
            }

            string setupDataLocation = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            // The whole file is rewritten from the queue, oldest first.
            StreamWriter sw = new StreamWriter(setupDataLocation + "\\IreneRecent.txt");
            foreach (string s in MRUList)
            {
                sw.WriteLine(s);
            }
            sw.Flush();
            sw.Close();
            UpdateMRUMenu();
        }


        private void UpdateMRUMenu()
        {
            MRUToolStripMenuItem.DropDownItems.Clear();
            // Reversed so the newest file is shown at the top of the menu.
            foreach (string r in MRUList.Reverse())
            {
                // The item text is the full path, which RecentFile_click reads back through
                // sender.ToString().
                ToolStripMenuItem menuItem = new ToolStripMenuItem(r, null, RecentFile_click);
                MRUToolStripMenuItem.DropDownItems.Add(menuItem);
            }
        }

        private void RecentFile_click(object sender, EventArgs e)
        {
            // For a ToolStripMenuItem, ToString returns its text, which is the path. It is wrapped
            // in an array because DoImport takes a list of names.
            string[] temp = new string[] { sender.ToString() };
            ViewInterface.PictureBoxCanHaveFocus = false;
            ViewInterface.SelectionValid = false;
            try
            {
                // Stops if the user cancels at the save prompt; answering No to closing keeps the
                // current grid and the file is read into it.
                if (!CloseAndSaveCurrent())
                    return;

                DoImport(false, temp);
                // Remembers the file in the open dialog so later dialogs start from it.
                openFileDialog1.FileName = temp[0];
            }
            finally
            {
                ViewInterface.PictureBoxCanHaveFocus = true;
            }

        }

        /// <summary>
        /// With a held file, the grid is rewritten in place and the hash refreshed so the grid
        /// counts as unchanged; without one, the user picks a name through Save As.
        /// </summary>
        private void saveXmlToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (mainXMLfile != null)
            {
                XMLExport export = new XMLExport(ViewInterface.MyGrid, true);
                calculatedHash = GridTools.GetHashOfGrid(ViewInterface.MyGrid);
            }
            else
            {
                SaveFileAs();
            }
        }

        /// <summary>
        /// Saves only the post-its to a .notes file, suggesting the current file's name with that
        /// extension.
        /// </summary>
        private void savePostItToolStripMenuItem_Click(object sender, EventArgs e)
        {
            saveFileDialog1.DefaultExt = "notes";
            saveFileDialog1.Filter = Message.FileDialog013;
            saveFileDialog1.FilterIndex = 1;
            saveFileDialog1.FileName = MainXMLFileName;
            // The extension is swapped only when a file is open; for example C:\net\a.irene
            // becomes C:\net\a.notes, and with no file the name stays empty.
            if (saveFileDialog1.FileName != string.Empty)
            {
                saveFileDialog1.FileName = Path.ChangeExtension(MainXMLFileName, ".notes");
            }
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                XMLExport.SavePostItXML(saveFileDialog1.FileName, ViewInterface.MyGrid);
            }
        }

        /// <summary>
        /// Each post-it read from the chosen file is added to the grid's collection, which raises
        /// CollectionChanged for the postItsChanged handler.
        /// </summary>
        private void importPostItsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            openFileDialog1.Filter = Message.FileDialog013;
            openFileDialog1.FilterIndex = 1;
            openFileDialog1.FileName = string.Empty;
            if (openFileDialog1.ShowDialog() != DialogResult.OK) return;

            try
            {
                foreach (var postIt in XmlImport.ReadPostIts(openFileDialog1.FileName))
                {
                    ViewInterface.MyGrid.PostIts.Add(postIt);
                }
            }
            catch (Exception x)
            {
                // Post-its added before an exception stay in the grid; the error is only shown.
                MessageBox.Show(x.Message);
            }
            finally
            {
                // Repaints in every case so any post-its that were added become visible.
                ViewInterface.Paint();
            }
        }

        /// <summary>
        /// Handles the Save As menu option
        /// </summary>
        private void saveAsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveFileAs();
        }

        /// <summary>
        /// Saves the open file with a new name
        /// </summary>
        /// <returns>false if the file was not saved: the dialog cancelled or the name refused</returns>
        private bool SaveFileAs()
        {
            License license = License.Instance;

            saveFileDialog1.DefaultExt = "irene";
            // Each filter pattern's position becomes FilterIndex, which saveAs_FileOk and SaveFile
            // map to formats 1 to 9. The filter added for non-demo licenses only appends choices
            // after the others, so the earlier indices keep their meaning.
            saveFileDialog1.Filter = Message.FileDialog011 + "|"
                                   + Message.FileDialog02 + "|"
                                   + Message.FileDialog03 + "|"
                                   + Message.FileDialog05 + "|"
                                   + Message.FileDialog08;
            if (!license.IsDemo)
                saveFileDialog1.Filter += "|" + Message.FileDialog04;

            saveFileDialog1.FilterIndex = 1;
            // The FileOk handler is attached only for this dialog session and removed on every
            // return path. Otherwise other uses of saveFileDialog1, such as the post-it save,
            // would also be checked, and each Save As would add another subscription.
            saveFileDialog1.FileOk += saveAs_FileOk;
            // The overwrite prompt is off because an existing file is handled below: a read-only
            // original is refused, and a lock is accepted only for the current file.
            saveFileDialog1.OverwritePrompt = false;

            bool isTemplate = false;
            bool overwriteOriginal = false;
            if (MainXMLFileName != string.Empty)
            {
                // Only the base name is offered, so the extension follows from the filter the user
                // picks.
                saveFileDialog1.FileName = Path.GetFileNameWithoutExtension(MainXMLFileName);
            }
            bool chosen = saveFileDialog1.ShowDialog() == DialogResult.OK;
            if (chosen)
            {
                isTemplate = SaveAsTemplate(saveFileDialog1);
                bool saveAsExists = File.Exists(saveFileDialog1.FileName);

                if (saveAsExists)
                {
                    // A file opened as read-only cannot be saved back under its own name.
                    if (IsReadOnly && saveFileDialog1.FileName == MainXMLFileName)
                    {
                        MessageBox.Show(string.Format("Kan bestand niet opslaan onder dezelfde naam ({0}), was geopend als Read Only versie.",
                            saveFileDialog1.FileName));
                        saveFileDialog1.FileOk -= saveAs_FileOk;
                        return false;
                    }

                    FileInfo fileInfo = new FileInfo(saveFileDialog1.FileName);
                    // The current file is locked by this form's own mainXMLfile stream, so a lock
                    // on that same name is expected. overwriteOriginal then makes SaveFile use the
                    // export constructor without a file name instead of opening the name again.
                    bool isFileLocked = FileTools.IsFileLocked(fileInfo);
                    if (isFileLocked)
                    {
                        if (!isTemplate && saveFileDialog1.FileName != MainXMLFileName)
                        {
                            MessageBox.Show(string.Format(Message.XMLValidate3, saveFileDialog1.FileName));
                            saveFileDialog1.FileOk -= saveAs_FileOk;
                            return false;
                        }
                        else
                        {
                            overwriteOriginal = true;
                        }
                    }
                }

                SaveFile(overwriteOriginal);
            }
            saveFileDialog1.FileOk -= saveAs_FileOk;
            // True means a name was accepted and SaveFile ran. False means the dialog was
            // cancelled or the name refused.
            return chosen;
        }


        /// <summary>
        /// Runs while the dialog is still open; setting Cancel keeps it open so the user can
        /// correct the name. Each FilterIndex needs its own extension, compared in lower case, so
        /// "plan.PNG" passes for index 4. Indices 1 and 2 both need .irene, and any index outside 1
        /// to 9 is refused.
        /// </summary>
        void saveAs_FileOk(object sender, CancelEventArgs e)
        {
            string name = saveFileDialog1.FileName.ToLower();
            switch (saveFileDialog1.FilterIndex)
            {
                case 1:
                    if (!name.EndsWith(".irene"))
                    {
                        MessageBox.Show(Message.FileDialog012);
                        e.Cancel = true;
                    }
                    break;
                case 2:
                    if (!name.EndsWith(".irene"))
                    {
                        MessageBox.Show(Message.FileDialog012);
                        e.Cancel = true;
                    }
                    break;
                case 3:
                    if (!name.EndsWith(".template"))
                    {
                        MessageBox.Show(Message.FileDialog012);
                        e.Cancel = true;
                    }
                    break;
                case 4:
                    if (!name.EndsWith(".png"))
                    {
                        MessageBox.Show(Message.FileDialog012);
                        e.Cancel = true;
                    }
                    break;
                case 5:
                    if (!name.EndsWith(".jpg"))
                    {
                        MessageBox.Show(Message.FileDialog012);
                        e.Cancel = true;
                    }
                    break;
                case 6:
                    if (!name.EndsWith(".bmp"))
                    {
                        MessageBox.Show(Message.FileDialog012);
                        e.Cancel = true;
                    }
                    break;
                case 7:
                    if (!name.EndsWith(".gif"))
                    {
                        MessageBox.Show(Message.FileDialog012);
                        e.Cancel = true;
                    }
                    break;
                case 8:
                    if (!name.EndsWith(".pdf"))
                    {
                        MessageBox.Show(Message.FileDialog012);
                        e.Cancel = true;
                    }
                    break;
                case 9:
                    if (!name.EndsWith(".dxf"))
                    {
                        MessageBox.Show(Message.FileDialog012);
                        e.Cancel = true;
                    }
                    break;
                default:
                    MessageBox.Show(Message.FileDialog012);
                    e.Cancel = true;
                    break;
            }
        }

        /// <summary>
        /// Writes the chosen file in the format picked by FilterIndex, which saveAs_FileOk has
        /// already matched to the extension.
        /// </summary>
        private void SaveFile(bool overwriteCurrentFile)
        {
            // Calculation results are stored only for filter 1; filter 2 writes the same grid
            // format without them.
            bool saveCalc = SaveCalculationResults(saveFileDialog1);

            switch (saveFileDialog1.FilterIndex)
            {
                case 1: //irene file met of zonder resultaten
                case 2: //irene file met of zonder resultaten
                    XMLExport export;
                    // The current file is rewritten through the constructor without a name; a new
                    // name is written to that path and added to the recent list.
                    if (overwriteCurrentFile)
                    {
                        export = new XMLExport(ViewInterface.MyGrid, saveCalc);
                    }
                    else
                    {
                        export = new XMLExport(saveFileDialog1.FileName, ViewInterface.MyGrid, false, saveCalc);
                        SaveRecentFile(saveFileDialog1.FileName);
                    }
                    // Only the grid formats reset the hash and clear read-only, so after a
                    // template, image, PDF or DXF save the grid still counts as changed.
                    calculatedHash = GridTools.GetHashOfGrid(ViewInterface.MyGrid);
                    IsReadOnly = false;
                    UpdateTitle();
                    break;
                case 3:
                    XMLExport Templateexport = new XMLExport(saveFileDialog1.FileName,
                        ViewInterface.MyGrid, true, false);
                    break;
                case 4:
                case 5:
                case 6:
                case 7:
                    // The type passed on runs from 1 to 4: index 4 gives 1 (png), 5 gives 2 (jpg),
                    // 6 gives 3 (bmp) and 7 gives 4 (gif).
                    saveAsImage(saveFileDialog1.FileName, saveFileDialog1.FilterIndex - 3);
                    break;
                case 8:
                    // The export is done by the constructor, which gets only the file name.
                    PdfExport pdf = new PdfExport(saveFileDialog1.FileName);
                    break;
                case 9:
                    saveAsDXF(saveFileDialog1.FileName);
                    break;
            }
        }

        private bool SaveCalculationResults(SaveFileDialog dlg)
        {
            return (dlg.FilterIndex == 1);
        }

        private bool SaveAsTemplate(SaveFileDialog dlg)
        {
            return (dlg.FilterIndex == 4);
        }

        /// <summary>
        /// Exports the area shown in the picture box, not the full grid extent, despite the
        /// variable name totalGrid.
        /// </summary>
        private void saveAsDXF(string filename)
        {
            PointD upperLeft = ViewInterface.ToWorldCoordinates(pictureBox1.ClientRectangle.Location);
            PointD lowerRight = ViewInterface.ToWorldCoordinates(pictureBox1.ClientRectangle.Location + pictureBox1.ClientRectangle.Size);
            // Min and Abs put the rectangle in order, because screen and world axes can point in
            // different directions. For example, corners (100, 500) and (300, 200) give origin
            // (100, 200) and size (200, 300).
            PointD p = new PointD(Math.Min(upperLeft.X, lowerRight.X), Math.Min(upperLeft.Y, lowerRight.Y));
            SizeD s = new SizeD(Math.Abs(upperLeft.X - lowerRight.X), Math.Abs(upperLeft.Y - lowerRight.Y));
            RectangleD totalGrid = new RectangleD(p, s);

            StreamWriter tw = new StreamWriter(filename);
            ViewInterface.MyGrid.ExportToDXF(tw, totalGrid, Conversion.DisplayCoordinateSystem);
            tw.Close();
        }

        private void saveAsImage(string filename, int filetype)
        {
            // The image dialog gets the rendered image, the type number from SaveFile, and the
            // world position of the picture box's location.
            _saveImageDialog.SetImage(filename, filetype, ViewInterface.TotalImage, ViewInterface.ToWorldCoordinates(ViewInterface.MyPictureBox.Location));
            _saveImageDialog.ShowDialog();
        }

        /// <summary>
        /// Reads one grid file into the current grid and is called on a worker thread from
        /// OpenFiles. The single | and &amp; evaluate both sides, which for plain booleans gives
        /// the same result as || and &amp;&amp;.
        /// </summary>
        private void ImportFile(string fn, bool template, bool isReadOnly)
        {
            // Shared read is used when a file is already held, or for a template or read-only
            // open. The file is then only read and closed afterwards.
            bool shareRead = (mainXMLfile != null | template | isReadOnly);
            FileStream fs = null;
            try
            {
                if (shareRead)
                {
                    fs = new FileStream(fn, FileMode.Open, FileAccess.Read);
                }
                else
                {
                    // Otherwise the file is opened so others can only read it, and the stream is
                    // kept in mainXMLfile. Because the finally block skips it, it stays open after
                    // reading.
                    fs = new FileStream(fn, FileMode.Open, FileAccess.Read, FileShare.Read);
                    mainXMLfile = fs;
                }
                XmlImport.ReadGrid(XmlReader.Create(fs, XmlImport.Settings), ViewInterface.MyGrid);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
            finally
            {
                if ((fs != null) & shareRead)
                {
                    fs.Close();
                }
            }
        }

        private void importToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!CloseAndSaveCurrent())
                return;
            ImportFile(false);
        }

        /// <summary>
        /// Unlike the plain import, the grid is always reset after the save prompt, so the template
        /// starts an empty grid.
        /// </summary>
        void newUseTemplateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (SaveChanges() == DialogResult.Cancel) return;
            InitializeEnvironment();
            ImportFile(true);
        }

        void OpenAsReadOnlyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (SaveChanges() == DialogResult.Cancel) return;
            InitializeEnvironment();
            // Set after InitializeEnvironment because that method resets IsReadOnly to false.
            IsReadOnly = true;
            ImportFile(false);
        }

        /// <summary>
        /// Picks the dialog filter and its starting choice: the template filter at index 1, or the
        /// import filter at index 2, which is one that includes IUF when the module is licensed.
        /// All names the dialog returns are passed on.
        /// </summary>
        private void ImportFile(bool fromTemplate)
        {
            ViewInterface.PictureBoxCanHaveFocus = false;
            ViewInterface.SelectionValid = false;
            try
            {
                if (fromTemplate)
                {
                    openFileDialog1.Filter = Message.Form008;
                    openFileDialog1.FilterIndex = 1;
                }
                else if (License.Instance.IexModule)
                {
                    openFileDialog1.Filter = Message.Form010;
                    openFileDialog1.FilterIndex = 2;
                }
                else
                {
                    openFileDialog1.Filter = Message.Form009;
                    openFileDialog1.FilterIndex = 2;
                }
                openFileDialog1.InitialDirectory = Directories.Instance.ImportDir;
                if (openFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    DoImport(fromTemplate, openFileDialog1.FileNames);
                }
            }
            finally
            {
                ViewInterface.PictureBoxCanHaveFocus = true;
            }
        }

        /// <summary>
        /// An empty grid is replaced without asking. Otherwise the user is asked whether to close
        /// it: Yes runs the save prompt and a reset, No keeps the grid so the new files are read
        /// into it. Only Cancel at the save prompt returns false.
        /// </summary>
        private bool CloseAndSaveCurrent()
        {
            if ((ViewInterface.MyGrid.SubGrids.Count > 0) && CloseCurrent())
            {
                if (SaveChanges() == DialogResult.Cancel) return false;
                InitializeEnvironment();
            }
            return true;
        }

        private bool CloseCurrent()
        {
            var result = MessageBox.Show(Message.Form142, Message.MessageboxCaptionSave, MessageBoxButtons.YesNo);
            return (result == DialogResult.Yes);
        }


        /// <summary>
        /// Sets a wait cursor and runs the timer for the whole import. It also opens a log in the
        /// configured LogDir when one is set. The finally block restores the cursor, stops the
        /// timer and closes the log even when OpenFiles throws.
        /// </summary>
        private void DoImport(bool fromTemplate, string[] filenames)
        {
            Cursor cursor = this.Cursor;
            StreamWriter log = null;
            try
            {
                this.Cursor = Cursors.WaitCursor;
                pictureBox1.Cursor = Cursors.WaitCursor;

                timecount.Reset();
                timecount.Start();
                tiCountTime.Enabled = true;

                if (!string.IsNullOrEmpty(Settings.Default.LogDir))
                {
                    log = new StreamWriter(Settings.Default.LogDir + "\\" + LogName);
                }

                bool success = OpenFiles(filenames, fromTemplate, log);
                if (success)
                {
                    // The bindings, title and view are refreshed only when every file was
                    // accepted.
                    UpdateEnvironmentAfterImport(fromTemplate);
                }
            }
            finally
            {
                if (log != null) log.Close();
                timecount.Stop();
                tiCountTime.Enabled = false;
                pictureBox1.Cursor = cursor;
                this.Cursor = cursor;
            }
        }

        /// <summary>
        /// Rebinds the subgrid list to the loaded grid under the resettingBindings guard, then
        /// refreshes the active subgrid, legend, status, menus and themes. Last, it fits the view
        /// to the data.
        /// </summary>
        private void UpdateEnvironmentAfterImport(bool fromTemplate)
        {
            resettingBindings = true;
            try
            {
                subGridsBindingSource.DataSource = ViewInterface.MyGrid.SubGrids;
                selectActiveGridToolStripComboBox.ComboBox.ChangeBoundList(() => subGridsBindingSource.ResetBindings(false));
            }
            finally
            {
                resettingBindings = false;
            }
            UpdateTitle();
            ViewInterface.ActiveSubgrid = (SubGrid)subGridsBindingSource.Current;
            ResetActiveLegenda();
            UpdateStatus();
            EnableMenus(true);
            ViewInterface.UpdateActiveThemes();
            if (fromTemplate)
            {
                // A grid from a template gets its bounds set from a fixed WGS84 point before the
                // view is fitted.
                ViewInterface.MyGrid.InitializeBounds(new GeoPointD(5.9896661, 52.1826476, Conversion.eCoordinateSystem.WGS84));
            }
            ViewInterface.FitView();
        }

        /// <summary>
        /// Imports each file in turn while the form is blocked, showing progress in a top-most log
        /// window. Validation, reading, coordinate update, hashing and the grid check run on worker
        /// threads. Each Join(100) loop calls Application.DoEvents so the window keeps repainting.
        /// It returns false when a file is locked, fails validation or the user declines to
        /// continue; the finally block unblocks the form on every path.
        /// </summary>
        private bool OpenFiles(string[] FileNames, bool fromTemplate, StreamWriter log)
        {
            ViewInterface.IsBlocked = true;
            toolStripContainer1.Enabled = false;
            DisableAllMenus(true);
            try
            {
                XMLLogForm logForm = new XMLLogForm();
                logForm.Cursor = Cursors.WaitCursor;
                logForm.StartPosition = FormStartPosition.CenterScreen;
                logForm.Show();
                logForm.BringToFront();
                logForm.TopMost = true;
                ViewInterface.ToolTipMode = false;
                bool isReadOnly = false;
                Thread t;
                bool forceImport = false;
                foreach (string FileName in FileNames)
                {
                    // Only while no file is held is the current name taken as the main file. A
                    // read-only file never gets held, so with several read-only files each one
                    // becomes MainXMLFileName in turn.
                    if (mainXMLfile == null)
                    {
                        FileInfo fileInfo = new FileInfo(FileName);
                        MainXMLFileName = FileName;
                        isReadOnly = fileInfo.IsReadOnly;
                        if (fileInfo.IsReadOnly)
                        {
                            IsReadOnly = true;
                        }
                        else
                        {
                            bool isFileLocked = FileTools.IsFileLocked(fileInfo);
                            // A locked file stops the whole import before anything of it is read.
                            if (isFileLocked)
                            {
                                MessageBox.Show(string.Format(Message.XMLValidate3, FileName));
                                return false;
                            }
                        }
                    }

                    string ext = Path.GetExtension(FileName);
                    if (ext.Equals(".iuf", StringComparison.OrdinalIgnoreCase))
                    {
                        // IUF files are read directly on this thread without schema validation,
                        // and only with the IexModule license.
                        if (License.Instance.IexModule)
                            ReadIUFFile.ReadFile(FileName, ViewInterface.MyGrid, log);
                        else
                            MessageBox.Show(Message.License12);
                    }
                    else
                        if (ext.Equals(".irene", StringComparison.OrdinalIgnoreCase)
                            || ext.Equals(".xml", StringComparison.OrdinalIgnoreCase)
                            || ext.Equals(".template", StringComparison.OrdinalIgnoreCase))
                        {
                            int result = 0;

                            // After the user once chose to go on without validation, forceImport
                            // skips it for all remaining files.
                            if (!forceImport)
                            {
                                t = new Thread(() => { result = XMLValidate.Validate(FileName, @"\xsd\IUF_XML.xsd", log, logForm); });
                                t.Start();
                                // Progress follows XMLValidate.Line. If the user closes the log
                                // window, the validation thread is aborted and the loop ends when
                                // the thread has stopped.
                                while (!t.Join(100))
                                {
                                    Application.DoEvents();
                                    if (logForm.UserClosing)
                                        t.Abort();

                                    logForm.UpdateProgress(XMLValidate.Line);
                                }
                                logForm.UpdateProgress(XMLValidate.Line);

                                // Any positive result stops the whole import. Codes 2 to 4 share
                                // one message, and codes not listed get a general one.
                                if (result > 0)
                                {
                                    switch (result)
                                    {
                                        case 1:
                                            XMLValidate.AddError(String.Format(Message.Form016, FileName));
                                            break;
                                        case 2:
                                        case 3:
                                        case 4:
                                            XMLValidate.AddError(String.Format(Message.Form017, FileName));
                                            break;
                                        case 5:
                                            XMLValidate.AddError(String.Format(Message.Form018, FileName));
                                            break;
                                        default:
                                            XMLValidate.AddError(String.Format(Message.XMLValidate8, FileName));
                                            break;
                                    }
                                    logForm.Cursor = Cursors.Default;
                                    MessageBox.Show(Message.Form141, Message.MessageboxCaptionGeneral, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    logForm.Close();
                                    return false;
                                }

                                // The user closed the window during validation and is asked
                                // whether to import anyway. Yes sets forceImport and notes the
                                // skipped check in the log window.
                                if (logForm.UserClosing)
                                {
                                    if (MessageBox.Show(Message.Form129, Message.MessageboxCaptionGeneral, MessageBoxButtons.YesNo, MessageBoxIcon.Question)
                                        != DialogResult.Yes)
                                    {
                                        logForm.Close();
                                        return false;
                                    }
                                    forceImport = true;
                                    logForm.AddError(Environment.NewLine + Message.Form143 + Environment.NewLine);
                                }

                            }

                            logForm.SetProgressMessage(Message.XMLLogForm5);

                            // The file is read on its own thread with the UI culture copied, so
                            // messages from that thread use the same language. The IsReadOnly
                            // property is passed, not the local isReadOnly.
                            t = new Thread(() => { ImportFile(FileName, fromTemplate, IsReadOnly); });
                            t.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
                            t.Start();
                            while (!t.Join(100)) { Application.DoEvents(); }
                        }
                    // Every name, including IUF files and unrecognized extensions, is logged and
                    // added to the recent list.
                    if (log != null)
                        log.WriteLine(Message.Form140, FileName);
                    SaveRecentFile(FileName);
                }
                ViewInterface.ToolTipMode = toolTipToolStripButton.Checked;

                logForm.SetProgressMessage(Message.XMLLogForm6);
                // Coordinates are updated once, after all files have been read.
                t = new Thread(() => { ViewInterface.MyGrid.UpdateCoordinates(); });
                t.Start();
                while (!t.Join(100)) { Application.DoEvents(); }

                logForm.SetProgressMessage(Message.XMLLogForm7);
                // The baseline hash is taken after the coordinate update, so changes made by it do
                // not count as unsaved edits.
                t = new Thread(() => { calculatedHash = GridTools.GetHashOfGrid(ViewInterface.MyGrid); });
                t.Start();
                while (!t.Join(100)) { Application.DoEvents(); }

                logForm.SetProgressMessage(Message.XMLLogForm8);
                List<GridError> errors = new List<GridError>();
                // If the user closes the window during the grid check, the thread is aborted and
                // errors stays empty, which clears the notification.
                t = new Thread(() => { errors = GridValidator.CheckGrid(ViewInterface.MyGrid, false).ToList(); });
                t.Start();
                while (!t.Join(100))
                {
                    Application.DoEvents();
                    if (logForm.UserClosing)
                        t.Abort();
                }

                // Found errors are shown as a warning on the notification label, which
                // notificationLabel_Click uses to open the net check.
                if (errors.Count > 0)
                {
                    Icon icon0 = new Icon(DalvaNex.Properties.Resources.Warning, 16, 16);
                    notificationLabel.Image = icon0.ToBitmap();
                    notificationLabel.Text = Message.Form144;
                }
                else
                {
                    notificationLabel.Image = null;
                    notificationLabel.Text = string.Empty;
                }

                UpdateTitle();

                logForm.Close();
                return true;
            }
            finally
            {
                ViewInterface.IsBlocked = false;
                toolStripContainer1.Enabled = true;
                DisableAllMenus(false);
            }
        }

        private void notificationLabel_Click(object sender, EventArgs e)
        {
            // Clicking does nothing while the label shows no warning.
            if (!string.IsNullOrWhiteSpace(notificationLabel.Text))
            {
                Views.ShowNetControle(this);
            }
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Close();
        }


        private void viewManualPdfToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Views.ShowManual();
        }

        private void viewLogFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Views.ShowLogFile();
        }

        private void optionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Views.ShowOptions(this);
            PaintButtons();
        }

        private void plusToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Views.ShowNetControle(this);
        }

        private void tssbBackgroundMap_ButtonClick(object sender, EventArgs e)
        {
            // Toggles the background map and keeps the button's checked state in step with it.
            if (ViewInterface.Maps == true)
            {
                ViewInterface.Maps = false;
                tssbBackgroundMap.Checked = false;
            }
            else
            {
                ViewInterface.Maps = true;
                tssbBackgroundMap.Checked = true;
            }
            ViewInterface.Paint();
        }

        private void switchPressureUnit_DropDownItemClicked(object sender, EventArgs e)
        {
            // Only the clicked unit stays checked, so the dropdown works like a radio group. The
            // button handler then applies the choice.
            foreach (ToolStripMenuItem item in switchPressureUnit.DropDown.Items)
            {
                item.Checked = false;
            }
            var selectedSwitchUnit = (ToolStripMenuItem)sender;
            selectedSwitchUnit.Checked = true;
            switchPressureUnit_ButtonClick(sender, e);
        }

        private void searchToolStripButton_Click(object sender, EventArgs e)
        {
            // The text is first tried as a coordinate pair. Otherwise it is searched in the grid,
            // and the view zooms to the first selected match.
            if (Validation.IsPointD(searchToolStripTextBox.Text))
            {
                GeoPointD p = Validation.PointValue;
                ViewInterface.ZoomTo(p);
            }
            else if (!String.IsNullOrEmpty(searchToolStripTextBox.Text))
            {
                ViewInterface.SearchContains(searchToolStripTextBox.Text);
                if (ViewInterface.SelectedItems.Count > 0)
                {
                    ViewInterface.ZoomTo(ViewInterface.SelectedItm.Position);
                }
                else if (!string.IsNullOrWhiteSpace(Settings.Default.GoogleAPIKey))
                {
                    string request = CreateRequest(searchToolStripTextBox.Text, Settings.Default.GoogleAPIKey);
                    var geocode = MakeRequest(request);
                    GeoPointD point = geocode.ToCS(Conversion.DisplayCoordinateSystem);
                    ViewInterface.ZoomTo(point);
                }
            }
            ViewInterface.PictureBoxCanHaveFocus = true;
        }

        private static string CreateRequest(string queryString, string googleAPIKey)
        {
            // The query is URL-encoded so spaces and '&' do not break the query string; "Main St
            // 1" becomes "Main+St+1".
            string baseUri = string.Format("https://maps.googleapis.com/maps/api/geocode/json?address={0}&sensor=false&key={1}",
                WebUtility.UrlEncode(queryString), googleAPIKey);
            return baseUri;
        }

    }
}
