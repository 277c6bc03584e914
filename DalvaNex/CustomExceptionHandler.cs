/*
 * Records an unhandled UI-thread exception, tells the user, and relaunches the program.
 * OnThreadException first writes the message and stack trace to a new text file through
 * LogException. It then shows a stop dialog, asks the message loop to close, and starts a fresh
 * copy of the executable.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace DalvaNex
{
    public class CustomExceptionHandler
    {
            public void OnThreadException( object sender, System.Threading.ThreadExceptionEventArgs t )
          {
             
            // Logging runs before the dialog, so the file is written even if the user never
            // dismisses the dialog.
            this.LogException( t.Exception );

              MessageBox.Show( Properties.Messages.Program7, DalvaNex.Properties.Messages.Program8, MessageBoxButtons.OK, MessageBoxIcon.Stop );
              // Exit only asks the message loops to close and then returns, so the Process.Start
              // call below still runs, and a second instance starts while this one shuts down.
              Application.Exit();
            // after event we restart the app
            System.Diagnostics.Process.Start( Application.ExecutablePath );

          }


        // writes the exception into a text file

        protected void LogException( Exception ex )
        {
            DateTime dt = DateTime.Now;
            // The localized template receives the message as {0} and the stack trace as {1}.
            string s = string.Format(Properties.Messages.Program9, 
                                       ex.Message, ex.StackTrace);

            // The name is built from the local time's components without zero padding. The
            // relative path puts the file in the current working directory.
            string logFileName = "Log-" + dt.Year.ToString() + dt.Month.ToString() + dt.Day.ToString() 
                                 + "-" + dt.Hour + dt.Minute + dt.Second + ".txt";
              
              StreamWriter log = null;
              try
              {
                  // Passing false overwrites any file of the same name instead of appending to it.
                  log = new StreamWriter(logFileName, false);
                  log.Write(s);
              }
              catch (Exception e)
              {
                  // A failure to write the log is shown to the user instead of being thrown again
                  // from inside the exception handler.
                  MessageBox.Show(e.Message);
              }
              finally
              {
                  // The log stays null when the StreamWriter constructor throws, so this check
                  // keeps Close from raising a second exception.
                  if (log != null)
                  {
                      log.Close();
                  }
              }
        }
    }
}
