/*
 * Collects Win32 constants, structures and P/Invoke signatures from kernel32, user32, shcore,
 * dwmapi, imm32, shlwapi and shell32 for direct use by other library code. Structures use
 * sequential layout, so their fields map in declaration order onto the native layouts. Those
 * holding strings marshal as Unicode to match the wide-character entry points. The declarations
 * hold no state. Callers own any handles they obtain, such as icons or input contexts, and release
 * them with the matching function.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;

namespace Library {
    //----------------------------------------------------------------------------
    // Win32 API 宣言
    //----------------------------------------------------------------------------
    internal static class NativeMethods {

        /// <summary>
        /// S_OK is an HRESULT success value and ERROR_SUCCESS a Win32 error code; both are zero but
        /// belong to different return conventions.
        /// </summary>
        internal const int S_OK = 0;
        internal const int ERROR_SUCCESS = 0;
        /// <summary>
        /// Flags for GetGuiResources; the peak variants are 2 and 4, not consecutive.
        /// </summary>
        internal const uint GR_GDIOBJECTS = 0;
        internal const uint GR_USEROBJECTS = 1;
        internal const uint GR_GDIOBJECTS_PEAK = 2;
        internal const uint GR_USEROBJECTS_PEAK = 4;
        /// <summary>
        /// Passing GWL_EXSTYLE to GetWindowLongPtr reads the extended style, in which the
        /// WS_EX_TOPMOST bit marks an always-on-top window.
        /// </summary>
        internal const int GWL_EXSTYLE = -20;
        internal const int WS_EX_TOPMOST = 0x8;
        /// <summary>
        /// Makes MonitorFromPoint return the closest monitor instead of null when the point lies
        /// off every screen.
        /// </summary>
        internal const uint MONITOR_DEFAULTTONEAREST = 2u;
        internal const int WM_UPDATEUISTATE = 0x128;

        [StructLayout(LayoutKind.Sequential)]
        internal struct RECT {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
            public int Width { get { return Right - Left; } }
            public int Height { get { return Bottom - Top; } }
        }

        [StructLayout(LayoutKind.Sequential)]
        internal struct IMAGE_FILE_HEADER {
            public ushort Machine;
            public ushort NumberOfSections;
            public uint TimeDateStamp;
            public uint PointerToSymbolTable;
            public uint NumberOfSymbols;
            public ushort SizeOfOptionalHeader;
            public ushort Characteristics;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        internal struct SHSTOCKICONINFO {
            public int cbSize;
            public IntPtr hIcon;
            public int iSysImageIndex;
            public int iIcon;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string szPath;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        internal struct SHFILEOPSTRUCT {
            public IntPtr hwnd;
            public FOFunc wFunc;
            public string pFrom;
            public string pTo;
            public FOFlags fFlags;
            public bool fAnyOperationsAborted;
            public IntPtr hNameMappings;
            public string lpszProgressTitle;
        }

        internal enum MDT_DPI { EFFECTIVE = 0, ANGULAR = 1, RAW = 2 }
        [Flags]
        internal enum FOFlags : ushort { FOF_SILENT = 0x4, FOF_NOCONFIRMATION = 0x10, FOF_ALLOWUNDO = 0x40 }
        internal enum FOFunc : uint { FO_DELETE = 3 }
        /// <summary>
        /// Asks AssocQueryString for the handler's executable path, failing rather than returning a
        /// generic handler for unknown types.
        /// </summary>
        internal enum AssocF { Init_IgnoreUnknown = 0x400 }
        internal enum AssocStr { Executable = 2 }
        /// <summary>
        /// Extended frame bounds give the visible window frame without the invisible resize borders
        /// that GetWindowRect includes.
        /// </summary>
        internal enum DWMWA { EXTENDED_FRAME_BOUNDS = 9 }

        [DllImport("kernel32.dll")]
        internal static extern uint GetCurrentProcessId();
        [DllImport("kernel32.dll")]
        internal static extern IntPtr GetCurrentProcess();
        /// <summary>
        /// nSize is the character capacity of lpBuffer; the return value is the number of
        /// characters written, or zero on failure.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
        internal static extern int FormatMessage(uint dwFlags, IntPtr lpSource, uint dwMessageId, uint dwLanguageId, StringBuilder lpBuffer, int nSize, IntPtr Arguments);

        /// <summary>
        /// Returns zero on failure, with the reason available from the last Win32 error.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        internal static extern uint GetGuiResources(IntPtr hProcess, uint uiFlags);
        [DllImport("user32.dll")]
        internal static extern IntPtr MonitorFromPoint(Point pt, uint dwFlags);
        [DllImport("user32.dll")]
        internal static extern bool DestroyIcon(IntPtr hIcon);
        [DllImport("user32.dll", EntryPoint = "GetWindowLongPtrW")]
        internal static extern IntPtr GetWindowLongPtr(IntPtr hWnd, int nIndex);
        [DllImport("user32.dll", EntryPoint = "SendMessageW")]
        internal static extern IntPtr SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);
        [DllImport("user32.dll")]
        internal static extern bool GetWindowRect(IntPtr hWnd, ref RECT lpRect);

        /// <summary>
        /// Returns an HRESULT; the DPI values are valid only when it is S_OK.
        /// </summary>
        [DllImport("shcore.dll")]
        internal static extern int GetDpiForMonitor(IntPtr hmonitor, MDT_DPI dpiType, out int dpiX, out int dpiY);

        /// <summary>
        /// cbAttribute must equal the marshalled size of RECT, 16 bytes.
        /// </summary>
        [DllImport("dwmapi.dll")]
        internal static extern int DwmGetWindowAttribute(IntPtr hwnd, DWMWA dwAttribute, out RECT pvAttribute, int cbAttribute);

        /// <summary>
        /// A context from ImmGetContext must be returned with ImmReleaseContext for the same
        /// window.
        /// </summary>
        [DllImport("imm32.dll")]
        internal static extern IntPtr ImmGetContext(IntPtr hWnd);
        [DllImport("imm32.dll")]
        internal static extern bool ImmGetOpenStatus(IntPtr hIMC);
        [DllImport("imm32.dll")]
        internal static extern bool ImmReleaseContext(IntPtr hWnd, IntPtr hIMC);

        /// <summary>
        /// pcchOut passes in the buffer capacity in characters and comes back with the length
        /// needed or written.
        /// </summary>
        [DllImport("shlwapi.dll", CharSet = CharSet.Unicode)]
        internal static extern int AssocQueryString(AssocF flags, AssocStr str, string pszAssoc, string pszExtra, StringBuilder pszOut, ref uint pcchOut);

        [DllImport("shell32.dll")]
        internal static extern int SHGetStockIconInfo(uint siid, uint uFlags, ref SHSTOCKICONINFO psii);
        /// <summary>
        /// Returns zero on success; a nonzero value is an error code.
        /// </summary>
        [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
        internal static extern int SHFileOperation(ref SHFILEOPSTRUCT lpFileOp);
    }
}
