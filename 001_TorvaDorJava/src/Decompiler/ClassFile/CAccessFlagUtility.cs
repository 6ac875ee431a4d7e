namespace TorvaDor.Java.Decompiler.ClassFile
{
	/// <summary>
	/// Attribute ids for CJavaClassAttribute.hasAttribute.
	/// </summary>
	public sealed class CAccessFlagUtility
	{
		/// <summary>
		/// The Synthetic attribute (the id CJadaClassFile calls ATTR_SYNTHETIC).
		/// </summary>
		public const int IDC_ACC_SYNTHETIC = 2097153;
	}
}
