/*
 * Shows the shell's own context menu for one file-system path at a screen point and runs the
 * chosen command. PopupMenu parses the path into a shell item, binds it to its UI handler, fills a
 * temporary popup menu, tracks it synchronously and passes the chosen identifier back to the
 * handler. The result separates a failing step, a dismissed menu and a command the handler
 * accepted. Once the shell item exists, the menu handle and COM objects are released on every exit
 * path.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace Library {
    //----------------------------------------------------------------------------
    // エクスプローラのコンテキストメニュー（シェルの IContextMenu）を表示する
    //----------------------------------------------------------------------------
    internal static class ShellContextMenu {
        /// <summary>
        /// Error covers any failing call, Cancel a menu dismissed without choosing, and Invoked an
        /// InvokeCommand that returned S_OK.
        /// </summary>
        internal enum EResult { Error, Cancel, Invoked }

        [ComImport, Guid("43826d1e-e718-42ee-bc55-a1e261c37bfe"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        private interface IShellItem {
            [PreserveSig]
            int BindToHandler(IntPtr pbc, [MarshalAs(UnmanagedType.LPStruct)] Guid bhid, [MarshalAs(UnmanagedType.LPStruct)] Guid riid,
                [MarshalAs(UnmanagedType.Interface)] out IContextMenu ppv);
        }

        [ComImport, Guid("000214e4-0000-0000-c000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        private interface IContextMenu {
            [PreserveSig]
            int QueryContextMenu(IntPtr hmenu, uint indexMenu, uint idCmdFirst, uint idCmdLast, uint uFlags);
            [PreserveSig]
            int InvokeCommand(ref CMINVOKECOMMANDINFO pici);
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct CMINVOKECOMMANDINFO {
            public int cbSize;
            public uint fMask;
            public IntPtr hwnd;
            public IntPtr lpVerb;
            public IntPtr lpParameters;
            public IntPtr lpDirectory;
            public int nShow;
            public uint dwHotKey;
            public IntPtr hIcon;
        }

        [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
        private static extern int SHCreateItemFromParsingName(string pszPath, IntPtr pbc, [MarshalAs(UnmanagedType.LPStruct)] Guid riid,
            [MarshalAs(UnmanagedType.Interface)] out IShellItem ppv);
        [DllImport("user32.dll")]
        private static extern IntPtr CreatePopupMenu();
        [DllImport("user32.dll")]
        private static extern bool DestroyMenu(IntPtr hMenu);
        [DllImport("user32.dll")]
        private static extern int TrackPopupMenuEx(IntPtr hMenu, uint uFlags, int x, int y, IntPtr hwnd, IntPtr lptpm);

        /// <summary>
        /// Asks the item for its UI-object handler, here requested as IContextMenu.
        /// </summary>
        private static readonly Guid BHID_SFUIObject = new Guid("3981e225-f559-11d3-8e3a-00c04f6837d5");
        /// <summary>
        /// Identifiers start at 1 so that zero from TrackPopupMenuEx can mean no choice;
        /// TPM_RETURNCMD returns the chosen identifier instead of posting WM_COMMAND.
        /// </summary>
        private const uint CmdFirst = 1, CmdLast = 0x7FFF, TPM_RETURNCMD = 0x100;

        internal static EResult PopupMenu(string path, IntPtr hwnd, Point screenPt) {
            if (SHCreateItemFromParsingName(path, IntPtr.Zero, typeof(IShellItem).GUID, out IShellItem item) != NativeMethods.S_OK || item == null) {
                return EResult.Error;
            }
            IContextMenu menu = null;
            IntPtr hMenu = IntPtr.Zero;
            try {
                if (item.BindToHandler(IntPtr.Zero, BHID_SFUIObject, typeof(IContextMenu).GUID, out menu) != NativeMethods.S_OK) {
                    return EResult.Error;
                }
                hMenu = CreatePopupMenu();
                // A negative HRESULT means failure; on success the code carries the number of
                // items added.
                if (menu.QueryContextMenu(hMenu, 0, CmdFirst, CmdLast, 0) < 0) {
                    return EResult.Error;
                }
                // Blocks until the menu closes; zero covers both dismissal and failure.
                int cmd = TrackPopupMenuEx(hMenu, TPM_RETURNCMD, screenPt.X, screenPt.Y, hwnd, IntPtr.Zero);
                if (cmd == 0) {
                    return EResult.Cancel;
                }
                var ici = new CMINVOKECOMMANDINFO() {
                    cbSize = Marshal.SizeOf(typeof(CMINVOKECOMMANDINFO)), hwnd = hwnd, lpVerb = (IntPtr)(cmd - CmdFirst), nShow = 1 // SW_SHOWNORMAL
                };
                return menu.InvokeCommand(ref ici) == NativeMethods.S_OK ? EResult.Invoked : EResult.Error;
            }
            finally {
                if (hMenu != IntPtr.Zero) {
                    DestroyMenu(hMenu);
                }
                if (menu != null) {
                    Marshal.ReleaseComObject(menu);
                }
                Marshal.ReleaseComObject(item);
            }
        }
    }
}
