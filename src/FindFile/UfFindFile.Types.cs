/*
 * Holds the shared pieces of the search form: the static dialogs and tables, three column-sort
 * comparers for the result list views, a record of past search conditions, fixed application
 * metadata and a copyable action entry. Each comparer is built around a ListView and the list of
 * information objects whose indexes the items carry in their Tag. SetParam picks the sort column
 * and direction and marks the header with an arrow. Compare then orders items by subitem text or
 * by values read from that list, falling back to search order. FindHistory and CExecute are plain
 * value holders that the form fills and reads.
 */
using Library;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Windows.Forms;

namespace NsFindFile
{
        public partial class UfFindFile : Form
        {
                /// <summary>
                /// Static, so one dialog instance is shared by every form of this type. It starts
                /// as null and is created elsewhere before use.
                /// </summary>
                internal static OpenFileDialog oFileDialog = null;
                /// <summary>
                /// Same sharing rule as the file dialog: static, null until assigned.
                /// </summary>
                internal static FolderBrowserDialog oFolderDialog = null;
                /// <summary>
                /// Eleven attribute flags, ordered by rising bit value as the trailing numbers
                /// show. Directory, Device and Normal are not in the table.
                /// </summary>
                private static readonly FileAttributes[] Attrs = new FileAttributes[] { FileAttributes.ReadOnly            // 1
                                                                                                                                                        , FileAttributes.Hidden                         // 2
                                                                                                                                                        , FileAttributes.System                             // 4
                                                                                                                                                        , FileAttributes.Archive                         // 32
                                                                                                                                                        , FileAttributes.Temporary                 // 256
                                                                                                                                                        , FileAttributes.SparseFile         // 512
                                                                                                                                                        , FileAttributes.ReparsePoint         // 1024
                                                                                                                                                        , FileAttributes.Compressed         // 2048
                                                                                                                                                        , FileAttributes.Offline                 // 4096
                                                                                                                                                        , FileAttributes.NotContentIndexed // 8192
                                                                                                                                                        , FileAttributes.Encrypted         // 16384
                                                                                                                                                        };
                /// <summary>
                /// Nullable so that "no value yet" can be told apart from any real date; it starts
                /// as null.
                /// </summary>
                private static DateTime? dtBuild = null;
                /// <summary>
                /// Bound once, during type initialization, to the matching static method on
                /// FindFile, so code in this class can call it through a short local name.
                /// </summary>
                private static readonly Func<int, int> DpiScl = FindFile.DpiScl;
                /// <summary>
                /// Bound the same way as DpiScl, to FindFile.DpiUnS.
                /// </summary>
                private static readonly Func<int, int> DpiUnS = FindFile.DpiUnS;
                /// <summary>
                /// Sorts the file result list. Each ListViewItem's Tag must be an int index into
                /// loInfo, the same list passed to the constructor; date and size columns are
                /// compared through that index rather than through the shown text.
                /// </summary>
                internal class LvFileComparer : IComparer
                {
                        /// <summary>
                        /// Held by reference, so entries added by the caller after construction are
                        /// visible here. Tag indexes must stay within its Count.
                        /// </summary>
                        private List<Find.ObjectInfo> loInfo;
                        /// <summary>
                        /// Used only to rewrite column header text when the sort column changes.
                        /// </summary>
                        private ListView oLV;
                        /// <summary>
                        /// iX and iY are scratch values written by bGetLviTag and read in the same
                        /// Compare call; they mean nothing between calls. iCol of -1 means no
                        /// column is chosen, and Compare then falls into the default branch (search
                        /// order).
                        /// </summary>
                        private int iX, iY, iCol = -1;
                        /// <summary>
                        /// Starts ascending, which is also the direction any newly chosen column
                        /// gets.
                        /// </summary>
                        private bool bAsc = true;

                        /// <summary>
                        /// Stores the view and the list as they are; nothing is copied or checked.
                        /// </summary>
                        internal LvFileComparer( ListView oListView, List<Find.ObjectInfo> loObjInfo)
                        {
                                oLV = oListView; loInfo = loObjInfo;
                        }
                        /// <summary>
                        /// Header-click form: choosing the column already sorted flips the
                        /// direction, and any other column starts ascending. For example, with
                        /// column 2 ascending, calling SetParam(2) sorts it descending, and
                        /// SetParam(4) then sorts column 4 ascending.
                        /// </summary>
                        internal void SetParam( int iColumn)
                        {
                                bool bAscending = true;
                                if( iColumn == iCol)
                                {
                                        bAscending = !bAsc;
                                }
                                SetParam( iColumn, bAscending);
                        }
                        /// <summary>
                        /// Moves the arrow marker from the old sort column to the new one and
                        /// stores the new settings. Passing -1 removes the marker and returns to
                        /// search order.
                        /// </summary>
                        internal void SetParam( int iColumn, bool bAscending)
                        {
                                // Drops the last character of the previous header, which is the
                                // arrow appended below. This relies on that header text being
                                // unchanged since the arrow was added, so only one header carries
                                // an arrow at a time.
                                if( iCol >= 0)
                                {
                                        oLV.Columns[iCol].Text = oLV.Columns[iCol].Text.Substring( 0, oLV.Columns[iCol].Text.Length - 1);
                                }
                                // The down arrow marks ascending and the up arrow descending. With
                                // no guard, a column index outside the view's Columns would throw
                                // here.
                                if( iColumn >= 0)
                                {
                                        oLV.Columns[iColumn].Text = oLV.Columns[iColumn].Text + (bAscending ? "↓" : "↑");
                                }
                                // Saved only after both header edits, so the next call strips the
                                // arrow from this column.
                                iCol = iColumn;
                                bAsc = bAscending;
                        }
                        public int Column
                        {
                                get { return iCol; }
                        }
                        public bool Ascending
                        {
                                get { return bAsc; }
                        }
                        /// <summary>
                        /// Returns a negative, zero or positive value. The sign comes from the
                        /// active column's comparison and is reversed at the end when sorting
                        /// descending.
                        /// </summary>
                        public int Compare( object oX, object oY)
                        {
                                int c = 0;
                                switch( iCol)
                                {
                                // Columns 0, 1 and 5 are ordered by their displayed text using
                                // string.Compare's culture-aware default.
                                case 0:
                                case 1:
                                case 5:
                                        c = string.Compare( ((ListViewItem)oX).SubItems[iCol].Text, ((ListViewItem)oY).SubItems[iCol].Text);
                                        break;
                                case 2:     // 最終更新日時
                                        // When an index is out of range, bGetLviTag has already
                                        // shown a message and c stays 0, so the pair counts as
                                        // equal.
                                        if( bGetLviTag( oX, oY))
                                        {
                                                if( loInfo[iX].DateWrite > loInfo[iY].DateWrite)
                                                {
                                                        c = 1;
                                                }
                                                else if( loInfo[iX].DateWrite < loInfo[iY].DateWrite)
                                                {
                                                        c = -1;
                                                }
                                        }
                                        break;
                                case 3:     // 作成日時
                                        if( bGetLviTag( oX, oY))
                                        {
                                                if( loInfo[iX].DateCreate > loInfo[iY].DateCreate)
                                                {
                                                        c = 1;
                                                }
                                                else if( loInfo[iX].DateCreate < loInfo[iY].DateCreate)
                                                {
                                                        c = -1;
                                                }
                                        }
                                        break;
                                case 4:     // サイズ
                                        if( bGetLviTag( oX, oY))
                                        {
                                                // Only the sign of the difference is used, so a
                                                // large gap still yields 1 or -1 instead of being
                                                // narrowed into an int. For example, 10 and 3 bytes
                                                // give a gap of 7, and the result is 1.
                                                long nGap = loInfo[iX].FileSize - loInfo[iY].FileSize;
                                                if( nGap > 0)
                                                {
                                                        c = 1;
                                                }
                                                else if( nGap < 0)
                                                {
                                                        c = -1;
                                                }
                                        }
                                        break;
                                // Reached for iCol -1 and any column without its own case. Tag
                                // indexes reflect the order items were found, so the difference
                                // restores that order. Both indexes were range-checked first, so
                                // the subtraction cannot overflow.
                                default:    // 検索順
                                        if( bGetLviTag( oX, oY))
                                        {
                                                c = iX - iY;
                                        }
                                        break;
                                }
                                // Negating once here covers every branch, including equal pairs,
                                // which stay 0.
                                if( !bAsc)
                                {
                                        c *= -1;
                                }
                                return c;
                        }
                        /// <summary>
                        /// Reads both Tags as int indexes into iX and iY, then checks that each is
                        /// in [0, loInfo.Count). On failure it shows the values in a message box
                        /// and returns false. A Tag that is not a boxed int makes the cast throw
                        /// before the check.
                        /// </summary>
                        private bool bGetLviTag( object oX, object oY)
                        {
                                iX = (int)((ListViewItem)oX).Tag;
                                iY = (int)((ListViewItem)oY).Tag;
                                if( iX >= loInfo.Count || iY >= loInfo.Count || iX < 0 || iY < 0)
                                {
                                        MsgBoxA.MBox( string.Format( "0 > iX >= loInfo.Count || 0 > iY >= loInfo.Count\r\niX:{0}, iY:{1}, loInfo.Cout: {2}", iX, iY, loInfo.Count));
                                        return false;
                                }
                                return true;
                        }
                }
                /// <summary>
                /// Sorts the folder result list with the same Tag-index and arrow-header scheme as
                /// LvFileComparer, but with its own column layout: counts of subfolders and files,
                /// plus dates.
                /// </summary>
                internal class LvDirComparer : IComparer
                {
                        /// <summary>
                        /// Same role as in the file comparer: items' Tag values must index this
                        /// list.
                        /// </summary>
                        private List<Find.ObjectInfo> loInfo;
                        private ListView oLV;
                        /// <summary>
                        /// Scratch indexes and current column, with -1 meaning search order.
                        /// </summary>
                        private int iX, iY, iCol = -1;
                        private bool bAsc = true;

                        /// <summary>
                        /// Keeps references to the view and list; later changes to the list are
                        /// seen by Compare.
                        /// </summary>
                        internal LvDirComparer( ListView oListView, List<Find.ObjectInfo> loDirInfo)
                        {
                                oLV = oListView; loInfo = loDirInfo;
                        }
                        /// <summary>
                        /// Repeating the current column flips direction; a different column starts
                        /// ascending.
                        /// </summary>
                        internal void SetParam( int iColumn)
                        {
                                bool bAscending = true;
                                if( iColumn == iCol)
                                {
                                        bAscending = !bAsc;
                                }
                                SetParam( iColumn, bAscending);
                        }
                        /// <summary>
                        /// Strips the arrow from the old header and appends one to the new header,
                        /// as in the file comparer. A column of -1 leaves no header marked.
                        /// </summary>
                        internal void SetParam( int iColumn, bool bAscending)
                        {
                                if( iCol >= 0)
                                {
                                        oLV.Columns[iCol].Text = oLV.Columns[iCol].Text.Substring( 0, oLV.Columns[iCol].Text.Length - 1);
                                }
                                if( iColumn >= 0)
                                {
                                        oLV.Columns[iColumn].Text = oLV.Columns[iColumn].Text + (bAscending ? "↓" : "↑");
                                }
                                iCol = iColumn;
                                bAsc = bAscending;
                        }
                        internal int Column
                        {
                                get { return iCol; }
                        }
                        internal bool Ascending
                        {
                                get { return bAsc; }
                        }
                        /// <summary>
                        /// iGap is shared by the two count columns; only its sign decides the
                        /// result.
                        /// </summary>
                        public int Compare( object oX, object oY)
                        {
                                int c = 0, iGap;
                                switch( iCol)
                                {
                                // Columns 0, 1 and 6 compare displayed text; every other listed
                                // column uses values from loInfo.
                                case 0:
                                case 1:
                                case 6:
                                        c = string.Compare( ((ListViewItem)oX).SubItems[iCol].Text, ((ListViewItem)oY).SubItems[iCol].Text);
                                        break;
                                case 2:     // ディレクトリ数
                                        if( bGetLviTag( oX, oY))
                                        {
                                                // Subfolder counts: for example, 5 against 2 gives a
                                                // gap of 3, so c is 1.
                                                iGap = loInfo[iX].Dirs - loInfo[iY].Dirs;
                                                if( iGap > 0)
                                                {
                                                        c = 1;
                                                }
                                                else if( iGap < 0)
                                                {
                                                        c = -1;
                                                }
                                        }
                                        break;
                                case 3:     // ファイル数
                                        if( bGetLviTag( oX, oY))
                                        {
                                                // File counts are compared the same way as subfolder
                                                // counts.
                                                iGap = loInfo[iX].Files - loInfo[iY].Files;
                                                if( iGap > 0)
                                                {
                                                        c = 1;
                                                }
                                                else if( iGap < 0)
                                                {
                                                        c = -1;
                                                }
                                        }
                                        break;
                                case 4:     // 最終更新日時
                                        if( bGetLviTag( oX, oY))
                                        {
                                                if( loInfo[iX].DateWrite > loInfo[iY].DateWrite)
                                                {
                                                        c = 1;
                                                }
                                                else if( loInfo[iX].DateWrite < loInfo[iY].DateWrite)
                                                {
                                                        c = -1;
                                                }
                                        }
                                        break;
                                case 5:     // 作成日時
                                        if( bGetLviTag( oX, oY))
                                        {
                                                if( loInfo[iX].DateCreate > loInfo[iY].DateCreate)
                                                {
                                                        c = 1;
                                                }
                                                else if( loInfo[iX].DateCreate < loInfo[iY].DateCreate)
                                                {
                                                        c = -1;
                                                }
                                        }
                                        break;
                                // Search order, as in the file comparer: the difference of the Tag
                                // indexes.
                                default:    // 検索順
                                        if( bGetLviTag( oX, oY))
                                        {
                                                c = iX - iY;
                                        }
                                        break;
                                }
                                // Descending simply negates the result of whichever branch ran.
                                if( !bAsc)
                                {
                                        c *= -1;
                                }
                                return c;
                        }
                        /// <summary>
                        /// Same range check and message as in the file comparer. A false result
                        /// leaves c at 0 in the caller.
                        /// </summary>
                        private bool bGetLviTag( object oX, object oY)
                        {
                                iX = (int)((ListViewItem)oX).Tag;
                                iY = (int)((ListViewItem)oY).Tag;
                                if( iX >= loInfo.Count || iY >= loInfo.Count || iX < 0 || iY < 0)
                                {
                                        MsgBoxA.MBox( string.Format( "0 > iX >= loInfo.Count || 0 > iY >= loInfo.Count\r\niX:{0}, iY:{1}, loInfo.Cout: {2}", iX, iY, loInfo.Count));
                                        return false;
                                }
                                return true;
                        }
                }
                /// <summary>
                /// Sorts the list used for setting dates, where each entry carries both file dates
                /// and folder dates. The Tag-index and header-arrow rules match the other two
                /// comparers, but the entries are of type Find.UpdateInfo.
                /// </summary>
                internal class LvUpdateComparer : IComparer
                {
                        /// <summary>
                        /// Tag values of the list items index this list.
                        /// </summary>
                        private List<Find.UpdateInfo> loInfo;
                        private ListView oLV;
                        /// <summary>
                        /// Scratch indexes, the current column, and -1 for search order, as in the
                        /// other comparers.
                        /// </summary>
                        private int iX, iY, iCol = -1;
                        private bool bAsc = true;

                        /// <summary>
                        /// Stores references only; the caller keeps ownership of both objects.
                        /// </summary>
                        internal LvUpdateComparer( ListView oListView, List<Find.UpdateInfo> loUpdateInfo)
                        {
                                oLV = oListView; loInfo = loUpdateInfo;
                        }
                        /// <summary>
                        /// Toggles on a repeated column and starts a new column ascending.
                        /// </summary>
                        internal void SetParam( int iColumn)
                        {
                                bool bAscending = true;
                                if( iColumn == iCol)
                                {
                                        bAscending = !bAsc;
                                }
                                SetParam( iColumn, bAscending);
                        }
                        /// <summary>
                        /// Moves the arrow to the new header by trimming one character from the
                        /// previous header's text.
                        /// </summary>
                        internal void SetParam( int iColumn, bool bAscending)
                        {
                                if( iCol >= 0)
                                {
                                        oLV.Columns[iCol].Text = oLV.Columns[iCol].Text.Substring( 0, oLV.Columns[iCol].Text.Length - 1);
                                }
                                if( iColumn >= 0)
                                {
                                        oLV.Columns[iColumn].Text = oLV.Columns[iColumn].Text + (bAscending ? "↓" : "↑");
                                }
                                iCol = iColumn;
                                bAsc = bAscending;
                        }
                        internal int Column
                        {
                                get { return iCol; }
                        }
                        internal bool Ascending
                        {
                                get { return bAsc; }
                        }
                        /// <summary>
                        /// Nine column positions are handled: 0, 1, 3, 5 and 7 by text, the even
                        /// positions 2 to 8 by the four stored dates, and anything else by search
                        /// order.
                        /// </summary>
                        public int Compare( object oX, object oY)
                        {
                                int c = 0;
                                switch( iCol)
                                {
                                // Text columns use string.Compare on the displayed subitem.
                                case 0:
                                case 1:
                                case 3:
                                case 5:
                                case 7:
                                        c = string.Compare( ((ListViewItem)oX).SubItems[iCol].Text, ((ListViewItem)oY).SubItems[iCol].Text);
                                        break;
                                // Even columns alternate between file dates (2 and 4) and folder
                                // dates (6 and 8), each read through the Tag index.
                                case 2:     // ファイルの最終更新日時
                                        if( bGetLviTag( oX, oY))
                                        {
                                                if( loInfo[iX].DateFileWrite > loInfo[iY].DateFileWrite)
                                                {
                                                        c = 1;
                                                }
                                                else if( loInfo[iX].DateFileWrite < loInfo[iY].DateFileWrite)
                                                {
                                                        c = -1;
                                                }
                                        }
                                        break;
                                case 4:     // ファイルの作成日時
                                        if( bGetLviTag( oX, oY))
                                        {
                                                if( loInfo[iX].DateFileCreate > loInfo[iY].DateFileCreate)
                                                {
                                                        c = 1;
                                                }
                                                else if( loInfo[iX].DateFileCreate < loInfo[iY].DateFileCreate)
                                                {
                                                        c = -1;
                                                }
                                        }
                                        break;
                                case 6:     // ディレクトリの最終更新日時
                                        if( bGetLviTag( oX, oY))
                                        {
                                                if( loInfo[iX].DateDirWrite > loInfo[iY].DateDirWrite)
                                                {
                                                        c = 1;
                                                }
                                                else if( loInfo[iX].DateDirWrite < loInfo[iY].DateDirWrite)
                                                {
                                                        c = -1;
                                                }
                                        }
                                        break;
                                case 8:     // ディレクトリの作成日時
                                        if( bGetLviTag( oX, oY))
                                        {
                                                if( loInfo[iX].DateDirCreate > loInfo[iY].DateDirCreate)
                                                {
                                                        c = 1;
                                                }
                                                else if( loInfo[iX].DateDirCreate < loInfo[iY].DateDirCreate)
                                                {
                                                        c = -1;
                                                }
                                        }
                                        break;
                                // Covers iCol -1 and any column not listed, ordering items by Tag
                                // index.
                                default:    // 検索順
                                        if( bGetLviTag( oX, oY))
                                        {
                                                c = iX - iY;
                                        }
                                        break;
                                }
                                // Direction is applied once after the switch.
                                if( !bAsc)
                                {
                                        c *= -1;
                                }
                                return c;
                        }
                        /// <summary>
                        /// Validates both indexes against loInfo.Count before any list access. An
                        /// out-of-range pair is reported in a message box and then compared as
                        /// equal.
                        /// </summary>
                        private bool bGetLviTag( object oX, object oY)
                        {
                                iX = (int)((ListViewItem)oX).Tag;
                                iY = (int)((ListViewItem)oY).Tag;
                                if( iX >= loInfo.Count || iY >= loInfo.Count || iX < 0 || iY < 0)
                                {
                                        MsgBoxA.MBox( string.Format( "0 > iX >= loInfo.Count || 0 > iY >= loInfo.Count\r\niX:{0}, iY:{1}, loInfo.Cout: {2}", iX, iY, loInfo.Count));
                                        return false;
                                }
                                return true;
                        }
                }
                /// <summary>
                /// Seven fixed labels kept in one static array, so every form shares the same
                /// instance.
                /// </summary>
                private static readonly string[] saExe = new string[] { "開く", "フォルダ", "削除", "シェル", "日時設定", "パス", "行" };
                /// <summary>
                /// Three fixed keys, shared and read-only in the same way as saExe.
                /// </summary>
                private static readonly string[] saKey = new string[] { "FILE", "DIR", "NAME" };
                /// <summary>
                /// Delegate type for a method that takes no arguments and returns a bool.
                /// </summary>
                internal delegate bool dlgBool();
                /// <summary>
                /// Delegate type for a method that takes no arguments and returns nothing.
                /// </summary>
                internal delegate void dlgVoid();
        }
        /// <summary>
        /// One saved set of search conditions: name pattern, exclusions, folder, date and size
        /// limits, attribute filters and the action chosen.
        /// </summary>
        internal class FindHistory
        {
                /// <summary>
                /// sName and sExcept are the parts that ToString puts together; the others are
                /// stored for reuse.
                /// </summary>
                internal string sName, sExcept, sDir, sExcl;
                /// <summary>
                /// Flags for subfolder search, which dates to test, and whether the before and
                /// after limits apply.
                /// </summary>
                internal bool bSub, bModify, bCreate, bBefore, bAfter;
                internal DateTime dtFind, dtBefore, dtAfter;
                /// <summary>
                /// Only stored here; this class gives it no meaning.
                /// </summary>
                internal int iUnitKind;
                /// <summary>
                /// Two size bounds, kept as long so values beyond the int range can be held.
                /// </summary>
                internal long nSizeLe, nSizeGe;
                internal EFindAttr eAttr;
                internal FileAttributes eAttrSet, eAttrUnset;
                internal EExecute eExecute;

                /// <summary>
                /// Copies each argument into its field without checking or changing it, so nulls
                /// and empty strings are stored as given.
                /// </summary>
                internal FindHistory( DateTime dtFindDate, string sFindName, string sFindExcept, string sFindDir, bool bSubDir, string sExclude, bool bFindModify, bool bFindCreate, bool bFindBefore, DateTime dtFindBefore, bool bFindAfter, DateTime dtFindAfter, int iFindUnitKind, long nFindSizeLe, long nFindSizeGe, EFindAttr eFindAttr, FileAttributes eFindAttrSet, FileAttributes eFindAttrUnset, EExecute eExe)
                {
                        dtFind = dtFindDate; sName = sFindName; sExcept = sFindExcept; sDir = sFindDir; bSub = bSubDir; sExcl = sExclude;
                        bModify = bFindModify; bCreate = bFindCreate; bBefore = bFindBefore; dtBefore = dtFindBefore; bAfter = bFindAfter; dtAfter = dtFindAfter; iUnitKind = iFindUnitKind;
                        nSizeLe = nFindSizeLe; nSizeGe = nFindSizeGe; eAttr = eFindAttr; eAttrSet = eFindAttrSet; eAttrUnset = eFindAttrUnset;
                        eExecute = eExe;
                }
                /// <summary>
                /// Builds a one-line label. For example, with sName "*.txt" and sExcept "old", it
                /// returns "*.txt", then the separator character, then "old". With sExcept null or
                /// empty it returns sName alone.
                /// </summary>
                public override string ToString()
                {
                        string s = sName;
                        if( !string.IsNullOrEmpty( sExcept))
                        {
                                // The separator character comes from UfFindFile.csExcept at the
                                // index held in the current settings, so changing that setting
                                // changes the label of every saved entry.
                                s += UfFindFile.csExcept[Param.oSetgs.iExcept].ToString() + sExcept;
                        }
                        return s;
                }
        }
        /// <summary>
        /// Application-wide constants and values fixed at startup, reached without an instance.
        /// </summary>
        internal static class CMy
        {
                /// <summary>
                /// The const strings are compiled into every place that uses them.
                /// </summary>
                internal const string Title = @"ファイル・フォルダ検索と日時設定";
                internal const string Description = "ファイル・フォルダを検索します。ファイル・フォルダの日時を設定します。";
                internal const string Configuration = "Release";
                internal const string Company = "ExampleWorks";
                internal const string Product = "FindFile";
                internal const string Copyright = "Copyright 2016-2025 ExampleWorks";
                internal const string Trademark = "";
                internal const string Culture = "";
                internal const string Guid = @"48401989-a078-4571-b19d-00e8e3943477";
                internal const string Version = @"2.5.0.3";
                /// <summary>
                /// Not assigned here, so both stay 0 until other code sets them.
                /// </summary>
                internal static int OsBuild, OsUbr;
                /// <summary>
                /// Read once through a native call and cast from the native unsigned type to int.
                /// </summary>
                internal static readonly int ProcId = (int)NativeMethods.GetCurrentProcessId();
                /// <summary>
                /// Static field initializers run in text order, so Path must be declared before
                /// Name, which reads it.
                /// </summary>
                internal static readonly string Path = Application.ExecutablePath;
                /// <summary>
                /// The executable's file name without folder or extension.
                /// </summary>
                internal static readonly string Name = System.IO.Path.GetFileNameWithoutExtension( Path);
                /// <summary>
                /// Built once from the lower-case product name placed between fixed text.
                /// </summary>
                internal static readonly string LatestInfoUrl = "https://www.exampleworks.example/" + CMy.Product.ToLower() + @"/#New";
        }
        /// <summary>
        /// One configurable action: its kind, the text shown in a menu and on a button, and the
        /// command string to run.
        /// </summary>
        internal class CExecute
        {
                internal EExecute Exe;
                internal string Menu;
                internal string Button;
                internal string Command;

                /// <summary>
                /// MemberwiseClone makes a shallow copy. Because the fields are an enum and
                /// strings, the copy's fields can be reassigned without affecting the original.
                /// </summary>
                public CExecute Clone()
                {
                        return (CExecute)MemberwiseClone();
                }
        }
}
