/*
 * Checks the main program's embedded resources from two sides. The first test creates each
 * non-abstract Form that has its own .resources. It uses the constructor with the fewest
 * parameters, or, when that fails outside InitializeComponent, runs InitializeComponent alone on
 * an uninitialized instance, and then checks the form's title and layout. The other tests scan the
 * program's .cs sources, found by walking up to the solution folder. They check that each Messages
 * key read there has a value and that a key used as a format string takes every argument passed
 * with it. They also check that the file dialog filters have the number of pairs the save and open
 * code counts on.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DalvaNex;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The program's resources: every form whose Designer reads a .resx gets its layout from it,
    /// and every message the code reads has a value that fits the call that formats it.
    /// </summary>
    public class ResourcesTests
    {
        /// <summary>
        /// The assembly of Grid; both its forms and its Messages resources are under test.
        /// </summary>
        static readonly Assembly Program = typeof(Grid).Assembly;

        static ResourceManager Messages
        {
            // GetString on this manager looks in the current UI culture and falls back to the
            // neutral resources.
            get { return new ResourceManager("DalvaNex.Properties.Messages", Program); }
        }

        static string ProgramFolder()
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            // Walks up from the test binaries until a folder holds DalvaNex.sln; the program's
            // sources are taken from that folder's DalvaNex subfolder.
            while (dir != null && !File.Exists(Path.Combine(dir.FullName, "DalvaNex.sln")))
                dir = dir.Parent;
            // When the walk passes the root without finding the solution, dir is null and the test
            // fails here.
            Assert.NotNull(dir);
            return Path.Combine(dir.FullName, "DalvaNex");
        }

        /// <summary>The top-level arguments of the call whose '(' is at <paramref name="open"/>.</summary>
        static List<string> Arguments(string s, int open)
        {
            // Scanning starts at the '(' itself, so that bracket brings depth to 1. Commas split
            // arguments only at depth 1, so commas inside nested calls, indexers or initializers
            // stay in their argument: for Format(a, f(b, c)) the result is "a" and "f(b, c)".
            var args = new List<string>();
            int depth = 0, start = open + 1;
            char quote = '\0';
            for (int i = open; i < s.Length; i++)
            {
                char c = s[i];
                // Inside a string or char literal no bracket or comma counts; in a double-quoted
                // string a backslash skips the next character, so \" does not end it.
                if (quote != '\0')
                {
                    if (c == '\\' && quote == '"') i++;
                    else if (c == quote) quote = '\0';
                }
                else if (c == '"' || c == '\'') quote = c;
                else if (c == '(' || c == '[' || c == '{') depth++;
                else if (c == ')' || c == ']' || c == '}')
                {
                    // The bracket that brings depth back to 0 closes the call, ends the last
                    // argument and returns at once.
                    if (--depth == 0) { args.Add(s.Substring(start, i - start).Trim()); return args; }
                }
                else if (c == ',' && depth == 1) { args.Add(s.Substring(start, i - start).Trim()); start = i + 1; }
            }
            // If the text ends before the call closes, only the arguments already ended by a comma
            // are returned.
            return args;
        }

        [Fact]
        public void EveryFormWithAResxBuildsItsLayoutFromIt()
        {
            // A Designer .resx compiles to a resource named after the form's full type name, so
            // this keeps only forms that have one.
            var forms = Program.GetTypes()
                .Where(t => typeof(Form).IsAssignableFrom(t) && !t.IsAbstract
                            && Program.GetManifestResourceInfo(t.FullName + ".resources") != null)
                .ToList();
            // A lower bound, so the test cannot pass on an empty or shrunken list of forms.
            Assert.True(forms.Count >= 29, forms.Count + " forms have a .resx");

            foreach (Type type in forms)
            {
                Form form = null;
                try
                {
                    // The way the program opens it; a constructor that needs a grid may fail after
                    // InitializeComponent, which is not what this test is about.
                    ConstructorInfo ctor = type.GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                        .OrderBy(c => c.GetParameters().Length).First();
                    // Value-type parameters get their default value and every other parameter gets
                    // null.
                    object[] args = ctor.GetParameters()
                        .Select(p => p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType) : null).ToArray();
                    form = (Form)ctor.Invoke(args);
                }
                catch (TargetInvocationException ex)
                {
                    Exception inner = ex.InnerException;
                    // The first line of the inner stack trace tells where the fault was thrown.
                    string top = inner.StackTrace.Split('\n')[0];
                    // what a missing or mistyped resource gives: no .resources, a value the Designer
                    // unboxes or casts, or a value ApplyResources cannot set
                    bool resource = inner is MissingManifestResourceException
                        || ((inner is NullReferenceException || inner is InvalidCastException)
                            && (top.Contains("InitializeComponent") || top.Contains("ApplyErrorLayout")))
                        || inner.StackTrace.Contains("ApplyResources");
                    // A fault that points to a resource fails the test, and the message shows the
                    // inner exception.
                    Assert.False(resource, type.Name + ": " + inner);
                    // Other faults of a Designer (Mono's empty charting assembly, its BindingSource
                    // sorting before EndInit) are no resource matter.
                    if (inner.StackTrace.Contains("InitializeComponent")) continue;
                    // run the Designer part alone
                    form = (Form)FormatterServices.GetUninitializedObject(type);
                    // GetUninitializedObject runs no constructor. Form's own parameterless
                    // constructor is therefore invoked on the object to set up the base class, and
                    // the derived constructor's body is skipped.
                    typeof(Form).GetConstructor(Type.EmptyTypes).Invoke(form, null);
                    // Nothing catches exceptions from this call, so a fault in the Designer code
                    // fails the test here.
                    type.GetMethod("InitializeComponent", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, null);
                }
                using (form)
                {
                    // An empty Text counts as a missing title.
                    Assert.False(string.IsNullOrEmpty(form.Text), type.Name + " has no title");
                    // laid out: in no container do two undocked controls share the top-left corner
                    var containers = new Stack<Control>(new Control[] { form });
                    // A depth-first walk: children are pushed before a container is checked, so
                    // every nested control is visited, including those inside tab and split
                    // containers.
                    while (containers.Count > 0)
                    {
                        Control c = containers.Pop();
                        foreach (Control k in c.Controls) containers.Push(k);
                        if (c is TabControl || c is SplitContainer) continue;   // they place their own pages
                        // Only named, undocked controls count. Two of them both at Location 0,0 in
                        // one container fail the test, while a single one may sit there.
                        var atOrigin = c.Controls.Cast<Control>()
                            .Where(k => k.Name.Length > 0 && k.Dock == DockStyle.None && k.Location == Point.Empty).ToList();
                        Assert.True(atOrigin.Count <= 1, type.Name + "." + c.Name + ": " + string.Join(", ", atOrigin.Select(k => k.Name)) + " all at 0,0");
                        // and no label cuts its text short
                        foreach (Label label in c.Controls.OfType<Label>())
                            Assert.True(label.Width >= label.PreferredWidth, type.Name + "." + label.Name + ": '" + label.Text + "' cut short");
                    }
                }
            }
        }

        [Fact]
        public void EveryMessageTheCodeReadsHasAValueWithThePlaceholdersOfItsCall()
        {
            ResourceManager messages = Messages;
            // Calls that may take a Messages key as their format: string.Format, String.Format and
            // any .Write or .WriteLine.
            var call = new Regex(@"(?:[Ss]tring\.Format|\.WriteLine|\.Write)\s*\(");
            // Matches only an argument that is a Messages or Message member as a whole, with any
            // qualifier before it; X.Messages.Name captures Name.
            var key = new Regex(@"^(?:\w+\.)*Messages?\.(\w+)$");
            int formatted = 0;
            foreach (string file in Directory.GetFiles(ProgramFolder(), "*.cs", SearchOption.AllDirectories))
            {
                if (file.Contains(Path.DirectorySeparatorChar + "Properties" + Path.DirectorySeparatorChar)) continue;
                string code = File.ReadAllText(file);
                foreach (Match m in Regex.Matches(code, @"\bMessages?\.(\w+)"))
                {
                    string name = m.Groups[1].Value;
                    // ResourceManager and Culture are members of the generated resource class, not
                    // message keys.
                    if (name == "ResourceManager" || name == "Culture") continue;
                    // GetString gives null for a key that has no value.
                    Assert.False(messages.GetString(name) == null, Path.GetFileName(file) + " reads " + name + ", which has no value");
                }
                foreach (Match m in call.Matches(code))
                {
                    // m.Index + m.Length - 1 is the position of the '(' that the call regex ends
                    // with.
                    List<string> args = Arguments(code, m.Index + m.Length - 1);
                    // A first argument naming a culture or format provider is skipped, so the key
                    // is looked for in the next one.
                    int first = args.Count > 1 && Regex.IsMatch(args[0], "Culture|Provider") ? 1 : 0;
                    Match k = args.Count > first ? key.Match(args[first]) : Match.Empty;
                    if (!k.Success) continue;
                    // n counts the values after the format string; Format(Messages.X, a, b) gives
                    // n = 2.
                    int n = args.Count - first - 1;
                    string value = messages.GetString(k.Groups[1].Value);
                    string where = Path.GetFileName(file) + ": " + k.Groups[1].Value + " \"" + value + "\" with " + n + " values";
                    // too many placeholders throw, too few leave a value out
                    string text = string.Format(value, Enumerable.Range(0, n).Select(i => (object)("<" + i + ">")).ToArray());
                    for (int i = 0; i < n; i++)
                        Assert.True(text.Contains("<" + i + ">"), where);
                    formatted++;
                }
            }
            // A floor on the count, so the test fails if the regexes stop matching.
            Assert.True(formatted > 250, formatted + " formatted messages found");
        }

        [Fact]
        public void SaveAsFiltersGiveTheIndicesTheSaveCodeExpects()
        {
            ResourceManager messages = Messages;
            // A filter string lists description and pattern pairs joined by '|', and this gives
            // the number of pairs; "Text|*.txt|All|*.*" gives 2.
            Func<string, int> pairs = name =>
            {
                string[] parts = messages.GetString(name).Split('|');
                // An odd number of parts or an empty part fails with the key's name.
                Assert.True(parts.Length % 2 == 0 && parts.All(p => p.Length > 0), name + " is not a filter");
                return parts.Length / 2;
            };
            // Form1.Files.cs SaveFileAs: 1-2 .irene, 3 template, 4-7 images, 8 PDF, 9 DXF
            Assert.Equal(new[] { 1, 1, 1, 4, 1, 1 },
                new[] { "FileDialog011", "FileDialog02", "FileDialog03", "FileDialog05", "FileDialog08", "FileDialog04" }.Select(pairs).ToArray());
            // Besides the pair counts, the DXF and PDF filters must end with their own pattern.
            Assert.EndsWith("*.dxf", messages.GetString("FileDialog04"));
            Assert.EndsWith("*.pdf", messages.GetString("FileDialog08"));
            // open: FilterIndex 2 is the .irene file, fence import picks the third filter
            Assert.Equal("*.irene", messages.GetString("Form009").Split('|')[3]);
            Assert.Equal("*.irene", messages.GetString("Form010").Split('|')[3]);
            // Between them, the two filters must contribute exactly two pairs.
            Assert.Equal(2, pairs("FileDialog10") + pairs("FileDialog01"));
            foreach (string name in new[] { "FileDialog013", "FileDialog06", "Form008" })
                Assert.Equal(1, pairs(name));
        }
    }
}
