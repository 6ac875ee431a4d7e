/*
 * Gathers the files that match a search pattern, from one directory or a whole tree, into a list
 * with one CSimpleDirectoryInfo per directory, each holding CSimpleFileInfo entries. All
 * collection happens in the constructors: they check the path, then walk the tree recursively or
 * read the single directory. Running totals of directories and files are kept as the walk goes.
 * When a TextWriter is given, the recursive walk echoes each directory path and file name to it.
 * toString lists the collected full paths, one per line.
 */
using System;
using System.IO;
using System.Text;
using System.Runtime.InteropServices;
using System.Collections;

namespace TorvaDor.IO
{
    public
    class CSimpleDirectoryCollector
    {
        protected
        bool _recursive;

        /// <summary>
        /// In recursive mode, children are appended before their parent, so the list is in
        /// post-order.
        /// </summary>
        protected
        ArrayList _directory_list;
		
		protected
		string _directory;
		
		protected
		string _extension;
		
		protected
		int _file_sum;
		
		/// <summary>
		/// The recursive walk counts only subdirectories: a root with two leaf children gives 2,
		/// while non-recursive mode counts the root itself as 1.
		/// </summary>
		protected
		int _dir_sum;

		/// <summary>
		/// Null means nothing is echoed.
		/// </summary>
		protected
		TextWriter _out;

        public
        CSimpleDirectoryCollector(
            string directory, 
            string extension,
            [MarshalAs(UnmanagedType.U1)] Boolean recursive,
			TextWriter @out
            )
        {
            _recursive = recursive;
            _directory_list = new ArrayList();
            this._directory = directory;
            this._extension = extension;
			this._out = @out;
            // An empty path throws ArgumentException and a missing one throws
            // DirectoryNotFoundException; a null path throws NullReferenceException at this
            // CompareTo.
            if ( directory.CompareTo("") == 0 )
            {
                throw new ArgumentException( directory );
            }
            if (!Directory.Exists(directory))
            {
                throw new DirectoryNotFoundException( directory );
            }
            if( Directory.Exists(directory) == true )
            {
                DirectoryInfo directory_info = new DirectoryInfo(directory);
                // Recursive mode collects the root and every descendant; otherwise only the root's
                // own files are collected.
                if( recursive == true )
                {
                    _collect_directory_info(_directory, directory_info, _directory_list);
                }
                else
                {
                    _directory_list.Add( _collect_directory_info(directory_info) );
                }
            }
        }

        public
        CSimpleDirectoryCollector(
            string directory, 
            string extension,
            [MarshalAs(UnmanagedType.U1)] Boolean recursive
            )
        {
            _recursive = recursive;
            _directory_list = new ArrayList();
            this._directory = directory;
            this._extension = extension;
			_out = null;
            if ( directory.CompareTo("") == 0 )
            {
                throw new ArgumentException( directory );
            }
            if (!Directory.Exists(directory))
            {
                throw new DirectoryNotFoundException( directory );
            }
            if( Directory.Exists(directory) == true )
            {
                DirectoryInfo directory_info = new DirectoryInfo(directory);
                if( recursive == true )
                {
                    _collect_directory_info(_directory, directory_info, _directory_list);
                }
                else
                {
                    _directory_list.Add( _collect_directory_info(directory_info) );
                }
            }
        }

        /// <summary>
        /// Always walks the whole tree, even though _recursive keeps its default of false.
        /// </summary>
        public
        CSimpleDirectoryCollector(
            string directory, 
            string extension
            )
        {
            _directory_list = new ArrayList();
            this._directory = directory;
            this._extension = extension;
			_out = null;
            if ( directory.CompareTo("") == 0 )
            {
                throw new ArgumentException( directory );
            }
            if (!Directory.Exists(directory))
            {
                throw new DirectoryNotFoundException( directory );
            }
            if( Directory.Exists(directory) == true )
            {
                DirectoryInfo directory_info = new DirectoryInfo(directory);
                _collect_directory_info(_directory, directory_info, _directory_list);
            }
        }

        public
        ArrayList
        getDirectory()
        {
            return _directory_list;
        }

        public
        int
        getFileSum()
        {
            return _file_sum;
        }

        public
        int
        getDirectorySum()
        {
            return _dir_sum;
        }

        /// <summary>
        /// Entries that are null or not CSimpleDirectoryInfo are skipped through the caught
        /// exceptions; every path, including the last, ends with Console.Out.NewLine.
        /// </summary>
        public
        string
        toString()
        {
            StringBuilder sb = new StringBuilder();
            for( int index = 0; index < _directory_list.Count; ++index )
            {
                try 
                {
                    ArrayList tat_fileinfolist = (_directory_list[index] as CSimpleDirectoryInfo).getFileInfo();
                    for( int index2 = 0; index2 < tat_fileinfolist.Count; ++index2 )
                    {
                        string name = ((CSimpleFileInfo)tat_fileinfolist[index2]).getFileInfo().FullName;
                        sb.Append( name );
                        sb.Append( Console.Out.NewLine );
                    }
                }
                catch( NullReferenceException )
                {
                }
                catch( InvalidCastException )
                {
                }
            }
            return sb.ToString();
        }

        private
        void
        _collect_directory_info(
            string parent_directory,
            DirectoryInfo direct_dir, 
            ArrayList directory_info_list
            )
        {
			// Exceptions from GetDirectories or GetFiles, such as access denial, propagate out of
			// the constructor.
			FileSystemInfo[] direct_dir_info_array = direct_dir.GetDirectories();
            // GetFiles treats _extension as a search pattern such as "*.class", not as a bare
            // extension.
            FileSystemInfo[] directory_fileinfo_array = direct_dir.GetFiles( _extension );
            CSimpleDirectoryInfo directory_info = new CSimpleDirectoryInfo();
            directory_info.setDirectoryInfo( direct_dir );
			
			// Children are walked before this directory's own files are added, which gives the
			// post-order in the list and in the echoed output.
			foreach(DirectoryInfo child_dir_info in direct_dir_info_array )
			{
				_collect_directory_info(direct_dir.Name, child_dir_info, directory_info_list );
			}
			// Adds only the immediate subdirectories here; deeper levels add their own counts
			// during recursion.
			_dir_sum += direct_dir_info_array.Length;
			
			System.Collections.IEnumerator fileinfo_enum = directory_fileinfo_array.GetEnumerator();
			if(_out != null)
			{
				_out.WriteLine("\t" + direct_dir.FullName);
				// The first MoveNext guards the do/while, so a directory with no matching files
				// adds nothing.
				if( fileinfo_enum.MoveNext() )
				{
					do
					{
						FileInfo finfo = (FileInfo)fileinfo_enum.Current;
						CSimpleFileInfo simple_file_info = new CSimpleFileInfo(finfo);
						directory_info.add( simple_file_info );
						_out.WriteLine("\t\t" + finfo.Name);
					}
					while(fileinfo_enum.MoveNext() );
				}
			}
			else
			{
				if( fileinfo_enum.MoveNext() )
				{
					do
					{
						CSimpleFileInfo simple_file_info = new CSimpleFileInfo((FileInfo)fileinfo_enum.Current);
						directory_info.add( simple_file_info );
					}
					while(fileinfo_enum.MoveNext() );
				}
			}
			
			_file_sum += directory_fileinfo_array.Length;
            directory_info_list.Add( directory_info );
        }

        /// <summary>
        /// Non-recursive case: reads one directory, counts it as one directory and adds its
        /// matching files.
        /// </summary>
        private
        CSimpleDirectoryInfo
        _collect_directory_info(
            DirectoryInfo directory
            )
        {
            FileSystemInfo[] directory_fileinfo_array = directory.GetFiles( _extension );
            CSimpleDirectoryInfo directory_info = new CSimpleDirectoryInfo();
            directory_info.setDirectoryInfo( directory );
            _dir_sum++;
            System.Collections.IEnumerator fileinfo_enum = directory_fileinfo_array.GetEnumerator();
            if( fileinfo_enum.MoveNext() )
            {
                do
                {
                    CSimpleFileInfo simple_file_info = new CSimpleFileInfo((FileInfo)fileinfo_enum.Current);
                    directory_info.add( simple_file_info );
                }
                while(fileinfo_enum.MoveNext() );
            }
            _file_sum += directory_fileinfo_array.Length;
            return directory_info;
        }
    }
}
