/*
 * Reads one class file with analyze and writes it as a listing with emit, so analyze must run
 * first. The listing starts with ";" header lines and two blank lines, followed by the class body.
 * emit flushes and closes the writer. A class file whose Status is nonzero gets only an error
 * message on standard error.
 */
using System;
using System.IO;
using TorvaDor.Java.IO;
using TorvaDor.Java.DisAssembler.ClassFile;

namespace TorvaDor.Java.DisAssembler
{
	public class CJavaDisAssembler
	{
		/// <summary>
		/// Set by analyze; emit dereferences it, so calling emit first throws
		/// NullReferenceException.
		/// </summary>
		public CJavaClassFile _classfile;

		public CJavaDisAssembler()
		{
		}//end of CJavaDisAssembler()

        public
            virtual
            void
            emit(CJasminWriter jw)
        {
            CJavaClassFile cf = _classfile;
            // Status 0 means the read succeeded; otherwise the stored error is reported, or a read
            // exception built with code 2000 when none was stored.
            if (cf.Status == 0)
            {
                TextWriter tw = (TextWriter)jw;
                // A null header value, such as a null Comment, is caught here so the class body is
                // still written.
                try
                {
                    tw.WriteLine("; Disassembled by {0} {1}", CJavaDisAssemblerOption.Version, CJavaDisAssemblerOption.Copyright);
                    if (CJavaDisAssemblerOption.Comment.CompareTo("") != 0)
                    {
                        tw.WriteLine("; {0}", CJavaDisAssemblerOption.Comment);
                    }
                    tw.WriteLine("; Disassembled : {0}", _classfile.toStringOfThisName(0));
                }
                catch (NullReferenceException)
                {
                }
                tw.WriteLine("");
                tw.WriteLine("");

                try
                {
                    _classfile.emit(jw);
                }
                catch (CJavaClassFileException cfe)
                {
                    // A constant-pool index that does not resolve ends the listing here.
                    Console.Error.WriteLine(cfe.Message);
                }

                jw.Flush();
                // The writer is closed here, so each writer serves a single emit call.
                jw.Close();
            }
            else
            {
                CJavaClassFileException cfre = cf.Error;
                if (cfre != null)
                {
                    Console.Error.WriteLine(cfre.Message);
                }
                else
                {
                    CJavaClassFileReadException cfre2 = new CJavaClassFileReadException(2000);
                    Console.Error.WriteLine(cfre2.Message);
                }
            }
        }

        public
        void
        analyze( String path )
        {
            try
            {
				CJavaClassFile cf = new CJavaClassFile();
                // Stored before reading, so emit can still inspect Status when readBytes fails; a
                // NullReferenceException is logged with the path, and other exceptions propagate.
                _classfile = cf;
                cf.readBytes( path );
            }
            catch( NullReferenceException null_ref )
            {
                CJavaDebugger.WriteLine( null_ref );
                CJavaDebugger.WriteLine( path );
            }
        }
	}//end of class CJavaDisAssembler
}
