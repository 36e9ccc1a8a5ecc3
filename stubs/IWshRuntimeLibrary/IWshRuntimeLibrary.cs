// A stand-in for Interop.IWshRuntimeLibrary (the Windows Script Host Object Model interop assembly),
// for FindFile under Mono on Linux. It has only the members FindFile names: IWshShell_Class.CreateShortcut
// and IWshShortcut_Class.TargetPath, the latter read from the LocalBasePath of the .lnk file's LinkInfo.
using System;
using System.IO;
using System.Text;

namespace IWshRuntimeLibrary {
    public class IWshShell_Class {
        public virtual object CreateShortcut(string PathLink) {
            return new IWshShortcut_Class(PathLink);
        }
    }

    public class IWshShortcut_Class {
        public virtual string TargetPath { get; }

        internal IWshShortcut_Class(string path) {
            byte[] b = File.ReadAllBytes(path);
            uint flags = BitConverter.ToUInt32(b, 0x14);
            int pos = 0x4C;
            if ((flags & 0x1) != 0) {           // HasLinkTargetIDList
                pos += 2 + BitConverter.ToUInt16(b, pos);
            }
            if ((flags & 0x2) == 0 || (BitConverter.ToUInt32(b, pos + 8) & 0x1) == 0) {
                TargetPath = "";                // LinkInfo / VolumeIDAndLocalBasePath なし
                return;
            }
            int headerSize = BitConverter.ToInt32(b, pos + 4);
            int offUnicode = headerSize >= 0x24 ? BitConverter.ToInt32(b, pos + 0x1C) : 0;
            if (offUnicode != 0) {
                int start = pos + offUnicode, end = start;
                while (b[end] != 0 || b[end + 1] != 0) {
                    end += 2;
                }
                TargetPath = Encoding.Unicode.GetString(b, start, end - start);
            }
            else {
                int start = pos + BitConverter.ToInt32(b, pos + 0x10), end = Array.IndexOf(b, (byte)0, start);
                TargetPath = Encoding.Default.GetString(b, start, end - start);
            }
        }
    }
}
