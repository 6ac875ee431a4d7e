/*
 * Extends the local variable table so that each entry can be given a Java name and printed with a
 * readable type. Setting ConstantPool caches the CJadaConstantPool's symbol table, which
 * toStringOfType, print and the naming code all read, so that setter has to run before any of
 * them. makeLocalVariableName first reserves every name already present and then asks
 * _generate_name for each entry that has no name. _same_name keeps the reserved set in
 * _naming_list, and _makeReservedName builds candidate names from a word list with a counter
 * suffix until one is free.
 */
using System;
using System.Collections;
using TorvaDor.Java.Decompiler.Type;
using TorvaDor.Java.DisAssembler.ClassFile;
using TorvaDor.Java.DisAssembler.ClassFile.Attribute;
using TorvaDor.Java.Collections;

namespace TorvaDor.Java.Decompiler.ClassFile.Attribute
{
    /**
     * --------------------------------------------
     * CJadaLocalVariableTable  Class
     * --------------------------------------------
     */
    public partial class CJadaLocalVariableTable : CJavaLocalVariableTable 
    {
        #region instance  variables
        /// <summary>
        /// Holds the names already handed out or found; _same_name only ever adds to it.
        /// </summary>
        private ArrayList _naming_list;
        /// <summary>
        /// Cached from the constant pool by the ConstantPool setter and null until that setter has
        /// run.
        /// </summary>
        private ISymboltable _symbol_tbl;
        #endregion
        #region constructor

        public CJadaLocalVariableTable() : base() {
            _naming_list = new ArrayList();
        }
        #endregion

        #region Override method

        public override Object Clone()
        {
            CJadaLocalVariableTable tbl = new CJadaLocalVariableTable();
            tbl.set(this);
            
            return tbl;
        }

        public override CJavaConstantPool ConstantPool
        {
            set
            {
                // The cast throws InvalidCastException for a plain CJavaConstantPool. The symbol
                // table is read before _constantpool is assigned, so a failed set leaves both
                // fields as they were.
                CJadaConstantPool constantpool = (CJadaConstantPool) value;
                this._symbol_tbl = constantpool.Symboltable        ;
                this._constantpool = value;
            }
        }
        #endregion

        #region public method
        public ISymboltable Symboltable
        {
            get {
                return _symbol_tbl;
            }
        }

        public string toStringOfType(CType template_tmp)
        {
            // Joins the symbol table's class name for the type key, in output mode 1, with the
            // array suffix that CType.getArrayString builds from Pointer.
            return (string.Copy(_symbol_tbl.getClassName(template_tmp.Type, 1)) + CType.getArrayString(template_tmp.Pointer));
        }

        public void makeLocalVariableName()
        {
            CJadaLocalVariableInfo info;
            int i;
            ArrayList localvarablearray = this._local_variable_table;
            // 既存の名前 (デバッグ情報・引数) と重ならないよう、先に予約します。
            for (i = 0; i < localvarablearray.Count; i++)
            {
                info = localvarablearray[i] as CJadaLocalVariableInfo;
                // A name key equal to the integer 0 counts as no name here, the same as null, and
                // is not reserved.
                if (info != null && info.getName() != null && !info.getName().Equals(0)) _same_name(info.getName());
            }
            for (i = 0; i < localvarablearray.Count; i++)
            {
                info = localvarablearray[i] as CJadaLocalVariableInfo;
                if (info !=null )
                {
                    object n = info.getName();
                    // Only entries that still have no name get one, so debug names and names set
                    // before this call stay as they are.
                    if (n == null || n.Equals(0))
                    {
                        object key = _generate_name(info);
                        info.setName(key);
                    }
                }
            }
        }

        public virtual void print()
        {
            int i;
            CJadaLocalVariableInfo info;
            ArrayList arrarlist = this._local_variable_table;
            for (i = 0; i < arrarlist.Count; i++)
            {
                info = arrarlist[i] as CJadaLocalVariableInfo;
                if (info != null)
                {
                    string str;
                    CType type2 = info.getType();
                    str = string.Concat(string.Copy(_symbol_tbl.getClassName(type2.Type, 1)), CType.getArrayString(type2.Pointer));
                    
                    // Writes a debug dump to the console with the row number, the entry's table
                    // index, the type padded to 40 columns and the name looked up through the
                    // symbol table.
                    Console.WriteLine("{0,3}: index = {1,3}, type = {2,40}, name = {3,10}", new object[] { i, info.tbl_index, str, _symbol_tbl.getValue(info.getName()) });
                }

            }
        }
        #endregion

        #region private mthod
        /// <summary>
        /// Tests and reserves in one step: it returns true when an equal key is already listed, and
        /// otherwise adds the key and returns false. Asking about the same key twice therefore
        /// gives false the first time and true after that.
        /// </summary>
        bool _same_name(Object name)
        {
            bool _bool = true;
            for (int i = 0; i < this._naming_list.Count; i++)
            {
                if (this._naming_list[i].Equals(name)==_bool)
                {
                    return _bool;
                }
            }
            this._naming_list.Add(name);
            return false;
        }

        /// <summary>
        /// Cycles through name_list, adds a counter from the second round on, and appends
        /// pointer_str. With name_list {"a", "b"} and pointer_str "Arr" the candidates are aArr,
        /// bArr, a1Arr, b1Arr, a2Arr and so on. The first key that is neither already reserved nor
        /// a class key is returned.
        /// </summary>
        private object _makeReservedName(string pointer_str, string[] name_list)
        {
            
            int _length;
            int number;
            Object result_tmp; 
            int count;
            int _index = -1;
            string post_fix;
            Array array;
            int length;
            string post_name;
            int index;
            string name;
            
            try
            {
                length = name_list.Length;
                count = 0;
                _index = -1;
                result_tmp = null;
                do
                {
                    index = count % length;
                    if (index == 0)
                    {
                        _index++;
                    }
                    if (_index == 0)
                    {
                        post_name = "";
                    }
                    else
                    {
                        post_name = Convert.ToString(_index);
                    }
                    name = name_list[index] + post_name + pointer_str;
                    count++;
                    // Every candidate is added to the symbol table, including the ones the loop
                    // then rejects.
                    result_tmp = _symbol_tbl.Add(name);
                }
                while (this._same_name(result_tmp) || _symbol_tbl.ContainsClassKey(result_tmp));
                return result_tmp;
            }
            catch (NullReferenceException)
            {
            }
            catch (IndexOutOfRangeException)
            {
            }
            catch (DivideByZeroException)
            {
            }
            // This fallback runs when name_list is null (NullReferenceException) or empty, because
            // count % 0 throws DivideByZeroException. It repeats the same loop over CSymboltable's
            // default naming list.
            array = CSymboltable.getNamingDefaultList();
            length = array.Length;
            count = 0;
            number = -1;
            do
            {
                _length = count % length;
                if (_length == 0)
                {
                    number++;
                }
                if (number == 0)
                {
                    post_fix = "";
                }
                else
                {
                    post_fix = Convert.ToString(number);
                }
                post_name = array.GetValue(_length).ToString() + post_fix + pointer_str;
                count++;
                result_tmp = _symbol_tbl.Add(post_name);
            }
            while (this._same_name(result_tmp) || _symbol_tbl.ContainsClassKey(result_tmp));
            return result_tmp;
        }
        #endregion

    } // End of CJadaLocalVariableTable Class
}
