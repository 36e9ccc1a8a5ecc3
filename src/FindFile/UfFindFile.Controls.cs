/*
 * Event handlers and helpers for the search dialog's controls. They turn a saved search history
 * entry into a two-line combo item, and selecting that item puts its conditions back into the
 * file, folder or update tab. They also open the selected result, pick paths through shared file
 * and folder dialogs, and run a search on a low-priority background thread. Other handlers re-sort
 * the lists by column and build the context menu from scratch each time it opens.
 * ctMenuStrip_Opening stores paths, list items, lists or combos in menu item Tags, and
 * ctMenuStrip_ItemClicked reads them back by item text or position. The IgnoreChange flag, the
 * Param settings and oThread are shared with the rest of the class.
 */
using Library;
using NsFindFile;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using static Library.Util;

namespace NsFindFile
{
	/// <summary>
	/// ダイアログのためのクラス。
	/// </summary>
	public partial class UfFindFile:Form
	{
		#region UfFindFile - メソッド

		/// <summary>
		/// Builds one history entry's text. The first line holds the optional find date, the names
		/// plus the except text, the excluded text, the match conditions in full-width parentheses
		/// when cxAddMatch is checked, and an execute label. The second line holds the sub-folder
		/// glyph and the folder. bFile chooses file size units over folder item kinds, and bDateExe
		/// adds the date and, for files, the execute label.
		/// </summary>
		private string sHistItem( bool bFile , FindHistory oHist , bool bDateExe )
		{
			string sNames = oHist.sName;
			if( !string.IsNullOrEmpty(oHist.sExcept) )
			{
				// The except separator follows the combo's current selection, falling back to the
				// saved setting index when nothing is selected (SelectedIndex is -1).
				int iEx = cmExcept.SelectedIndex;
				sNames += csExcept[iEx < 0 ? Param.oSetgs.iExcept : iEx] + oHist.sExcept;
			}
			string sMatch = null;
			// AddStr joins parts with single spaces; sMatch stays null when no condition is added,
			// and that later suppresses the parentheses entirely.
			void AddStr( string ex )
			{
				sMatch += (sMatch != null ? " " + ex : ex);
			}
			DateTime dtNow = DateTime.Now;
			if( cxAddMatch.Checked )
			{
				bool bModify = oHist.bModify;
				bool bCreate = oHist.bCreate;
				bool bBefore = oHist.bBefore;
				bool bAfter = oHist.bAfter;
				// Date text appears only when at least one date kind and at least one direction
				// are set; if both kinds are set the label says modify.
				if( (bModify || bCreate) && (bBefore || bAfter) )
				{
					AddStr( (bModify ?"更新":"作成") +"日時" );
					if( bBefore ) { AddStr( $"{sDateTimeSimple(oHist.dtBefore, dtNow, false, false, false, true)} 以前" ); }
					if( bAfter ) { AddStr( $"{sDateTimeSimple(oHist.dtAfter, dtNow, false, false, false, true)} 以降" ); }
				}
				long nSizeLe = oHist.nSizeLe;
				long nSizeGe = oHist.nSizeGe;
				int iKind = oHist.iUnitKind;
				// A negative bound means the bound is unset; a bound of 0 is still shown.
				if( nSizeLe >= 0 || nSizeGe >= 0 )
				{
					if( bFile )
					{
						// Stored sizes are in bytes and are divided by the unit multiplier. For
						// example, 1536 with a multiplier of 1024 prints "1.5", because #,0.#
						// keeps at most one decimal.
						decimal dMulti = GetFileSizeMulti( (ESizeUnit)iKind );
						string sSize = cmFileSize.Items[iKind].ToString().TrimStart();
						AddStr( "サイズ" );
						if( nSizeLe >= 0 ) { AddStr( $"{(nSizeLe / dMulti):#,0.#} {sSize} 以下" ); }
						if( nSizeGe >= 0 ) { AddStr( $"{(nSizeGe / dMulti):#,0.#} {sSize} 以上" ); }
					}
					else
					{
						// For folders iKind indexes cmDirItems instead, and the values are counts
						// printed without any unit division.
						AddStr( cmDirItems.Items[iKind].ToString().TrimStart() );
						if( nSizeLe >= 0  ) { AddStr( $"{nSizeLe:#,0.#} 以下" ); }
						if( nSizeGe >= 0 ) { AddStr( $"{nSizeGe:#,0.#} 以上" ); }
					}
				}
				EFindAttr eAttr;
				if( (eAttr = oHist.eAttr) != EFindAttr.Off )
				{
					AddStr( "属性" + (eAttr == EFindAttr.Or ? "OR" : "AND") );
					// Pass 0 lists the attributes that must be set and pass 1 those that must be
					// unset, using the checkbox text at the same index as each flag in Attrs; a
					// group with no flags adds nothing.
					for( int iAttrGroup = 0 ; iAttrGroup < 2 ; iAttrGroup ++ )
					{
						var eAtrH = (iAttrGroup == 0 ? oHist.eAttrSet : oHist.eAttrUnset);
						if( eAtrH != 0 )
						{
							string sA = null;
							for( int j = 0 ; j < Attrs.Length ; j++ )
							{
								if( eAtrH.HasFlag( Attrs[j] ) )
								{
									sA += CxFileAttrs[j].Text;
								}
							}
							AddStr( (iAttrGroup == 0 ? "設定" : "非設定") + sA );
						}
					}
				}
			}
			EExecute eEx = oHist.eExecute;
			// The execute label appears only when dates are shown, the entry is a file search, and
			// its execute mode isn't None.
			string sExecute = bDateExe && bFile && eEx != EExecute.None ? "[" + BtFileOpenText( eEx, false ) + "]" : null;
			string sExcl = oHist.sExcl;
			// Null pieces add nothing to the concatenation, so absent parts simply vanish. The
			// "\r\n" gives the two lines that cmCmbBox_MeasureItem sizes each item for.
			return
				($"{(bDateExe ? sDateTimeSimple(oHist.dtFind, dtNow, false, false, false, true) +" " : null)}{sNames}"
				+ (sExcl != null ? "  " + sExcl : null )
				+ (sMatch != null ? $" （{sMatch}）" : null )
				+ sExecute
				+"\r\n"
				+ $"{(oHist.bSub ? "☑" : "☐")} {oHist.sDir}" );
		}
		/// <summary>
		/// コンボ履歴欄の項目複数行。自分で高さを設定する。
		/// </summary>
		private void cmCmbBox_MeasureItem( object sender , MeasureItemEventArgs e )
		{
			// The height is measured once and cached in iCmItemH, where 0 means not measured yet.
			// It is two text lines ("A\r\nA") plus a 10% margin, shared by every combo using this
			// handler.
			if( this.iCmItemH == 0 )
			{
				SizeF oSizeF = e.Graphics.MeasureString( "A\r\nA", ((ComboBox)sender).Font );
				this.iCmItemH = (int)( oSizeF.Height * 1.1f );
			}
			e.ItemHeight = this.iCmItemH;
		}
		/// <summary>
		/// 選択文字列の無効化。
		/// </summary>
		private void cmCmbBox_SizeChanged( object sender , EventArgs e )
		{
			((ComboBox)sender).Select( 0 , 0 );
		}
		/// <summary>
		/// 履歴の選択。その検索の条件に戻す。
		/// </summary>
		private void cmCmbBox_SelectedIndexChanged( object sender , EventArgs e )
		{
			// IgnoreChange stops re-entry, because setting controls below raises their own change
			// handlers. Selections that aren't FindHistory objects are ignored.
			if( IgnoreChange || !(((ComboBox)sender).SelectedItem is FindHistory oHist) ) { return; }
			IgnoreChange = true;
			bool bSize = oHist.nSizeLe >= 0 || oHist.nSizeGe >= 0;
			// Sign keeps each bound's checkbox state in the sign of the Param value. A set bound
			// becomes positive, at least 0.001, so a bound of 0 still counts as checked. An unset
			// bound keeps the old magnitude negated, so its number box keeps the last value.
			// Examples: n=-1, d=5 gives -5; n=0 gives 0.001.
			decimal Sign( long n , decimal d ) => n >= 0 ? Math.Max( n , 0.001M ) : -Math.Abs( d );	// 正はチェックあり
			if( sender == cmFileName )
			{
				tbFileDir.Text = oHist.sDir;
				cxFileSubDir.Checked = oHist.bSub;
				cxFileWrite.Checked = oHist.bModify;
				cxFileCreate.Checked = oHist.bCreate;
				cxFileBefore.Checked = oHist.bBefore;
				cxFileAfter.Checked = oHist.bAfter;
				dtpFileBefore.Value = oHist.dtBefore;
				dtpFileAfter.Value = oHist.dtAfter;
				cxFileDateChanged();
				// Without a stored bound the previous Param size values are left alone and only
				// the size checkbox is cleared below.
				if( bSize )
				{
					Param.FileSizeUnit = (ESizeUnit)oHist.iUnitKind;
					// The multiplier must be updated before the number boxes are filled, since
					// they divide by FileSizeMulti.
					SetFileSizeMulti( Param.FileSizeUnit );
					Param.FileSizeLe = Sign( oHist.nSizeLe , Param.FileSizeLe );
					Param.FileSizeGe = Sign( oHist.nSizeGe , Param.FileSizeGe );
					cmFileSize.SelectedIndex = oHist.iUnitKind;
					// Math.Abs recovers the magnitude because the sign only carries the checked
					// state; bytes divided by the multiplier give the value in the chosen unit.
					nudFileSizeLe.SetValue( Math.Abs( Param.FileSizeLe ) / FileSizeMulti );
					nudFileSizeGe.SetValue( Math.Abs( Param.FileSizeGe ) / FileSizeMulti );
					cxFileSizeLe.Checked = Param.FileSizeLe > 0;
					cxFileSizeGe.Checked = Param.FileSizeGe > 0;
				}
				cxFileSize.Checked = Param.bFileSize = bSize;
				SetEnabledFileSize();
				Param.FileAttr = oHist.eAttr;
				// When attributes are Off, the previous set and unset flags stay in Param, so
				// turning attributes on again brings them back.
				if( oHist.eAttr != EFindAttr.Off )
				{
					Param.FileAttrSet = oHist.eAttrSet;
					Param.FileAttrUnset = oHist.eAttrUnset;
				}
				SetCheckStateAttr( cxFileAttr , Param.FileAttr );
				SetCxAttr( true );
				SetEnabledFileAttr();
				// The execute mode is restored only when Param.bHistExe is on and the entry
				// recorded one.
				if( Param.bHistExe && oHist.eExecute != EExecute.None ) { SetExecute( oHist.eExecute ); }
			}
			else if( sender == cmDirName )
			{
				tbDirDir.Text = oHist.sDir;
				cxDirSubDir.Checked = oHist.bSub;
				cxDirWrite.Checked = oHist.bModify;
				cxDirCreate.Checked = oHist.bCreate;
				cxDirBefore.Checked = oHist.bBefore;
				cxDirAfter.Checked = oHist.bAfter;
				dtpDirBefore.Value = oHist.dtBefore;
				dtpDirAfter.Value = oHist.dtAfter;
				cxDirDateChanged();
				if( bSize )
				{
					Param.DirItemsKind = oHist.iUnitKind;
					Param.DirItemsLe = Sign( oHist.nSizeLe , Param.DirItemsLe );
					Param.DirItemsGe = Sign( oHist.nSizeGe , Param.DirItemsGe );
					cmDirItems.SelectedIndex = oHist.iUnitKind;
					nudDirLe.SetValue( Math.Abs( Param.DirItemsLe ) );
					nudDirGe.SetValue( Math.Abs( Param.DirItemsGe ) );
					cxDirLe.Checked = Param.DirItemsLe > 0;
					cxDirGe.Checked = Param.DirItemsGe > 0;
				}
				cxDirItems.Checked = Param.bDirItems = bSize;
				SetEnabledDirItems();
				Param.DirAttr = oHist.eAttr;
				if( oHist.eAttr != EFindAttr.Off )
				{
					Param.DirAttrSet = oHist.eAttrSet;
					Param.DirAttrUnset = oHist.eAttrUnset;
				}
				SetCheckStateAttr( cxDirAttr , Param.DirAttr );
				SetCxAttr( false );
				SetEnabledDirAttr();
			}
			else
			{
				// The update tab restores only the folder, the sub-folder flag and the exclude
				// text.
				tbUpdateDir.Text = oHist.sDir;
				cxUpdateSubDir.Checked = oHist.bSub;
				tbExclude.Text = oHist.sExcl;
			}
			// Cleared only here; the handler has no early return after IgnoreChange is set, so the
			// flag can't stay set.
			IgnoreChange = false;
		}
		/// <summary>
		/// 開くボタンクリック。
		/// </summary>
		private void ButtonOpen_Click( object sender , EventArgs e )
		{
			ListView oLV = null;
			ListViewItem oItem = null;
			string sPath = "";
			// Each open button selects its own list and the column arguments for GetSelectedPath;
			// the update and error lists use different column pairs than the file and folder
			// lists.
			if( sender == this.btFileOpen )
			{
				GetSelectedPath( lvFile, 1 , 0 , out oLV , out oItem , out sPath );
			}
			else if( sender == this.btDirOpen )
			{
				GetSelectedPath( lvDir , 1 , 0 , out oLV , out oItem , out sPath );
			}
			else if( sender == this.btUpdateOpen )
			{
				GetSelectedPath( lvUpdate , 0 , -1 , out oLV , out oItem , out sPath );
			}
			else if( sender == this.btErrorOpen )
			{
				GetSelectedPath( lvError , 1 , -1 , out oLV , out oItem , out sPath );
			}
			else
			{
				MsgBoxA.MBox( this , "Error in ButtonOpen_Click(): Unknown sender." );
			}
			// An unknown sender also leaves oItem null, so that case shows this second message as
			// well.
			if( oItem == null )
			{
				MsgBoxA.MBox( this , "Error in ButtonOpen_Click(): ListViewItem not selected." );
				return;
			}
			// Without Shift the file button opens the file itself. Every other case opens a
			// folder, with Shift passed through as the same true flag the menu's parent-folder
			// command uses.
			var shift = (ModifierKeys & Keys.Shift) == Keys.Shift;
			string sErr;
			bool bOpened = false;
			if( sender == this.btFileOpen && !shift )
			{
				bOpened = FindFile.bOpenFile( null , sPath , null , 0 , out sErr );
			}
			else
			{
				bOpened = FindFile.bOpenFolder( sPath , shift , out sErr );
			}
			if( !bOpened )
			{
				MsgBoxA.MBox( this , sErr );
			}
		}
		/// <summary>
		/// ファイル・バスボタンクリック。
		/// </summary>
		private void btName_Click( object sender , EventArgs e )
		{
			// The dialog is created once and reused, so its last settings carry over;
			// RestoreDirectory keeps the process's current directory unchanged after the dialog
			// closes.
			if( oFileDialog == null ) { oFileDialog = new OpenFileDialog(); }
			oFileDialog.Filter = "すべてのファイル(*.*)|*.*";
			oFileDialog.Title = "対象を選択します。";
			oFileDialog.RestoreDirectory = true;
			oFileDialog.Multiselect = false;
			string sTextDir = tbFileDir.Text;
			if( sTextDir != "" && Directory.Exists( sTextDir ) )
			{
				oFileDialog.InitialDirectory = sTextDir;
			}
			if( oFileDialog.ShowDialog(this) != DialogResult.OK ) { return; }
			string sFile = oFileDialog.FileName;
			// A folder result fills only the folder box; a file result is split into its name for
			// the combo and its folder for the text box.
			if( Directory.Exists(sFile) )
			{
				tbFileDir.Text = sFile;
				return;
			}
			if( File.Exists( sFile ) )
			{
				cmFileName.Text = Path.GetFileName( sFile );
				tbFileDir.Text = Path.GetDirectoryName( sFile );
			}
		}
		/// <summary>
		/// [...] クリック。
		/// </summary>
		private void btDirName_Click( object sender , EventArgs e )
		{
			BtDirName( cmDirName, tbDirDir );
		}
		/// <summary>
		/// [表].[...] クリック。
		/// </summary>
		private void btDir_Click( object sender , EventArgs e )
		{
			BtDirectory( tbFileDir );
		}
		private void btDirDir_Click( object sender , EventArgs e )
		{
			BtDirectory( tbDirDir );
		}
		private void btUpdateName_Click( object sender , EventArgs e )
		{
			BtDirName( cmUpdateName, tbUpdateDir );
		}
		private void btUpdateDir_Click( object sender , EventArgs e )
		{
			BtDirectory( tbUpdateDir );
		}
		/// <summary>
		/// Splits the chosen folder into a leaf name for the combo and a parent for the text box;
		/// C:\a\b gives "b" and "C:\a". For a drive root, GetFileName returns empty and
		/// GetDirectoryName returns null.
		/// </summary>
		private void BtDirName( ComboBox oComboBox , TextBox oTextBox )
		{
			// Shares oFolderDialog with BtDirectory, so both start from the last selection made in
			// either.
			if( oFolderDialog == null ) { oFolderDialog = new FolderBrowserDialog(); }
			oFolderDialog.Description = "検索するフォルダを選択します。";
			string sCombo = "";
			// If Path.Combine throws, sCombo stays "" and the dialog opens without a preset
			// folder.
			try { sCombo = Path.Combine( oTextBox.Text , oComboBox.Text ); } catch( ArgumentException ) { }	// 名前が正規表現でパスにならない場合
			if( sCombo != "" && Directory.Exists( sCombo ) )
			{
				oFolderDialog.SelectedPath = sCombo;
			}
			if( oFolderDialog.ShowDialog(this) != DialogResult.OK ) { return; }
			string sDir = oFolderDialog.SelectedPath;
			oComboBox.Text = Path.GetFileName( sDir );
			oTextBox.Text = Path.GetDirectoryName( sDir );
		}
		/// <summary>
		/// Puts the whole chosen folder path into the given text box, starting the dialog there
		/// when the current text names an existing folder.
		/// </summary>
		private void BtDirectory( TextBox oTextBox )
		{
			if( oFolderDialog == null )
			{
				oFolderDialog = new FolderBrowserDialog();
			}
			oFolderDialog.Description = "検索するフォルダを選択します。";
			string sPath = oTextBox.Text;
			if( sPath != "" && Directory.Exists( sPath ) )
			{
				oFolderDialog.SelectedPath = sPath;
			}
			if( oFolderDialog.ShowDialog(this) != DialogResult.OK ) { return; }
			oTextBox.Text = oFolderDialog.SelectedPath;
		}
		/// <summary>
		/// 検索開始。
		/// </summary>
		private void FindStart( dlgBool dlgFind )
		{
			// Only one search thread may run at a time; a second start only shows an error.
			if( oThread != null && oThread.IsAlive )
			{
				MsgBoxA.MBox( this , "Error in FindStart(): oThread.IsAlive" );
				return;
			}
			// Controls are disabled before the thread starts; Lowest priority keeps the UI thread
			// responsive during a long search.
			DisableFind();
			oThread = new Thread( ThreadFind );
			oThread.Priority = ThreadPriority.Lowest;
			// The search delegate travels as the thread's object argument and is cast back in
			// ThreadFind.
			oThread.Start( dlgFind );
		}
		/// <summary>
		/// 検索スレッド。ここ以外で Invoke するとデッドロックする。
		/// </summary>
		private void ThreadFind( object oDlgFind )
		{
			((dlgBool)oDlgFind).Invoke();
			// When the search returns, EnableFind is run on the UI thread through Invoke, which
			// blocks this worker until it has finished.
			this.Invoke( new dlgVoid( EnableFind ) );
		}
		private void btFileStart_Click( object sender , EventArgs e )
		{
			FindStart( new dlgBool( bListFile ) );
		}
		private void btDirStart_Click( object sender , EventArgs e )
		{
			FindStart( new dlgBool( bListDirectory ) );
		}
		private void btUpdateStart_Click( object sender , EventArgs e )
		{
			FindStart( new dlgBool( bListUpdate ) );
		}
		private void btFindCancel_Click( object sender , EventArgs e )
		{
			// Sets the shared Find.bCancel flag and disables the button so it can't be clicked
			// twice.
			Find.bCancel = true;
			((Button)sender).Enabled = false;
		}
		/// <summary>
		/// ListView コントロールの選択行のイベントが発生した時点で呼ばれる。
		/// </summary>
		private void ListView_SelectedIndexChanged( object sender , EventArgs e )
		{
			ListView oLV = (ListView)sender;
			// The open button stays enabled only while at least one row is selected.
			bool bEnable = oLV.SelectedIndices.Count != 0;
			SetOpenButtonEnable( oLV, bEnable );
		}
		/// <summary>
		/// ダブル・クリックはそのページの開くボタンと同じ。
		/// </summary>
		private void ListView_DoubleClick( object sender , EventArgs e )
		{
			// The file list goes through btFileOpenClick instead of ButtonOpen_Click; any other
			// list maps to its own open button, with lvError as the fallback.
			if( sender == lvFile )
			{
				btFileOpenClick( btFileOpen , e );
				return;
			}
			ButtonOpen_Click( sender == lvDir ? btDirOpen : sender == lvUpdate ? btUpdateOpen : btErrorOpen , e );
		}
		/// <summary>
		/// 各リストの開くボタン有効/無効の設定。
		/// </summary>
		internal void SetOpenButtonEnable( ListView oLV , bool bEnable )
		{
			Button oBtOp = null;
			// A list that is not one of the four leaves oBtOp null, so no button changes.
			if( oLV.Equals( lvFile ) )
			{
				oBtOp = btFileOpen;
			}
			else if( oLV.Equals( lvDir ) )
			{
				oBtOp = btDirOpen;
			}
			else if( oLV.Equals( lvUpdate ) )
			{
				oBtOp = btUpdateOpen;
			}
			else if( oLV.Equals( lvError ) )
			{
				oBtOp = btErrorOpen;
			}
			if( oBtOp != null )
			{
				oBtOp.Enabled = bEnable;
			}
		}
		/// <summary>
		/// コラム・クリック。
		/// </summary>
		private void lvFile_ColumnClick( object sender , ColumnClickEventArgs e )
		{
			// Setting ListViewItemSorter only sorts when the value differs, so it is cleared first
			// to force a re-sort with the same comparer. Column -1 comes from the menu's
			// search-order command.
			oFileSorter.SetParam( e.Column );
			lvFile.ListViewItemSorter = null;
			lvFile.ListViewItemSorter = oFileSorter;
			if( lvFile.SelectedIndices.Count > 0 )
			{
				lvFile.EnsureVisible( lvFile.SelectedIndices[0] );
			}
		}
		/// <summary>
		/// コラム・クリック。
		/// </summary>
		private void lvDir_ColumnClick( object sender , ColumnClickEventArgs e )
		{
			// Same pattern as the file list, for the folder list.
			oDirSorter.SetParam( e.Column );
			lvDir.ListViewItemSorter = null;
			lvDir.ListViewItemSorter = oDirSorter;
			if( lvDir.SelectedIndices.Count > 0 )
			{
				lvDir.EnsureVisible( lvDir.SelectedIndices[0] );
			}
		}
		/// <summary>
		/// コラム・クリック。
		/// </summary>
		private void lvUpdate_ColumnClick( object sender , ColumnClickEventArgs e )
		{
			// Same pattern as the file list, for the update list.
			oUpdateSorter.SetParam( e.Column );
			lvUpdate.ListViewItemSorter = null;
			lvUpdate.ListViewItemSorter = oUpdateSorter;
			if( lvUpdate.SelectedIndices.Count > 0 )
			{
				lvUpdate.EnsureVisible( lvUpdate.SelectedIndices[0] );
			}
		}
		/// <summary>
		/// リスト用コンテキストメニュー不使用。対象コントロール左クリックメニュー用に使用している。
		/// </summary>
		private void ctMenuStrip_Opening( object sender , CancelEventArgs e )
		{
			// If the menu opens over the file open button, it is cancelled and CtExecute is shown
			// at the cursor instead.
			var ptLoc = System.Windows.Forms.Cursor.Position;
			if( taFind.SelectedTab == pgFile )
			{
				if( pgFile.RectangleToScreen( btFileOpen.Bounds ).Contains( ptLoc ) )
				{
					e.Cancel = true;
					CtExecute.Show( ptLoc );
					return;
				}
			}
			var oMenu = (ContextMenuStrip)sender;
			var oControl = oMenu.SourceControl;
			// The menu is rebuilt on every opening so its items reflect the current selection,
			// sort state and settings.
			oMenu.Items.Clear();
			bool bEnable = false;
			string sPath = null;
			ListView oLV = null;
			ListViewItem oItem = null;
			var eCheck = CheckState.Unchecked;
			TabPage oTab = null;
			// On the tab control the selected tab picks the list; on a name combo, the matching
			// list is used.
			if( oControl == taFind ) { oTab = ((TabControl)oControl).SelectedTab; }
			if( oTab == pgFile || oControl == cmFileName )
			{
				GetSelectedPath( lvFile, 1, 0, out oLV, out oItem, out sPath );
				// Column -1 means the list is in search order: Checked when ascending,
				// Indeterminate when descending, otherwise Unchecked.
				if( oFileSorter.Column == -1 ) { eCheck = oFileSorter.Ascending ? CheckState.Checked : CheckState.Indeterminate; }
			}
			else if( oTab == pgDir || oControl == cmDirName )
			{
				GetSelectedPath( lvDir, 1, 0, out oLV, out oItem, out sPath );
				if( oDirSorter.Column == -1 ) { eCheck = oDirSorter.Ascending ? CheckState.Checked : CheckState.Indeterminate; }
			}
			else if( oTab == pgUpdate || oControl == cmUpdateName )
			{
				// Here the update list uses columns 0 and 1, while ButtonOpen_Click uses 0 and -1.
				GetSelectedPath( lvUpdate, 0, 1, out oLV, out oItem, out sPath );
				if( oUpdateSorter.Column == -1 ) { eCheck = oUpdateSorter.Ascending ? CheckState.Checked : CheckState.Indeterminate; }
			}
			else if( oTab == pgError )
			{
				GetSelectedPath( lvError, 1, -1, out oLV, out oItem, out sPath );
			}
			AddMenuItemSet( oMenu, "開く", "O",                       sPath, oItem, null );
			AddMenuItemSet( oMenu, "親フォルダを開く", "F",           sPath, oItem, null );
			AddMenuItemSet( oMenu, "シェル・メニューを表示する", "M", sPath, oItem, null );
			// The date label depends on the tab, and the error tab uses the folder wording; other
			// tabs give null, so no date items are added.
			string sSetDate = oTab == pgFile ? "ファイル日時を設定する …" : oTab == pgDir || oTab == pgError ? "フォルダ日時を設定する …" : oTab == pgUpdate ? "日時を設定する …" : null;
			// bEn follows btFileStart.Enabled and gates the items that act on lists or settings.
			bool bEn = btFileStart.Enabled;
			if( sSetDate != null )
			{
				AddMenuItemSet( oMenu, sSetDate, "D",                           sPath , oItem , null );
				// The bulk item carries the ListView as its tag; ctMenuStrip_ItemClicked
				// recognizes it by the "全ての" prefix.
				AddMenuItemSet( oMenu, "全ての" +sSetDate , "E",                oLV , oItem , bEn && oLV.Items.Count > 0 );
			}
			bEnable = oTab == pgFile || oTab == pgDir || oTab == pgUpdate;
			AddMenuItem( oMenu, "リストを検索順にする" , "R" , oTab , false , eCheck ,false, bEnable );
			oMenu.Items.Add( new ToolStripSeparator() );
			AddMenuItemSet( oMenu, "パスをコピーする", "C", sPath, oItem, null );
			bEnable = oItem != null;
			AddMenuItem( oMenu, "行をコピーする", "L", oItem , false , false , false , bEnable );
			AddMenuItem( oMenu, "行を消去する", "R", oItem , false , false , false , bEnable );
			if( oLV != null && oLV != lvError )
			{
				// n is the number of results held by Find. If the list shows fewer rows, rows were
				// removed and can be restored; 120 held and 100 shown gives a tooltip of "20
				// 行戻します。".
				int n = oLV == lvFile ? Find.loFileInfo.Count : oLV == lvDir ? Find.loDirInfo.Count : oLV == lvUpdate ? Find.loUpdateInfo.Count : 0;
				bEnable = n != 0 && n != oLV.Items.Count;
				var oMnRestore = AddMenuItem( oMenu, "消去行を全て戻す", "G", oLV, false, false, false, bEnable );
				if( bEnable )
				{
					oMnRestore.ToolTipText = $"{(n - oLV.Items.Count):#,0} 行戻します。";
				}
			}
			bEnable = oLV != null ? bEn && oLV.Items.Count > 0 : false;
			AddMenuItem( oMenu, "結果をファイルに出力する", "W", oLV, false, false, false, bEnable );
			TabPage tab = taFind.SelectedTab;
			var oCmb = tab == pgFile ? cmFileName : tab == pgDir ? cmDirName : tab == pgUpdate ? cmUpdateName : null;
			bEnable = oCmb != null && oCmb.SelectedItem != null;
			// Holding Shift when the item is clicked clears every history item in the combo
			// instead of only the selected one.
			AddMenuItem( oMenu, "この履歴項目を消す", "I", oCmb, false, false, false, bEnable ).ToolTipText = "Shift+ で全ての履歴項目";
			// The order of the first ten sub-items must match the aCx array in
			// ctMenuStrip_ItemClicked, which toggles checkboxes by position.
			var oTS = AddMenuItem( oMenu, "設定", "S", false, false, true, bEn );
			oTS.DropDownItemClicked += new ToolStripItemClickedEventHandler( ctMenuStrip_ItemClicked );
			((ToolStripDropDownMenu)oTS.DropDown).ShowImageMargin = false;
			((ToolStripDropDownMenu)oTS.DropDown).ShowCheckMargin = true;
			AddSubMenuItem( oTS, "絶対パスで表示する", "A", null, false, cxAbsPath.Checked, false, bEn );
			AddSubMenuItem( oTS, "行コピー区切りを改行にする", "N", null, false, cxDelimLf.Checked, false, true );
			AddSubMenuItem( oTS, "ファイル出力で条件も出力する", "P", null, false, cxExportParam.Checked, false, true );
			AddSubMenuItem( oTS, "検索中もリストを並べ替える", "S", null, false, cxSortFind.Checked, false, bEn );
			AddSubMenuItem( oTS, "検索エラーダイアログを表示する", "E", null, false, cxErrorDialog.Checked, false, bEn );
			AddSubMenuItem( oTS, "エラー項目もできるだけリストする", "F", null, false, CxListPossible.Checked, false, bEn ).ToolTipText = "フォルダ検索が対象";
			AddSubMenuItem( oTS, "大小文字区別を既定とする", "C", null, false, cxCase.Checked, false, bEn );
			AddSubMenuItem( oTS, "表示位置を記憶して復元する", "L", null, false, cxRestoreLoc.Checked, false, true );
			AddSubMenuItem( oTS, "検索条件を追加する", "J", null, false, cxAddMatch.Checked, false, true );
			// This item can be used only while cxAddMatch is checked.
			AddSubMenuItem( oTS, "検索属性状態の表示を変更する", "B", null, false, Param.oSetgs.bChangeAttr, false, cxAddMatch.Checked);
			AddSubMenuItem( oTS, "設定をリセットする", "R", null, false, false, true, bEn );
			AddSubMenuItem( oTS, "カスタマイズする", "U", null, false, false, false, bEn );
			oTS = AddMenuItem( oMenu, "ヘルプ", "H", false, false, false, true );
			oTS.DropDownItemClicked += new ToolStripItemClickedEventHandler( ctMenuStrip_ItemClicked );
			((ToolStripDropDownMenu)oTS.DropDown).ShowImageMargin = false;
			((ToolStripDropDownMenu)oTS.DropDown).ShowCheckMargin = true;
			AddSubMenuItem( oTS, "説明書を開く", "H", oControl, false, false, false, true );
			AddSubMenuItem( oTS, "このアプリについて", "A", null, false, false, false, true );
			AddSubMenuItem( oTS, "アプリ最新情報 WEB へ" , "N", null , false , false , false , true ).ToolTipText = CMy.LatestInfoUrl +"\r\nShift+ URL コピー";
			AddMenuItem( oMenu, "終了する", "X", false, false, false, true );
		}
		/// <summary>
		/// ctMenuStrip_Opening で作ったメニュー項目のコマンドを実行する。
		/// </summary>
		private void ctMenuStrip_ItemClicked( object sender , ToolStripItemClickedEventArgs e )
		{
			// Items that own a dropdown are just parents. Cmd cuts the text at "(&", so "開く(&O)"
			// becomes "開く".
			if( !(e.ClickedItem is ToolStripMenuItem oItem) || oItem.HasDropDownItems ) { return; }
			string Cmd( ToolStripItem ti )
			{
				int i = ti.Text.IndexOf( "(&" );
				return i < 0 ? ti.Text : ti.Text.Substring( 0 , i );
			}
			var oParent = sender as ToolStripMenuItem;		// サブメニューの親項目
			string sCmd = Cmd( oItem );
			object oTag = oItem.Tag;
			// In the settings submenu, indices below aCx.Length toggle the matching checkbox; the
			// next two items reset or customize.
			if( oParent != null && oParent.Text.StartsWith( "設定" ) )
			{
				// ctMenuStrip_Opening の設定メニューの順
				var aCx = new CheckBox[]{ cxAbsPath, cxDelimLf, cxExportParam, cxSortFind, cxErrorDialog, CxListPossible, cxCase, cxRestoreLoc, cxAddMatch, cxChangeAttr };
				int iIdx = oParent.DropDownItems.IndexOf( oItem );
				if( iIdx < aCx.Length ) { aCx[iIdx].Checked = !aCx[iIdx].Checked; }
				else if( sCmd == "設定をリセットする" ) { btReset_Click( btReset , e ); }
				else { CustomizeFindFile(); }
				return;
			}
			if( oParent != null && oParent.Text.StartsWith( "ヘルプ" ) )
			{
				// Help opened on a combo or text box shows the regex help; otherwise the general
				// help is shown.
				if( sCmd == "説明書を開く" ) { if( oTag is ComboBox || oTag is TextBox ) { ShowHelpRegex(); } else { ShowHelp(); } }
				else if( sCmd == "このアプリについて" ) { ShowAbout( this ); }
				else { NewInfoWeb(); }
				return;
			}
			string sPath = oTag as string;
			int iColA = 1, iColB = 0;
			// Any other submenu is a column submenu: the parent's command and tag apply. The
			// column is index*2-1, so the item at index 0 gives -1, index 1 gives 1 and index 2
			// gives 3.
			if( oParent != null )
			{
				// 更新検索の列のサブメニュー：親項目のコマンドを選んだ列（サブフォルダ, ファイル更新, ファイル作成, フォルダ更新, フォルダ作成）に実行する
				iColA = 0;
				iColB = oParent.DropDownItems.IndexOf( oItem ) * 2 - 1;
				sCmd = Cmd( oParent );
				oTag = oParent.Tag;
				// When the parent isn't a bulk list item, the clicked item's tag is a ListViewItem
				// and the path is rebuilt from the chosen column.
				if( !(oTag is ListView) ) { sPath = sItemPath( (ListViewItem)oItem.Tag , iColA , iColB ); }
			}
			// For bulk date setting, rows whose column iColB is empty are skipped; for lvError, or
			// when iColB is negative, every row is used.
			if( oTag is ListView oLV && sCmd.StartsWith( "全ての" ) )
			{
				if( oLV == lvError ) { iColB = -1; }
				var lsFiles = new System.Collections.Generic.List<string>();
				foreach( ListViewItem li in oLV.Items )
				{
					if( iColB < 0 || li.SubItems[iColB].Text != "" ) { lsFiles.Add( sItemPath( li , iColA , iColB ) ); }
				}
				// File mode is used for the file list and for update columns 1 and 3; everything
				// else uses folder mode. An empty list Tag is passed as null.
				var eMode = oLV == lvFile || (oLV == lvUpdate && (iColB == 1 || iColB == 3)) ? FileDateMode.AllFile : FileDateMode.AllDir;
				string sTop = (string)oLV.Tag;
				UfFileDate.ShowDialog( eMode , eMode == FileDateMode.AllFile ? "ファイル" : "フォルダ" , string.IsNullOrEmpty( sTop ) ? null : sTop , lsFiles.ToArray() );
				return;
			}
			bool bOk = true;
			string sErr = null;
			switch( sCmd )
			{
				case "開く":
					// The path opens as a file when one exists there; otherwise it opens as a
					// folder.
					bOk = File.Exists( sPath ) ? FindFile.bOpenFile( null , sPath , null , 0 , out sErr ) : FindFile.bOpenFolder( sPath , false , out sErr );
					break;
				case "親フォルダを開く":
					bOk = FindFile.bOpenFolder( sPath , true , out sErr );
					break;
				case "シェル・メニューを表示する":
					bOk = bShowContextMenu( sPath );
					// The message is set whatever the result and is shown only when bOk is false.
					sErr = "シェル・メニューを表示できません。\n削除されたなど、アクセスできない可能性があります。";
					break;
				case "リストを検索順にする":
					// Column -1 returns the list to search order through the same column-click
					// handlers.
					if( oTag == pgFile ) { lvFile_ColumnClick( lvFile , new ColumnClickEventArgs( -1 ) ); }
					else if( oTag == pgDir ) { lvDir_ColumnClick( lvDir , new ColumnClickEventArgs( -1 ) ); }
					else if( oTag == pgUpdate ) { lvUpdate_ColumnClick( lvUpdate , new ColumnClickEventArgs( -1 ) ); }
					break;
				case "パスをコピーする":
					bOk = bWriteToClipboard( sPath , out sErr );
					sErr = "コピーできません。\n" + sErr;
					break;
				case "行をコピーする":
					CopyLine( (ListViewItem)oTag );
					break;
				case "行を消去する":
					((ListViewItem)oTag).Remove();
					break;
				case "消去行を全て戻す":
					RestoreLv( (ListView)oTag );
					break;
				case "結果をファイルに出力する":
					if( oExportFileDialog.ShowDialog( this ) == DialogResult.OK ) { bExportToFile( (ListView)oTag , oExportFileDialog.FileName ); }
					break;
				case "この履歴項目を消す":
					var oCm = (ComboBox)oTag;
					// The equality test requires Shift alone, unlike the masked Shift test in
					// ButtonOpen_Click.
					if( ModifierKeys == Keys.Shift ) { oCm.Items.Clear(); }
					else { oCm.Items.Remove( oCm.SelectedItem ); }
					break;
				case "終了する":
					Close();
					break;
				default:
					// Single date items are matched by suffix because their text varies with the
					// tab.
					if( sCmd.EndsWith( "日時を設定する …" ) )
					{
						UfFileDate.ShowDialog( FileDateMode.Single , null , null , sPath );
					}
					else if( FindFile.bDevEnv )
					{
						MsgBoxA.MBox( "ctMenuStrip_ItemClicked(): " + oItem.Text , "DEVENV" );
					}
					break;
			}
			if( !bOk )
			{
				MsgBoxA.MBox( this , sErr );
			}
		}
		/// <summary>
		/// Returns Unchecked whatever sorter is passed.
		/// </summary>
		private CheckState oGetCheckState( LvFileComparer oSorter )
		{
			return CheckState.Unchecked;
		}

		#endregion
	}
}
