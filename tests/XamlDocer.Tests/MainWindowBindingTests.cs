/*
 * Reads MainWindow.xaml from the source tree and checks that every plain binding names a public
 * property of MainWindowViewModel. Each named control is then checked for the exact binding on its
 * Command, Text, Content or IsEnabled attribute.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Xunit;

namespace XamlDocer.Tests
{
    public class MainWindowBindingTests
    {
        [Fact]
        public void EveryControlIsBoundToAViewModelProperty()
        {
            // Five levels up from the test output folder is expected to be the repository root.
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "..", "src", "XamlDocer", "MainWindow.xaml");
            string xaml = File.ReadAllText(path);
            // The pattern matches only a bare {Binding Name}; a binding with a converter or other
            // settings is skipped here.
            foreach (Match binding in Regex.Matches(xaml, @"\{Binding (\w+)\}"))
                Assert.NotNull(typeof(MainWindowViewModel).GetProperty(binding.Groups[1].Value));

            XNamespace x = "http://schemas.microsoft.com/winfx/2006/xaml";
            // Only elements with x:Name are kept, and ToDictionary throws if two elements share a
            // name.
            var elements = XDocument.Parse(xaml).Descendants().Where(e => e.Attribute(x + "Name") != null).ToDictionary(e => (string)e.Attribute(x + "Name"));
            // A control missing from the XAML throws a KeyNotFoundException instead of failing the
            // assertion.
            Action<string, string, string> bound = (name, attribute, property) => Assert.Equal("{Binding " + property + "}", (string)elements[name].Attribute(attribute));
            bound("menuitemFileExit", "Command", "MenuitemFileExit_Command");
            bound("menuitemQmarkHelp", "Command", "MenuitemQmarkHelp_Command");
            bound("menuitemQmarkAbout", "Command", "MenuitemQmarkAbout_Command");
            foreach (string part in new[] { "DllFile", "XmlFile" })
            {
                bound("button" + part, "Command", "Actionarea" + part + "_Command");
                bound("textblock" + part, "Text", part + "Path");
            }
            // All seven option buttons bind Content to a label property and Command to a matching
            // command, so a new option needs both.
            foreach (string option in new[] { "NonPublicTypes", "NonPublicProperties", "NonPublicMethods", "NonPublicFields", "NonPublicEvents", "ObjectInheritedMember", "MemberDetailPages" })
            {
                bound("button" + option, "Content", option + "Text");
                bound("button" + option, "Command", "Actionarea" + option + "_Command");
            }
            bound("buttonCompile", "Command", "ActionareaCompile_Command");
            bound("buttonCompile", "IsEnabled", "EnableCompile");
            bound("textboxCompile", "Text", "Output");
            bound("textblockStatus", "Text", "StatusText");
        }
    }
}
