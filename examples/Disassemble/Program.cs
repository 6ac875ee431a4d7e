using System;
using TorvaDor.Java.IO;
using TorvaDor.Java.DisAssembler;

/// <summary>
/// Prints the Jasmin listing of the class file named on the command line.
/// A file the reader cannot read gives the reader's error message and exit code 1.
/// </summary>
class Program
{
	static int Main(string[] args)
	{
		if (args.Length != 1)
		{
			Console.Error.WriteLine("usage: Disassemble <file.class>");
			return 2;
		}
		CJavaDisAssembler disassembler = new CJavaDisAssembler();
		disassembler.analyze(args[0]);
		if (disassembler._classfile.Status != 0)
		{
			Console.Error.WriteLine(disassembler._classfile.Error.ErrorMessage);
			return 1;
		}
		disassembler.emit(new CJasminWriter(Console.OpenStandardOutput()));
		return 0;
	}
}
