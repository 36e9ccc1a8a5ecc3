/*
 * Wraps Win32, shell and COM calls behind small static helpers for a WinForms program, and adds a
 * few pure routines for text, dates and geometry. Most methods stand alone; the window placement
 * helpers chain from a Form overload down to a Point and Size overload that does the clamping, and
 * BoundsToExtend widens the target area using the DWM frame beforehand. State is shared in two
 * places: a stock icon info struct is reused by every icon request, and the Shift-JIS encoding
 * used for width counting is created on first use and then cached.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;
using NsFindFile;

namespace Library {
    //----------------------------------------------------------------------------
    // ユーティリティクラス
    //----------------------------------------------------------------------------
    internal static class Util {

        //============================================================
        // .NET Win32 リソース情報のタイムスタンプ取得/時刻変換
        //============================================================
        internal static DateTime dtBuildDateTime(Assembly oAsm) {
            // Reads the linker timestamp from the PE file header on disk rather than any assembly
            // attribute, so the result follows the file at Location.
            if (oAsm == null) {
                // nullの場合は実行中のアセンブリ
                oAsm = Assembly.GetExecutingAssembly();
            }
            // Win32リソース領域
            if (!File.Exists(oAsm.Location)) {
                // A file that cannot be found, such as when Location is empty, yields
                // default(DateTime), i.e. DateTime.MinValue, instead of throwing.
                return new DateTime();
            }
            Type oType = typeof(NativeMethods.IMAGE_FILE_HEADER);
            // The buffer holds the file header struct but is at least 4 bytes, because it first
            // receives the 4-byte offset read at 0x3C.
            byte[] aBytes = new byte[Math.Max(Marshal.SizeOf(oType), 4)];
            using (FileStream oStream = new FileStream(oAsm.Location, FileMode.Open, FileAccess.Read)) {
                // PE形式オフセット(3Ch)からPEヘッダオフセットを取得
                oStream.Position = 0x3C;
                // The dword at 0x3C is the little-endian file offset of the NT headers.
                oStream.Read(aBytes, 0, 4);
                // Adding 4 skips the PE signature so the next read starts at IMAGE_FILE_HEADER.
                oStream.Position = BitConverter.ToUInt32(aBytes, 0) + 4;
                // WIN32オブジェクトを取得
                oStream.Read(aBytes, 0, aBytes.Length);
            }
            // IMAGE_NT_HEADERS:FileHeader形式に変換
            var hHandle = GCHandle.Alloc(aBytes, GCHandleType.Pinned);
            NativeMethods.IMAGE_FILE_HEADER oH;
            DateTime oTime;
            try {
                // The array is pinned so the address stays fixed while Marshal copies it into the
                // struct; TimeDateStamp is seconds since 1970, e.g. 86400 becomes one day after
                // the epoch, then converted to local time.
                oH = (NativeMethods.IMAGE_FILE_HEADER)Marshal.PtrToStructure(hHandle.AddrOfPinnedObject(), oType);
                TimeZone oTZ = TimeZone.CurrentTimeZone;
                oTime = new DateTime(1970, 1, 1);
                oTime = oTZ.ToLocalTime(oTime.AddSeconds(oH.TimeDateStamp));
            }
            finally {
                // Freeing in finally unpins the buffer even if marshalling throws.
                hHandle.Free();
            }
            return oTime;
        }

        //============================================================
        // GUIリソースの数（GDIまたはUser）を取得する
        // （参考）
        // https://msdn.microsoft.com/ja-jp/library/windows/desktop/ms724515(v=vs.85).aspx
        // https://msdn.microsoft.com/ja-jp/library/windows/desktop/ms725486(v=vs.85).aspx
        //============================================================
        internal static bool GetGuiResourcesCount(ref uint[] gr) {

            // The current-process pseudo handle is used directly and not closed.
            var hp = NativeMethods.GetCurrentProcess();
            uint[] fgc = {
                NativeMethods.GR_GDIOBJECTS,
                NativeMethods.GR_USEROBJECTS,
                NativeMethods.GR_GDIOBJECTS_PEAK,
                NativeMethods.GR_USEROBJECTS_PEAK
            };
            // Slot i of gr receives the count for fgc[i], so a length-2 array gets current GDI and
            // USER counts and length 4 adds both peaks; longer or null arrays are rejected, an
            // empty one returns true with no calls.
            if (gr == null || gr.Length > fgc.Length) {
                throw new ArgumentException();
            }
            var succ = true;
            for (int i = 0; i < gr.Length; i++) {
                uint n = NativeMethods.GetGuiResources(hp, fgc[i]);
                // A zero return is ambiguous, so it counts as success only when the last Win32
                // error is ERROR_SUCCESS; after one failure the remaining counts are still written
                // but succ stays false.
                succ = succ && (n != 0 || Marshal.GetLastWin32Error() == NativeMethods.ERROR_SUCCESS);
                gr[i] = n;
            }
            return succ;
        }

        //============================================================
        // ストックアイコンを Bitmap で取得する
        //============================================================
        internal static Bitmap ShStockIconBitmap(int siid, bool small) {
            // 0x100: SHGSI_ICON, 0x1: SHGSI_SMALLICON
            if (NativeMethods.SHGetStockIconInfo((uint)siid, 0x100u | (small ? 0x1u : 0u), ref StockIconInfo) != NativeMethods.S_OK) {
                // A failing HRESULT gives null rather than an exception.
                return null;
            }
            if (StockIconInfo.hIcon == IntPtr.Zero) {
                return null;
            }
            // ToBitmap makes an independent copy, which is why the icon handle can be destroyed on
            // the next step without affecting the returned image.
            var bitmap = Icon.FromHandle(StockIconInfo.hIcon).ToBitmap();
            // Icon.FromHandle does not take ownership, so the handle returned under SHGSI_ICON is
            // destroyed here explicitly.
            NativeMethods.DestroyIcon(StockIconInfo.hIcon);

            return bitmap;
        }

        //============================================================
        // スクリーンのモニタのDPI取得
        //============================================================
        internal static int GetScreenDpi(Screen screen, NativeMethods.MDT_DPI dpiType, out int dpiX, out int dpiY) {
            // Windows 8.1以降のWIN32 API
            return NativeMethods.GetDpiForMonitor(
                NativeMethods.MonitorFromPoint(new Point(screen.Bounds.Left + 1, screen.Bounds.Top + 1), NativeMethods.MONITOR_DEFAULTTONEAREST),
                dpiType, out dpiX, out dpiY);
        }

        //============================================================
        // Imeオンチェック
        //============================================================
        internal static bool ImeIsOn(Control con) {
            // Reading Handle creates the window handle if the control does not have one yet.
            IntPtr hWnd = con.Handle;
            IntPtr hIme = NativeMethods.ImmGetContext(hWnd);
            // A window without an input context is reported as IME off.
            if (hIme == IntPtr.Zero) { return false; }
            bool ret = NativeMethods.ImmGetOpenStatus(hIme);
            // The context from ImmGetContext is released before returning so it is not held across
            // calls.
            NativeMethods.ImmReleaseContext(hWnd, hIme);
            return ret;
        }

        //============================================================
        // フォームがTopMost
        //============================================================
        internal static bool IsTopMost(IntPtr hWnd) {
            // Only the WS_EX_TOPMOST bit of the extended style decides the result.
            long exStyle = NativeMethods.GetWindowLongPtr(hWnd, NativeMethods.GWL_EXSTYLE).ToInt64();
            return (exStyle & NativeMethods.WS_EX_TOPMOST) != 0;
        }

        //============================================================
        // スクリーンからはみ出る座標を補正
        // （拡張枠を含めた外枠で位置を取得している）
        // bAdjustLocation : TopMostの場合、作業領域を使わない。
        //============================================================
        internal static bool bAdjustLocation(Form oForm) {
            // Topmost forms may cover the taskbar, so they are clamped to full screen bounds;
            // others to the working area, which BoundsToExtend widens so the visible frame, not
            // the invisible resize border, meets the edge.
            Screen oScreen = Screen.FromControl(oForm);
            Rectangle oArea = Util.BoundsToExtend(oForm, oForm.TopMost ? oScreen.Bounds : oScreen.WorkingArea);
            return Util.bAdjustLocation(oForm, oArea);
        }

        /// <summary>
        /// The form is moved only when clamping changed the position, avoiding needless Location
        /// writes.
        /// </summary>
        internal static bool bAdjustLocation(Form oForm, Rectangle oArea) {
            Point oLoc;
            bool bChange = Util.bAdjustLocation(oForm.Bounds, oArea, out oLoc);
            if (bChange) {
                oForm.Location = oLoc;
            }
            return bChange;
        }

        /// <summary>
        /// Splits the rectangle so the clamping lives in a single overload.
        /// </summary>
        internal static bool bAdjustLocation(Rectangle oBounds, Rectangle oArea, out Point oLocAdj) {
            return Util.bAdjustLocation(oBounds.Location, oBounds.Size, oArea, out oLocAdj);
        }

        /// <summary>
        /// Each axis is clamped independently, left and top tested first, so a window larger than
        /// the area ends up aligned to the left or top edge; for area 0..1920, X 1800 and width
        /// 300, X becomes 1620 and true is returned.
        /// </summary>
        internal static bool bAdjustLocation(Point oLoc, Size oSize, Rectangle oArea, out Point oLocAdj) {

            bool bHor = true;
            bool bVer = true;
            oLocAdj = oLoc;

            // 左／右
            if (oLocAdj.X < oArea.Left) {
                oLocAdj.X = oArea.Left;
            }
            else if (oLocAdj.X + oSize.Width > oArea.Right) {
                oLocAdj.X = oArea.Right - oSize.Width;
            }
            else {
                bHor = false;
            }

            // 上／下
            if (oLocAdj.Y < oArea.Top) {
                oLocAdj.Y = oArea.Top;
            }
            else if (oLocAdj.Y + oSize.Height > oArea.Bottom) {
                oLocAdj.Y = oArea.Bottom - oSize.Height;
            }
            else {
                bVer = false;
            }
            return bHor | bVer;
        }

        //============================================================
        // 座標オーバー補正（RECT）
        //============================================================
        internal static bool bAdjustLocation(ref NativeMethods.RECT oRect, Size oSize, NativeMethods.RECT oArea) {
            // Same clamping for a native RECT, moving both edges and taking the width and height
            // from oSize rather than from the RECT; e.g. area Right 1920, Right 2000 and width 300
            // give Left 1620 and Right 1920.
            bool bHor = true;
            bool bVer = true;
            if (oRect.Left < oArea.Left) {
                oRect.Left = oArea.Left;
                oRect.Right = oArea.Left + oSize.Width;
            }
            else if (oRect.Right > oArea.Right) {
                oRect.Right = oArea.Right;
                oRect.Left = oArea.Right - oSize.Width;
            }
            else {
                bHor = false;
            }
            if (oRect.Top < oArea.Top) {
                oRect.Bottom = oArea.Top + oSize.Height;
                oRect.Top = oArea.Top;
            }
            else if (oRect.Bottom > oArea.Bottom) {
                oRect.Top = oArea.Bottom - oSize.Height;
                oRect.Bottom = oArea.Bottom;
            }
            else {
                bVer = false;
            }
            return bHor | bVer;
        }

        //============================================================
        // ウィンドウ要素の外枠取得を取得する。
        //============================================================
        internal static bool DwmGetExtendFrameRECT(IntPtr hWnd, out NativeMethods.RECT rc) {
            // The struct size tells DWM how large the output buffer is; EXTENDED_FRAME_BOUNDS is
            // the visible frame in screen coordinates, and any non-S_OK result reports false.
            int rcSize = Marshal.SizeOf(typeof(NativeMethods.RECT));
            return NativeMethods.DwmGetWindowAttribute(hWnd, NativeMethods.DWMWA.EXTENDED_FRAME_BOUNDS, out rc, rcSize) == NativeMethods.S_OK;
        }

        //============================================================
        // WinFormのBoundsに外枠を加えて返す。
        //============================================================
        internal static Rectangle BoundsToExtend(Form form, Rectangle rect) {

            // If DWM fails the area comes back unchanged.
            NativeMethods.RECT rc;
            if (Util.DwmGetExtendFrameRECT(form.Handle, out rc)) {
                // The offsets between Form bounds and the visible frame are applied to the area,
                // so clamping Form.Bounds into it keeps the visible frame inside the original;
                // with Form.Left 100, Width 816, frame Left 107, Width 802, area 0..1920 becomes
                // Left -7, Width 1934.
                rect = new Rectangle(
                    rect.Left   - rc.Left + form.Left,
                    rect.Top    - rc.Top  + form.Top,
                    rect.Width  - rc.Width + form.Width,
                    rect.Height - rc.Height + form.Height);
            }
            return rect;
        }

        //============================================================
        // sString中の cChar + sKey[n] + cChar を sValue[n] に置き換える
        // 置き換え後に cChar が残っている場合、
        // 置き換えを繰り返す。nNestLimitまで繰り返したらやめる
        //============================================================
        internal static string sInterpret(string sString, string[] sKey, string[] sValue, int nNestLimit = 3, char cChar = '%') {

            // sValue must have at least as many entries as sKey; a zero nNestLimit returns the
            // input unchanged.
            string s = sString;
            for (int n = 0; n < nNestLimit; n++) {
                // Passes stop early once no marker character remains; a stray marker that matches
                // no key keeps looping until the limit without changing the text.
                if (s.IndexOf(cChar) < 0) {
                    break;
                }
                // Each pass tries every key in order, so a value inserting a later key expands in
                // the same pass: keys A,B with values "%B%x","y" turn "%A%" into "yx" in one pass,
                // while an earlier key needs the next pass.
                for (int i = 0; i < sKey.Length; i++) {
                    string t = cChar + sKey[i] + cChar;
                    s = s.Replace(t, sValue[i]);
                }
            }
            return s;
        }

        //============================================================
        // 時刻フォーマット
        // 当日： H:mm 当月以外： M/dd HH:mm 当月の他日： M/dd HH:mm または d HH:mm 他年： yyyy/MM/dd HH:mm
        //============================================================
        internal static string sDateTimeSimple(DateTime dtDate, DateTime dtNow, bool bSecond = false, bool b2Digit = false, bool bFormat = false, bool bMonth = true) {
            // Year, month and day of dtDate are compared with dtNow as given, without converting
            // either value's Kind.
            string s;
            if (dtDate.Year != dtNow.Year) {
                // A different year always uses the full four-digit form, which b2Digit leaves
                // unchanged.
                s = "yyyy/MM/dd HH:mm";
            }
            else {
                if (dtDate.Month != dtNow.Month) {
                    s = "M/dd HH:mm";
                }
                else if (dtDate.Day != dtNow.Day) {
                    // Same month but another day shows the month unless bMonth is false, e.g. "d
                    // HH:mm".
                    s = bMonth ? "M/dd HH:mm" : "d HH:mm";
                }
                else {
                    s = "H:mm";
                }
                if (b2Digit) {
                    // Doubling the first letter widens the leading field: "H:mm" becomes "HH:mm",
                    // "M/dd HH:mm" becomes "MM/dd HH:mm" and "d HH:mm" becomes "dd HH:mm".
                    s = s[0] + s;
                }
            }
            if (bSecond) { // 秒付き
                s += ":ss";
            }
            // Returning the pattern lets callers measure or reuse it without a date.
            if (bFormat) { // 書式のまま
                return s;
            }
            // Formatting uses the current culture, which supplies the "/" and ":" separators.
            return dtDate.ToString(s);
        }

        //============================================================
        // 拡張子に関連付けられた実行ファイル
        //============================================================
        internal static string AssociatedExecutable(string sExt) {
            // Two-call pattern: the first call with no buffer returns the required length in cch,
            // the second fills a buffer of that size.
            uint cch = 0;
            NativeMethods.AssocQueryString(NativeMethods.AssocF.Init_IgnoreUnknown, NativeMethods.AssocStr.Executable, sExt, null, null, ref cch);
            if (cch == 0) {
                // No associated executable, or a failed size query, yields an empty string, not
                // null.
                return "";
            }
            var sb = new StringBuilder((int)cch);
            // The return code is not checked, so an error here also leaves whatever the buffer
            // holds.
            NativeMethods.AssocQueryString(NativeMethods.AssocF.Init_IgnoreUnknown, NativeMethods.AssocStr.Executable, sExt, null, sb, ref cch);
            return sb.ToString();
        }

        //============================================================
        // 番号から記号文字
        //============================================================
        internal static char cSck(int n, bool bAlpha = false) {
            // n wraps modulo 36: n 10 gives 'A' by default and 'K' with bAlpha; a negative n gives
            // a negative remainder and so an out-of-range index.
            string scks = bAlpha ? "ABCDEFGHIJKLMNOPQRSTUVWXYZ1234567890" : "1234567890ABCDEFGHIJKLMNOPQRSTUVWXYZ";
            return scks[n % scks.Length];
        }

        internal static string sSck(int n, bool bAlpha = false) {
            return cSck(n, bAlpha).ToString();
        }

        /// <summary>
        /// Same wraparound over a caller-supplied set; an empty set makes the modulo throw
        /// DivideByZeroException.
        /// </summary>
        internal static char cSck(int n, string scks) {
            return scks[n % scks.Length];
        }

        //============================================================
        // Win32エラーメッセージ
        //============================================================
        internal static string sWin32Error() {
            // Must be called right after the failing call, since later calls can replace the last
            // error.
            return sWin32Error(Marshal.GetLastWin32Error());
        }

        internal static string sWin32Error(int nError) {
            // Zero means no error and returns null rather than an empty string.
            if (nError == 0) {
                return null;
            }
            // System text is looked up with language 0 into a 1024-character buffer; a failed
            // lookup leaves it empty, and system messages usually end with a line break, which is
            // kept.
            var sb = new StringBuilder(1024);
            // 0x1000: FORMAT_MESSAGE_FROM_SYSTEM
            NativeMethods.FormatMessage(0x1000u, IntPtr.Zero, (uint)nError, 0u, sb, sb.Capacity, IntPtr.Zero);
            return sb.ToString();
        }

        //============================================================
        // OSのビルド番号とUBR
        //============================================================
        internal static void OsBuildUbr(out int build, out int ubr) {
            // Both stay -1 until read; ubr remains -1 below build 10240 or when the registry read
            // fails.
            build = -1;
            ubr = -1;
            RegistryKey key = null;
            try {
                build = Environment.OSVersion.Version.Build;
                if (build >= 10240) { // Windows 10以降
                    key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion");
                    // A missing key or value, or a non-integer value, throws and is caught below,
                    // leaving ubr at -1.
                    ubr = (int)key.GetValue("UBR");
                }
            }
            catch (Exception e) {
                // Errors are shown only when FindFile.bDevEnv is set; otherwise they are ignored.
                if (FindFile.bDevEnv) {
                    MsgBoxA.MBox("OsBuildUbr(): " + e.Message, "DEVENV");
                }
            }
            finally {
                if (key != null) {
                    // The key is closed in finally so it is released on every path.
                    key.Close();
                }
            }
        }

        //============================================================
        // ファイル削除（recycle未指定時は問い合わせる）
        //============================================================
        internal static bool DeleteFile(string path, IWin32Window owner, bool? recycle, NativeMethods.FOFlags? flag) {
            // With recycle null the user is asked: Yes recycles, No deletes permanently, and
            // Cancel or closing the box returns false without touching the file.
            bool bRecycle;
            if (recycle.HasValue) {
                bRecycle = recycle.Value;
            }
            else {
                string msg = path + "\r\n\r\nファイルを削除します。ごみ箱へ入れますか？\r\n\r\n［はい］ごみ箱に入れる\r\n［いいえ］削除する\r\n［キャンセル］中止する";
                switch (MsgBoxA.MBox(owner, msg, MsgBoxA.MBBtns.YesNoCancel)) {
                    case DialogResult.Yes:
                        bRecycle = true;
                        break;
                    case DialogResult.No:
                        bRecycle = false;
                        break;
                    default:
                        return false;
                }
            }
            // A supplied flag replaces the default no-confirmation, silent flags entirely, while
            // FOF_ALLOWUNDO is still added whenever recycling.
            NativeMethods.FOFlags flags = flag.HasValue ? flag.Value : (NativeMethods.FOFlags.FOF_NOCONFIRMATION | NativeMethods.FOFlags.FOF_SILENT);
            // pFrom is a double-null-terminated list, so the explicit "\0" plus the marshalled
            // terminator end the single path.
            var op = new NativeMethods.SHFILEOPSTRUCT() {
                wFunc = NativeMethods.FOFunc.FO_DELETE,
                pFrom = path + "\0",
                fFlags = (bRecycle ? NativeMethods.FOFlags.FOF_ALLOWUNDO : default(NativeMethods.FOFlags)) | flags
            };
            // Only a zero return from SHFileOperation counts as success.
            return NativeMethods.SHFileOperation(ref op) == 0;
        }

        //============================================================
        // UIの状態を変更する（WM_UPDATEUISTATE）
        //============================================================
        internal static void ChangeUiState(IntPtr hWnd, EUIS uis, EUISF uisf) {

            // wParam packs the flags into the high word and the action into the low word, e.g.
            // Clear(2) with HideFocus(1) gives 0x00010002.
            NativeMethods.SendMessage(hWnd, NativeMethods.WM_UPDATEUISTATE, ((int)uisf << 16) | (int)uis, 0);
        }

        //============================================================
        // 汎用系関数
        //============================================================
        // 矩形の中央点
        internal static Point Center(Rectangle rc) {
            // Halves are truncated by integer division: (10,10,5,5) gives (12,12).
            return new Point(rc.Left + rc.Width / 2, rc.Top + rc.Height / 2);
        }
        // 矩形寸法で矩形内で中央寄せ
        internal static Point Center(Size sz, Rectangle rc) {
            // Each half is truncated separately: Left 10, width 5 and sz width 2 give X 10+2-1 =
            // 11.
            return new Point(rc.Left + rc.Width / 2 - sz.Width / 2, rc.Top + rc.Height / 2 - sz.Height / 2);
        }
        // 指定点を中心とした左上位置
        internal static Point Center(Size sz, Point pos) {
            // Returns the top-left corner that puts pos at the centre of sz.
            return new Point(pos.X - sz.Width / 2, pos.Y - sz.Height / 2);
        }

        //============================================================
        // ファイルの署名者（組織名）
        // 未署名は(None)、取得できない場合は?
        //============================================================
        internal static string FileSignature(string path) {
            // Any trust failure other than an unsigned file yields "?"; an unsigned file yields
            // "(None)".
            WinVerifyTrustResult result = WinTrust.VerifyEmbeddedSignature(path);
            if (result != WinVerifyTrustResult.Success) {
                if (result != WinVerifyTrustResult.FileNotSigned) {
                    return "?";
                }
                return "(None)";
            }
            // The certificate is loaded from the signed file itself, which gives the signer
            // certificate.
            using (var cert = new X509Certificate2(path)) {
                // The subject is split on comma separators and the first component beginning "O="
                // is taken; a subject without one yields "?".
                string org = Array.Find(cert.Subject.Split(new string[] { ", ", "," }, StringSplitOptions.None), s => s.StartsWith("O="));
                if (org == null) {
                    return "?";
                }
                // Strips "O=" and, when present, the surrounding quotes: O="Foo" and O=Foo both
                // give Foo.
                string name = (org.Length > 2 && org[2] == '"' && org[org.Length - 1] == '"') ? org.Substring(3, org.Length - 4) : org.Substring(2);
                // When chain verification fails, the name is labelled expired if the expiry date
                // is already past, otherwise not yet effective if the start date is in the future,
                // otherwise Unverified; the date strings are parsed with the current culture.
                if (!cert.Verify()) {
                    DateTime now = DateTime.Now;
                    string sExpire = cert.GetExpirationDateString();
                    DateTime dtExpire;
                    if (DateTime.TryParse(sExpire, out dtExpire) && dtExpire < now) {
                        name = name + " (Expire " + sExpire + ")";
                    }
                    else {
                        string sEffect = cert.GetEffectiveDateString();
                        DateTime dtEffect;
                        if (DateTime.TryParse(sEffect, out dtEffect) && dtEffect > now) {
                            name = name + " (Effect " + sEffect + ")";
                        }
                        else {
                            name += " (Unverified)";
                        }
                    }
                }
                return name;
            }
        }

        /// <summary>
        /// Shared buffer for ShStockIconBitmap, passed by ref on each call; cbSize is set once here
        /// as the API requires.
        /// </summary>
        static NativeMethods.SHSTOCKICONINFO StockIconInfo = new NativeMethods.SHSTOCKICONINFO() {
            cbSize = Marshal.SizeOf(typeof(NativeMethods.SHSTOCKICONINFO))
        };

        /// <summary>
        /// A named IntPtr.Zero for callers that pass a null pointer.
        /// </summary>
        internal static readonly IntPtr pZero = IntPtr.Zero;

        //============================================================
        // String Width
        //============================================================
        #region StringWidth
        internal static class StringWidth {

            /// <summary>
            /// Windows code page 932 (Shift-JIS) encodes ASCII and half-width katakana in one byte
            /// and full-width characters in two, so byte counts approximate display width.
            /// </summary>
            const int codePageSJIS = 932;

            /// <summary>
            /// Created on first use by Count and then reused.
            /// </summary>
            static System.Text.Encoding sjis;

            //------------------------------------------------------------
            // 文字列の全角&半角換算バイト数
            //------------------------------------------------------------
            internal static int Count(string str) {
                // Null counts as zero width; "aあ" counts as 3.
                if (str == null) {
                    return 0;
                }
                if (sjis == null) {
                    sjis = System.Text.Encoding.GetEncoding(codePageSJIS);
                }
                return sjis.GetByteCount(str);
            }
            //------------------------------------------------------------
            // 各行のうち最大のバイト数
            //------------------------------------------------------------
            internal static int MaxCount(string str) {
                // Empty lines are dropped and a lone "\r" is not a separator; "ab\r\nあいう" gives
                // max(2, 6) = 6, and null or empty input gives 0.
                if (str == null) {
                    return 0;
                }
                string[] sls = str.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
                int n = 0;
                foreach (var s in sls) {
                    n = Math.Max(n, Count(s));
                }
                return n;
            }
        }
        #endregion StringWidth

        //============================================================
        // Windowsショートカット解析
        //============================================================
        internal static class ShortcutFile {

            /// <summary>
            /// Holds the values read from a shortcut; a non-null Error means reading stopped early
            /// and later fields may be null.
            /// </summary>
            internal class Data {
                internal string Arguments;
                internal string Description;
                internal string FullName;
                internal string Hotkey;
                internal string IconLocation;
                internal string TargetPath;
                internal int WindowStyle;
                internal string WorkingDirectory;
                internal string Error;
                //------------------------------------------------------------
                public override string ToString() {
                    // Distinguishes null from empty in the output: null prints as null, empty as
                    // two quote characters.
                    string Str(string s) {
                        return (s == null ? "null" : (s == "" ? "\"\"" : s));
                    }
                    return "{FullName=" + Str(FullName) + ", Error=" + Str(Error) + ", TargetPath=" + Str(TargetPath) + "," +
                        $" Arguments={Str(Arguments)}, Hotkey={Str(Hotkey)}, WindowStyle={WindowStyle}," +
                        " WorkingDirectory=" + Str(WorkingDirectory) + ", Description=" + Str(Description) + "}";
                }
            }
            /// <summary>
            /// s records the current step so an exception message can say which step failed;
            /// FullName starts as the given path and is replaced by the shortcut's own value on
            /// success.
            /// </summary>
            internal static Data Read(string path) {
                string s = null;
                var d = new Data() {
                    FullName = path
                };
                dynamic oShell = null;
                dynamic oShortcut = null;
                try {
                    s = "File.Exists()";
                    // A missing file returns at once with only FullName and Error set.
                    if (!File.Exists(path)) {
                        d.Error = "ショートカットが見つかりません。";
                        return d;
                    }
                    s = "Activator.CreateInstance(WScript.Shell)";
                    // The WScript.Shell COM object is used late-bound through dynamic.
                    oShell = Activator.CreateInstance(Type.GetTypeFromProgID("WScript.Shell"));
                    s = "CreateShortcut()";
                    // CreateShortcut opens the existing .lnk for reading; nothing is written
                    // unless Save is called.
                    oShortcut = oShell.CreateShortcut(path);

                    // An empty target is treated as unreadable and returns before any other field
                    // is copied.
                    if (string.IsNullOrEmpty(oShortcut.TargetPath)) {
                        d.Error = "ショートカットを読み取れません。";
                        return d;
                    }
                    s = "値取得";
                    d.Arguments = oShortcut.Arguments;
                    d.Description = oShortcut.Description;
                    d.FullName = oShortcut.FullName;
                    d.Hotkey = oShortcut.Hotkey;
                    d.IconLocation = oShortcut.IconLocation;
                    d.TargetPath = oShortcut.TargetPath;
                    d.WindowStyle = oShortcut.WindowStyle;
                    d.WorkingDirectory = oShortcut.WorkingDirectory;
                }
                catch (Exception e) {
                    // The error text is the step name plus the exception message, e.g.
                    // "CreateShortcut(): ...".
                    d.Error = s + ": " + e.Message;
                }
                finally {
                    // Both COM objects are released in finally, so the early returns above also
                    // release them.
                    if (oShell != null) {
                        Marshal.ReleaseComObject(oShell);
                    }
                    if (oShortcut != null) {
                        Marshal.ReleaseComObject(oShortcut);
                    }
                }
                return d;
            }
        }

        //============================================================
        // WM_UPDATEUISTATEパラメータ
        //============================================================
        internal enum EUIS : int { Set = 1, Clear = 2, Initialize = 3 }
        /// <summary>
        /// Flag values for the high word of WM_UPDATEUISTATE; they can be combined and are packed
        /// by ChangeUiState next to an EUIS action in the low word.
        /// </summary>
        [Flags]
        internal enum EUISF : int { HideFocus = 1, HideAccel = 2, Active = 4 }
    }
}
