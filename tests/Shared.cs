/*
 * Shared sets up and tears down state for every test class in the Forms collection. Home points
 * HOME and the app-data folder at a temporary folder. Reset disposes the static forms and clears
 * the static references and flags, so the next test starts as after a fresh launch.
 */
using System;
using System.IO;
using Library;
using NsFindFile;
using Xunit;

// フォームと設定は静的に共有されるため、全クラスを一つのコレクションで順に実行し、
// 各テストの終わりに Program.Main の後始末と同じく片付ける（次のテストは新しい起動と同じ状態になる）。
[CollectionDefinition("Forms")] public class FormsCollection { }

static class Shared {
    // HOME を一時フォルダに。Mono は最初の HOME を保持するため、AppData（FindFile.sAppData）も直接向ける。
    internal static void Home(string dir) {
        Environment.SetEnvironmentVariable("HOME", dir);
        FindFile.sAppData = Path.Combine(dir, ".config", "FindFile");
        // Clearing the path makes the date-setting window take its ini location from the new
        // sAppData.
        UfFileDate.Param.PathIni = null;                // 日時設定の ini は次の表示で sAppData から読む
    }
    internal static void Reset() {
        UfFileDateTarget.This?.Dispose(); UfFileDateTarget.This = null;
        if (UfFileDate.This != null) {
            // A visible window is closed first so its closing handlers run before it is disposed.
            if (UfFileDate.This.Visible) UfFileDate.This.Close();
            UfFileDate.This.Dispose(); UfFileDate.This = null;
        }
        AboutC.ReleaseResource();
        MsgBoxA.ClearResource();
        // These static references are cleared so no later test reaches a disposed form.
        FindFile.oUfFindFile = null; Find.oUfFindFile = null; UfFileDate.oFindFile = null; UfFileDateTarget.oFindFile = null;
        Find.oUfStatus = null;
        FindFile.bRestart = false; FindFile.eRetCode = FindFile.RetCode.Success;
        UfFileDate.Param.PathIni = null;
        Environment.CurrentDirectory = Path.GetTempPath();  // 消える一時フォルダに残さない
    }
}
