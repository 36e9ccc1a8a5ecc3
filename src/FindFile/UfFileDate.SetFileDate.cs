/*
 * Applies a date and time to the timestamps of one or more files and folders, then reports the
 * outcome per item. SetFileDate builds LsFiles from Mode and walks it from the last entry to the
 * first. For each entry it picks a target date from the selected tab: a fixed date, a copy source,
 * an offset of the item's own times, EXIF data, the file name or the folder. It also handles
 * read-only items and records an ESts status for each one. The "same for the rest" flags are reset
 * at the start of each run, so choices remembered through ModKeyAll last only for that run.
 * Afterwards a paged result dialog may be shown, and keep decides whether the form closes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.IO;
using Microsoft.CSharp;
using System.Linq;
using System.Media;
using System.Security.AccessControl;
using Library;

namespace NsFindFile
{
	///====================================================================================================
	/// <summary> ファイルの日時設定/フォルダの日時設定 </summary>
	///====================================================================================================
	partial class UfFileDate
	{
		///------------------------------------------------------------------------------------------------
		/// <summary> ［設定］ボタンクリック </summary>
		///------------------------------------------------------------------------------------------------
		private void SetFileDate()
		{
			// Reads Shift at the moment of the call; it is used only to decide whether the form
			// stays open.
			bool ModKeyKeep() { return ( (ModifierKeys&Keys.Shift)==Keys.Shift ); }

			// keep starts true when closing after OK is turned off or Shift is held; later it is
			// also forced true when any item could not be set.
			bool keep = ( !TsmiOkToClose.Checked || ModKeyKeep() );
			var tp = TcFileDate.SelectedTab;
			var bCopy = (tp==TpCopy);
			var bExif = (tp==TpExif);
			var bOffset = (tp==TpOffset);
			var bFName = (tp==TpFName);
			var bFolder = (tp==TpFolder);
			// Any state other than Unchecked, including Indeterminate, selects DateZero instead of
			// Date.
			DateTime date  = ( CxZero.CheckState!=CheckState.Unchecked? DateZero : Date );
			// Declared outside the loop because Msg_YesNoCancel captures it and the summary reads
			// it afterwards: a finished loop leaves it at -1, while a break leaves it at 0 or
			// more.
			int index = 0;
			// Returns OK without asking when date is not later than now, using UtcNow or Now
			// according to utc; otherwise it returns the remembered answer if one is given, or
			// else asks Yes/No. Callers go ahead on OK or Yes.
			DialogResult Msg_YesNoCancel( bool utc, DialogResult? all ) {
				if ( date<=(utc? DateTime.UtcNow : DateTime.Now) ) return DialogResult.OK;
				if ( all!=null ) return (DialogResult)all;
				// The tabs that derive a date per item prefix the current target path, because the
				// date differs from item to item.
				string m = ( bExif || bFName || bFolder? Target(LsFiles[index]) : null ) + string.Format( "{0:yyyy/MM/dd HH:mm:ss} は未来の日時です。設定しますか？", date ) + SameP(index);
				return MsgBoxA.MBox( this, m, Text, MsgBoxA.MBBtns.YesNo, MsgBoxA.MBIcon.Question );
			}
			ClearStatus();
			if ( bFName ) {
				if ( string.IsNullOrEmpty(TbFName.Text) ) {
					MsgBoxA.MBox( this, "「"+LaFNameFmt.Text+"」が入力されていません。" );
					return;
				}
			} else {
				// Only the fixed-date tab reaches this branch; the date is the same for every
				// item, so the future-date question is asked once, before any item is touched.
				if ( !bCopy && !bExif && !bFolder && !bOffset ) {
					var yn = Msg_YesNoCancel( Param.Utc, null );
					if ( yn!=DialogResult.OK && yn!=DialogResult.Yes ) return;
				} else {
					// The offset tab stops here when OffsetTimeSpanEr holds an error text.
					if ( bOffset && OffsetTimeSpanEr!=null ) {
						MsgBoxA.MBox( this, OffsetTimeSpanEr );
						return;
					}
				}
			}
			// The target list is rebuilt on every run, according to Mode.
			LsFiles.Clear();
			switch ( Mode ) {
				case FileDateMode.Single:
					if ( !ExistsTarget() ) return;
					LsFiles.Add( FilePath );
					break;
				case FileDateMode.AllFile:
				case FileDateMode.AllDir:
				case FileDateMode.CmdLine:
					LsFiles.AddRange( Files );
					break;
				case FileDateMode.CmdLineFiles:
				case FileDateMode.CmdLineBoth:
					// CmdLineBoth puts the start folder itself in the list before enumerating its
					// contents. The Ign* flags are cleared so that EnumFiles error dialogs start
					// fresh. A false return from EnumFiles aborts the whole run.
					if ( !ExistsTarget() ) return;
					if ( Mode==FileDateMode.CmdLineBoth ) LsFiles.Add( FilePath );
					IgnInfoError = false;
					IgnROFolder  = false;
					IgnROFile    = false;
					IgnEnumError = false;
					IgnEnumSubErr= false;
					if ( !EnumFiles( FilePath, (SubFolder? (bool?)(Mode==FileDateMode.CmdLineBoth) : null) ) ) return;
					break;
			}
			DateTime copyModify, copyCreate, copyAccess;
			// GetCopy overwrites bCopy, so copy mode is decided by GetCopy rather than by the
			// selected tab; a non-null err aborts before anything is changed.
			GetCopy( out bCopy, out copyModify, out copyCreate, out copyAccess, out string err, out string copyInfo );
			if ( err!=null ) {
				MsgBoxA.MBox( this, err, Text );
				return;
			}
			List<string> ls = new List<string>();
			bool  bInvalidAll = false, bRop = false, bErr = false, bNotExistAll = false, bFailed = false;
			DialogResult? dlgRopAll = null;
			DialogResult? outDateAll = null;
			string msg;
			bool  test = CxTest.Checked;
			// One counter for each ESts value, indexed by (int)sts, so the enum values are assumed
			// to run from 0 with no gaps.
			int[] cnts = new int[ Enum.GetValues(typeof(ESts)).Length ];
			int   processed = 0;
			ExifSame      = false;
			ExifSameNoExif= false;
			ExifSameNoDate= false;
			ExifSameEr    = false;
			ExifSameEr2   = false;
			ExifSameDir   = false;
			FNaSameOk     = false;
			FNaSameEr     = false;
			bool bCancelAll = false;
			FoSameFile    = false;
			FoSameEr      = false;
			FoSameErFile  = false;
			FoSameErDir   = false;
			// Declared outside the loop so that the Ln label can read it on every path that jumps
			// there.
			ESts sts = ESts.Invalid;
			// Runs backwards; the list number shown is LsFiles.Count-index. With 3 items, index 2
			// is shown as 1 and index 0 as 3.
			for ( index=LsFiles.Count-1; 0<=index; index-- ) {
				var  isOk = false;
				string filePath = LsFiles[ index ];
				FileInfo  file = null;
				FileAttributes atr;
				bool      dir = false;
				// Constructing FileInfo throws for malformed paths. Cancel on the dialog breaks
				// out of the loop, so the item is neither counted nor listed.
				try {
					file = new FileInfo( filePath );
				} catch ( Exception e ) {
					sts = ESts.Invalid;
					if ( !bInvalidAll ) {
						var s = Skip( index, out MsgBoxA.MBBtns btns );
						if ( s!=null ) s = "\r\n\r\n" + s;
						msg = Target( filePath ) + "\r\n\r\nファイル情報を取得できません。" + ( Mode==FileDateMode.CmdLine? "（引数 -fd の指定が不正です）" : null ) + "\r\n\r\n" + e.Message + s;
						if ( MsgBoxA.MBox( this, msg, Text, btns )!=DialogResult.OK ) break;
						bInvalidAll = ModKeyAll();
					}
					goto Ln;
				}
				atr = file.Attributes;
				// The -1 check comes first because -1 has every flag bit set, so
				// HasFlag(Directory) would also be true for it.
				dir = ( atr!=(FileAttributes)(-1) && atr.HasFlag( FileAttributes.Directory ) );
				// An attribute value of -1 is treated as a path that no longer exists.
				if ( atr==(FileAttributes)(-1) ) {
					sts = ESts.NotExist;
					if ( !bNotExistAll ) {
						msg = Target(LsFiles[index]) + "は" + ( Mode==FileDateMode.CmdLine? "存在しません。" : "削除されたました。" ) + Skip( index, out MsgBoxA.MBBtns btns );
						if ( MsgBoxA.MBox( this, msg, Text, btns )!=DialogResult.OK ) break;
						bNotExistAll = ModKeyAll();
					}
					goto Ln;
				}
				// After a CancelAll, every remaining item is marked Cancel without any further
				// dialog. Only OkFile, or OkDir on the folder tab, goes on to be written; any
				// other status is recorded as it is.
				if ( bExif || bFName || bFolder ) {
					if ( bCancelAll ) { sts=ESts.Cancel; goto Ln; }
					sts = ( bExif? ExifDate( index, dir, ref date ) : bFName? FileNameDate( index, ref date ) : FolderDate( index, dir, ref date ) );
					if ( sts==ESts.CancelAll ) {
						bCancelAll = true;
						sts=ESts.Cancel;
					}
					if ( (bFolder? sts!=ESts.OkDir : sts!=ESts.OkFile) ) goto Ln;
					// Future-date check for this item's own date against local time. A first
					// answer given while ModKeyAll holds is reused for later items; anything
					// except Yes records OutDate.
					DialogResult outDate = Msg_YesNoCancel( false, outDateAll );
					if ( outDate!=DialogResult.OK ) {
						if ( outDateAll==null && ModKeyAll() ) outDateAll = outDate;
						if ( outDate!=DialogResult.Yes ) { sts=ESts.OutDate; goto Ln; }
					}
				}
				isOk = false;
				bRop = false;
				DialogResult res = DialogResult.None;
				// The three custom buttons are read as follows: OK clears read-only, Yes clears it
				// and restores it afterwards (bRop), and any other result stops the whole loop. A
				// remembered answer skips the dialog.
				if ( atr.HasFlag( FileAttributes.ReadOnly ) ) {
					if ( dlgRopAll==null ) {
						msg = Target(LsFiles[index]) + "は読み取り専用になっているため日時設定できません。\r\n読み取り専用を解除して設定しますか？" + Same(index);
						var ss = new string[] { "解除する", "解除し戻す", "キャンセル" };
						res = MsgBoxA.MBox( new MsgBoxA.MBData {Owner=this, Msg=msg, Title=Text, Btns=MsgBoxA.MBBtns.Custom, BtnsS=ss } );
						if ( ModKeyAll() ) dlgRopAll = res;
					} else {
						res = (DialogResult)dlgRopAll;
					}
					if ( res!=DialogResult.OK && res!=DialogResult.Yes ) break;
					bRop = ( res==DialogResult.Yes );
					// In test mode the attribute is left untouched, yet the item still counts as
					// set below.
					if ( !test ) {
						try {
							file.Attributes &= ~FileAttributes.ReadOnly;
						}
						catch ( Exception e ) {
							sts = ESts.Fail;
							if ( !bErr ) {
								msg = Skip( index, out MsgBoxA.MBBtns btns );
								if ( msg!=null ) msg = "\r\n\r\n" + msg;
								msg = Target(LsFiles[index]) + "の読み取り専用解除に失敗しました。\r\n\r\n" + e.Message + msg;
								if ( MsgBoxA.MBox( this, msg, Text, btns )!=DialogResult.OK ) break;
								bErr = ModKeyAll();
							}
							goto Ln;
						}
					}
				}
				// Each branch compares only the checked timestamp kinds with their targets; an
				// unchecked kind counts as matching. If all match, the item is marked Already and
				// nothing is written. The target is the copy source if copying, else the offset of
				// the item's own time, else date.
				try {
					FiDt  ofsDates = new FiDt();
					if ( dir ) {
						DirectoryInfo folder = new DirectoryInfo( file.FullName );
						// The offset is computed from this folder's own times; a result out of
						// range records OutDate.
						if ( bOffset && !GetOffsetFileDate( folder, out ofsDates ) ) { sts = ESts.OutDate; goto Ln; }
						if ( CxModify.Checked==false || folder.LastWriteTime==(bCopy? copyModify : bOffset? ofsDates.LastWriteTime : date) ) {
							if ( CxCreate.Checked==false || folder.CreationTime ==(bCopy? copyCreate : bOffset? ofsDates.CreationTime : date) ) {
								if ( CxAccess.Checked==false || folder.LastAccessTime==(bCopy? copyAccess: bOffset? ofsDates.LastAccessTime : date) ) {
									sts = ESts.AlreadyDir;
									goto Ln;
								}
							}
						}
						if ( !test ) {
							if ( CxModify.Checked ) folder.LastWriteTime = (bCopy? copyModify : bOffset? ofsDates.LastWriteTime : date);
							if ( CxCreate.Checked ) folder.CreationTime  = (bCopy? copyCreate : bOffset? ofsDates.CreationTime : date);
							if ( CxAccess.Checked ) folder.LastAccessTime= (bCopy? copyAccess: bOffset? ofsDates.LastAccessTime : date);
							if ( res==DialogResult.Yes ) {
								folder.Attributes |= FileAttributes.ReadOnly;
							}
						}
						isOk = true;
						sts = ESts.OkDir;
					}
					else {
						if ( bOffset && !GetOffsetFileDate( file, out ofsDates ) ) {
							sts = ESts.OutDate;
							goto Ln;
						}
						if ( CxModify.Checked == false || file.LastWriteTime == ( bCopy ? copyModify : bOffset ? ofsDates.LastWriteTime : date ) ) {
							if ( CxCreate.Checked == false || file.CreationTime == ( bCopy ? copyCreate : bOffset ? ofsDates.CreationTime : date ) ) {
								if ( CxAccess.Checked == false || file.LastAccessTime == ( bCopy ? copyAccess : bOffset ? ofsDates.LastAccessTime : date ) ) {
									sts = ESts.AlreadyFile;
									goto Ln;
								}
							}
						}
						if ( !test ) {
							if ( CxModify.Checked ) file.LastWriteTime = ( bCopy ? copyModify : bOffset ? ofsDates.LastWriteTime : date );
							if ( CxCreate.Checked ) file.CreationTime = ( bCopy ? copyCreate : bOffset ? ofsDates.CreationTime : date );
							if ( CxAccess.Checked ) file.LastAccessTime = ( bCopy ? copyAccess : bOffset ? ofsDates.LastAccessTime : date );
							if ( res==DialogResult.Yes ) {
								file.Attributes |= FileAttributes.ReadOnly;
							}
						}
						isOk = true;
						sts = ESts.OkFile;
					}
				}
				catch ( Exception e ) {
					sts = ESts.Fail;
					if ( !bFailed ) {
						msg = Skip( index, out MsgBoxA.MBBtns btns );
						if ( msg!=null ) msg = "\r\n\r\n" + msg;
						msg = Target(LsFiles[index]) + "の日時の設定に失敗しました。\r\n\r\n" + e.Message + msg;
						if ( MsgBoxA.MBox( this, msg, Text, btns )!=DialogResult.OK ) break;
						bFailed = ModKeyAll();
					}
					goto Ln;
				}
				finally {
					// 解除し戻す：設定しなかった場合も読み取り専用に戻す
					if ( bRop && !isOk && !test ) {
						// Also runs when goto Ln leaves the try for Already or OutDate, so "clear
						// and restore" puts read-only back even when no time was written. An error
						// here quietly turns the status into Fail.
						try { file.Attributes |= FileAttributes.ReadOnly; } catch { sts = ESts.Fail; }
					}
				}
				// After a successful write, read-only is restored; a failure uses the same bErr
				// suppression as a failed clear.
				if ( isOk && bRop && !test ) {
					try {
						file.Attributes |= FileAttributes.ReadOnly;
					}
					catch ( Exception e ) {
						sts = ESts.Fail;
						if ( !bErr ) {
							msg = Skip( index, out MsgBoxA.MBBtns btns );
							if ( msg!=null ) msg = "\r\n\r\n" + msg;
							msg = Target(LsFiles[index]) + "の読み取り専用設定に失敗しました。\r\n\r\n" + e.Message + msg;
							if ( MsgBoxA.MBox( this, msg, Text, btns )!=DialogResult.OK ) break;
							bErr = ModKeyAll();
						}
					}
				}
				// Every path except a break ends here: the status is counted and a line "number
				// status path" is added to the result list.
				Ln:
				int n = (int)sts;
				cnts[n]++;
				processed++;
				var path = (file!=null)? file.FullName : filePath;
				// Shows paths relative to TopDir and marks folders with a trailing backslash;
				// TopDir itself becomes ".\". Example: TopDir C:\A and C:\A\B\c.jpg give B\c.jpg.
				if ( TopDir!=null ) path = ( path.Length > TopDir.Length )? path.Substring( TopDir.Length ).TrimStart( Path.DirectorySeparatorChar ) + (dir?"\\":null) : ".\\";
				ls.Add( string.Format( "{0} {1} {2}", LsFiles.Count-index, Stsa[n], path ) );
			}
			// Items ending in a status other than Ok, OutDate or Cancel count as not set; any such
			// item keeps the form open.
			int unsetCount = cnts.Sum() - cnts[(int)ESts.OkDir] - cnts[(int)ESts.OkFile] - cnts[(int)ESts.OutDate] - cnts[(int)ESts.Cancel] - cnts[(int)ESts.CancelAll];
			int skipCount = cnts[(int)ESts.OutDate] + cnts[(int)ESts.Cancel];
			keep = keep || unsetCount>0;
			// A single plain success shows no result dialog, only the status text.
			bool many =  ( test || processed>1 || skipCount>0 || Mode==FileDateMode.AllFile || Mode==FileDateMode.AllDir || Mode==FileDateMode.CmdLineFiles || Mode==FileDateMode.CmdLineBoth || ( Mode==FileDateMode.CmdLine && LsFiles.Count>1 ) || SubFolder );
			// 結果表示
			if ( many ) {
				// In command-line modes the folder and file counts are always listed, even when
				// they are zero.
				bool bRef = (Mode==FileDateMode.CmdLine || Mode==FileDateMode.CmdLineBoth);
				string pagesum = ( TopDir!=null ) ? TopDir + "\r\n\r\n" : null;
				var lspsum = new List<string>();
				if ( cnts[(int)ESts.OkDir]!=0 || bRef )                                      lspsum.Add( string.Format( "{0:#,0} フォルダ", cnts[(int)ESts.OkDir] ) );
				if ( cnts[(int)ESts.OkFile]!=0 || bRef || Mode==FileDateMode.CmdLineFiles )  lspsum.Add( string.Format( "{0:#,0} ファイル", cnts[(int)ESts.OkFile] ) );
				// index is still 0 or more only when the loop ended early through a break, and
				// that case selects the other wording.
				if ( lspsum.Count>0 ) pagesum += string.Join( "、", lspsum ) + (index>=0? "は設定済みです。" : "を設定しました。" );
				lspsum.Clear();
				// Lists every other status that has a non-zero count; CancelAll is left out
				// because the loop records it as Cancel.
				foreach ( ESts st in Enum.GetValues( typeof( ESts ) ) ) {
					if ( st!=ESts.OkDir && st!=ESts.OkFile && st!=ESts.CancelAll ) {
						var n = (int)st;
						if ( cnts[n] != 0 ) lspsum.Add( string.Format( "{0} {1:#,0}", Stsa[n], cnts[n] ) );
					}
				}
				if ( lspsum.Count > 0 ) pagesum += "（" + string.Join( "、", lspsum ) + "）";
				// 20 lines per page, rounded up: 45 lines give 2 pages plus 1, so 3 pages.
				var pagemax = ls.Count/20;
				if ( ls.Count%20 != 0 ) pagemax++;
				Point? posPg = null;
				// The page index is changed only by the button handling below, not by the for
				// header.
				for ( int page = 0; page<pagemax; ) {
					var lssub = new List<string>();
					for ( int i = 0; i<20; i++ ) {
						int n = 20 * page + i; // 表示中の項目のインデックス
						if ( n>=ls.Count ) break;
						lssub.Add( ls[n] );
					}
					bool bFirst = (page==0);
					bool bLast  = (page==pagemax-1);
					msg = (( page==0 ) ? pagesum + "\r\n\r\n" : null) + string.Join( "\r\n", lssub ) + "\r\n\r\n" + string.Format( "ページ {0} / {1}", page+1, pagemax );
					if ( pagemax>2 ) msg += "（Ctrl+ で" + ( (!bFirst && !bLast)? "先頭/最終" : !bFirst? "先頭" : "最終" ) + "ページ）（Ctrl+Alt+C で全ページ分の内容コピー）";
					msg += AcRefMsg();
					// Labels and results pair up by position: next is Yes, previous is No and
					// close is Cancel. A single page offers only OK, mapped to Cancel, which ends
					// the loop.
					var ss = ( pagemax==1 )? new string[] { "&OK" } :    bFirst? new string[] { "次ページ(&N)", "閉じる(&C)" } :    bLast? new string[] { "前ページ(&P)", "閉じる(&C)" } :                 new string[] { "前ページ(&P)",    "次ページ(&N)",    "閉じる(&C)" };
					var rs = ( pagemax==1 )? new DialogResult[] { DialogResult.Cancel } : bFirst? new DialogResult[] { DialogResult.Yes, DialogResult.Cancel } : bLast? new DialogResult[] { DialogResult.No,  DialogResult.Cancel } : new DialogResult[] { DialogResult.No,  DialogResult.Yes,  DialogResult.Cancel };
					var data = new MsgBoxA.MBData { Owner=this, Msg=msg, Title="日時設定 "+( test? "テスト" : null )+"結果", Btns=MsgBoxA.MBBtns.Custom, BtnsS=ss, ResS=rs, Icon=MsgBoxA.MBIcon.None, Pos=posPg, WiMax=Screen.FromControl(this).WorkingArea.Width-50 };
					// While the box is open, activating the form calls ResultBox.Reactivate; the
					// handler is removed once the box closes.
					EventHandler ac = delegate { ResultBox.Reactivate( ref ReactivateCount, this ); };
					data.Dlg = (p) => { ResultBox=p; ReactivateCount=2;
						Activated += ac;
					};
					DialogResult dlgRes = MsgBoxA.MBox( data );
					Activated -= ac;
					// Holding Shift when the box closes keeps the form open, as the AcRefMsg hint
					// says.
					if ( !keep ) keep = ((ModifierKeys&Keys.Shift)==Keys.Shift);
					bool bCtrl = ((ModifierKeys&Keys.Control)==Keys.Control);
					// The next page opens at the spot where the previous box was.
					posPg = MsgBoxA.LastBox.Location;
					// With Ctrl held, next jumps to the last page and previous jumps to the first.
					if ( dlgRes==DialogResult.Yes ) {
						page = bCtrl ? pagemax - 1 : page+1;
					} else if ( dlgRes==DialogResult.No ) {
						page = bCtrl ? 0 : page-1;
					} else break;
					if ( page < 0 || pagemax <= page ) break;
				}
			}
			// When the form stays open and no result dialog was shown, the status line reports
			// success instead.
			if ( keep ) {
				if ( !many ) SetStatus( "適用しました。", BtOk,-1 );
			} else { Enabled = true; Close(); }	// 無効のフォームは Mono では閉じない
		}
		///--------------------------------------------------------------------------------------------
		private string Same( int index ) { return ( index>0 )? "\r\n\r\n（Shift キーを押しながらでは以降この表示を省略します）" : null; }
		///--------------------------------------------------------------------------------------------
		private string SameP( int index ) { return ( index>0 )? "\r\n\r\n（Shift キーを押しながらでは以降この表示を省略して同様にします）" : null; }
		///--------------------------------------------------------------------------------------------
		private string AcUfFolderSub() { return "\r\n\r\n（Shift+ では以降確認せずに同様に扱います）"; }
		///--------------------------------------------------------------------------------------------
		private string AcRefMsg() { return "\r\n\r\n（参考）Shift キーを押しながら閉じると日時設定を閉じません。"; }
		///--------------------------------------------------------------------------------------------
		private string Skip( int index, out MsgBoxA.MBBtns btn )
		{
			// index above 0 means more items follow, because the loop counts down. Such items get
			// OK/Cancel and the skip text; the last item processed gets only OK.
			string s = null;
			if ( index>0 ) { // ２つ目以降
				s = "このファイルをスキップして継続します。"+"\r\n\r\n（Shift キーを押しながらでは以降この表示を省略します）";
				btn = MsgBoxA.MBBtns.OKCancel;
			} else {
				btn = MsgBoxA.MBBtns.OK;
			}
			return s;
		}
		///--------------------------------------------------------------------------------------------
		private static string Target( string file )
		{
			// Produces the folder on one line and the file name on the next, followed by a blank
			// line, for use as a message prefix.
			return Path.GetDirectoryName( file ) + "\r\n" + Path.GetFileName( file ) + "\r\n\r\n";
		}
		///--------------------------------------------------------------------------------------------
		/// <summary> オフセットを加算/減算した日時（範囲外は false） </summary>
		private bool GetOffsetFileDate( FileSystemInfo info, out FiDt dt )
		{
			// Any exception from the three OffsetDate calls returns false; dt may then be only
			// partly filled and is not used.
			dt = new FiDt();
			try {
				dt.LastWriteTime  = OffsetDate( info.LastWriteTime );
				dt.CreationTime   = OffsetDate( info.CreationTime );
				dt.LastAccessTime = OffsetDate( info.LastAccessTime );
			} catch {
				return false;	// オフセット後の日時範囲外
			}
			return true;
		}
		///--------------------------------------------------------------------------------------------
		private ESts ExifDate( int index, bool dir, ref DateTime date )
		{
			// Builds one menu row; a missing date is shown as a dash padded with ideographic
			// spaces so the columns line up.
			string Dt( string ac, string na, DateTime? dt ) {
				return $"{ac}\u3000{(dt==null? "- \u3000\u3000\u3000\u3000\u3000\u3000\u3000\u3000" : string.Format( "{0:yyyy/MM/dd HH:mm:ss}", (DateTime)dt ) )}\u3000{na}";
			}
			string filePath = LsFiles[ index ];
			EExif exif = Param.ExifDate;
			// Dialogs appear when the show box is checked, in manual mode, or when there is only
			// one target.
			bool bShow = CxExifShow.Checked || exif==EExif.Manual || LsFiles.Count==1;
			var  btn   = MsgBoxA.MBBtns.OKCancel;
			string msg;
			ESts sts;
			// Folders have no EXIF, so they always get ExifDir; cancelling the notice stops all
			// remaining items.
			if ( dir ) {
				if ( bShow && !ExifSameDir ) {
					msg = Target(LsFiles[index]) + "対象はフォルダです。" + "フォルダには EXIF は無いため設定できません。" + AcUfFolderSub();
					if ( MsgBoxA.MBox( this, msg, Text, btn )!=DialogResult.OK ) {
						return ESts.CancelAll;
					}
					ExifSameDir = ModKeyAll();
				}
				return ESts.ExifDir;
			}
			// This overload reads the three EXIF dates; any status other than OkFile is passed
			// straight back.
			sts = ExifDate( index, false, out DateTime? dateManual, out DateTime? dateDA, out DateTime? dateCr, bShow );
			if ( sts!=ESts.OkFile ) { return sts; }
			string sDt = null;
			// Returns OkFile when the date exists, otherwise NoDate, possibly after a notice whose
			// cancel means CancelAll.
			ESts CheckExifDate( DateTime? dt, string kind ) {
				if ( dt!=null ) return ESts.OkFile;
				if ( bShow && !ExifSameNoDate ) {
					msg = Target(LsFiles[index]) + "ファイルに EXIF " + kind + "日時がありません。" + AcUfFolderSub();
					if ( MsgBoxA.MBox( this, msg, Text, btn )!=DialogResult.OK ) {
						return ESts.CancelAll;
					}
					ExifSameNoDate = ModKeyAll();
				}
				return ESts.NoDate;
			}
			switch ( exif ) {
			case EExif.Manual:
				if ( dateManual == null && dateDA == null && dateCr == null ) {
					if ( bShow && !ExifSameNoDate ) {
						msg = Target(LsFiles[index]) + "ファイルに EXIF 日時がありません。（更新日時、デジタル・データ作成日時、原画像生成日時の何れもない）" + AcUfFolderSub();
						if ( MsgBoxA.MBox( this, msg, Text, btn )!=DialogResult.OK ) {
							return ESts.CancelAll;
						}
						ExifSameNoDate = ModKeyAll();
					}
					return ESts.NoDate;
				}
				// Slot 0 is an unused null so that choices 1–3 match the menu numbers. Because of
				// the all-null check above, the fallback to the first available date always finds
				// one.
				DateTime?[] dta = new DateTime?[] { null, dateManual, dateDA, dateCr };
				int exifManual = Param.ExifManual;
				if ( dta[exifManual]==null ) exifManual = ( dateManual!=null )? 1 : ( dateDA!=null )? 2 : ( dateCr!=null )? 3 : -1;
				if ( !ExifSame ) {
					msg = Target(LsFiles[index]) + "設定する日時の番号を入力します。\r\n\r\n" +
							Dt("1","更新日時",dateManual) + "\r\n" +
							Dt("2","デジタル・データ作成日時",dateDA) + "\r\n" +
							Dt("3","原画像生成日時",dateCr) + SameP(index);
					// A number pointing at an existing date sets exifManual. A number from 0 to 3
					// that points at an empty slot is answered with Yes and the NoDate text, and
					// any other input is marked invalid.
					bool bMbOk = MsgBoxA.InputText( this, msg, string.Format("{0}", exifManual), (s, mb) => {
						int n = int.TryParse( s, out int i )? i : -1;
						if ( n<0 || n>=dta.Length || dta[n]==null ) {
							var b = (n==0 || n==1 || n==2 || n==3);
							mb.MBS = ( !b )? "無効な番号です。" : "Date:"+Stsa[(int)ESts.NoDate];
							mb.InValid = !b;
							mb.DialogResult = ( b )? DialogResult.Yes : DialogResult.No;
							return b;
						}
						exifManual = n;
						return true;
					}, out string ss );
					// Once ExifSame is set, later files reuse exifManual without asking.
					// Cancelling returns Cancel for this file only, or CancelAll if ExifSame was
					// set.
					ExifSame    = ModKeyAll();
					if ( !bMbOk ) {
						return ( !ExifSame )? ESts.Cancel : ESts.CancelAll;
					}
					// The choice is saved to Param and becomes the default for the next prompt.
					Param.ExifManual = exifManual;
				}
				// date is passed by ref, so the caller's date now holds this file's EXIF value for
				// the writes that follow.
				date = (DateTime)dta[exifManual];
				break;
			// Auto uses the first date present, in the order modify, digitized, original.
			case EExif.Auto:
				if ( dateManual!=null ) {
					date = (DateTime)dateManual;
					sDt  = "更新日時";
				} else if ( dateDA!=null ) {
					date = (DateTime)dateDA;
					sDt  = "デジタル・データ作成日時";
				} else if ( dateCr!=null ) {
					date = (DateTime)dateCr;
					sDt  = "原画像生成日時";
				} else {
					return CheckExifDate( null, "" );
				}
				break;
			case EExif.Modify:
				sts  = CheckExifDate( dateManual, "" );
				if ( sts!=ESts.OkFile ) { return sts; }
				date = (DateTime)dateManual;
				break;
			case EExif.Digitized:
				sts  = CheckExifDate( dateDA, "" );
				if ( sts!=ESts.OkFile ) { return sts; }
				date = (DateTime)dateDA;
				break;
			case EExif.Original:
				sts  = CheckExifDate( dateCr, "" );
				if ( sts!=ESts.OkFile ) { return sts; }
				date = (DateTime)dateCr;
				break;
			default:
				return ESts.NoDate;
			}
			// Confirmation is shown only when the show box is checked and the mode is not manual;
			// with ExifSame set, the remembered ExifSameRes decides for later files.
			if ( CxExifShow.Checked && exif!=EExif.Manual ) {
				if ( !ExifSame ) {
					ExifSameRes = MsgBoxA.MBox( this, $"{Target(filePath)}{sDt} {date:yyyy/MM/dd HH:mm:ss} に設定します。"+SameP(index), Text, MsgBoxA.MBBtns.OKCancel );
					ExifSame    = ModKeyAll();
				}
				if( ExifSameRes!=DialogResult.OK ) {
					return ( !ExifSame )? ESts.Cancel : ESts.CancelAll;
				}
			}
			return ESts.OkFile;
		}
	}
}
