/*
 * Base for view models with property-change notification, offering two static helpers that work
 * through the WPF Application object and a virtual clean-up hook that does nothing by default.
 */
using System.Windows;
using GalroNo.View;
using ZaldeRex;

namespace GalroNo.ViewModel;

public abstract class ViewModelBase : NotifyPropertyChanges
{
    /// <summary>
    /// Closes the calculation result window if it exists. This method doesn't close other windows, for instance
    /// a setting form.
    /// </summary>
    internal static void CloseResultWindowIfExist()
    {
        foreach (Window win in Application.Current.Windows)
        {
            // Only the first calculation result dialog found is closed; the loop stops after it.
            if (win is CalculationResultDialog crDlg)
            {
                win.Close();
                break;
            }
        }
    }

    protected static void ShowDeletedMessage(int removed, int notRemoved)
    {
        if (removed == 0 && notRemoved == 0)
            return;

        // Picks one of three messages: both counts, only not removed, or only removed; removed 3
        // and notRemoved 1 gives "3: records verwijderd en 1 niet verwijderd…", and "record" is
        // used for a count of 1.
        if (notRemoved > 0)
        {
            if (removed > 0)
                MessageBox.Show(Application.Current.MainWindow, $"{removed}: {(removed > 1 ? "records" : "record")} verwijderd en {notRemoved} niet verwijderd omdat ze nog in gebruik zijn.");
            else
                MessageBox.Show(Application.Current.MainWindow, $"{notRemoved}: {(notRemoved > 1 ? "records" : "record")} niet verwijderd omdat ze nog in gebruik zijn.");
        }
        else
            MessageBox.Show(Application.Current.MainWindow, $"{removed}: {(removed > 1 ? "records" : "record")} verwijderd.");
    }

    public virtual void CleanUpBeforeDestruction()
    {
    }
}
