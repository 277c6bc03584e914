/*
 * Abstract base for view models built on NotifyPropertyChanges, adding two static helpers for
 * derived classes: one closes an open CalculationResultDialog, the other reports the result of a
 * deletion in a message box.
 */
using Lanriren.MVVMExtensions.Observables;
using irenewpf.View;

namespace irenewpf.ViewModel
{
    public abstract class ViewModelBase : NotifyPropertyChanges
    {
        protected static void CloseResultWindowIfExist()
        {
            foreach (var item in System.Windows.Application.Current.Windows)
            {
                if (item is CalculationResultDialog crd)
                {
                    crd.Close();
                    // Stops at the first CalculationResultDialog found, so any further ones stay
                    // open.
                    break;
                }
            }
        }

        protected static void ShowDeletedMessage(int removed, int notRemoved)
        {
            // Nothing is shown when both counts are zero; otherwise the wording picks singular or
            // plural per count, e.g. removed 3 and notRemoved 1 gives "3: records verwijderd en 1
            // niet verwijderd omdat ze nog in gebruik zijn."
            if (removed == 0 && notRemoved == 0)
            {
                return;
            }
            else
            {
                if (notRemoved > 0)
                {
                    if (removed > 0)
                    {
                        System.Windows.MessageBox.Show($"{removed}: {(removed > 1 ? "records" : "record")} verwijderd en {notRemoved} niet verwijderd omdat ze nog in gebruik zijn.");
                    }
                    else
                    {
                        System.Windows.MessageBox.Show($"{notRemoved}: {(notRemoved > 1 ? "records" : "record")} niet verwijderd omdat ze nog in gebruik zijn.");
                    }
                }
                else
                {
                    System.Windows.MessageBox.Show($"{removed}: {(removed > 1 ? "records" : "record")} verwijderd.");
                }
            }
        }
    }
}
