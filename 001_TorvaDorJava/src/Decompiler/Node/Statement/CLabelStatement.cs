/*
 * Emits a Java label of the form "name:" for a statement, looking up the name in a label table by
 * key.
 */
using TorvaDor.Java.Collections;
using TorvaDor.Java.IO;
namespace TorvaDor.Java.Decompiler.Node.Statement
{
	public class CLabelStatement : CStatement
	{
		public CLabelStatement(CStatement parent) : base(parent)
		{
			_label_tbl = null;
			_label_key = null;
		}
		public CLabelStatement()
		{
			_label_tbl = null;
			_label_key = null;
		}
		public override object Clone() {
			CLabelStatement clone = new CLabelStatement();
			clone.set(this);
			clone._label_key = _label_key;
			// The clone shares the same table and key objects.
			clone._label_tbl = _label_tbl;
			return clone;
		}
		public override int getIdentifier() {
			return (int)eID.eLabel;
		}
		public override void emit(CJavaWriter jw)
		{
			string label_name = toString(jw.Tab);
			if(label_name.Length > 0) {
				// The label is written one tab to the left of the surrounding statements, and the
				// tab is restored for the lines that follow.
				jw.Tab = jw.Tab - 1;
				jw.TabbedWriteLine(label_name);
				jw.Tab = jw.Tab + 1;
			}
		}
		public override string toString(int tab) {
			int b_stat = _bit_status;
			if((( IBID_DisableDecompile & b_stat ) == 0) && false == ( ( IBID_ReadOnly & b_stat ) != 0 && 0 == CJavaDecompilerOption.outByteInfoOf((int)CJavaDecompilerOption.BitOut.BIT_SYNTHETIC))) {
				return _label_tbl.getLabelName(_label_key) + ":";
			}
			return "";
		}
		public CLabeltable getLabelTable()
		{
			return _label_tbl;
		}
		public object getLabelKey()
		{
			return _label_key;
		}
		public void setLabelTable(CLabeltable label_tbl)
		{
			_label_tbl = label_tbl;
		}
		public void setLabelKey(object label_key)
		{
			_label_key = label_key;
		}
		private CLabeltable	_label_tbl;
		private object		_label_key;
	}
}
