/*
 * Writes a parsed class file as Jasmin text, and loads the class files of its direct member
 * classes from the same folder. emit writes the header directives from the access flags, constant
 * pool and class attributes, then the fields and methods. It then calls itself on each class file
 * in _inner_classes. _readBytesInnerClassFiles fills that list, so inner classes are written only
 * if it ran before emit.
 */
using System;
using System.Collections;
using System.IO;

using TorvaDor.Java.IO;
using TorvaDor.Java.DisAssembler.ClassFile.Attribute;

namespace TorvaDor.Java.DisAssembler.ClassFile {
  public partial class CJavaClassFile {
    /// <summary>
    /// Jasmin の構文で出力する: .source, .class, .super, .implements, クラスの属性, .field,
    /// .method の順。読み込んだ内部クラスはその後に同じ形で続く。
    /// </summary>
    /// <parameter>jw：出力先</parameter>
    public virtual void emit(CJasminWriter jw) {
      CJavaClassAttribute ca = _class_attributes;

      // Each version is two bytes, high byte first. For example, the bytes 0x00 and 0x34 give 0 *
      // 256 + 52 = 52.
      if ((CJavaDisAssemblerOption.BitBehavior & (int)CJavaDisAssemblerOption.BitKinds.eBehaviorOutVersion) != 0) {
        jw.TabbedWriteLine(String.Format("; version {0}.{1}", (_major_version[0] << 8) | _major_version[1], (_minor_version[0] << 8) | _minor_version[1]));
      }
      // Without class attributes there is no SourceFile attribute, so no .source line is written.
      CJavaSourceFile source = (ca != null) ? ca.getAttribute((int)CJavaAttribute.Kinds.eSourceFile) as CJavaSourceFile : null;
      if (source != null) {
        jw.TabbedWriteLine(".source " + _constantpool.toUtf8(source.SourceFileIndex));
      }

      string flags = _access_flag.toString();
      // The space is added only when there are flags, so a class without flags gives ".class Name"
      // and not ".class  Name".
      jw.TabbedWriteLine(".class " + ((flags.Length > 0) ? flags + " " : "") + toStringOfThisName((int)Output.ClassFull));
      // Only java/lang/Object has no super class.
      if (_super_class != 0) {
        jw.TabbedWriteLine(".super " + _constantpool.toUtf8(_super_class));
      }
      for (int i = 0; i < _interfaces.Count; i++) {
        jw.TabbedWriteLine(".implements " + _interfaces.getName(i));
      }

      if (ca != null) {
        CJavaSignatureAttribute signature = ca.getAttribute((int)CJavaAttribute.Kinds.eSignature) as CJavaSignatureAttribute;
        if (signature != null) {
          jw.TabbedWriteLine(".signature " + CJavaElementValue.quote(_constantpool.toUtf8(signature._signature_index)));
        }
        CJavaEnclosingMethodAttribute enclosing = ca.getAttribute((int)CJavaAttribute.Kinds.eEnclosingMethod) as CJavaEnclosingMethodAttribute;
        if (enclosing != null) {
          string method = "";
          // A method index of zero means the class is not enclosed by a method or constructor, so
          // only the class name is written.
          if (enclosing._method_index != 0) {
            method = "/" + _constantpool.getNameFromReference(enclosing._method_index) + _constantpool.getRealTypeFromReference(enclosing._method_index);
          }
          jw.TabbedWriteLine(".enclosing method " + _constantpool.toUtf8(enclosing._class_index) + method);
        }
        CJavaInnerClassAttribute inner = ca.getAttribute((int)CJavaAttribute.Kinds.eInnerClass) as CJavaInnerClassAttribute;
        if (inner != null) {
          inner.emit(jw);
        }
        ca.emitAnnotations(jw);
      }
      jw.WriteLine("");

      _fields.emit(jw);
      jw.WriteLine("");

      _methods.emit(jw);

      // Each inner class file is separated by a blank line and a comment naming it. Its own emit
      // writes its own inner classes in turn.
      for (int i = 0; i < _inner_classes.Count; i++) {
        CJavaClassFile inner_file = _inner_classes[i] as CJavaClassFile;
        if (inner_file == null) continue;
        jw.WriteLine("");
        jw.TabbedWriteLine("; inner class file : " + inner_file.toStringOfThisName((int)Output.ClassFull));
        inner_file.emit(jw);
      }
    }

    /// <summary>
    /// InnerClasses 属性が挙げる、このクラスを直接の外部クラスとする内部クラスのクラスファイルを、
    /// このファイルと同じフォルダから読み込む。Anonymous and local classes name no outer class and
    /// are not read; a file that cannot be read is left out.
    /// </summary>
    private void _readBytesInnerClassFiles() {
      // The folder to read from comes from _file_path, so nothing can be loaded without it or
      // without class attributes.
      if (_class_attributes == null || _file_path == null) return;
      CJavaInnerClassAttribute inners = _class_attributes.getAttribute((int)CJavaAttribute.Kinds.eInnerClass) as CJavaInnerClassAttribute;
      if (inners == null) return;

      string dir = Path.GetDirectoryName(_file_path);
      IEnumerator em = inners.Classes.GetEnumerator();
      while (em.MoveNext()) {
        CJavaInnerClassInfo info = em.Current as CJavaInnerClassInfo;
        // Skips entries whose outer class is another class or none (zero for anonymous and local
        // classes). Also skips the entry for this class itself, so a class never reads its own
        // file.
        if (info == null || info.outer_class_index != _this_class || info.inner_class_index == _this_class) continue;

        string name = _constantpool.toUtf8(info.inner_class_index);
        // Only the part after the last '/' is kept. For example, "a/b/Outer$Inner" gives
        // "Outer$Inner.class". With no '/', LastIndexOf returns -1, so the whole name is used.
        string path = name.Substring(name.LastIndexOf('/') + 1) + ".class";
        if (dir != null && dir.Length > 0) path = Path.Combine(dir, path);

        CJavaClassFile cf = new CJavaClassFile();
        cf.readBytes(path);
        // A status of zero means the file was read. For any other file only its path is logged.
        if (cf.Status == 0) {
          _inner_classes.Add(cf);
        } else {
          CJavaDebugger.WriteLine(path);
        }
      }
    }
  }
}
