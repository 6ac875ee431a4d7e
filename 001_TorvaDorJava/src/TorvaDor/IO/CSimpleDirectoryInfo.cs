/*
 * Holds one directory's DirectoryInfo and the list of CSimpleFileInfo entries collected from it.
 * Both setters reject null with ArgumentNullException, so no null entry can be added through add.
 */
using System;
using System.Collections;
using System.IO;

namespace TorvaDor.IO
{
    public 
    class CSimpleDirectoryInfo
    {
        protected
        DirectoryInfo _directory_info;

        protected
        ArrayList _fileinfo_list;

        public
        CSimpleDirectoryInfo()
        {
            // Stays null until setDirectoryInfo is called.
            _directory_info = null;
            _fileinfo_list = new ArrayList();
        }

        public
        DirectoryInfo
        getDirectoryInfo()
        {
            return _directory_info;
        }

        /// <summary>
        /// Returns the live list, so any change a caller makes to it changes this object.
        /// </summary>
        public
        ArrayList
        getFileInfo()
        {
            return _fileinfo_list;
        }

        public
        void
        setDirectoryInfo(
            DirectoryInfo directory_info
            )
        {
            if( directory_info != null )
            {
                _directory_info = directory_info;
            }
            else
            {
                throw new ArgumentNullException();
            }
        }

        public
        void
        add(
            CSimpleFileInfo fileinfo
            )
        {
            if( fileinfo != null )
            {
                _fileinfo_list.Add( fileinfo );
            }
            else
            {
                throw new ArgumentNullException();
            }
        }
    }
}
