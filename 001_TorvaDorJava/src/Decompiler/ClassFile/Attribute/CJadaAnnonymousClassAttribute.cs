/*
 * Gives an attribute the inner-class-instance identifier so that option checks keyed on that
 * identifier treat it as an inner-class attribute.
 */
using TorvaDor.Java.DisAssembler.ClassFile.Attribute;
using TorvaDor.Java.DisAssembler.ClassFile;
using TorvaDor.Java.Decompiler.Type;

namespace TorvaDor.Java.Decompiler.ClassFile.Attribute
{
	public class CJadaAnnonymousClassAttribute : CJavaAttribute
	{
		public CJadaAnnonymousClassAttribute()
		{
		}

		public override int getIdentifier( )
		{
			return CJadaClassAttribute.ID_InnerClassInstance;
		}
	}
}
