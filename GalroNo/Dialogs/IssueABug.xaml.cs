/*
 * Collects a bug report from the dialog's text boxes and opens it in the default browser as a
 * prefilled GitHub new-issue page. The submit handler first checks the required fields. It then
 * gathers the assembly version, the OS version and the licence's company name. It passes all of
 * this to GithubIssueBuilder.BuildReportBugUrl and hands the resulting URL to the shell.
 */
using GalroNo.ViewModel;
using System.Diagnostics;
using System.Reflection;
using System.Windows;

namespace GalroNo.Dialogs;

public partial class IssueABug : Window
{
    public IssueABug()
    {
        InitializeComponent();
    }

    private void BtnSubmit_Click(object sender, RoutedEventArgs e)
    {
        // Title and description must contain non-whitespace text, while steps and expected result
        // may be left empty.
        if (
            string.IsNullOrWhiteSpace(
                TxtTitle.Text)
            ||
            string.IsNullOrWhiteSpace(
                TxtDescription.Text))
        {
            MessageBox.Show(
                Properties.Resources.ISSUE_TITLE_DESC_REQUIRED);
            return;
        }

        var version =
            Assembly.GetExecutingAssembly().GetName().Version!.ToString();

        var environment =
            Environment.OSVersion.ToString();

        var company =
            MainWindowViewModel.License.CompanyName;

        var url =
            Utilities.GithubIssueBuilder.BuildReportBugUrl(
                title: TxtTitle.Text,
                description: TxtDescription.Text,
                steps: TxtSteps.Text,
                expected: TxtExpected.Text,
                version: version,
                environment: environment,
                company: company,
                contact: "");

        OpenBrowser(url);
    }

    private void OpenBrowser(string url)
    {
        Process.Start(new ProcessStartInfo
        {
            FileName = url,
            UseShellExecute = true
        });
    }
}
