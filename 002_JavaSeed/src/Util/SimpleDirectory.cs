/*
 * Gathers the files that match a wildcard in a folder and, when asked, in all its subfolders,
 * appending them depth-first to the caller's list.
 */
using System;
using System.IO;
using System.Collections;

namespace JavaSeed.Util
{
    class SimpleDirectory
    {
        public void CollectFile(String pathOfDir, bool subDirectory, String fileWildcards, ArrayList fileList)
        {
            DirectoryInfo di = new DirectoryInfo(pathOfDir);
            FileInfo[] fiList = di.GetFiles(fileWildcards);
            fileList.AddRange(fiList);
            if (subDirectory == true)
            {
                DirectoryInfo[] diList = di.GetDirectories();
                foreach (DirectoryInfo subDi in diList)
                {
                    // Each folder's own files are appended before those of its subfolders, and the
                    // list is never cleared.
                    CollectFile(subDi.FullName, subDirectory, fileWildcards, fileList);
                }
            }
        }
    }
}
