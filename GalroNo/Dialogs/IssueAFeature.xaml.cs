/*
 * Collects a feature request and opens it in the default browser as a prefilled GitHub new-issue
 * page. After checking that title and description are filled in, the submit handler adds the
 * assembly version, OS version and licence company name. It then builds the URL with
 * GithubIssueBuilder.BuildFeatureRequestUrl and launches it through the shell.
 */
using GalroNo.ViewModel;
using System.Diagnostics;
using System.Reflection;
using System.Windows;

namespace GalroNo.Dialogs;

public partial class IssueAFeature : Window
{
    public IssueAFeature()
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
            Utilities.GithubIssueBuilder.BuildFeatureRequestUrl(
                title: TxtTitle.Text,
                description: TxtDescription.Text,
                solution: TxtSolution.Text,
                extra: TxtExtra.Text,
                version: version,
                environment: environment,
                company: company,
                contact: "");

        OpenBrowser(url);
    }

    private void OpenBrowser(string url)
    {
        // UseShellExecute lets the operating system open the URL with its registered browser
        // instead of treating it as an executable path.
        Process.Start(new ProcessStartInfo
        {
            FileName = url,
            UseShellExecute = true
        });
    }
}
