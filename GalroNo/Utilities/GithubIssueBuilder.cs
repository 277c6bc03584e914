/*
 * Builds GitHub new-issue URLs for bug reports, feature requests and questions, each pointing at
 * an issue-form template in one fixed repository. Every builder composes a Markdown body from
 * localized headings and the caller's text. It then packs the template name, a prefixed title, a
 * label, one query key per form input and the body into a URL-encoded query string, appended to
 * the address from GetBaseURL. The dialogs call these methods and open the result in a browser.
 */
using GalroNo.Properties;
using GalroNo.ViewModel;
using System.Text;
using System.Web;

namespace GalroNo.Utilities;

public class GithubIssueBuilder
{        
    /// <summary>
    /// Owner and Repo together form the repository path used by GetBaseURL.
    /// </summary>
    private const string Owner = "lanriren-dalvanex";
    private const string Repo = "dalvanex-issues";

    /// <summary>
    /// Template file names sent in the template query parameter; each builder uses one of them.
    /// </summary>
    private const string BugTemplate = "bug_report.yml";
    private const string FeatureTemplate = "feature-request.yml";
    private const string QuestionTemplate = "question.yml";

    public static string BuildReportBugUrl(
        string title,
        string description,
        string steps,
        string expected,
        string version = "",
        string environment = "",
        string company = "",
        string contact = "")
    {
        var baseUrl = GetBaseURL();

        // The body repeats every field under a localized heading with a blank line between
        // sections; a blank version, environment, company or contact becomes the not-complete
        // placeholder rather than an empty section.
        string body = new StringBuilder()
        .AppendLine(Resources.ISSUE_MD_DESCRIPTION)
        .AppendLine(description)
        .AppendLine()
        .AppendLine(Resources.ISSUE_MD_STEPS)
        .AppendLine(steps)
        .AppendLine()
        .AppendLine(Resources.ISSUE_MD_EXPECTED)
        .AppendLine(expected)
        .AppendLine()
        .AppendLine(Resources.ISSUE_MD_VERSION)
        .AppendLine(string.IsNullOrWhiteSpace(version) ? Resources.ISSUE_NOT_COMPLETE : version)
        .AppendLine()
        .AppendLine(Resources.ISSUE_MD_ENVIRONMENT)
        .AppendLine(string.IsNullOrWhiteSpace(environment) ? Resources.ISSUE_NOT_COMPLETE : environment)
        .AppendLine()
        .AppendLine(Resources.ISSUE_MD_COMPANY)
        .AppendLine(string.IsNullOrWhiteSpace(company) ? Resources.ISSUE_NOT_COMPLETE : company)
        .AppendLine()
        .AppendLine(Resources.ISSUE_MD_CONTACT)
        .AppendLine(string.IsNullOrWhiteSpace(contact) ? Resources.ISSUE_NOT_COMPLETE : contact)
        .ToString();

        // ParseQueryString on an empty string yields an empty collection whose ToString
        // URL-encodes keys and values and joins them with &, which the returned interpolation
        // relies on.
        var data = HttpUtility.ParseQueryString(string.Empty);

        data["template"] = BugTemplate;
        // For example, a title of Crash on save becomes [BUG] Crash on save, and the label is
        // always bug.
        data["title"] = $"[BUG] {title}";
        data["labels"] = "bug";

        // Each input also goes in its own query key holding the raw value, so a blank version is
        // sent here as an empty string while the body shows the placeholder.
        data["description"] = description;
        data["steps"] = steps;
        data["expected"] = expected;
        data["version"] = version;
        data["environment"] = environment;
        data["company"] = company;
        data["contact"] = contact;
        data["body"] = body;

        return $"{baseUrl}?{data}";
    }

    public static string BuildFeatureRequestUrl(
        string title,
        string description,
        string solution,
        string extra = "",
        string version = "",
        string environment = "",
        string company = "",
        string contact = "")
    {
        var baseUrl = GetBaseURL();

        // A blank extra value is shown as the none text, while a blank version, environment,
        // company or contact uses the not-complete text.
        string body = new StringBuilder()
        .AppendLine(Resources.ISSUE_MD_DESCRIPTION)
        .AppendLine(description)
        .AppendLine()
        .AppendLine(Resources.ISSUE_MD_SOLUTION)
        .AppendLine(solution)
        .AppendLine()
        .AppendLine(Resources.ISSUE_MD_EXTRA_INFO)
        .AppendLine(string.IsNullOrWhiteSpace(extra) ? Resources.ISSUE_NONE : extra)
        .AppendLine()
        .AppendLine(Resources.ISSUE_MD_VERSION)
        .AppendLine(string.IsNullOrWhiteSpace(version) ? Resources.ISSUE_NOT_COMPLETE : version)
        .AppendLine()
        .AppendLine(Resources.ISSUE_MD_ENVIRONMENT)
        .AppendLine(string.IsNullOrWhiteSpace(environment) ? Resources.ISSUE_NOT_COMPLETE : environment)
        .AppendLine()
        .AppendLine(Resources.ISSUE_MD_COMPANY)
        .AppendLine(string.IsNullOrWhiteSpace(company) ? Resources.ISSUE_NOT_COMPLETE : company)
        .AppendLine()
        .AppendLine(Resources.ISSUE_MD_CONTACT)
        .AppendLine(string.IsNullOrWhiteSpace(contact) ? Resources.ISSUE_NOT_COMPLETE : contact)
        .ToString();

        var data = HttpUtility.ParseQueryString(string.Empty);

        data["template"] = FeatureTemplate;
        data["title"] = $"[FEATURE] {title}";
        data["labels"] = "enhancement";
        // The description is sent under the key problem, whereas the bug report sends it under
        // description.
        data["problem"] = description;
        data["solution"] = solution;
        data["extra"] = extra;
        data["version"] = version;
        data["environment"] = environment;
        data["company"] = company;
        data["contact"] = contact;

        data["body"] = body;

        return $"{baseUrl}?{data}";
    }

    public static string BuildQuestionUrl(
        string title,
        string question,
        string context,
        string version = "",
        string environment = "",
        string company = "",
        string contact = "")
    {
        var baseUrl = GetBaseURL();

        // Unlike the other two bodies, the question body has no company section, although company
        // is still sent as its own query key.
        string body = new StringBuilder()
        .AppendLine(Resources.ISSUE_MD_QUESTION)
        .AppendLine(question)
        .AppendLine()
        .AppendLine(Resources.ISSUE_MD_CONTEXT)
        .AppendLine(context)
        .AppendLine()
        .AppendLine(Resources.ISSUE_MD_VERSION)
        .AppendLine(string.IsNullOrWhiteSpace(version) ? Resources.ISSUE_NOT_COMPLETE : version)
        .AppendLine()
        .AppendLine(Resources.ISSUE_MD_ENVIRONMENT)
        .AppendLine(string.IsNullOrWhiteSpace(environment) ? Resources.ISSUE_NOT_COMPLETE : environment)
        .AppendLine()
        .AppendLine(Resources.ISSUE_MD_CONTACT)
        .AppendLine(string.IsNullOrWhiteSpace(contact) ? Resources.ISSUE_NOT_COMPLETE : contact)
        .ToString();

        var data = HttpUtility.ParseQueryString(string.Empty);

        data["template"] = QuestionTemplate;
        data["title"] = $"[QUESTION] {title}";
        data["labels"] = "question";
        data["question"] = question;
        data["context"] = context;
        data["version"] = version;
        data["environment"] = environment;
        data["company"] = company;
        data["contact"] = contact;

        data["body"] = body;

        return $"{baseUrl}?{data}";
    }

    /// <summary>
    /// Returns the new-issue page address; each builder appends its query string after a question
    /// mark.
    /// </summary>
    private static string GetBaseURL()
    {
        return $"https://github.com/{Owner}/{Repo}/issues/new";
    }
}
