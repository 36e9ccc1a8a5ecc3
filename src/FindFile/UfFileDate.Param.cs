/*
 * Keeps the date-setting form's settings as static fields in the nested Param class and loads and
 * saves them as a UTF-8 file of "key=value" lines. Read runs first: it stores the path and the raw
 * lines, and Write later copies those lines so that unrecognised lines survive while each known
 * key's line is replaced or appended. Each key holds comma-separated values in a fixed order, so
 * Read and Write must list the same fields in the same order. A value that fails to parse stops
 * Read at that key and reports the key, index and value. CFileName describes how a date is pulled
 * from part of a file name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using Library;

namespace NsFindFile
{
	/// <summary>ファイル日時/クラス</summary>
	internal partial class UfFileDate: Form
	{
		/// <summary>
		/// Sixteen Japanese status labels, such as success on a file or folder, already set, not
		/// found and cancel. Only their order is fixed here.
		/// </summary>
		private static readonly string[] Stsa = {
			"不正", "成功・ファイル", "成功・フォルダ", "既に・ファイル", "既に・フォルダ", "エラー・フォルダ",
			"存在しない", "日時設定失敗", "フォルダ対象外", "非画像ファイル", "日時なし", "日時範囲外",
			"日時エラー", "非フォルダ", "キャンセル", "以降全てキャンセル"
		};
		internal static int TzChanged = 0;
		/// <summary>
		/// Weekday characters with Sunday first, the same order as the DayOfWeek values.
		/// </summary>
		private static char[] caWeek = { '日', '月', '火', '水', '木', '金', '土' };

	#region Constants
		/// <summary>
		/// Every setting is static, so a single set is shared by all forms and lasts from Read to
		/// Write.
		/// </summary>
		internal static class Param
		{
		#region INI Const
			/// <summary>
			/// Section keys. A line matches a key when it starts with the key followed by '='.
			/// </summary>
			const string
				csDevelop = "Develop",
				csStgs = "Stgs",
				csFName = "FName",
				csOffset = "Offset",
				csFolder = "Folder";
		#endregion

		#region Base
			internal static Point		Pos;
			internal static bool		Format, UpDown, Hexadecimal;
			internal static bool		FileTime, Utc;		// 1601/01/01 baseline
			internal static int			iNudRange;
			internal static bool		TextBox;
			internal static CheckState	Zero;
		#endregion

		#region Dates
			internal static bool		SetModify, SetCreate, SetAccess, IndModify, IndCreate, IndAccess;
			internal static DateTime	Date;
			#pragma warning disable IDE1006 // 命名スタイル
			internal const bool			AutoHexDefault = true;
			#pragma warning restore IDE1006 // 命名スタイル
			internal static bool		Simple = true;	// シンプルモード
		#endregion

		#region Offset
			internal static bool		OfsSubtract;
			internal static TimeSpan	OfsNormal;
			internal static decimal		OfsDay, OfsHour, OfsMin, OfsSec, OfsMSec, OfsMicro;	//  normal mode
			internal static decimal		OfsDayN, OfsHourN, OfsMinN, OfsSecN, OfsMSecN, OfsMicroN;	// Work for negative mode
		#endregion

		#region Folder
			internal static bool		FoCreate, FoWithFolder;
			internal static int			FoMatch;
			internal static string		FoMatchStrs;
			internal static bool		FoCase;
			internal static int			FoExcIndex;
			internal static bool		FoNewest, FoSubFolder;
		#endregion
		#region File Name
			/// <summary>
			/// FNameEg's Length of 22 fits its format: the quoted prefix (4 characters), date (8),
			/// underscore (1) and time with milliseconds (9).
			/// </summary>
			internal static CFileName	FName = FNameDefault();
			internal static CFileName	FNameEg = FNameEgDefault();
			internal static bool		FNameShow;
			internal static CFileName FNameDefault() => new CFileName();
			internal static CFileName FNameEgDefault() => new CFileName { PosStart = 1, IsLength = false, PosEnd = 1, Length = 22, Utc = true, Format = @"""PXL_""yyyyMMdd""_""HHmmssfff" };
		#endregion

		#region Other
			internal static int			iNudNormal = 0, iNudError = 0;
			internal static FileDateMode Mode;
			internal const bool			PosPDef = true;		//	ポップアップ位置が変更可能か？
			internal static bool		WriteIni = true;
		#endregion

		#region Develop
			internal static bool		ShowTest, Test;
		#endregion

		#region Exif
			internal static EExif		ExifDate;
			internal static bool		ExifShow;
			internal static int			ExifManual;
		#endregion

		#region Real Parameter
			#pragma warning disable IDE1006 // 命名スタイル
			internal const EPos		PosKDef = EPos.Last;
			#pragma warning restore IDE1006 // 命名スタイル
			/// <summary>
			/// Holds PosKDef until Stgs0 is read, and keeps it when there is no file or on reset.
			/// </summary>
			internal static EPos	PosK = PosKDef;		//	ポップアップ表示位置

			internal static bool		AutoHex = AutoHexDefault;

			internal static bool		PosP = PosPDef;		//	ポップアップ位置変更可能
			internal static bool		OkToClose = true;
			internal static CheckState	SetTo = CheckState.Unchecked;	// false
			internal static bool		SetToThreeState = false;
			internal static bool		OfsNegative = true;
			internal const bool			OfsNegativeDef = true;		// マイナス値を扱うか
			internal static CheckState	OfsDecPoint = CheckState.Indeterminate;
			internal const CheckState OfsDecPointDef = CheckState.Indeterminate;
			internal static bool		Current;
			internal static int			PageIndex = 0;
			internal static bool		DragDrop;
			internal static string		CopyFrom;
		#endregion

		#region File Process
			internal static bool		SubFolder;
		#endregion
	 
	#endregion		// ========== 定数 ==========

	#region Config
		/// <summary>Read Config</summary>
		internal static void Read( string path, bool reset, out string error )
		{
			// On reset or a missing file, IniLines stays null and IniRead stays false, so Write
			// rebuilds the file from these keys alone.
			error = null;
			PathIni = path;
			if (reset || !File.Exists(path)) return;

			try {
				// The lines are kept so that Write can update them in place.
				IniLines = File.ReadAllLines(PathIni, Encoding.UTF8);
			} catch (Exception ex) {
				error = $"iniファイルを読めません。\r\n{ex.Message}";
				return;
			}
			IniRead = true;

			string[]
				sa = null;
			string
				key, entry;
			int index;

		//-------------------- 
			if (UfFileDate.bDevEnv) {
				key = csDevelop;
				entry = ReadKey( key, 2, out error, ref sa );
				if (entry != null) {
					if (error != null) return;
					// Each field does "++index" before it is used, and "||" stops at the first
					// failure, so at Er the index points to the bad field. For example, a bad
					// Hexadecimal in Stgs1 leaves index 2.
					index = -1;
					if (	!bool.TryParse( sa[ ++index ], out ShowTest ) ||
							!bool.TryParse( sa[ ++index ], out Test )
						) goto Er;
				}
			}

		//-------------------- Stgs0 時刻
			key = @"Stgs0";
			// The negative count means at least 10 parts. Because Split is limited to 10,
			// CopyFrom, the last part, keeps any commas it contains.
			entry = ReadKey( key, -10, out error, ref sa );
			if (entry != null) {
				if (error != null) return;
				index = -1;
				if (	!int.TryParse( sa[ ++index ], out var x0 ) ||
						!int.TryParse( sa[ ++index ], out var y0 )
					) goto Er;
				Pos = new Point( x0, y0 );
				if (	!Enum.TryParse( sa[ ++index ], out PosK ) ||
						!bool.TryParse( sa[ ++index ], out PosP ) ||
						!bool.TryParse( sa[ ++index ], out Simple ) ||
						!int.TryParse( sa[ ++index ], out PageIndex ) ||
						!bool.TryParse( sa[ ++index ], out Format ) ||
						!bool.TryParse( sa[ ++index ], out UpDown ) ||
						!Enum.TryParse( sa[ ++index ], out Zero )
					) goto Er;
				CopyFrom = sa[ ++index ];
			}

		//-------------------- Stgs1 時刻
			key = @"Stgs1";
			entry = ReadKey( key, 13, out error, ref sa );
			if (entry != null) {
				if (error != null) return;
				index = -1;
				// Date is stored as the hex of DateTime.ToBinary, which keeps its Kind. Hex
				// parsing reads 16 digits as two's complement, so negative binary values
				// round-trip.
				if (!long.TryParse( sa[ ++index ], NumberStyles.HexNumber, null, out var val )) goto Er;
				Date = DateTime.FromBinary( val );
				if (	!bool.TryParse( sa[ ++index ], out DragDrop ) ||
						!bool.TryParse( sa[ ++index ], out Hexadecimal ) ||
						!bool.TryParse( sa[ ++index ], out FileTime ) ||
						!bool.TryParse( sa[ ++index ], out Utc ) ||
						!bool.TryParse( sa[ ++index ], out TextBox ) ||
						!bool.TryParse( sa[ ++index ], out AutoHex ) ||
						!int.TryParse( sa[ ++index ], out iNudNormal ) ||
						!int.TryParse( sa[ ++index ], out iNudRange ) ||
						!int.TryParse( sa[ ++index ], out iNudError ) ||
						!bool.TryParse( sa[ ++index ], out OkToClose ) ||
						!Enum.TryParse( sa[ ++index ], out ExifDate ) ||
						!bool.TryParse( sa[ ++index ], out ExifShow )
				) goto Er;
			}

		//-------------------- Stgs2 時刻
			key = @"Stgs2";
			// First tries 11 parts. If that fails, it retries with 9 for lines without SubFolder
			// and Mode, which then keep their current values. A missing key gives no error, so
			// there is no retry.
			int count = 11;
			entry = ReadKey( key, count, out error, ref sa );
			if (error != null) {
				count = 9;
				entry = ReadKey( key, count, out error, ref sa );
			}
			if (entry != null) {
				if (error != null) return;
				index = -1;
				if (	!bool.TryParse( sa[ ++index ], out SetModify ) ||
						!bool.TryParse( sa[ ++index ], out SetCreate ) ||
						!bool.TryParse( sa[ ++index ], out SetAccess ) ||
						!Enum.TryParse( sa[ ++index ], out SetTo ) ||
						!bool.TryParse( sa[ ++index ], out SetToThreeState ) ||
						!bool.TryParse( sa[ ++index ], out IndModify ) ||
						!bool.TryParse( sa[ ++index ], out IndCreate ) ||
						!bool.TryParse( sa[ ++index ], out IndAccess ) ||
						!bool.TryParse( sa[ ++index ], out Current ) ||
						(count >= 11 &&
							(!bool.TryParse( sa[ ++index ], out SubFolder ) ||
							!Enum.TryParse( sa[ ++index ], out Mode )
							)
						)
					) goto Er;
			}
		//-------------------- 日時の元データ
			//	FileName
			key = @"FName0";
			// At least 8 parts. Format comes last, so commas inside it survive the limited split.
			entry = ReadKey( key, -8, out error, ref sa );
			if (entry != null) {
				if (error != null) return;
				// CFileName is a class, so the out arguments write straight into FName.
				var f = FName;	index = -1;
				if (	!int.TryParse( sa[ ++index ], out f.PosStart ) ||
						!bool.TryParse( sa[ ++index ], out f.IsLength ) ||
						!int.TryParse( sa[ ++index ], out f.PosEnd ) ||
						!int.TryParse( sa[ ++index ], out f.Length ) ||
						!bool.TryParse( sa[ ++index ], out f.Utc ) ||
						!bool.TryParse( sa[ ++index ], out f.Culture ) ||
						!bool.TryParse( sa[ ++index ], out FNameShow )
					) goto Er;
				 f.Format = sa[ ++index ];
			}
			key = @"FName1";
			// FName1 has 7 parts because, unlike FName0, it has no FNameShow.
			entry = ReadKey( key, -7, out error, ref sa );
			if (entry != null) {
				if (error != null) return;
				var f = FNameEg;	index = -1;
				if (	!int.TryParse( sa[ ++index ], out f.PosStart ) ||
						!bool.TryParse( sa[ ++index ], out f.IsLength ) ||
						!int.TryParse( sa[ ++index ], out f.PosEnd ) ||
						!int.TryParse( sa[ ++index ], out f.Length ) ||
						!bool.TryParse( sa[ ++index ], out f.Utc ) ||
						!bool.TryParse( sa[ ++index ], out f.Culture )
					) goto Er;
				f.Format = sa[ ++index ];
			}
		//-------------------- オフセット
			key = csOffset;
			// Sixteen values: sign and decimal-point options, the normal-mode offsets, OfsNormal,
			// and then the working set for negative mode.
			entry = ReadKey( key, 16, out error, ref sa );
			if (entry != null) {
				if (error != null) return;
				index = -1;
				if (	!bool.TryParse( sa[ ++index ], out OfsSubtract ) ||
						!bool.TryParse( sa[ ++index ], out OfsNegative ) ||
						!Enum.TryParse( sa[ ++index ], out OfsDecPoint ) ||
						!decimal.TryParse( sa[ ++index ], out OfsDay ) ||
						!decimal.TryParse( sa[ ++index ], out OfsHour ) ||
						!decimal.TryParse( sa[ ++index ], out OfsMin ) ||
						!decimal.TryParse( sa[ ++index ], out OfsSec ) ||
						!decimal.TryParse( sa[ ++index ], out OfsMSec ) ||
						!decimal.TryParse( sa[ ++index ], out OfsMicro ) ||
						!TimeSpan.TryParse( sa[ ++index ], out OfsNormal ) ||
						!decimal.TryParse( sa[ ++index ], out OfsDayN ) ||
						!decimal.TryParse( sa[ ++index ], out OfsHourN ) ||
						!decimal.TryParse( sa[ ++index ], out OfsMinN ) ||
						!decimal.TryParse( sa[ ++index ], out OfsSecN ) ||
						!decimal.TryParse( sa[ ++index ], out OfsMSecN ) ||
						!decimal.TryParse( sa[ ++index ], out OfsMicroN )
					) goto Er;
			}

		//-------------------- フォルダ
			key = csFolder;
			// FoMatchStrs is the eighth and last part, so the split limit keeps any commas in it.
			entry = ReadKey( key, 8, out error, ref sa );
			if (entry != null) {
				if (error != null) return;
				index = -1;
				if (	!bool.TryParse( sa[ ++index ], out FoCreate ) ||
						!bool.TryParse( sa[ ++index ], out FoWithFolder ) ||
						!int.TryParse( sa[ ++index ], out FoMatch ) ||
						!bool.TryParse( sa[ ++index ], out FoNewest ) ||
						!bool.TryParse( sa[ ++index ], out FoSubFolder ) ||
						!bool.TryParse( sa[ ++index ], out FoCase ) ||
						!int.TryParse( sa[ ++index ], out FoExcIndex )
					) goto Er;
				FoMatchStrs = sa[ ++index ];
			}
			// All sections parsed, so no error is returned.
			error = null;
			return;
		// Sections after the failing key are not read. The failing field has already been set to
		// its default, because TryParse writes default on failure.
		Er:
			error = @"ini ファイルに記入されている値が不正です。" + "\r\n" +
				$"キー { key }、インデックス { index } 値 { sa[ index ] }" + "\r\n\r\n" + entry;

		//--------------------
			string ReadKey( string key1, int count, out string er, ref string[] sa ) {
				er = null;
				string key2 = $@"{key1}=";
				string line = Array.Find( IniLines, tx => tx.StartsWith(key2) );
				if (line != null) {
					int c = Math.Abs( count );
					sa = line.Substring( key2.Length ).Split( new char[] {','}, c );
					if (count < 0) {
						if (sa.Length < c)
							er = @"ini ファイルの内容が不正です。項目数が期待数未満です。" + "\r\n" +
								$@"キー { key1 }、項目数 { sa.Length }、期待数 { c } 以上";
					} else {
						if (sa.Length != count)
							er = @"ini ファイルの内容が不正です。項目数が期待数と異なります。" + "\r\n" +
								$@"キー { key1 }、項目数 { sa.Length }、期待数 { c }";
					}
				}
				return line;
			}
		}

		/// <summary>Write Config</summary>
		internal static void Write(out string error)
		{
			error = null;
			// Nothing is saved unless one of the two forms exists and Read has set a path.
			if ((This == null && UfFileDateTarget.This == null) || PathIni == null) return;

			// Working on a copy keeps lines this code does not know, in their original order.
			var ls = IniLines == null ? new List<string>() : new List<string>( IniLines );

		//-------------------- 指定キーの行を探してセット
			void Update(string key, string data)
			{
				string prefix = $@"{key}=";
				var index = ls.FindIndex( tx => tx.StartsWith( prefix ) );
				var line = prefix + data;
				if (index == -1) {		// 見つからない
					ls.Add( line );
					return;
				}
				ls[index] = line;
			}

		//-------------------- 現時刻情報
			string nows = DateTime.Now.ToString(@"yyyy/MM/dd HH:mm:ss zzz");
			// When IniLines is null and the file is missing, the Update on the next line replaces
			// this Create line, because it has the same prefix.
			if (IniLines == null)
				ls.Add( $@"Create={nows}, {CMy.Name} 2.5.0.3" );

			var osVer = Environment.OSVersion.Version;
			bool iniExists = File.Exists( PathIni );
			if (!iniExists) Update( "Create", $@"{nows},{CMy.Name} 2.5.0.3" );
			Update( "Version",
				$@"{CMy.Name} 2.5.0.3," +
					$@"Windows {osVer.Major}.{osVer.Minor} {osVer.Build} {osVer.MajorRevision}," +
					$@".NET CLR {Environment.Version}"
			);
			Update( "Update", nows );

			// SaveParam runs first so that values on a visible form reach the fields before they
			// are serialized.
			if (UfFileDate.This != null && !This.IsDisposed && This.Visible) This.SaveParam();
			if (UfFileDate.bDevEnv) {
				Update( csDevelop, $@"{ShowTest },{Test}" );
			}
			// The field order here must match the order Read parses.
			Update( "Stgs0", $@"{ Pos.X },{Pos.Y},{PosK},{PosP},{Simple},{PageIndex},{Format},{UpDown},{Zero},{CopyFrom}" );
			Update( "Stgs1", $@"{ Date.ToBinary():X},{DragDrop},{Hexadecimal},{FileTime},{Utc},{TextBox},{AutoHex},{iNudNormal},{iNudRange},{iNudError},{OkToClose},{ExifDate},{ExifShow}" );
			// Always written with 11 parts, so the 9-part fallback in Read applies only to older
			// lines.
			Update( "Stgs2", $@"{ SetModify},{SetCreate},{SetAccess},{SetTo},{SetToThreeState},{IndModify}" +
				$@",{IndCreate},{IndAccess},{Current},{SubFolder},{Mode}" );
			var f = FName;
			Update( "FName0", $@"{f.PosStart},{f.IsLength},{f.PosEnd},{f.Length},{f.Utc}," +
								$@"{f.Culture},{FNameShow},{f.Format}" );
			f = FNameEg;
			Update( "FName1", $@"{f.PosStart},{f.IsLength},{f.PosEnd},{f.Length},{f.Utc}," +
								$@"{f.Culture},{f.Format}" );
			Update( csOffset,
				$@"{OfsSubtract},{OfsNegative},{OfsDecPoint},{OfsDay},{OfsHour},{OfsMin},{OfsSec}," +
				$@"{OfsMSec},{OfsMicro},{OfsNormal},{OfsDayN},{OfsHourN},{OfsMinN},{OfsSecN},{OfsMSecN}," +
				$@"{OfsMicroN}"
			);
			Update( csFolder,
				$@"{FoCreate},{FoWithFolder},{FoMatch},{FoNewest},{FoSubFolder},{FoCase},{FoExcIndex},{FoMatchStrs}"
			);
			// If the folder cannot be created, nothing is written and the error explains that the
			// settings will not be kept.
			if (!Directory.Exists( FindFile.sAppData )) {
				try { Directory.CreateDirectory( FindFile.sAppData ); }
				catch (Exception ex) {
					error = @"iniファイル用フォルダを作成できません。" + "\r\n" + @"このため設定された値は保持できません。" + "\r\n\r\n" + ex.Message;
					return;
				}
			}
			try {
				// Rewrites the whole file from the working list.
				File.WriteAllLines( PathIni, ls.ToArray(), Encoding.UTF8 );
			}
			catch (Exception ex) {
				// The wording depends on whether the file existed before this save.
				error = @"iniファイル" + ( iniExists ? @"に書き込め" : @"を作成でき" ) + @"ませんでした。" + "\r\n" + ex.Message;
				return;
			}
		}

		/// <summary>
		/// Set by Read even when it returns early. IniRead becomes true only after the lines were
		/// read.
		/// </summary>
		internal static string PathIni;
		internal static bool IniRead;
		private static string[] IniLines;
	#endregion
		}

		/// <summary>抽出対象日時 basename ：basename からの抽出タイプ（初期値あり）</summary>
		internal class CFileName
		{
			/// <summary>
			/// Allowed values are 1, 0 or -1.
			/// </summary>
			internal int			PosStart;	// 1 | 0 | -1

			internal string 		Format;		// 抽出文字列フォーマット

			/// <summary>ファイル名に対する日付抽出の場合(true)、日時のファイル名生成はUTC時刻か(true)。</summary>
			internal bool			Utc = false;	   // UTC or Local

			/// <summary>ファイル名の日時抽出文字列はカルチャ(true)か、invariant(false)か</summary>
			internal bool			Culture = false;    // Culture or invariant

			/// <summary>抽出文字数指定</summary>
			internal bool			IsLength = false;

			/// <summary>
			/// Matches the 22-character example format in FNameEgDefault.
			/// </summary>
			internal const int		LengthDef = 22;		//	初期値 PXL での抽出
			internal int			PosEnd = 1;
			internal int			Length = LengthDef;
		}
	}
}
