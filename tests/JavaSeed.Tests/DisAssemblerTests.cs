/*
 * Runs CJavaDisAssembler on class files from the test data, calling analyze on a path first and
 * emit second. emit writes a Jasmin-style listing through a CJasminWriter into memory, which is
 * read back as UTF-8 text and searched for expected lines. For a file that is not a class file,
 * the status and error of _classfile are checked instead.
 */
using System.IO;
using System.Text;
using TorvaDor.Java;
using TorvaDor.Java.DisAssembler;
using TorvaDor.Java.IO;
using Xunit;

namespace JavaSeed.Tests
{
    public class DisAssemblerTests
    {
        static string Disassemble(string name)
        {
            CJavaDisAssembler disassembler = new CJavaDisAssembler();
            disassembler.analyze(TestData.PathOf(name));
            // ToArray returns every byte written, whatever the stream's position.
            MemoryStream stream = new MemoryStream();
            disassembler.emit(new CJasminWriter(stream));
            return Encoding.UTF8.GetString(stream.ToArray());
        }

        [Fact]
        public void ClassFileBecomesJasminListing()
        {
            string listing = Disassemble("Basics.class");

            // Contains matches exactly, so the spacing inside each expected line, such as after
            // invokestatic, must match the listing.
            Assert.Contains(".class public Basics", listing);
            Assert.Contains(".super java/lang/Object", listing);
            Assert.Contains(".method public sum(I)I", listing);
            Assert.Contains("imul", listing);
            Assert.Contains("invokestatic     java/lang/Integer/parseInt(Ljava/lang/String;)I", listing);
            Assert.Contains(".catch java/lang/NumberFormatException", listing);
            Assert.Contains(".line 16", listing);
            Assert.Contains(".var 2 is total I", listing);
            Assert.Contains(".end method", listing);
        }

        [Fact]
        public void LongAndDoubleConstantsTakeTwoPoolSlots()
        {
            // A long or double pool entry uses two indexes; the entries after them must still resolve.
            string listing = Disassemble("Basics.class");

            // Each pool entry after a long or double constant resolves only if such entries are
            // counted as two slots; constant values are compared as text, with the long in hex.
            Assert.Contains(".field public final static BIG J = 0x11f71fb04cb", listing);
            Assert.Contains(".field public final static RATE D = 2.5", listing);
            Assert.Contains(".field private name Ljava/lang/String;", listing);
        }

        [Fact]
        public void FileWithoutMagicNumberGivesReadError()
        {
            CJavaDisAssembler disassembler = new CJavaDisAssembler();
            disassembler.analyze(TestData.PathOf("NotAClass.class"));

            // Status holds the error enum as an int, so the expected value is cast; the message
            // names the magic number that was expected.
            Assert.Equal((int)CJavaClassFileReadException.Errors.eUnknownMagic, disassembler._classfile.Status);
            Assert.Contains("CAFEBABE", disassembler._classfile.Error.ErrorMessage);
        }
    }
}
