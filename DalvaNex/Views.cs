/*
 * Opens the manual and the log file in their associated programs, and shows the options dialog and
 * two check windows owned by a given form.
 */
namespace DalvaNex
{
  using System;
  using System.Windows.Forms;

  public static class Views
  {
    static public void ShowManual()
    {
      string infile = Directories.Instance.Manual;
      // If no manual path is configured, it falls back to the manual folder next to the
      // executable, with a file name that includes the configured language.
      if (infile.Length < 1)
      {
        DalvaNex.Properties.Settings set = DalvaNex.Properties.Settings.Default;
        infile = System.IO.Path.GetDirectoryName(Application.ExecutablePath) + "\\manual\\" + string.Format("Manual DalvaNex - {0}.pdf", set.Language);
      }
      try
      {
        // A Win32Exception from Process.Start, such as a missing file or no associated program, is
        // reported to the user with the path instead of being thrown.
        System.Diagnostics.Process.Start(infile);
      }
      catch (System.ComponentModel.Win32Exception)
      {
        MessageBox.Show(String.Format(DalvaNex.Properties.Messages.Form019, infile));
      }
    }
    static public void ShowLogFile()
    {
        string infile = Directories.Instance.LogDir;
        DalvaNex.Properties.Settings set = DalvaNex.Properties.Settings.Default;
        infile = infile + @"\" + set.Logfilename;  
        try
        {
            System.Diagnostics.Process.Start(infile);
        }
        catch (System.ComponentModel.Win32Exception)
        {
            MessageBox.Show(String.Format(DalvaNex.Properties.Messages.Form110, infile));
        }

    }
    static public void ShowOptions(Form owner)
    {
      using (OptionsForm newfrm = new OptionsForm(ViewInterface.MyGrid))
      {
        newfrm.Owner = owner;
        // Cancelling the options dialog reloads the saved settings, which discards any changes the
        // form made in memory.
        if (newfrm.ShowDialog() == DialogResult.Cancel)
          DalvaNex.Properties.Settings.Default.Reload();
      }
    }
    /// <summary>
    /// One window instance is created along with the class, reused by every call, and shown
    /// modeless.
    /// </summary>
    static frmNetControle MyNetControle = new frmNetControle();
    static public void ShowNetControle(Form owner)
    {
      MyNetControle.Owner = owner;
      MyNetControle.Show();
    }
    static frmResultaatControle MyResultaatControle = new frmResultaatControle();
    static public void ShowResultaatControle(Form owner)
    {
      MyResultaatControle.Owner = owner;
      MyResultaatControle.Show();
    }
  }
}
