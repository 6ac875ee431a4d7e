/*
 * Parses a Java descriptor string from left to right with a single cursor, _offset, over a char
 * copy of the string. nextPointerCount consumes the leading '[' characters. nextType then consumes
 * one type code and returns its keyword name, or, for 'L', the class name up to the terminator.
 * The nextIdentifier overloads take text up to a given end character or to the end of the string.
 * Every call moves the shared cursor, so calls must follow the descriptor's order; init restarts
 * parsing on a new string.
 */
using System;
using TorvaDor.Java.IO;
using TorvaDor.Java.Decompiler.Type;

namespace TorvaDor.Java.DisAssembler
{
    /// <summary>
    /// このクラスはJavaのディスクリプタを司る
    /// ディスクリプタ：プリミティブ型、フィールド、メソッドなどの
    /// 型情報を表現する。
    /// </summary>
    public class CJavaDescriptor
    {
        /// <summary>
        /// Descriptor type codes as characters; nextType switches on them after casting each to
        /// char.
        /// </summary>
        public enum Apostrophe
        {
            Byte    = 'B',
            Char    = 'C',
            Double  = 'D',
            Void    = 'V',
            Refer   = 'L',
            Short   = 'S',
            Float   = 'F',
            Bool    = 'Z',
            Long    = 'J',
            Integer = 'I'
        };
        /// <summary>
        /// Primitive codes start at 4 and index directly into IDS_Primitives.
        /// </summary>
        public enum Primitive
        {
            Boolean = 4 ,
            Char    = 5 ,
            Float   = 6 ,
            Double  = 7 ,
            Byte    = 8 ,
            Short   = 9 ,
            Integer = 10,
            Long    = 11
        };
        /// <summary>
        /// Slots 0 to 3 are empty strings, so the Primitive values 4 to 11 land on names; for
        /// example, Primitive.Integer (10) selects IDS_TypeInteger.
        /// </summary>
        protected static string[] IDS_Primitives =
            { 
                "","","","",
                CJavaSymbol.IDS_TypeBoolean,
                CJavaSymbol.IDS_TypeChar, 
                CJavaSymbol.IDS_TypeFloat, 
                CJavaSymbol.IDS_TypeDouble,
                CJavaSymbol.IDS_TypeByte,      
                CJavaSymbol.IDS_TypeShort,  
                CJavaSymbol.IDS_TypeInteger,     
                CJavaSymbol.IDS_TypeLong        
            };
        protected string _descriptor_string;
        /// <summary>
        /// Cursor into _chars shared by every next method. It can move past the end, and getChar,
        /// _getEndCharPos and nextPointerCount treat that as end of input.
        /// </summary>
        protected int _offset;

        protected char[] _chars;
        /// <summary>
        /// Terminator that ends a class name after 'L'; the constructor sets it to ';' and init
        /// leaves it unchanged.
        /// </summary>
        public sbyte _refer_end_char;
        public CJavaDescriptor(string descriptor_string)
        {
            _descriptor_string = descriptor_string;
            _offset = 0;
            _chars = null;
            _refer_end_char = (sbyte)';';

            // A null string raises ArgumentException, after the fields above have already been
            // assigned.
            if (descriptor_string == null)
            {
                throw new System.ArgumentException();
            }
            else
            {
                _chars = descriptor_string.ToCharArray();
            }
        }
        protected int _getEndCharPos(sbyte end_char)
        {
            // Scans from the cursor without moving it. The result is the index of the first
            // end_char, or -1 when the scan runs off the array. For example, in
            // "Ljava/lang/String;" with the cursor at 1, the result is 17.
            int could_seek_index = _offset;

            try
            {
                while (_chars[could_seek_index] != end_char)
                {
                    could_seek_index++;
                }

                return could_seek_index;

            }
            catch (IndexOutOfRangeException)
            {
            }

            return -1;
        }
        public int getOffset()
        {
            return _offset;
        }
        /// <summary>
        /// init resets the string and the cursor only, and does not reject null.
        /// </summary>
        public void init(string descriptor_string)
        {
            _descriptor_string = descriptor_string;
            _chars             = descriptor_string.ToCharArray();
            _offset = 0;
        }
        public char getChar()
        {
            try
            {
                // Past the end, (char)0xFFFF is returned; it matches no type code, so nextType
                // falls through to its default.
                return _chars[this._offset];
            }
            catch (IndexOutOfRangeException)
            {
                return (char)0xFFFF;
            }
        }
        public static string getPrimitiveString(short primitive)
        {
            try
            {
                // A negative or too-large code raises IndexOutOfRangeException, which is caught,
                // so the method returns "".
                return string.Copy(CJavaDescriptor.IDS_Primitives[(int)primitive]);
            }
            catch (IndexOutOfRangeException)
            {
                return "";
            }

        }
        public void nextOffset(int moved_offset)
        {
            _offset += moved_offset;
        }
        /// <summary>
        /// disassemble型の取得
        /// </summary>
        /// <param name="pointer_cnt">ポインタの数(out)</param>
        /// <returns>Type</returns>
        unsafe public string nextType(int* pointer_cnt)
        {
            *pointer_cnt = this.nextPointerCount();
            // Array brackets are consumed first, so for "[[I" pointer_cnt is 2 and the switch sees
            // 'I'.
            switch (getChar())
            {
                case (char)Apostrophe.Byte:
                    {
                        string ret = 
                            string.Copy(CJavaSymbol.IDS_TypeByte);
                        _offset += 1;
                        return ret;
                    }
                case (char)Apostrophe.Char:
                    {
                        string ret = 
                            string.Copy(CJavaSymbol.IDS_TypeChar);
                        _offset += 1;
                        return ret;
                    }
                case (char)Apostrophe.Double:
                    {
                        string ret = 
                            string.Copy(CJavaSymbol.IDS_TypeDouble);
                        _offset += 1;
                        return ret;
                    }
                case (char)Apostrophe.Float:
                    {
                        string ret = 
                            string.Copy(CJavaSymbol.IDS_TypeFloat);
                        _offset += 1;
                        return ret;
                    }
                case (char)Apostrophe.Integer:
                    {
                        string ret = 
                            string.Copy(CJavaSymbol.IDS_TypeInteger);
                        _offset += 1;
                        return ret;
                    }
                case (char)Apostrophe.Long:
                    {
                        string ret = 
                            string.Copy(CJavaSymbol.IDS_TypeLong);
                        _offset += 1;
                        return ret;
                    }
                case (char)Apostrophe.Refer:
                    {
                        // The cursor skips 'L'. In "Ljava/lang/String;", seek_pos is 17, the
                        // result is "java/lang/String" and the cursor moves to 18, past the ';'.
                        _offset ++;

                        int seek_pos = _getEndCharPos(this._refer_end_char);
                        // Without a terminator, the rest of the string is taken and the cursor
                        // ends one past its length.
                        if (seek_pos == -1)
                            seek_pos = _descriptor_string.Length;

                        string ret = _descriptor_string.Substring(
                                _offset, seek_pos - _offset);

                        _offset = seek_pos + 1;

                        return ret;
                    }
                case (char)Apostrophe.Short:
                    {
                        string ret = 
                            string.Copy(CJavaSymbol.IDS_TypeShort);
                        _offset += 1;
                        return ret;
                    }
                case (char)Apostrophe.Void:
                    {
                        string ret = 
                            string.Copy(CJavaSymbol.IDS_TypeVoid);
                        _offset += 1;
                        return ret;
                    }
                case (char)Apostrophe.Bool:
                    {
                        string ret = 
                            string.Copy(CJavaSymbol.IDS_TypeBoolean);
                        _offset += 1;
                        return ret;
                    }
            }
            // An unrecognized code returns everything from the cursor onward, and the cursor moves
            // to the end. With the cursor on 'X' in "aXbc", the result is "Xbc".
            string rest = _descriptor_string.Substring( _offset, _descriptor_string.Length - _offset);
            _offset = _descriptor_string.Length;
            return rest;
        }
        public int nextPointerCount()
        {
            try
            {
                // Counts '[' characters from the cursor and moves the cursor past them. If the run
                // reaches the end of the array, or the cursor already starts past it, the catch
                // returns -1 and leaves the cursor unchanged.
                int could_seek_index = 0;
                int count = _offset;

                while (_chars[count] == '[')
                {
                    count++;
                    could_seek_index++;
                }

                _offset = count;
                return could_seek_index;
            }
            catch (IndexOutOfRangeException)
            {
            }

            return -1;
        }

        /// <summary>
        /// disassemble の識別子の取得
        /// </summary>
        /// <param name="end_char">終了文字</param>
        /// <param name="pointer_cnt">ポインタの数(out)</param>
        /// <returns>disassemble の識別子</returns>
        unsafe public string nextIdentifier(sbyte end_char , int* pointer_cnt)
        {
            // At the end of input, "" is returned and pointer_cnt is left unset.
            if (_descriptor_string.Length <= _offset)
                return "";

            *pointer_cnt = this.nextPointerCount();

            // If no end_char follows, "" is returned, but the cursor has already moved past any
            // brackets.
            int seek_pos = _getEndCharPos(end_char);
            if (seek_pos == -1)
                return "";

            string ret = _descriptor_string.Substring(_offset, seek_pos - _offset);

            // The cursor stops on end_char itself, unlike the 'L' case in nextType, so the caller
            // must step over it, for example with nextOffset(1).
            _offset = seek_pos;

            return ret;

        }

        /// <summary>
        /// disassemble の識別子の取得
        /// </summary>
        /// <param name="pointer_cnt">ポインタの数(out)</param>
        /// <returns>disassemble の識別子</returns>
        unsafe public string nextIdentifier(int* pointer_cnt)
        {
            // At the end of input, "" is returned and pointer_cnt is left unset.
            if (_descriptor_string.Length <= _offset)    return "";

            try
            {
                *pointer_cnt = this.nextPointerCount();
                // Returns everything after the brackets up to the end of the string; the cursor is
                // not advanced past the returned text.
                int pos = _descriptor_string.Length;
                return _descriptor_string.Substring(_offset, pos - _offset);

            }
            catch (IndexOutOfRangeException)
            {
            }

            return "";
        }
    }
}
