/*
 * Defines the small enumerations shared for attribute matching, execute keys, size units,
 * file-date targets and help destinations; the execute keys and size units depend on member order,
 * as their own comments state.
 */
namespace NsFindFile {
  // 属性での検索：Off 指定なし、Or いずれかが合致、And すべてが合致
  internal enum EFindAttr { Off = 0, Or, And }

  // 実行キー（順序は saExe の添字）。None は実行なし。
  internal enum EExecute { Open, Folder, Delete, ShellMenu, SetDate, CopyPath, CopyLine, ExeA, ExeB, ExeC, None }

  // ファイル・サイズの単位（cmFileSize の順）
  internal enum ESizeUnit { Byte, KB, MB, GB, TB }

  // ファイル日時設定の対象。(FileDateMode)(-1) は「なし」
  internal enum FileDateMode { Single = 0, AllFile, AllDir, CmdLine, CmdLineFiles, CmdLineBoth }

  // ヘルプ（PDF）の名前付き移動先
  internal enum EHelp {
    Top, File, Dir, Update, Error, Settings, Regex, About, FdTarget,
    UfFileDateSimple, UfFileDateDetail, UfFileDateCopy, UfFileDateExif, UfFileDateFName,
    UfFileDateOffset, UfFileDateFolder, UfFileDateNote
  }
}
