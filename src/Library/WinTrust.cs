/*
 * Checks a file's embedded Authenticode signature with WinVerifyTrust using the generic verify
 * action, no UI, no revocation check and cached-only URL retrieval. VerifyEmbeddedSignature copies
 * a file-info structure into unmanaged memory, points the trust data at it, and returns the raw
 * result code. Only success and no-signature are named; other codes come back as unnamed values.
 * The unmanaged copy is freed once the call returns or throws.
 */
using System;
using System.Runtime.InteropServices;

namespace Library {
    //----------------------------------------------------------------------------
    // WinVerifyTrust の結果
    //----------------------------------------------------------------------------
    internal enum WinVerifyTrustResult : uint {
        Success = 0,
        FileNotSigned = 0x800B0100,   // TRUST_E_NOSIGNATURE
    }

    //----------------------------------------------------------------------------
    // ファイルの埋め込み署名の検証（wintrust.dll）
    //----------------------------------------------------------------------------
    internal static class WinTrust {

        static readonly Guid WINTRUST_ACTION_GENERIC_VERIFY_V2 = new Guid("00AAC56B-CD44-11d0-8CC2-00C04FC295EE");

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        class WINTRUST_FILE_INFO {
            public uint cbStruct = (uint)Marshal.SizeOf(typeof(WINTRUST_FILE_INFO));
            public string pcwszFilePath;
            public IntPtr hFile;
            public IntPtr pgKnownSubject;
        }

        [StructLayout(LayoutKind.Sequential)]
        class WINTRUST_DATA {
            public uint cbStruct = (uint)Marshal.SizeOf(typeof(WINTRUST_DATA));
            public IntPtr pPolicyCallbackData;
            public IntPtr pSIPClientData;
            public uint dwUIChoice = 2;             // WTD_UI_NONE
            public uint fdwRevocationChecks = 0;    // WTD_REVOKE_NONE
            public uint dwUnionChoice = 1;          // WTD_CHOICE_FILE
            public IntPtr pFile;
            public uint dwStateAction = 0;          // WTD_STATEACTION_IGNORE
            public IntPtr hWVTStateData;
            public IntPtr pwszURLReference;
            public uint dwProvFlags = 0x1000;       // WTD_CACHE_ONLY_URL_RETRIEVAL
            public uint dwUIContext = 0;
        }

        [DllImport("wintrust.dll")]
        static extern WinVerifyTrustResult WinVerifyTrust(IntPtr hwnd, ref Guid pgActionID, WINTRUST_DATA pWVTData);

        internal static WinVerifyTrustResult VerifyEmbeddedSignature(string path) {
            var file = new WINTRUST_FILE_INFO() { pcwszFilePath = path };
            // pFile points at unmanaged memory that receives the marshalled file info, including a
            // copy of its path string.
            var data = new WINTRUST_DATA() { pFile = Marshal.AllocCoTaskMem(Marshal.SizeOf(file)) };
            try {
                Marshal.StructureToPtr(file, data.pFile, false);
                Guid action = WINTRUST_ACTION_GENERIC_VERIFY_V2;
                // A window handle of -1 tells WinVerifyTrust to show no UI.
                return WinVerifyTrust(new IntPtr(-1), ref action, data);
            }
            finally {
                // Frees the path string copied by StructureToPtr before freeing the block itself.
                Marshal.DestroyStructure(data.pFile, typeof(WINTRUST_FILE_INFO));
                Marshal.FreeCoTaskMem(data.pFile);
            }
        }
    }
}
