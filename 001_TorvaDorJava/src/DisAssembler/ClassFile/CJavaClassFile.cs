/*
 * Loads a Java class file and keeps its parsed parts: versions, access flags, this-class and
 * super-class constant-pool indexes, and the interface, field, method and attribute sections, each
 * built over the shared constant pool. readBytes(path) records the path and opens the file.
 * readBytes(BinaryReader) runs _readBytes and stores read failures in _error instead of throwing
 * them, for Status and Error to report afterwards. The copy constructor shares the source's
 * section objects, while Clone copies the versions and calls Clone on each section.
 */
using System;
using System.Collections;
using System.IO;
using System.Runtime.InteropServices;

using TorvaDor;
using TorvaDor.IO;
using TorvaDor.Java.IO;
using TorvaDor.Java.Collections;
using TorvaDor.Java.DisAssembler.ClassFile.Attribute;

namespace TorvaDor.Java.DisAssembler.ClassFile {
  /// <summary>
  /// Java のクラスファイルを読み込み、その内容を保持する。
  /// </summary>
  public partial class CJavaClassFile : ICloneable {
    #region Definition of an enumerated type.
    /// <summary>
    /// Selects what toStringOfThisName returns: the full slash-separated name, the simple name
    /// after the last '/', or the package part before it.
    /// </summary>
    public enum Output : int {ClassFull, ClassOnly, ClassPackage};
    #endregion

    /// <summary>
    /// version of compiler.
    /// </summary>
    protected byte[] _minor_version;

    /// <summary>
    /// version of java-language-specification.
    /// </summary>
    protected byte[] _major_version;

    /// <summary>
    /// flags of accrss level of this class.
    /// Access_Public, Access_Final and so on
    /// </summary>
    protected CJavaClassAccessflag _access_flag;

    /// <summary>
    /// class itself.
    /// </summary>
    protected int _this_class;

    /// <summary>
    /// class of inherit from.
    /// </summary>
    protected int _super_class;

    /// <summary>
    /// constant-pool of this class.
    /// </summary>
    protected CJavaConstantPool _constantpool;

    /// <summary>
    /// interface of this class.
    /// </summary>
    protected CJavaInterface _interfaces;

    /// <summary>
    /// field of this class.
    /// </summary>
    protected CJavaField _fields;

    /// <summary>
    /// methods of this class.
    /// </summary>
    protected CJavaMethod _methods;

    /// <summary>
    /// attributes of this class.
    /// </summary>
    protected CJavaClassAttribute _class_attributes;

    /// <summary>
    /// inner_classes of the class.
    /// </summary>
    protected ArrayList _inner_classes;

    /// <summary>
    /// relative path of this file.
    /// </summary>
    protected string _file_path;

    /// <summary>
    /// 中へデータを読み込む際の、異常データに関する情報。
    /// </summary>
    protected CJavaClassFileException _error;

    // 常に、参照される(Assemblyのロード時)一度だけ呼ばれる
    static CJavaClassFile() {
    }

    /// <summary>
    /// CJavaClassFile クラスのコンストラクタ(コピー)。
    /// </summary>
    /// <parameter>org：元になる CJavaClassFile オブジェクト</parameter>
    public CJavaClassFile(CJavaClassFile org) {
      // A null org makes the first access throw NullReferenceException, which is rethrown as
      // ArgumentNullException. The access flag, file path and both class indexes are not copied,
      // so they keep null and 0.
      try {
        _minor_version = org._minor_version;
        _major_version = org._major_version;

        _constantpool = org._constantpool;
        _interfaces   = org._interfaces;
        _fields       = org._fields;
        _methods      = org._methods;
        _class_attributes = org._class_attributes;

        _inner_classes = org._inner_classes;
      } catch (NullReferenceException) {
        throw new ArgumentNullException();
      }
    }
    
    /// <summary>
    /// CJavaClassFile クラスのコンストラクタ。
    /// </summary>
    public CJavaClassFile() {
      // Only the access flag, an empty constant pool and an empty inner-class list are created.
      // The sections stay null until _readBytes builds them over this constant pool.
      _access_flag  = new CJavaClassAccessflag();

      _constantpool = new CJavaConstantPool();
      _interfaces   = null;
      _fields       = null;
      _methods      = null;
      _class_attributes  = null;

      _inner_classes = new ArrayList();
    }
        
    /// <summary>
    /// このインスタンスのコピーを作る。
    /// </summary>
    public virtual Object Clone() {
      CJavaClassFile far = new CJavaClassFile();
      
      try {
        // Each version is copied into a new two-byte array, so the clone does not share it with
        // this instance.
        byte[] ts = new byte[2];
        ts[0] = _minor_version[0];
        ts[1] = _minor_version[1];
        far._minor_version = ts;

        ts = new byte[2];
        ts[0] = _major_version[0];
        ts[1] = _major_version[1];
        far._major_version = ts;

        far._access_flag  = _access_flag.Clone() as CJavaClassAccessflag;
        far._this_class   = _this_class;
        far._super_class  = _super_class;
        far._file_path    = _file_path;

        far._constantpool  = _constantpool.Clone() as CJavaConstantPool;
        far._interfaces    = _interfaces.Clone() as CJavaInterface;
        far._fields        = _fields.Clone() as CJavaField;
        far._methods       = _methods.Clone() as CJavaMethod;
        far._class_attributes = _class_attributes.Clone() as CJavaClassAttribute;
        
        ArrayList cl = new ArrayList();
        IEnumerator isOne = _inner_classes.GetEnumerator();
        while (isOne.MoveNext()) {
          // Each inner class is cloned through ICloneable. A null entry, or one that does not
          // implement it, makes ata null, and the resulting NullReferenceException ends Clone in
          // the catch below.
          ICloneable ata = (isOne.Current as ICloneable);
          cl.Add(ata.Clone());
        }
        far._inner_classes = cl;

        return far;
      } catch(NullReferenceException exp) {
        CJavaDebugger.WriteLine(exp);
      }

      return null;
    }

    /// <summary>
    /// BinaryReader から ClassFile を読み込む責任を持つ。
    /// </summary>
    /// <parameter>br：読み込み対象</parameter>
    protected virtual void _readBytes(BinaryReader br) {
      // Parts are read in class-file order because each reader consumes bytes from the current
      // stream position. The constant pool comes before the sections, since each section is
      // constructed with it. _this_class must be read before the name check that looks it up.
      readMagic(br);
      readMinor(br);
      readMajor(br);

      _constantpool.readBytes(br);

      readAccessFlags(br);
      readThisClass(br);
      readSuperClass(br);
      // A name that does not match the path throws MISSMACH_CLASSNAME, which stops reading before
      // the interfaces.
      _verifyClassname(_constantpool.toUtf8(_this_class), _file_path);

      _interfaces = new CJavaInterface(_constantpool);
      _interfaces.readBytes(br);
      _fields     = new CJavaField(_constantpool);
      _fields.readBytes(br);
      _methods    = new CJavaMethod(_constantpool);
      _methods.readBytes(br);
      _class_attributes = new CJavaClassAttribute(_constantpool);
      _class_attributes.readBytes(br);
      _readBytesInnerClassFiles();
    }

    /// <summary>
    /// ClassFile として正当か判定する。
    /// </summary>
    protected void _verifyClassname(String classname, String filename) {
      // With no file path there is no name to compare against.
      if (filename == null) {
        return;
      }
      int              idx_of_class;
      int              idx_of_file;
      char[]      sz_char_of_class = classname.ToLower().ToCharArray();
      char[]      sz_char_of_file  = filename.ToLower().ToCharArray();
      int              len_of_class = classname.Length;
      int              len_of_file  = filename.Length;
      char             cl, fi;

      // Both strings are compared backwards and case-insensitively, from the last character of the
      // class name and from just before the first '.class' in the path, or from the path's end if
      // there is none. The '.class' search itself is case-sensitive. For example, class
      // "com/x/Foo" with path "dir/com/x/Foo.class" matches "foo", then meets '/' on both sides
      // and succeeds.
      idx_of_class = len_of_class - 1;
      int pos = filename.IndexOf(".class");
      if (pos != -1) {
        idx_of_file = pos - 1;
      } else {
        idx_of_file = len_of_file - 1;
      }
        
      if (idx_of_file >= 0 && idx_of_class >= 0) {
        while (idx_of_class >= 0) {
          if (idx_of_file < 0) {
            break;
          }
          fi = sz_char_of_file[idx_of_file];
          cl = sz_char_of_class[idx_of_class];
          // A separator on both sides at the same point accepts at once, so only the part after
          // the last separator is compared; '\\' and '/' count as the same.
          if ((fi == '\\' || fi == '/') && (cl == '\\' || cl == '/')) {
            // 成功
            return;
          }
          // Any differing character, including a separator on one side only, rejects the file.
          if (cl != fi) {
            throw new CJavaClassFileReadException(CJavaClassFileErrorCode.MISSMACH_CLASSNAME);
          }
          idx_of_class = idx_of_class - 1;
          idx_of_file  = idx_of_file  - 1;
        }

        // The class name ran out first. This succeeds if the path is at a separator, as with class
        // "Foo" and path "dir/Foo.class".
        if (idx_of_file >= 0) {
          fi = sz_char_of_file[idx_of_file];
          if ((fi == '\\') || (fi == '/')) {
            // 成功
            return;
          }
        }

        // Both ran out together, as with class "Foo" and path "Foo.class". If only the path ran
        // out, as with class "a/Foo" and path "Foo.class", the throw below rejects it.
        if ((idx_of_class == -1) && (idx_of_file == -1)) {
          // 成功
          return;
        }
        throw new CJavaClassFileReadException(CJavaClassFileErrorCode.MISSMACH_CLASSNAME);
      } else {
        // An empty class name, or a path that is empty or starts with '.class', is rejected
        // outright.
        throw new CJavaClassFileReadException(CJavaClassFileErrorCode.MISSMACH_CLASSNAME);
      }
    }

    /// <summary>
    /// プロパティ MinoVer へのアクセスを提供する。
    /// </summary>
    public byte[] MainorVer {
      get {
        return _minor_version;
      }
      set {
        _minor_version = value;
      }
    }
    
    /// <summary>
    /// プロパティ MajorVer へのアクセスを提供する。
    /// </summary>
    public byte[] MajorVer {
      get {
        return _major_version;
      }
      set {
        _major_version = value;
      }
    }

    /// <summary>
    /// プロパティ AccessFlag へのアクセスを提供する。
    /// </summary>
    public CJavaClassAccessflag AccessFlag {
      get {
        return _access_flag;
      }
      set {
        _access_flag = value;
      }
    }

    /// <summary>
    /// プロパティ ThisClass へのアクセスを提供する。
    /// </summary>
    public int ThisClass {
      get {
        return _this_class;
      }
      set {
        _this_class = value;
      }
    }

    /// <summary>
    /// プロパティ SuperClass へのアクセスを提供する。
    /// </summary>
    public int SuperClass {
      get {
        return _super_class;
      }
      set {
        _super_class = value;
      }
    }

    /// <summary>
    /// プロパティ ConstantPool へのアクセスを提供する。
    /// </summary>
    public CJavaConstantPool ConstantPool {
      get {
        return _constantpool;
      }
      set {
        _constantpool = value;
      }
    }

    /// <summary>
    /// プロパティ Interface へのアクセスを提供する。
    /// </summary>
    public CJavaInterface Interface {
      get {
        return _interfaces;
      }
      set {
        _interfaces = value;
      }
    }

    /// <summary>
    /// プロパティ Field へのアクセスを提供する。
    /// </summary>
    public CJavaField Field {
      get {
        return _fields;
      }
      set {
        _fields = value;
      }
    }

    /// <summary>
    /// プロパティ Method へのアクセスを提供する。
    /// </summary>
    public CJavaMethod Method {
      get {
        return _methods;
      }
      set {
        _methods = value;
      }
    }

    /// <summary>
    /// プロパティ FileAttribute へのアクセスを提供する。
    /// </summary>
    public CJavaClassAttribute ClassAttribute {
      get {
        return _class_attributes;
      }
      set {
        _class_attributes = value;
      }
    }

    /// <summary>
    /// プロパティ InnerClassFile へのアクセスを提供する。
    /// </summary>
    public ArrayList InnerClassFile {
      get {
        return _inner_classes;
      }
      set {
        _inner_classes = value;
      }
    }

    public int Status {
      get {
        // 0 means no error has been recorded; otherwise the id of the stored exception is
        // returned.
        if (_error == null) {
          return 0;
        }
        return _error.getErrorId();
      }
    }

    public CJavaClassFileException Error {
      get {
        return _error;
      }
    }

    /// <summary>
    /// クラス名をサポートする。
    /// </summary>
    public virtual String toStringOfThisName(int output_kind) {
      String cl;
      int    idx, len;

      // The name of the this-class entry is taken from the constant pool, and an empty name
      // returns an empty string. For "java/lang/String", ClassFull gives it whole, ClassOnly gives
      // "String" and ClassPackage gives "java/lang".
      if (_constantpool == null) return "";
      cl = _constantpool.toUtf8(_this_class);
      if (cl.Length == 0) return "";

      switch (output_kind) {
      case (int)Output.ClassFull:
        return cl;

      case (int)Output.ClassOnly:
        len = cl.Length - 1;
        idx = len;
        if (len >= 0) {
          // The scan stops at the last '/', or at -1 if there is none. ++idx then points at the
          // first character of the simple name, so a name without '/' is returned whole.
          while (cl[idx] != '/') {
            --idx;
            if (idx < 0) break;
          }
        }
        ++idx;

        // End_of_if
        return cl.Substring(idx, len - idx + 1);

      case (int)Output.ClassPackage:
        idx = cl.Length - 1;
        if (idx >= 0) {
          while (cl[idx] != '/') {
            --idx;
            if (idx < 0) break;
          }
        }

        // idx is -1 when there is no '/' and 0 when the only '/' is the first character; both give
        // an empty package.
        if (idx <= 0) return "";
        cl = cl.Substring(0, idx);

        return cl;
      }

      return cl;
    }
    
    public void readBytes(string path) {
      BinaryReader br = null;
      FileStream   fs = null;
      try {
        // The path is stored before opening, so the class-name check and any error record can use
        // it.
        _file_path = path;
        // The file is opened for reading with FileShare.None, so it cannot be opened elsewhere
        // while this stream is open.
        fs = new FileStream(path, FileMode.Open, FileAccess.Read,
                            FileShare.None, 8192, false);
        br = new BinaryReader(fs);
        readBytes(br);
      } catch (IOException exp) {
        CJavaClassFileReadException te;
        te = new CJavaClassFileReadException(CJavaClassFileErrorCode.FILE_IO_ERROR, exp.Message);
        _error = te;
        te._filepath = path;
      } catch (UnauthorizedAccessException exp) {
        CJavaClassFileReadException te;
        te = new CJavaClassFileReadException(CJavaClassFileErrorCode.FILE_IO_ERROR, exp.Message);
        _error = te;
        te._filepath = path;
      } finally {
        if (fs != null) fs.Close();
        if (br != null) br.Close();
      }
    }

    /// <summary>
    /// BinaryReader から ClassFile を読み込む。
    /// </summary>
    /// <parameter>br：読み込み対象</parameter>
    public void readBytes(BinaryReader br) {
      try {
        // Failures of the types caught below are recorded in _error rather than thrown, so callers
        // must check Status or Error after reading. Other exception types still propagate.
        _readBytes(br);
      } catch (CJavaClassFileDataException exp) {
        _error = exp;
      } catch (CJavaClassFileReadException exp) {
        String     tx = "";
        CSimpleBinaryReader se;
		    // A byte position is added only when the reader is a CSimpleBinaryReader. Its Count is
		    // written in hex, for example "ByteCode Pos=0x1A".
		    se = br as CSimpleBinaryReader;
        if (se != null) {
          tx = String.Format("ByteCode Pos=0x{0:X}", se.Count);
        }
        CJavaClassFileReadException te;
        te = new CJavaClassFileReadException((int)exp.getErrorId(), tx, exp);
        te._filepath = _file_path;
        // Index 0 is the initial value and is never a valid constant-pool entry, so no name lookup
        // is tried for it. A failed lookup is attached to this error rather than replacing it.
        if (_this_class != 0) {
          try {
            CJavaConstantPool cp = _constantpool;
            if (cp != null) te._this_classname = cp.toUtf8(_this_class);
          } catch (CJavaClassFileDataException exp2) {
            te.addError(exp2);
          }
        }
        _error = te;
        CJavaDebugger.WriteLine(te);
      } catch (Exception exp) when (exp is IndexOutOfRangeException || exp is EndOfStreamException) {
        // A part without its own length check ran past the end of the data.
        CJavaClassFileReadException te;
        te = new CJavaClassFileReadException((int)CJavaClassFileReadException.Errors.eUnknown, exp.Message);
        te._filepath = _file_path;
        _error = te;
        CJavaDebugger.WriteLine(te);
      }
    }

    
    /// <summary>
    /// BinaryReader から Magic を読み込む。
    /// </summary>
    /// <parameter>br：読み込み対象</parameter>
    public void readMagic(BinaryReader br) {
      try {
        // ReadBytes returns fewer bytes at the end of the stream instead of throwing. A short file
        // therefore indexes past the array, and that becomes MISSING_MAGIC, while four bytes that
        // differ give NOT_CLASSFILE.
        byte[] bm = br.ReadBytes(4);
        if (bm[0] != 0xca) throw new CJavaClassFileReadException(CJavaClassFileErrorCode.NOT_CLASSFILE);
        if (bm[1] != 0xfe) throw new CJavaClassFileReadException(CJavaClassFileErrorCode.NOT_CLASSFILE);
        if (bm[2] != 0xba) throw new CJavaClassFileReadException(CJavaClassFileErrorCode.NOT_CLASSFILE);
        if (bm[3] != 0xbe) throw new CJavaClassFileReadException(CJavaClassFileErrorCode.NOT_CLASSFILE);
      } catch (IndexOutOfRangeException) {
        throw new CJavaClassFileReadException(CJavaClassFileErrorCode.MISSING_MAGIC);
      }
    }

    /// <summary>
    /// BinaryReader から Minor を読み込む。
    /// </summary>
    /// <parameter>br：読み込み対象</parameter>
    public void readMinor(BinaryReader br) {
      try {
        // A short read is detected by its length here; the partial array is still stored before
        // MISSING_MINOR is thrown.
        byte[] ba = br.ReadBytes(2);
        _minor_version = ba;
        if (ba.Length == 2) return;
      } catch (IndexOutOfRangeException) {
      }
      throw new CJavaClassFileReadException(CJavaClassFileErrorCode.MISSING_MINOR);
    }

    /// <summary>
    /// BinaryReader から Major を読み込む。
    /// </summary>
    /// <parameter>br：読み込み対象</parameter>
    public void readMajor(BinaryReader br) {
      try {
        byte[] ba = br.ReadBytes(2);
        _major_version = ba;
        if (ba.Length == 2) return;
      } catch (IndexOutOfRangeException) {
      }
      throw new CJavaClassFileReadException(CJavaClassFileErrorCode.MISSING_MAJOR);
    }
    
    /// <summary>
    /// BinaryReader から AccessFlag を読み込む。
    /// </summary>
    /// <parameter>br：読み込み対象</parameter>
    public void readAccessFlags(BinaryReader br) {
      try {
        byte[] ba = br.ReadBytes(2);
        // The two bytes are combined big-endian, so 0x00 then 0x21 gives 0x0021. If one byte or
        // none is left, the index error is reported as MISSING_THIS_ACCESS.
        _access_flag = new CJavaClassAccessflag((((ushort)ba[0]) << 8) | (ushort)ba[1]);
      } catch (IndexOutOfRangeException) {
        throw new CJavaClassFileReadException(CJavaClassFileErrorCode.MISSING_THIS_ACCESS);
      }
    }
    /// <summary>
    /// BinaryReader から ThisClass を読み込む。
    /// </summary>
    /// <parameter>br：読み込み対象</parameter>
    public void readThisClass(BinaryReader br) {
      try {
        byte[] ba = br.ReadBytes(2);
        // The same big-endian read gives a constant-pool index from 0 to 65535.
        _this_class = (((ushort)ba[0]) << 8) | (ushort)ba[1];
      } catch (IndexOutOfRangeException) {
        throw new CJavaClassFileReadException(CJavaClassFileErrorCode.MISSING_THIS_CLASS);
      }
    }

    /// <summary>
    /// BinaryReader から SuperClass を読み込む。
    /// </summary>
    /// <parameter>br：読み込み対象</parameter>
    public void readSuperClass(BinaryReader br) {
      try {
        byte[] ba = br.ReadBytes(2);
        _super_class = (((ushort)ba[0]) << 8) | (ushort)ba[1];
      } catch (IndexOutOfRangeException) {
        throw new CJavaClassFileReadException(CJavaClassFileErrorCode.MISSING_SUPER_CLASS);
      }
    }

    /// <summary>
    /// このクラスの属性値を追加する。
    /// </summary>
    /// <parameter>bit_kind：CJavaClassAccessflag.Indicate の値</parameter>
    public void addAccessFlag(int bit_kind) {
      _access_flag.add(bit_kind);
    }
    
    /// <summary>
    /// この ClassFile毎 に、属性値を追加する。
    /// </summary>
    /// <parameter>atribute：属性値</parameter>
    public void add(CJavaAttribute attribute) {
      // An attribute whose identifier is already present is ignored, so the first one added wins.
      // _class_attributes must already exist, which a completed read ensures.
      if (_class_attributes.hasAttribute(attribute.getIdentifier()) == false) {
        _class_attributes.addAttribute(attribute);
      }
    }

    /// <summary>
    /// synthetic を返す。
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public virtual Boolean isSynthetic() {
      Boolean bl;

      // The class is synthetic if its attributes hold the synthetic attribute. Otherwise the
      // access flag decides, and a null attribute set goes straight to the flag.
      bl = true;
      CJavaClassAttribute att = _class_attributes;
      if (att != null) {
        if (att.hasAttribute(CJavaClassAttribute.Kind.synthetic) == bl)
          return true;
      }

      return _access_flag.isSynthetic();
    }
  }
}
