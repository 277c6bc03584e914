/*
 * Starts the program in one of four modes, based on the command-line arguments. It first sets DPI
 * awareness, registers crash handlers, applies the configured language and migrates settings. No
 * arguments, or options it does not recognise, open the main window. A first argument that is not
 * an option opens those files in the window. "-f" runs a headless calculation. Any argument
 * starting with "-i" runs the IUF-to-XML conversion. CommandlineCalculation reads a grid, checks
 * the license, runs a workplan or a basic calculation, and writes the results to XML.
 */
using System;
using System.Windows.Forms;
using System.Globalization;
using System.Threading;
using System.Runtime.InteropServices;
using System.IO;
using System.Linq;

namespace DalvaNex
{
    static class Program
    {
        #region dpi diagnostics code
        private enum ProcessDPIAwareness

        {

            ProcessDPIUnaware = 0,
            ProcessSystemDPIAware = 1,
            ProcessPerMonitorDPIAware = 2
        }
        #endregion
        [DllImport("shcore.dll")]
        private static extern int SetProcessDpiAwareness(ProcessDPIAwareness value);

        /// <summary>
        /// Main entrypoint for Irene. Meant for both commandline mode and windows mode.
        /// </summary>
        [STAThread]
        static void Main()
        {
            #region dpi diagnostics code
            // The check on version 6 with minor above 1 means Windows 8.1 and later, where
            // shcore.dll provides this call. Other systems (Mono reports the kernel version)
            // have no shcore.dll.
            if (Environment.OSVersion.Platform == PlatformID.Win32NT &&
                Environment.OSVersion.Version.Major >= 6 && Environment.OSVersion.Version.Minor > 1)
                SetProcessDpiAwareness(ProcessDPIAwareness.ProcessPerMonitorDPIAware);
            #endregion

            CustomExceptionHandler ceh = new CustomExceptionHandler();
            // Exceptions outside the UI thread end the program. UI-thread exceptions let the user
            // choose whether to continue.
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
            Application.ThreadException += Application_ThreadException;

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            CultureInfo newCulture = new CultureInfo(Properties.Settings.Default.Language);
            // The current number and date formats are captured before the culture changes, so they
            // can be put back afterwards.
            NumberFormatInfo nfi = Thread.CurrentThread.CurrentCulture.NumberFormat;
            DateTimeFormatInfo dfi = Thread.CurrentThread.CurrentCulture.DateTimeFormat;

            // The text language follows the setting, for example "nl" becomes "nl-NL", but numbers
            // and dates keep the formats the system culture had at startup.
            Thread.CurrentThread.CurrentCulture = CultureInfo.CreateSpecificCulture(newCulture.Name);
            Thread.CurrentThread.CurrentUICulture = newCulture;
            Thread.CurrentThread.CurrentCulture.NumberFormat = nfi;
            Thread.CurrentThread.CurrentCulture.DateTimeFormat = dfi;

            if (Properties.Settings.Default.UpdateRequired)
            {
                // Upgrade carries user settings over from an earlier install. The flag is then
                // saved as false, so this runs once.
                Properties.Settings.Default.Upgrade();
                Properties.Settings.Default.UpdateRequired = false;
                Properties.Settings.Default.Save();
            }

            // Index 0 holds the executable path, so a count above 1 means the user passed
            // arguments.
            if (Environment.GetCommandLineArgs().Count() > 1)
            {
                string[] args = Environment.GetCommandLineArgs();
                string argv1 = args[1];
                if (!argv1.StartsWith("-"))
                // For backwards compatibility, you can invoke DalvaNex with filename, which is opened, and window activated.
                // Do not show console.
                {
                    // Every argument after the executable is treated as a file to open.
                    string[] files = new string[args.Length - 1];
                    Array.Copy(args,1,files,0,args.Length-1);
                    Application.Run(new DalvaNex.Form1(files));
                    return;
                }

                //Options given. To keep WinForm applications from automatically displaaying the console,
                // we run through the options first
                
                bool iufoption = false;

                // Second, check if "-f" option that force commandline options only ("-f" for force).
                if (args.Length >= 3)
                {
                    // Headless mode is chosen only when "-f" is the very first argument and at
                    // least one more follows. An "-f" placed anywhere else falls through to the
                    // checks below.
                    if (args[1] == "-f")
                    {
                        CommandlineCalculation(args);
                        return;
                    }
                }
                
                // The scan also sees the executable path. "-d" switches on debug mode without
                // stopping the window from opening. Any argument starting with "-i", such as
                // "-iuf", in any case, selects conversion.
                foreach (string arg in args)
                {
                    if (arg.Equals("-d", StringComparison.CurrentCultureIgnoreCase))
                    {
                        DalvaNex.GlobalVars.DebugMode = true;
                    }
                    if (arg.StartsWith("-i", StringComparison.CurrentCultureIgnoreCase))
                    {
                        iufoption = true;
                    }
                }

                if (iufoption)
                {
                    ReadIUFFile.ConvertIUFtoXML(args);
                    return;
                }

                // Options other than "-f" and "-i" still open an empty main window.
                Application.Run(new DalvaNex.Form1());
            }
            else
            {
                Application.Run(new DalvaNex.Form1());
            }
        }


        /// <summary>
        /// Opens a file and performs a calculation based on a workplan. The files opened
        /// and saved are XML files as used by the DalvaNex visual program. This function is purely for commandline operation.
        /// </summary>
        /// <param name="Commands"></param>
        private static void CommandlineCalculation(string[] Commands)
        {
            // The search ignores case, so "-F" is accepted here too. The input file must be the
            // next argument.
            int f = Array.FindIndex(Commands, s => { return s.Equals("-f", StringComparison.OrdinalIgnoreCase); });
            if (f < 0) return;
            if (f+1>=Commands.Length) return;
            string filename = Commands[f + 1];
            if (!File.Exists(filename))
            {
                Console.Error.WriteLine("DalvaNex: Error. File not found: " + filename);
                return;
            }
            Grid grid = new Grid();
            try
            {
                // Any read or parse error is reported on stderr and ends the run before any
                // calculation.
                using (System.Xml.XmlReader reader = System.Xml.XmlReader.Create(filename, XmlImport.Settings))
                {
                    XmlImport.ReadGrid(reader, grid);
                }
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("DalvaNex: Error. " + filename + " not read (" + ex.Message + ").");
                return;
            }
            grid.UpdateCoordinates();
            try
            {
                // The license is checked against the largest pipeline count and the largest
                // station count over all subgrids, plus the number of subgrids. Only a
                // LicenseException is caught here.
                License.Instance.CanStartCapacityCalculation
                    (grid.SubGrids.Max(sg => sg.Pipelines.Count), grid.SubGrids.Max(sg => sg.Stations.Count), grid.SubGrids.Count);
            }
            catch (LicenseException licenex)
            {
                Console.Error.WriteLine("DalvaNex: " + Properties.Messages.License01 + " " + licenex.Message);
                return;
            }
            StreamWriter log = null;
            // Requiring f > 0 skips index 0, the executable path. Logging is optional; without
            // "-l", log stays null.
            f = Array.FindIndex(Commands, s => { return s.Equals("-l", StringComparison.OrdinalIgnoreCase); });
            if (f > 0 && (f + 1 < Commands.Length))
            {
                log = File.CreateText(Commands[f + 1]);
            }

            WorkplanData wp = new WorkplanData();
            f = Array.FindIndex(Commands, s => { return s.Equals("-w", StringComparison.OrdinalIgnoreCase); });

            if (f > 0)
            {
                // Workplan files are read from the arguments after "-w" up to the next argument
                // starting with "-". Missing files are skipped, and validation errors are only
                // reported as warnings.
                for (int i = f + 1; (i < Commands.Length) && !Commands[i].StartsWith("-"); i++)
                {
                    if (!File.Exists(Commands[i]))
                    {
                        Console.Error.WriteLine("DalvaNex: Warning. File not found: " + Commands[i]);
                        continue;
                    }
                    if (XmlImport.ReadWorkplanData(Commands[i], wp) != 0)
                    {
                        Console.Error.WriteLine("DalvaNex: Warning. Workplan xml validation error");
                    }
                }

                DateTime timeStamp = DateTime.Now;
                //if timezone is missing in the date, we assume UTC
                f = Array.FindIndex(Commands, s => { return s.Equals("-d", StringComparison.OrdinalIgnoreCase); });
                // DateTime.TryParse uses the current culture. A failed parse sets timeStamp to
                // DateTime.MinValue, not the current time.
                if (f > 0 && (f + 1 < Commands.Length) && (!DateTime.TryParse(Commands[f + 1], out timeStamp)))
                {
                    Console.Error.WriteLine("DalvaNex: Warning. Invalid date: " + Commands[f + 1]);
                }

                double outerTemperature = -12.0;
                f = Array.FindIndex(Commands, s => { return s.Equals("-t", StringComparison.OrdinalIgnoreCase); });
                // A failed parse sets the temperature to 0.0, not the −12 °C default.
                if (f > 0 && (f + 1 < Commands.Length) && (!double.TryParse(Commands[f + 1], out outerTemperature)))
                {
                    Console.Error.WriteLine("DalvaNex: Warning. Invalid temperature: " + Commands[f + 1]);
                }
                int nf =  Operations.GridOpCapacityCalculation(grid, wp, log, timeStamp, new Temperature() { Celsius = outerTemperature}, 0.0);

            }
            else
            {
                // Without "-w", a basic capacity calculation runs, still writing to the log if one
                // was given.
                grid.BasicCapacityCalculation(log);
            }
            if (log != null)
            {
                log.Close();
            }

            f = Array.FindIndex(Commands, s => { return s.Equals("-s1", StringComparison.OrdinalIgnoreCase); });
            // With "-s1", only results are saved, to the "-o" path with its extension changed to
            // "xml". Without "-o", nothing is written.
            if (f > 0)
            {
                f = Array.FindIndex(Commands, s => { return s.Equals("-o", StringComparison.OrdinalIgnoreCase); });
                if (f <0 || (f+1)>=Commands.Length)
                {
                    Console.Error.WriteLine("DalvaNex: Warning. No output produced from " + filename);
                    return;
                }
                filename = Commands[f + 1];
                filename = Path.ChangeExtension(filename, "xml");
                XMLExport.SaveGridResults(filename, wp.Timestamp, grid.SubGrids);

                return;
            }
            else
                f = Array.FindIndex(Commands, s => { return s.Equals("-o", StringComparison.OrdinalIgnoreCase); });
            // Without "-o", the input filename is passed to the export.
            if (f > 0 && (f + 1 < Commands.Length))
            {
                filename = Commands[f + 1];
            }
            new XMLExport(filename, grid, true);


        }

        /// <summary>
        /// Prints unhandled error from the UnhandledException event.
        /// </summary>
        static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            try
            {
                // The finally block below exits even if this cast or the dialog throws.
                Exception ex = (Exception)e.ExceptionObject;
                MessageBox.Show(string.Format(Properties.Messages.Program1,
                ex.Message, ex.StackTrace),
                Properties.Messages.Program3, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            finally
            {
                Application.Exit();
            }
        }

        /// <summary>
        /// Prints the error from the Application.ThreadException event.
        /// </summary>

        public static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            // Starting at Abort means a failure to show the dialog still exits. Retry and Ignore
            // both leave the message loop running.
            DialogResult result = DialogResult.Abort;
            try
            {
                result = MessageBox.Show(string.Format(Properties.Messages.Program4, e.Exception.Message,
                    e.Exception.StackTrace),
                    Properties.Messages.Program6, MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
            }
            finally
            {
                if (result == DialogResult.Abort)
                {
                    Application.Exit();
                }
            }

        }
    }
}
