using JavaSeed.Decompiler;
using Xunit;

namespace JavaSeed.Tests
{
    public class DecompilerTests
    {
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
            Assert.Equal("", decompiler.TextError);
        }

        [Fact]
        public void FileThatIsNotAClassFileGivesErrorText()
        {
            JavaDecompiler decompiler = Decompile("NotAClass.class", new JavaDecompilerOption());

            Assert.Contains("CAFEBABE", decompiler.TextError);
            Assert.DoesNotContain("{", decompiler.TextProgram);
        }
    }
}
