/*
 * Represents one additional file or folder path as a flat, read-only row with the path as its only
 * column. It has no parent or children, and its comparer keeps the rows of
 * AdditionalFilesTreeTableModel sorted by path.
 */
using System;
using _3S.ElreVia.Controls.Controls;
using _3S.ElreVia.Utilities;
using System.Collections;
using System.Diagnostics;
using System.IO;

namespace Lorvolin.GMProgrammer.GMProjectArchive
{
    internal class AdditionalFileTreeTableNode : ITreeTableNode
    {
        /// <summary>
        /// Sorts by path ignoring case, so "b.txt" follows "A.txt". Both arguments must be
        /// AdditionalFileTreeTableNode.
        /// </summary>
        internal class Comparer : IComparer
        {
            internal static readonly IComparer Singleton = new Comparer();

            public int Compare(object x, object y)
            {
                return string.Compare(((AdditionalFileTreeTableNode)x).File, ((AdditionalFileTreeTableNode)y).File, 
                                       StringComparison.OrdinalIgnoreCase);
            }
        }
        
        private string stFile;
       
        internal AdditionalFileTreeTableNode(string stFile)
        {
            Debug.Assert(stFile != null, "stFilenull");

            this.stFile = stFile;
        }
        
        public bool HasChildren { get { return false; } }

        /// <summary>
        /// Returns null even though the model adds this node as a root, because the node keeps no
        /// link to the model.
        /// </summary>
        public ITreeTableNode Parent { get { return null; } }

        public int ChildCount { get { return 0; } }

        internal string File
        {
            get 
            { 
                return stFile; 
            }
        }

        public bool IsEditable(int nColumnIndex)
        {
            return false;
        }

        public ITreeTableNode GetChild(int nIndex)
        {
            // ChildCount is 0, so every index is out of range.
            throw new System.ArgumentOutOfRangeException("nIndex");
        }

        public int GetIndex(ITreeTableNode node)
        {
            return -1;
        }

        /// <summary>
        /// Only column 0 exists, matching the single column the model creates.
        /// </summary>
        public object GetValue(int nColumnIndex)
        {
            switch (nColumnIndex)
            {
                case 0:
                    return stFile;
                default:
                    throw new System.ArgumentOutOfRangeException("nColumnIndex");
            }
        }

        public void SetValue(int nColumnIndex, object value)
        {
            throw new System.InvalidOperationException("This node is read-only.");
        }

        public void SwapChildren(int nIndex1, int nIndex2)
        {
            throw new System.ArgumentOutOfRangeException("nIndex1");
        }
    }
}
