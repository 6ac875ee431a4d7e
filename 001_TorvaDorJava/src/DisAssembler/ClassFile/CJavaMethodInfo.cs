/*
 * Represents one method_info entry of a class file: access flags, the constant-pool indexes of the
 * name and descriptor, and the attribute list. readBytes decodes only the first six bytes, and
 * attributes are supplied through addAttribute or setAttribute. addAttribute also caches the Code
 * and Exceptions attributes in _code_attr and _exceptions, and Clone keeps those pointing at the
 * cloned copies. set shares the source's objects, whereas Clone copies them.
 */
namespace TorvaDor.Java.DisAssembler.ClassFile
{
    using System;
    using System.IO;
    using System.Collections;
    using TorvaDor.IO;
    using TorvaDor.Java.IO;
    using TorvaDor.Java.DisAssembler.ClassFile.Attribute;

    /*
     *	CJavaMethodInfo.cs
     *		MethodInfo構造体
     *		field_info {
     *			u2 accessflag,
     *				name_index,
     *				descriptor_index,
     *				attr_count;
     *			attribute_info attributes[att_count];
     *		}
     */
    public class
    CJavaMethodInfo : ICloneable
    {
        public		CJavaMethodAccessflag	access_flag;		//アクセスフラグ
        public		Int32			name_index;			//名前の定数プール中のインデックス
        public		Int32			descriptor_index;	//実態の定数プール中のインデックス
        /// <summary>
        /// Filled through addAttribute, this holds at most one entry per attribute identifier. Each
        /// entry is expected to be a CJavaAttribute.
        /// </summary>
        public		ArrayList		attributes;			//属性テーブル

        //以下はobj_method_info
        protected	CJavaCodeAttribute		_code_attr;
        /// <summary>
        /// addAttribute caches these when a Code or Exceptions attribute is added. setAttribute and
        /// set do not update the caches.
        /// </summary>
        protected	CJavaExceptionAttribute		_exceptions;


        /// <summary>
        /// The copy constructor shares org's access flags and attribute list through set, and the
        /// cached Code and Exceptions references stay null.
        /// </summary>
        public CJavaMethodInfo(CJavaMethodInfo org)	{ set(org); }
        public CJavaMethodInfo()				{ attributes = new ArrayList(); }

        public		CJavaCodeAttribute		Code
        { get { return _code_attr; } set { _code_attr = value; } }

        public		CJavaExceptionAttribute		Exceptions
        { get { return _exceptions; } set { _exceptions = value; } }

        public		virtual	object	Clone()
        {
            CJavaMethodInfo	clone = new CJavaMethodInfo();
            // Clone copies the access flags and every attribute, which must implement ICloneable;
            // _code_attr and _exceptions point at their copies.
            clone.access_flag = access_flag.Clone() as CJavaMethodAccessflag;
            clone.name_index = name_index;
            clone.descriptor_index = descriptor_index;
            Int32	num;
            ArrayList	a;
            ArrayList	xary = new ArrayList();
            for(num = 0; num<((a=attributes)!=null ? a.Count : 0); num++) {
                ICloneable	o = attributes[num] as ICloneable;
                object c = o.Clone();
                xary.Add(c);
                // An identity comparison against the original object finds which clone replaces
                // each cache. A cached attribute that is not in the list leaves the clone's cache
                // null.
                if (o == _code_attr) clone._code_attr = c as CJavaCodeAttribute; else if (o == _exceptions) clone._exceptions = c as CJavaExceptionAttribute;
            }
            clone.attributes = xary;
            return clone;
        }

        /*
         *	Jasmaniの構文で出力する。指定されたCJasminWriterへ出力する。
         *	@param	jw			出力先
         */
        public		virtual	void	emit(CJasminWriter jw)
        {
            TextWriter		tw = (TextWriter)jw;
            // Writes the flags in hex, so public static (0x0009) prints 0x9, then the two indexes
            // in decimal.
            tw.WriteLine("accessflag       :  0x{0:X}", access_flag.AccessFlags);
            tw.WriteLine("name index       :  {0}", 				name_index);
            tw.WriteLine("descriptor index :  {0}", 			descriptor_index);
        }

        /*
         *	引数ストリームからフィールドを読み込む。
         *	field_info{
         *		u2	accessflag;
         *		u2	name_index;
         *		u2	descriptor_index;
         *		u2	attributes_count;
         *		attribute_info	attributes[attributes_count];
         *	}
         *		@param br ストリーム
         */
        public		void	readBytes(BinaryReader br)
        {
            try {
                // Reads the access flags, name index and descriptor index as three big-endian u2
                // values. A short read throws IndexOutOfRangeException, rethrown as a read error.
                // The attribute count that follows is not consumed here.
                byte[]		xbytes = br.ReadBytes(6);
                access_flag = new CJavaMethodAccessflag(
                    (xbytes[0]<<8)+xbytes[1]);
                name_index = (xbytes[2]<<8)+xbytes[3];
                descriptor_index = (xbytes[4]<<8)+xbytes[5];
            } catch(IndexOutOfRangeException) { throw new CJavaClassFileReadException(2035); }
        }

        /*
         *	org方を複製する。
         *	@param ざっくり言うと、原作メソッドの情報
         */
        public		void	set(CJavaMethodInfo org)
        {
            //複製対象の存在チェック
            try {
                // A null org throws at the first access, which is logged and leaves the fields as
                // they were.
                access_flag = org.access_flag;
                name_index = org.name_index;
                descriptor_index = org.descriptor_index;
                ArrayList	list = org.attributes;
                attributes	= list;
            } catch(NullReferenceException e) { CJavaDebugger.WriteLine(e); }
        }

        /*
         *	属性リストを指定する。
         *	@param attributes	属性リスト
         */
        public		void	setAttribute(ArrayList attributes)
        {
            this.attributes	= attributes;
        }
        /*
         *	指定された属性を保存する。
         *	既に属性が存在する場合は、上書きして保存する。
         *	@param	added_attribute	属性の読み込み済みデータ
         */
        public		void	addAttribute(CJavaAttribute added_attribute)
        {
            if(added_attribute == null) { return; }
            Int32		xcount;
            // The caches are updated before the list, even when an entry with the same identifier
            // is then overwritten in place.
            switch(added_attribute.getIdentifier()) {
                case (int)CJavaAttribute.Kinds.eCode :	_code_attr = added_attribute as CJavaCodeAttribute;	break;
                case (int)CJavaAttribute.Kinds.eExceptions :	_exceptions = added_attribute as CJavaExceptionAttribute;	break;
            }

            // Replaces the first entry with the same identifier and keeps its position; otherwise
            // the attribute is appended.
            for(Int32 i = 0; i < (attributes!=null ? (xcount=attributes.Count) : (xcount=0)); i++) {
                if ((attributes[i] as CJavaAttribute).getIdentifier() == added_attribute.getIdentifier()) {
                    attributes[i] = added_attribute;
                    return;
                }
            } attributes.Add(added_attribute);
        }


        /*
         *	属性アレイの要素数を取得する。
         *	@return	属性アレイの要素数
         */
        public		Int32			getAttribute_Length() { return attributes!=null?attributes.Count:0; }

        /*
         *	指定された属性の読み込み済みデータを返す。
         *	@param	id 探索するフィールドフラグのid
         *	@return	属性の読み込み済みデータ
         */
        public		CJavaAttribute	getAttribute(Int32 id)
        {
            Int32	scan;
            CJavaAttribute	xobj;
            // Scans linearly and returns the first entry with identifier id, or null when none
            // matches or the list is null.
            for(scan = 0; scan < (attributes!=null ? attributes.Count : 0); scan++) {
                xobj = attributes[scan] as CJavaAttribute;
                if(xobj.getIdentifier() == id) { return xobj; }
            } return null;
        }

        /*
         *	属性の情報をアレイとして取得する。
         *	@return		属性の情報をアレイ
         */
        public		ArrayList		getAttribute() { return attributes; }

        /*
         *	合成メソッドかどうかを判定する。
         *	@return		合成メソッドならtrue
         */
        public		bool			isSynthetic()
        {
            // A method counts as synthetic if it carries a Synthetic attribute or its access flags
            // mark it so.
            if(this.getAttribute((int)CJavaAttribute.Kinds.eSynthetic) != null) { return true; }
            return access_flag.isSynthetic();
        }
    }
}
