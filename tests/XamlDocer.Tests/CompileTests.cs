/*
 * Runs the view model's compile command on a copy of the sample library and checks the HTML pages,
 * icons, status texts and option labels that result. Compile copies the DLL and its XML
 * documentation into a fresh folder, sets both paths and executes the command. The tests then
 * expect _index.html, members and images in that folder, which Page reads from. Parallel runs are
 * turned off for the whole test assembly, since several tests share process-wide state such as
 * DocerTree.Instance and the settings file that the view model's paths are saved to.
 */
using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace XamlDocer.Tests
{
    public class CompileTests
    {
        /// <summary>
        /// Copies the sample library's DLL and XML documentation into a new folder, points the
        /// view model at them and runs the compile command as the Start button does.
        /// </summary>
        internal static string Compile(MainWindowViewModel viewModel)
        {
            // A random name gives each call its own folder, so files from an earlier compile can't
            // satisfy a later assertion.
            string folder = Path.Combine(Path.GetTempPath(), "XamlDocerTest" + Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            // The sample library's build output is expected to sit beside the test binaries, in
            // AppDomain.CurrentDomain.BaseDirectory.
            foreach (string file in new[] { "SampleLibrary.dll", "SampleLibrary.xml" })
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file), Path.Combine(folder, file));
            // Both paths are set before Execute, because the command reads them when it runs; the
            // test expects the output to be written into the DLL's folder.
            viewModel.DllFilePath = Path.Combine(folder, "SampleLibrary.dll");
            viewModel.XmlFilePath = Path.Combine(folder, "SampleLibrary.xml");
            viewModel.ActionareaCompile_Command.Execute(null);
            return folder;
        }

        /// <summary>
        /// The name is the page's member key, such as "Demo.Math.Calculator.Add(Int32, Int32)",
        /// with parameter types unqualified and separated by ", ".
        /// </summary>
        private static string Page(string folder, string name)
        {
            return File.ReadAllText(Path.Combine(folder, "members", name + ".html"));
        }

        [Fact]
        public void CompileWritesIndexWelcomeTypeAndMemberPagesAndIconsWithTheDocumentationMerged()
        {
            var viewModel = new MainWindowViewModel();
            string folder = Compile(viewModel);

            // The index links to type pages through a relative path into the members folder.
            Assert.Contains("href=\"./members/Demo.Math.Calculator.html\"", File.ReadAllText(Path.Combine(folder, "_index.html")));
            Assert.Contains("SampleLibrary.dll", Page(folder, "welcome"));
            string typePage = Page(folder, "Demo.Math.Calculator");
            Assert.Contains("Adds numbers and keeps a running total.", typePage);
            Assert.Contains("Not thread safe.", typePage);
            Assert.Contains("Raised when the total passes", typePage);
            Assert.Contains("Raised when the total passes", Page(folder, "Demo.Math.Calculator.Overflow"));
            // Output must not report any documentation entry that found no matching node, so every
            // XML member met a reflected one.
            Assert.DoesNotContain("Unable to find", viewModel.Output);
            // Takes the text from the Constructors heading up to the Properties heading, so both
            // headings must exist and Constructors must come first; ScaleByFactor may appear only
            // after the Methods heading.
            int constructors = typePage.IndexOf("<h4>Constructors</h4>"), properties = typePage.IndexOf("<h4>Properties</h4>");
            Assert.DoesNotContain("ScaleByFactor(Int32)", typePage.Substring(constructors, properties - constructors));
            Assert.Contains("ScaleByFactor(Int32)", typePage.Substring(typePage.IndexOf("<h4>Methods</h4>")));
            Assert.Contains("Property: Total</font>", Page(folder, "Demo.Math.Calculator.Total"));
            Assert.Contains("Field: Limit</font>", Page(folder, "Demo.Math.Calculator.Limit"));
            Assert.Contains("Event: Overflow</font>", Page(folder, "Demo.Math.Calculator.Overflow"));
            string methodPage = Page(folder, "Demo.Math.Calculator.Add(Int32, Int32)");
            Assert.Contains("<b>Visibility:</b> public</p>", methodPage);
            // The namespace is printed before the type name, which is wrapped in a code span.
            Assert.Contains("<i>Demo.Math.<span class=\"code\">Calculator</span>", methodPage);
            // A parameter row has its name cell and its description cell separated by a single
            // "\n".
            Assert.Contains(">left</td>\n<td class=\"typemembercell\">The first number.</td>", methodPage);
            Assert.Contains("<b>Returns:</b> <span class=\"code\">The sum of both numbers.</span>", methodPage);
            Assert.Contains("The total passes the limit.", methodPage);
            // Reading the icon as text works because a GIF file starts with the ASCII header
            // "GIF89a".
            Assert.StartsWith("GIF89a", File.ReadAllText(Path.Combine(folder, "images", "class.gif")));
        }

        [Fact]
        public void CompileWithoutAFolderOrALoadableDllCancelsAndWritesNothing()
        {
            var viewModel = new MainWindowViewModel();
            // A bare file name has no folder, so no output path can be found and the compile stops
            // before writing.
            viewModel.DllFilePath = "SampleLibrary.dll";
            viewModel.ActionareaCompile_Command.Execute(null);

            Assert.Equal("Unable to determine output path. Canceled.", viewModel.StatusText);
            // This checks the current directory, where a relative output path would have put the
            // index.
            Assert.False(File.Exists("_index.html"));

            // A missing file and an XML file that is not an assembly both fail the load, and the
            // status text repeats the exact path given.
            foreach (string dll in new[] { "Missing.dll", "SampleLibrary.xml" })
            {
                viewModel.DllFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, dll);
                viewModel.ActionareaCompile_Command.Execute(null);
                Assert.Equal("Unable to load assembly '" + viewModel.DllFilePath + "'. Canceled.", viewModel.StatusText);
            }
            Assert.False(File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "_index.html")));
        }

        [Fact]
        public void OptionCommandsSwapTheirLabelsAndCompileFollowsThem()
        {
            var viewModel = new MainWindowViewModel();
            // Each option command is run once before compiling, and every label holds a "\n" that
            // splits it over two lines.
            viewModel.ActionareaMemberDetailPages_Command.Execute(null);
            viewModel.ActionareaNonPublicTypes_Command.Execute(null);
            viewModel.ActionareaObjectInheritedMember_Command.Execute(null);
            Assert.Equal("create member\ndetails page", viewModel.MemberDetailPagesText);
            Assert.Equal("show non-public\ntypes", viewModel.NonPublicTypesText);
            Assert.Equal("hide object\ninherited member", viewModel.ObjectInheritedMemberText);

            string folder = Compile(viewModel);

            string typePage = Page(folder, "Demo.Math.Calculator");
            // With the options swapped, the type page links to the method's own page in the same
            // folder.
            Assert.Contains("<a href=\"./Demo.Math.Calculator.Add(Int32, Int32).html\">", typePage);
            // Members inherited from object, such as Equals(Object), are left off the type page.
            Assert.DoesNotContain("Equals(Object)", typePage);
            // The internal class Scratch gets a page once the non-public types option has been
            // swapped.
            Assert.Contains("A helper that is not part of the public surface.", Page(folder, "Demo.Math.Scratch"));

            // Running a command a second time swaps its label back.
            viewModel.ActionareaMemberDetailPages_Command.Execute(null);
            Assert.Equal("skip member\ndetails page", viewModel.MemberDetailPagesText);
        }
    }
}
