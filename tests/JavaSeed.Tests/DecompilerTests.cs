using JavaSeed.Decompiler;
using Xunit;

namespace JavaSeed.Tests
{
    public class DecompilerTests
    {
        /// <summary>
        /// Option is assigned before the run so that it governs that run, and TestData.PathOf
        /// resolves the file name against the test data folder.
        /// </summary>
        static JavaDecompiler Decompile(string name, JavaDecompilerOption option)
        {
            JavaDecompiler decompiler = new JavaDecompiler();
            decompiler.Option = option;
            decompiler.Decompile(TestData.PathOf(name));
            return decompiler;
        }

        [Fact]
        public void ClassFileBecomesJavaSource()
        {
            JavaDecompiler decompiler = Decompile("Basics.class", new JavaDecompilerOption());
            string text = decompiler.TextProgram;

            Assert.StartsWith("// Decompiled by Java.Seed", text);
            Assert.Contains("public class Basics", text);
            Assert.Contains("public final static long BIG = 0x11f71fb04cbL;", text);
            Assert.Contains("return x * 2;", text);
            Assert.Contains("case 7: ", text);
            Assert.Contains("catch(NumberFormatException e)", text);
            Assert.Contains("while(n > 0)", text);
            Assert.Contains(" new String[]{", text);     // a nested initializer of another type
            // An empty error text shows that the whole file was read without any reported problem.
            Assert.Equal("", decompiler.TextError);
        }

        [Fact]
        public void ConstantsTakeTheTypeTheirUseNeeds()
        {
            // A char result keeps a char constant, also beside a call whose argument is a concatenation.
            Assert.Contains("return (!q ? Basics.first(\"b\" + s) : 'D');", Decompile("Basics.class", new JavaDecompilerOption()).TextProgram);

            // Without the variable table, a local passed as a byte argument is a byte.
            JavaDecompilerOption option = new JavaDecompilerOption();
            option.DebugLocalVariable = false;
            Assert.Contains("byte ch = 7;", Decompile("Basics.class", option).TextProgram);
        }

        [Fact]
        public void LocalClassKeepsItsNameAndItsConstructorCall()
        {
            // The leading tab places the declaration inside a method body, where the local class
            // appears under its simple name.
            Assert.Contains("\tCounter c = new ", Decompile("Basics.class", new JavaDecompilerOption()).TextProgram);

            // Counter() calls Counter(int), which takes the captured variable as one more argument.
            JavaDecompiler local = Decompile("Basics$1Counter.class", new JavaDecompilerOption());
            Assert.Contains("this(5);", local.TextProgram);
            Assert.Equal("", local.TextError);
        }

        [Fact]
        public void FileThatIsNotAClassFileGivesErrorText()
        {
            JavaDecompiler decompiler = Decompile("NotAClass.class", new JavaDecompilerOption());

            // CAFEBABE is the magic number every Java class file begins with, so a file lacking it
            // is rejected with that value in the message.
            Assert.Contains("CAFEBABE", decompiler.TextError);
            // No brace in the output means no class body was written for the rejected file.
            Assert.DoesNotContain("{", decompiler.TextProgram);
        }

        [Fact]
        public void GenericSignaturesBecomeJavaTypes()
        {
            // Type parameters with bounds, wildcards, nested type arguments, generic arrays and generic methods.
            string text = Decompile("Generics.class", new JavaDecompilerOption()).TextProgram;

            Assert.Contains("public abstract class Generics<E extends Exception>", text);
            Assert.Contains("implements Comparable<Generics<E>>", text);
            Assert.Contains("public Map<String, List<? super Integer>> table;", text);
            Assert.Contains("public List<? extends Number>[] lists;", text);
            Assert.Contains("public abstract <K, V extends K> Map<K, List<V>> group(K ", text);
            Assert.Contains("throws E;", text);
        }

        [Theory]
        [InlineData("OutputFullClass", "Basics.class", "private String name;", "private java.lang.String name;")]
        [InlineData("OutputFullImport", "Shapes.class", "import java.util.*;", null)]
        [InlineData("OutputUtf8Ansi", "Texts.class", "return \"こんにちは\";", "return \"\\u3053\\u3093\\u306b\\u3061\\u306f\";")]
        [InlineData("AddInfoCompilerVer", "Basics.class", null, "// Compiler Version : 51.0 (Java SE 7)")]
        [InlineData("AddInfoByteOpecode", "Basics.class", null, "//     0: aload_0")]
        [InlineData("AnaSynthetic", "Shapes.class", "return new Shape() {", null)]
        [InlineData("AnaStmtPatternMatch", "Basics.class", "return \"Basics \" + this.name", "(new StringBuilder()).append(\"Basics \")")]
        [InlineData("AttrInnerClass", "Shapes.class", "public class Square", null)]
        [InlineData("AttrSignature", "Shapes.class", "public class Shapes<T extends Comparable<T>>", "private final List items;")]
        [InlineData("AttrAnnotations", "Shapes.class", "@Deprecated", null)]
        [InlineData("AttrUnknown", "Basics.class", "// Unknown Attribute : StackMapTable", null)]
        [InlineData("OutputRenameOn", "Renamed.class", "int dummy_if;", "int if;")]
        [InlineData("DebugLocalVariable", "Basics.class", "int total = 0;", "public int sum(int i)")]
        public void EachOptionChangesTheOutputAsNamed(string option, string name, string whenDefault, string whenToggled)
        {
            JavaDecompilerOption toggled = new JavaDecompilerOption();
            System.Reflection.PropertyInfo property = typeof(JavaDecompilerOption).GetProperty(option);
            // Only this one option differs from its default, so any change in the output comes
            // from it alone.
            property.SetValue(toggled, !(bool)property.GetValue(toggled));

            string byDefault = Decompile(name, new JavaDecompilerOption()).TextProgram;
            string byToggled = Decompile(name, toggled).TextProgram;

            foreach (string text in new string[] { whenDefault, whenToggled })
            {
                // A null column means nothing is checked for that side. Each snippet must show up
                // in exactly one of the two outputs: for the OutputFullImport row, "import
                // java.util.*;" must be in the default text and absent once OutputFullImport is
                // flipped.
                if (text == null) continue;
                Assert.Equal(text == whenDefault, byDefault.Contains(text));
                Assert.Equal(text == whenToggled, byToggled.Contains(text));
            }
        }
    }
}
