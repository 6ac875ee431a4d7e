/*
 * Wraps a FileInfo with an attached object and an integer sort key. CompareTo orders instances by
 * that key in ascending order, so sorting a list of them arranges it by the values given to
 * setSortValue.
 */
using System;
using System.IO;

namespace TorvaDor.IO
{
    public 
    class CSimpleFileInfo : IComparable
    {
        protected
        FileInfo _fileinfo;

        protected
        object _obj;

        /// <summary>
        /// Defaults to 0, so instances whose key was never set compare as equal.
        /// </summary>
        protected
        int _sort_value;

        /// <summary>
        /// Unlike setFileInfo, this constructor accepts null.
        /// </summary>
        public
        CSimpleFileInfo(
            FileInfo file_info
            )
        {
            _fileinfo = file_info;
        }

        public
        CSimpleFileInfo()
        {
        }

        /// <summary>
        /// With this key 3 and the other 5 the result is -1; a null argument throws
        /// NullReferenceException, and a non-CSimpleFileInfo throws InvalidCastException.
        /// </summary>
        public
        virtual
        int
        CompareTo( object obj )
        {
            int sort_value = ((CSimpleFileInfo)obj)._sort_value;
            if( sort_value > _sort_value ) return -1;
            return (sort_value == _sort_value) ? 0 : 1;
        }

        public
        FileInfo
        getFileInfo()
        {
            return _fileinfo;
        }

        public
        object
        getObject()
        {
            return _obj;
        }

        public
        void
        setFileInfo(
            FileInfo fileinfo
            )
        {
            if( fileinfo != null )
            {
                _fileinfo = fileinfo;
            }
            else
            {
                throw new ArgumentNullException();
            }
        }

        public
        void
        setObject(
            object obj
            )
        {
            _obj = obj;
        }

        public
        void
        setSortValue(
            int value
            )
        {
            _sort_value = value;
        }
    }
}
