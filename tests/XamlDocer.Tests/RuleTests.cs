/*
 * Checks how DocerTree finds and creates nodes beneath an assembly root, how member keys from
 * reflection and from XML ids are brought to one form, and how FormatText and ExtractCode turn
 * documentation text into HTML.
 */
using Xunit;

namespace XamlDocer.Tests
{
    public class RuleTests
    {
        [Fact]
        public void TreeFindsAndCreatesNodesThroughTheAssemblyRoot()
        {
            var tree = new DocerTree();
            // The assembly root is named by the DLL file name, dots included; creating a type
            // under it also creates the namespace nodes "Demo" and "Math".
            DocerNode assembly = tree.FindOrCreateAssemblyDocerNode("Sample.Library.dll");
            DocerNode type = assembly.FindOrCreateTypeDocerNode("Demo.Math.Calculator");

            // A second call for the same name returns the existing root and adds no second one.
            Assert.Same(assembly, tree.FindOrCreateAssemblyDocerNode("Sample.Library.dll"));
            Assert.Single(tree.RootNodes);
            Assert.Equal(DocerNodeType.Namespace, assembly.ChildTypes[0].NodeType);
            Assert.Equal(DocerNodeType.Type, type.NodeType);
            // Lookups for namespaces and types through the tree reach beneath the assembly root,
            // because Assembly shares Unknown's value.
            Assert.Same(type, tree.FindDocerNode("Demo.Math.Calculator", DocerNodeType.Type));
            Assert.Same(type, tree.FindOrCreateDocerNode("Demo.Math.Calculator", DocerNodeType.Type));
            Assert.Same(assembly.ChildTypes[0], tree.FindDocerNode("Demo", DocerNodeType.Namespace));
            // A failed lookup creates nothing, so the tree still has a single root.
            Assert.Null(tree.FindDocerNode("Demo.Physics.Engine", DocerNodeType.Type));
            Assert.Single(tree.RootNodes);
            // "Demo.MathDemo.Calc" starts with the same letters as the "Demo.Math" namespace but
            // must get its own "MathDemo" node; its FullName carries the assembly name as a
            // prefix.
            DocerNode repeated = assembly.FindOrCreateTypeDocerNode("Demo.MathDemo.Calc");
            Assert.Equal("Sample.Library.dll.Demo.MathDemo.Calc", repeated.FullName);
            Assert.Same(repeated, tree.FindDocerNode("Demo.MathDemo.Calc", DocerNodeType.Type));
            // Without an assembly root, the type node becomes a root of its own and its FullName
            // has no prefix.
            var plainTree = new DocerTree();
            DocerNode plain = plainTree.FindOrCreateDocerNode("Demo.MathDemo.Calc", DocerNodeType.Type);
            Assert.Equal("Demo.MathDemo.Calc", plain.FullName);
            Assert.Same(plain, plainTree.FindOrCreateDocerNode("Demo.MathDemo.Calc", DocerNodeType.Type));
            Assert.Same(plain, plainTree.FindDocerNode("Demo.MathDemo.Calc", DocerNodeType.Type));

            // A member created through the tree ends up in its type node's MethodMember list.
            TypeMemberDocerNode method = tree.FindOrCreateTypeMemberDocerNode("Demo.Math.Calculator.Add(Int32, Int32)", TypeMemberDocerNodeType.Method);
            Assert.Same(method, type.MethodMember[0]);
            Assert.Same(method, tree.FindTypeMemberDocerNode("Demo.Math.Calculator.Add(Int32, Int32)", TypeMemberDocerNodeType.Method));
            // Lookup also matches on member kind, so the same key asked for as a property finds
            // nothing.
            Assert.Null(tree.FindTypeMemberDocerNode("Demo.Math.Calculator.Add(Int32, Int32)", TypeMemberDocerNodeType.Property));
            Assert.Null(tree.FindTypeMemberDocerNode("Demo.Math.Ghost.Add(Int32, Int32)", TypeMemberDocerNodeType.Method));
        }

        [Fact]
        public void MemberKeysFromReflectionAndFromXmlIdsMeet()
        {
            // Reflection gives "Void .ctor(System.Int32&, System.String)" and "Int32 Add(Int32, Int32)";
            // the XML file gives "M:...#ctor(System.Int32@,System.String)" and "M:...Add(System.Int32,System.Int32)".
            string reflected = TypeMemberDocerNode.ToDisplayFriendlyName(TypeMemberDocerNode.UnqualifyParameters(".ctor(Int32&, String)", true).Replace(".ctor", "#ctor"), true).Replace("&", " ByRef");
            // Worked example: "Demo.Calc.#ctor(Int32@,String)" becomes "Demo.Calc.#ctor(Int32
            // ByRef, String)", with "@" turned into " ByRef" and "," into ", ", which is the same
            // key as the reflected constructor.
            string documented = TypeMemberDocerNode.ToDisplayFriendlyName(TypeMemberDocerNode.UnqualifyParameters("Demo.Calc.#ctor(Int32@,String)", true), true);
            Assert.Equal("#ctor(Int32 ByRef, String)", reflected);
            Assert.Equal("Demo.Calc." + reflected, documented);

            Assert.Equal("Add(Int32, Int32)", TypeMemberDocerNode.ToDisplayFriendlyName(TypeMemberDocerNode.UnqualifyParameters("Add(Int32, Int32)", true), true));
            Assert.Equal("Demo.Calc.Add(Int32, Int32)", TypeMemberDocerNode.ToDisplayFriendlyName(TypeMemberDocerNode.UnqualifyParameters("Demo.Calc.Add(Int32,Int32)", true), true));
            // A method id with no parameter list gets "()", so parameterless methods match the
            // reflected form.
            Assert.Equal("Demo.Calc.Reset()", TypeMemberDocerNode.UnqualifyParameters("Demo.Calc.Reset", true));
            // Namespace qualifiers are stripped inside generic braces too, at every level of
            // nesting.
            Assert.Equal("Sum(List{Int32})", TypeMemberDocerNode.UnqualifyParameters("Sum(Collections.Generic.List{System.Int32})", true));
            Assert.Equal("Sum(List{List{Int32}})", TypeMemberDocerNode.UnqualifyParameters("Sum(System.Collections.Generic.List{System.Collections.Generic.List{System.Int32}})", true));
            // "+", the separator of nested types in reflected names, becomes ".".
            Assert.Equal("Outer.Inner.Reset()", TypeMemberDocerNode.ToDisplayFriendlyName("Outer+Inner.Reset", true));
            Assert.Equal("Overflow", TypeMemberDocerNode.ToDisplayFriendlyName("Overflow", false));
            // Only a member named exactly Item gets indexer brackets; AddItem keeps its
            // parentheses.
            Assert.Equal("Calc.Item[Int32]", TypeMemberDocerNode.ToDisplayFriendlyName("Calc.Item(Int32)", true));
            Assert.Equal("Calc.AddItem(Int32)", TypeMemberDocerNode.ToDisplayFriendlyName("Calc.AddItem(Int32)", true));
            // With the type name given, "#ctor" becomes the type name and "Int32@" becomes "ref
            // Int32".
            Assert.Equal("Calc.Calc(ref Int32, String)", TypeMemberDocerNode.CalculateDisplayFriendlyName("Calc.#ctor(Int32@,String)", "Calc", false));
        }

        [Fact]
        public void FormatTextLinksKnownCrefsAndMarksUnknownOnesAsCode()
        {
            // FormatText looks up crefs in the shared DocerTree.Instance, so it is cleared and
            // refilled with only the nodes this test needs.
            DocerTree.Instance.Clear();
            DocerNode assembly = DocerTree.Instance.FindOrCreateAssemblyDocerNode("Sample.dll");
            assembly.FindOrCreateTypeDocerNode("Demo.Calc").FindOrCreateTypeMember("Overflow", TypeMemberDocerNodeType.Event);
            var viewModel = new MainWindowViewModel();

            // A cref to a known node becomes a relative link to its page, and <c> becomes a code
            // span.
            Assert.Equal("See <a href=\"./Demo.Calc.html\">Demo.Calc</a> and <span class=\"code\">x</span>.",
                viewModel.FormatText("See <see cref=\"T:Demo.Calc\" /> and <c>x</c>."));
            Assert.Equal("On <a href=\"./Demo.Calc.Overflow.html\">Demo.Calc.Overflow</a>.", viewModel.FormatText("On <see cref=\"E:Demo.Calc.Overflow\" />."));
            // A cref to a type not in the tree is shown as a code span holding the name without
            // its "T:" prefix.
            Assert.Equal("Uses <span class=\"code\">System.String</span>.", viewModel.FormatText("Uses <see cref=\"T:System.String\" />."));
        }

        [Fact]
        public void ExtractCodeTakesTheFirstBlockOutAndKeepsItsIndent()
        {
            var viewModel = new MainWindowViewModel();
            string text = "Call it:<code>\n    int a = 1;\n      Run(a);\n</code>";

            // The four-space indent shared by both lines is dropped, the second line's two extra
            // spaces come out as "&nbsp; ", and the lines are joined without a line break.
            Assert.Equal("int a = 1;&nbsp; Run(a);", viewModel.ExtractCode(ref text));
            // The code block and its tags are removed from the text, which is passed by ref.
            Assert.Equal("Call it:", text);
            string oneLine = "Call it:<code>Run(a);</code>";
            Assert.Equal("Run(a);", viewModel.ExtractCode(ref oneLine));
            Assert.Equal("Call it:", oneLine);
            string prose = "No code.";
            // Text with no code block gives "" and stays as it was.
            Assert.Equal("", viewModel.ExtractCode(ref prose));
            Assert.Equal("No code.", prose);
        }
    }
}
