/*
 * Lists the Java access-flag bit masks that CJavaAccessflag tests bit by bit; VARARGS and
 * TRANSIENT share 128, and SYNCHRONIZED and SUPER share 32.
 */
namespace TorvaDor.Java
{
	public sealed class CJavaModifier
	{
		static CJavaModifier()
		{
		}

		public enum ACC
		{
			eDEPRECATED = 131072,
			eENUM = 16384,
			eANNOTATION = 8192,
			eSYNTHETIC = 4096,
			eSTRICT = 2048,
			eABSTRACT = 1024,
			eINTERFACE = 512,
			eNATIVE = 256,
			eVARARGS = 128,
			eTRANSIENT = 128,
			eVOLATILE = 64,
			eSYNCHRONIZED = 32,
			eSUPER = 32,
			eFINAL = 16,
			eSTATIC = 8,
			ePROTECTED = 4,
			ePRIVATE = 2,
			ePUBLIC = 1
		}
	}
}
