/*
 * Reads a list of annotations from a class file: a two-byte count, then for each annotation its
 * type, pair count and pairs, in the same order as CJadaAnnotation.readBytes. The emit methods
 * here write nothing.
 */
using System;
using System.IO;

using TorvaDor.Java.Decompiler.Type;
using TorvaDor.Java.DisAssembler.ClassFile.Attribute;
using TorvaDor.Java.Collections;
using TorvaDor.Java.IO;
using TorvaDor.IO;

namespace TorvaDor.Java.Decompiler.ClassFile.Attribute
{
	public class CJadaStParemeterAnnotations : CJavaStParemeterAnnotations
	{
		public CJadaStParemeterAnnotations () { }
		
		public void readBytes(CJadaConstantPool constantpool, BinaryReader br)
		{
			byte[] num_annotations_bytes = br.ReadBytes(2);
			// The count is big-endian, high byte first, so bytes 0x01 0x02 give 258.
			int num_annotations = (num_annotations_bytes[0] << 8) | num_annotations_bytes[1];
			this._num_annotations = num_annotations;
			int int_count = 0;
			// The do-while runs only when the count is positive, so a count of 0 reads no
			// annotation bytes.
			if (0 < num_annotations)
			{
				do
				{
					CJadaAnnotation annotation = new CJadaAnnotation();
					annotation.readBytesTypeIndex(br);
					annotation._type_index_type = constantpool.getValueType(annotation._type_index);
					annotation.readBytesNumElementValuePairs(br);
					if (annotation._num_element_value_pairs > 0)
					{
						annotation.readBytesElementValuePairs(constantpool, br);
					}
					this._annotations.Add(annotation);
					++int_count;
				}
				while (int_count < this._num_annotations);
			}
		}
		public override void emit (CTabbedWriter jw) {}
		public void emitJasmin(ISymboltable isymbol_tbl, CJavaWriter jw) {}
	}
}
