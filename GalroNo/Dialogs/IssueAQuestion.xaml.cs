/*
 * Collects a question and opens it in the default browser as a prefilled GitHub new-issue page,
 * using the same validation and environment data as the bug and feature dialogs.
 */
using GalroNo.ViewModel;
using System.Diagnostics;
using System.Reflection;
using System.Windows;

namespace GalroNo.Dialogs;

public partial class IssueAQuestion : Window
{
    public IssueAQuestion()
    {
        InitializeComponent();
    }
    private void BtnSubmit_Click(object sender, RoutedEventArgs e)
    {
        if (
            string.IsNullOrWhiteSpace(
                TxtTitle.Text)
            ||
            string.IsNullOrWhiteSpace(
                TxtDescription.Text))
        {
            // An empty title or description stops the submission before any URL is built or
            // opened.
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

        // The description box supplies the question text; contact is always passed empty, so the
        // builder writes its not-complete placeholder in that body section.
        var url =
            Utilities.GithubIssueBuilder.BuildQuestionUrl(
                title: TxtTitle.Text,
                question: TxtDescription.Text,
                context: TxtContext.Text,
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
