using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using ObmeMex.Ui.Logic.ViewStates;
using Xunit;

namespace ObmeMex.Tests.UiLogic
{
    /// <summary>
    /// The view-state machine creates a screen's presenter under the factory's ViewState and then looks the screen's
    /// transitions up under the presenter's own ViewState property; the two names must be one value.
    /// </summary>
    public class ViewStateAliasTests
    {
        private static readonly string[] Factories =
            {
                "src/Views/Resolution240x320/ViewStateFactory.cs",
                "src/Views/Resolution480x640/ViewStateFactory.cs"
            };

        // found from this source file's own path, so that the test runs from any build folder
        private static string RepositoryRoot([CallerFilePath] string sourceFile = null)
        {
            var dir = new DirectoryInfo(Path.GetDirectoryName(sourceFile));
            // A null dir means no folder up to the root holds the solution file.
            while (dir != null && !File.Exists(Path.Combine(dir.FullName, "ObmeMex.sln")))
                dir = dir.Parent;
            Assert.NotNull(dir);
            return dir.FullName;
        }

        // presenter class -> the ViewState its property returns
        private static Dictionary<string, string> PresentersOwnStates(string root)
        {
            var result = new Dictionary<string, string>();
            var classRe = new Regex(@"class\s+(\w+Presenter)\s*:");
            // Takes the first ViewState member named after the property's opening brace and before
            // its first closing brace.
            var stateRe = new Regex(@"ViewState\s+ViewState\s*\{[^}]*?ViewState\.(\w+)", RegexOptions.Singleline);
            foreach (var file in Directory.GetFiles(Path.Combine(root, "src"), "*Presenter.cs", SearchOption.AllDirectories))
            {
                var text = File.ReadAllText(file);
                var cls = classRe.Match(text);
                var state = stateRe.Match(text);
                if (cls.Success && state.Success)
                    result[cls.Groups[1].Value] = state.Groups[1].Value;
            }
            return result;
        }

        [Fact]
        public void EveryScreenAFactoryCreates_ReportsTheStateItWasCreatedUnder()
        {
            var root = RepositoryRoot();
            var own = PresentersOwnStates(root);
            // The tempered part stops at the next case label, so a case that creates no presenter
            // is skipped rather than taking a later case's presenter.
            var caseRe = new Regex(@"case\s+ViewState\.(\w+)\s*:(?:(?!case\s+ViewState\.).)*?new\s+(\w+Presenter)\s*\(",
                                   RegexOptions.Singleline);
            var checkedScreens = 0;
            var wrong = new List<string>();
            foreach (var factory in Factories)
            {
                foreach (Match m in caseRe.Matches(File.ReadAllText(Path.Combine(root, factory))))
                {
                    string reported;
                    if (!own.TryGetValue(m.Groups[2].Value, out reported))
                        continue; // a presenter still to be written
                    checkedScreens++;
                    var created = (ViewState)Enum.Parse(typeof(ViewState), m.Groups[1].Value);
                    // Compared as enum values rather than names, so two names sharing one number
                    // pass; Enum.Parse throws on a name ViewState lacks.
                    if ((ViewState)Enum.Parse(typeof(ViewState), reported) != created)
                        wrong.Add(m.Groups[2].Value + ": " + reported + " != " + m.Groups[1].Value);
                }
            }

            // Without this, patterns matching nothing would leave wrong empty and the test passing
            // vacuously.
            Assert.True(checkedScreens > 100, "screens found: " + checkedScreens);
            Assert.Empty(wrong);
        }
    }
}
