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
using static Library.Win32Util;

namespace NsFindFile
{
	/// <summary>
	/// ダイアログのためのクラス。
	/// </summary>
	public partial class UfFindFile:Form
	{
		#region UfFindFile - メソッド

		private string sHistItem( bool bFile , FindHistory oHist , bool bDateExe )
		{
			string sNames = oHist.sName;
			if( !string.IsNullOrEmpty(oHist.sExcept) )
			{
				int iEx = cmExcept.SelectedIndex;
				sNames += csExcept[iEx < 0 ? Param.oSetgs.iExcept : iEx] + oHist.sExcept;
			}
			string sMatch = null;
			void AddStr( string ex )
			{
				sMatch += (sMatch != null ? " " + ex : ex);
			}
			DateTime m = DateTime.Now;
			if( cxAddMatch.Checked )
			{
				bool b列1 = oHist.bModify;
				bool b列2 = oHist.bCreate;
				bool b前1 = oHist.bBefor;
				bool b後1 = oHist.bAfter;
				if( (b列1 || b列2) && (b前1 || b後1) )
				{
					AddStr( (b列1 ?"更新":"作成") +"日時" );
					if( b前1 ) { AddStr( $"{sDateTimeSimple(oHist.dtBefore, m, false, false, false, true)} 以前" ); }
					if( b後1 ) { AddStr( $"{sDateTimeSimple(oHist.dtAfter, m, false, false, false, true)} 以降" ); }
				}
				long n除1 = oHist.nSizeLe;
				long n倍2 = oHist.nSizeGe;
				int iKind = oHist.iUnitKind;
				if( n除1 >= 0 || n倍2 >= 0 )
				{
					if( bFile )
					{
						decimal kizami = GetFileSizeMulti( (ESizeUnit)iKind );
						string sSize = cmFileSize.Items[iKind].ToString().TrimStart( Array.Empty<char>() );
						AddStr( "サイズ" );
						if( n除1 >= 0 ) { AddStr( $"{(n除1 / kizami):#,0.#} {sSize} 以下" ); }
						if( n倍2 >= 0 ) { AddStr( $"{(n倍2 / kizami):#,0.#} {sSize} 以上" ); }
					}
					else
					{
						AddStr( cmDirItems.Items[iKind].ToString().TrimStart( Array.Empty<char>() ) );
						if( n除1 >= 0  ) { AddStr( $"{n除1:#,0.#} 以下" ); }
						if( n倍2 >= 0 ) { AddStr( $"{n倍2:#,0.#} 以上" ); }
					}
				}
				EFindAttr eA;
				if( (eA = oHist.eAttr) != EFindAttr.None )
				{
					AddStr( "属性" + (eA == EFindAttr.Or ? "OR" : "AND") );
					for( int i属 = 0 ; i属 < 2 ; i属 ++ )
					{
						var eAtrH = (i属 == 0 ? oHist.eAttrSet : oHist.eAttrUnset);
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
							AddStr( (i属 == 0 ? "設定" : "非設定") + sA );
						}
					}
				}
			}
			EExecute eEx = oHist.eExecute;
			string s実 = bDateExe && bFile && eEx != EExecute.N_A ? "[" + BtFileOpenText( eEx, false ) + "]" : null;
			string s除 = oHist.sExcl;
			return
				($"{(bDateExe ? sDateTimeSimple(oHist.dDate, m, false, false, false, true) +" " : null)}{sNames}"
				+ (s除 != null ? "  " + s除 : null )
				+ (sMatch != null ? $" （{sMatch}）" : null )
				+ s実
				+"\r\n"
				+ $"{(oHist.bSub ? "☑" : "☐")} {oHist.sDir}" );
		}
		/// <summary>
		/// コンボ履歴欄の項目複数行。自分で高さを設定する。
		/// </summary>
		private void cmCmbBox_MeasureItem( object sender , MeasureItemEventArgs e )
		{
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
		/// 開くボタンクリック。
		/// </summary>
		private void ButtonOpen_Click( object sender , EventArgs e )
		{
			ListView oLV = null;
			ListViewItem oItem = null;
			string sPath = "";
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
			if( oItem == null )
			{
				MsgBoxA.MBox( this , "Error in ButtonOpen_Click(): ListViewItem not selected." );
				return;
			}
			var shift = (ModifierKeys & Keys.Shift) == Keys.Shift;
			string sErr;
			bool b開成 = false;
			if( sender == this.btFileOpen && !shift )
			{
				b開成 = FindFile.bOpenFile( null , sPath , null , 0 , out sErr );
			}
			else
			{
				b開成 = FindFile.bOpenFolder( sPath , shift , out sErr );
			}
			if( !b開成 )
			{
				MsgBoxA.MBox( this , sErr );
			}
		}
		/// <summary>
		/// ファイル・バスボタンクリック。
		/// </summary>
		private void btName_Click( object sender , EventArgs e )
		{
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
		private void BtDirName( ComboBox oComboBox , TextBox oTextBox )
		{
			if( oFolderDialog == null ) { oFolderDialog = new FolderBrowserDialog(); }
			oFolderDialog.Description = "検索するフォルダを選択します。";
			string sCombo = Path.Combine( oTextBox.Text , oComboBox.Text );
			if( sCombo != "" && Directory.Exists( sCombo ) )
			{
				oFolderDialog.SelectedPath = sCombo;
			}
			if( oFolderDialog.ShowDialog(this) != DialogResult.OK ) { return; }
			string sDir = oFolderDialog.SelectedPath;
			oComboBox.Text = Path.GetFileName( sDir );
			oTextBox.Text = Path.GetDirectoryName( sDir );
		}
		private void BtDirectory( TextBox oTextBox )
		{
			if( oFolderDialog == null )
			{
				oFolderDialog = new FolderBrowserDialog();
				oFolderDialog.Description = "検索するフォルダを選択します。";
				string sPath = oTextBox.Text;
				if( sPath != "" && Directory.Exists( sPath ) )
				{
					oFolderDialog.SelectedPath = sPath;
				}
			}
			if( oFolderDialog.ShowDialog(this) != DialogResult.OK ) { return; }
			string sDir = oFolderDialog.SelectedPath;
			oTextBox.Text = sDir;
		}
		/// <summary>
		/// 検索開始。
		/// </summary>
		private void FindStart( dlgBool dlgFind )
		{
			if( oThread != null && oThread.IsAlive )
			{
				MsgBoxA.MBox( this , "Error in FindStart(): oThread.IsAlive" );
				return;
			}
			DisableFind();
			oThread = new Thread( ThreadFind );
			oThread.Priority = ThreadPriority.Lowest;
			oThread.Start( dlgFind );
		}
		/// <summary>
		/// 検索スレッド。ここ以外で Invoke するとデッドロックする。
		/// </summary>
		private void ThreadFind( object oDlgFind )
		{
			((dlgBool)oDlgFind).Invoke();
			dlgVoid dEn = new dlgVoid( EnableFind );
			this.Invoke( dEn );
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
			Find.bCancel = true;
			((Button)sender).Enabled = false;
		}
		/// <summary>
		/// ListView コントロールの選択行のイベントが発生した時点で呼ばれる。
		/// </summary>
		private void ListView_SelectedIndexChanged( object sender , EventArgs e )
		{
			ListView oLV = (ListView)sender;
			bool bEnable = oLV.SelectedIndices.Count != 0;
			SetOpenButtonEnable( oLV, bEnable );
		}
		/// <summary>
		/// 各リストの開くボタン有効/無効の設定。
		/// </summary>
		internal void SetOpenButtonEnable( ListView oLV , bool bEnable )
		{
			Button oBtOp = null;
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
			var cxM = (ContextMenuStrip)sender;
			var oControl = cxM.SourceControl;
			cxM.Items.Clear();
			bool bEnable = false;
			string sPath = null;
			ListView oLV = null;
			ListViewItem oItem = null;
			var eCheck = CheckState.Unchecked;
			TabPage loTab = null;
			if( oControl == taFind ) { loTab = ((TabControl)oControl).SelectedTab; }
			if( loTab == pgFile || oControl == cmFileName )
			{
				GetSelectedPath( lvFile, 1, 0, out oLV, out oItem, out sPath );
				if( oFileSorter.Column == -1 ) { eCheck = oFileSorter.Ascending ? CheckState.Checked : CheckState.Indeterminate; }
			}
			else if( loTab == pgDir || oControl == cmDirName )
			{
				GetSelectedPath( lvDir, 1, 0, out oLV, out oItem, out sPath );
				if( oDirSorter.Column == -1 ) { eCheck = oDirSorter.Ascending ? CheckState.Checked : CheckState.Indeterminate; }
			}
			else if( loTab == pgUpdate || oControl == cmUpdateName )
			{
				GetSelectedPath( lvUpdate, 0, 1, out oLV, out oItem, out sPath );
				if( oUpdateSorter.Column == -1 ) { eCheck = oUpdateSorter.Ascending ? CheckState.Checked : CheckState.Indeterminate; }
			}
			else if( loTab == pgError )
			{
				GetSelectedPath( lvError, 1, -1, out oLV, out oItem, out sPath );
			}
			AddMenuItemSet( cxM, "開く", "O",                       sPath, oItem, null );
			AddMenuItemSet( cxM, "親フォルダを開く", "F",           sPath, oItem, null );
			AddMenuItemSet( cxM, "シェル・メニューを表示する", "M", sPath, oItem, null );
			string s日時 = loTab == pgFile ? "ファイル日時を設定する …" : loTab == pgDir || loTab == pgError ? "フォルダ日時を設定する …" : loTab == pgUpdate ? "日時を設定する …" : null;
			bool bEn = btFileStart.Enabled;
			if( s日時 != null )
			{
				AddMenuItemSet( cxM, s日時, "D",                           sPath , oItem , null );
				AddMenuItemSet( cxM, "全ての" +s日時 , "E",                oLV , oItem , bEn && oLV.Items.Count > 0 );
			}
			bEnable = loTab == pgFile || loTab == pgDir || loTab == pgUpdate;
			AddMenuItem( cxM, "リストを検索順にする" , "R" , loTab , false , eCheck ,false, bEnable );
			cxM.Items.Add( new ToolStripSeparator() );
			AddMenuItemSet( cxM, "パスをコピーする", "C", sPath, oItem, null );
			bEnable = oItem != null;
			AddMenuItem( cxM, "行をコピーする", "L", oItem , false , false , false , bEnable );
			AddMenuItem( cxM, "行を消去する", "R", oItem , false , false , false , bEnable );
			if( oLV != null && oLV != lvError )
			{
				int n = oLV == lvFile ? Find.loFileInfo.Count : oLV == lvDir ? Find.loDirInfo.Count : oLV == lvUpdate ? Find.loUpdateInfo.Count : 0;
				bEnable = n != 0 && n != oLV.Items.Count;
				var xB = AddMenuItem( cxM, "消去行を全て戻す", "G", oLV, false, false, false, bEnable );
				if( bEnable )
				{
					xB.ToolTipText = $"{(n - oLV.Items.Count):#,0} 行戻します。";
				}
			}
			bEnable = oLV != null ? bEn && oLV.Items.Count > 0 : false;
			AddMenuItem( cxM, "結果をファイルに出力する", "W", oLV, false, false, false, bEnable );
			TabPage tab = taFind.SelectedTab;
			var oCmb = tab == pgFile ? cmFileName : tab == pgDir ? cmDirName : tab == pgUpdate ? cmUpdateName : null;
			bEnable = oCmb != null && oCmb.SelectedItem != null;
			AddMenuItem( cxM, "この履歴項目を消す", "I", oCmb, false, false, false, bEnable ).ToolTipText = "Shift+ で全ての履歴項目";
			var oTS = AddMenuItem( cxM, "設定", "S", false, false, true, bEn );
			oTS.DropDownItemClicked += new ToolStripItemClickedEventHandler( ctMenuStrip_ItemClicked );
			oTS.DropDown.ShowImageMargin = false;
			oTS.DropDown.ShowCheckMargin = true;
			AddSubMenuItem( oTS, "絶対パスで表示する", "A", null, false, cxAbsPath.Checked, false, bEn );
			AddSubMenuItem( oTS, "行コピー区切りを改行にする", "N", null, false, cxDelimLf.Checked, false, true );
			AddSubMenuItem( oTS, "ファイル出力で条件も出力する", "P", null, false, cxExportParam.Checked, false, true );
			AddSubMenuItem( oTS, "検索中もリストを並べ替える", "S", null, false, cxSortFind.Checked, false, bEn );
			AddSubMenuItem( oTS, "検索エラーダイアログを表示する", "E", null, false, cxErrorDialog.Checked, false, bEn );
			AddSubMenuItem( oTS, "エラー項目もできるだけリストする", "F", null, false, CxListPossible.Checked, false, bEn ).ToolTipText = "フォルダ検索が対象";
			AddSubMenuItem( oTS, "大小文字区別を既定とする", "C", null, false, cxCase.Checked, false, bEn );
			AddSubMenuItem( oTS, "表示位置を記憶して復元する", "L", null, false, cxRestoreLoc.Checked, false, true );
			AddSubMenuItem( oTS, "検索条件を追加する", "J", null, false, cxAddMatch.Checked, false, true );
			AddSubMenuItem( oTS, "検索属性状態の表示を変更する", "B", null, false, Param.oSetgs.bChangeAttr, false, cxAddMatch.Checked);
			AddSubMenuItem( oTS, "設定をリセットする", "R", null, false, false, true, bEn );
			AddSubMenuItem( oTS, "カスタマイズする", "U", null, false, false, false, bEn );
			oTS = AddMenuItem( cxM, "ヘルプ", "H", false, false, false, true );
			oTS.DropDownItemClicked += new ToolStripItemClickedEventHandler( ctMenuStrip_ItemClicked );
			oTS.DropDown.ShowImageMargin = false;
			oTS.DropDown.ShowCheckMargin = true;
			AddSubMenuItem( oTS, "説明書を開く", "H", oControl, false, false, false, true );
			AddSubMenuItem( oTS, "このアプリについて", "A", null, false, false, false, true );
			AddSubMenuItem( oTS, "アプリ最新情報 WEB へ" , "N", null , false , false , false , true ).ToolTipText = CMy.LatestInfoUrl +"\r\nShift+ URL コピー";
			AddMenuItem( cxM, "終了する", "X", false, false, false, true );
		}
		private CheckState oGetCheckState( LvFileComparer oSorter )
		{
			return CheckState.Unchecked;
		}

		#endregion
	}
}
