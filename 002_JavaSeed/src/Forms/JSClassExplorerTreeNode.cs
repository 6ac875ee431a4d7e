/*
 * Extends the WinForms TreeNode for the class explorer with two tags set by the caller: what kind
 * of item the node stands for, and a file path string.
 */
using System;
using System.Windows.Forms;

namespace JavaSeed.Forms
{
    class JSClassExplorerTreeNode : TreeNode
    {
        public enum Kinds
        {
            Unknown = 0,
            ClassFile = 1,
            ZipFile = 2,
            FileInZipFile = 3,
            FolderInZipFile = 4,
        };

        /// <summary>
        /// Holds Kinds.Unknown, the enum's zero value, until Kind is assigned. FileName starts
        /// empty rather than null.
        /// </summary>
        private Kinds m_kind;
        private String m_pathOfFile = string.Empty;

        public JSClassExplorerTreeNode() : base() 
        {
        }

        public JSClassExplorerTreeNode(string text) : base(text)
        { 
        }

        public string FileName
        {
            get { return m_pathOfFile; }
            set { m_pathOfFile = value; }
        }

        public Kinds Kind
        {
            get { return m_kind; }
            set { m_kind = value; }
        }
    }
}
