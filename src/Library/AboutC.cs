/*
 * Builds and shows a version-information dialog from static state that callers fill in beforehand.
 * Prepare records the assembly, the staleness threshold and the OS build; MakeFixed records the
 * title, description, configuration and build time; SetSettings builds the settings-folder text.
 * Show creates FmAbout on its first call, refreshes its texts on every call, then shows it modally
 * or modelessly. Because the constructor reads Title and SetTexts reads Asm and the rest, these
 * setters should run before the first Show. A modeless window closed by the user is only hidden
 * and lives until ReleaseResource disposes it.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using NsFindFile;

namespace Library {
    //----------------------------------------------------------------------------
    // バージョン情報
    //----------------------------------------------------------------------------
    public static class AboutC {
        /// <summary>
        /// When true, SetTexts appends the process's current and peak GDI and USER object counts.
        /// </summary>
        public static bool DevEnv;
        public static string LatestInfoUrl;
        /// <summary>
        /// Run by the help button; when null, SetTexts hides the button.
        /// </summary>
        public static Action OnHelp;
        public static Icon Icon;
        public static FmAbout About { get; private set; }   // 表示するまでは null

        /// <summary>
        /// One settings file listed under the folder line, with whether it was loaded.
        /// </summary>
        public class CStgsFile {
            public string Name;
            public bool Read;
        }

        static Assembly Asm;
        static double DaysLatest;
        static string OsBuild, Title, Description, Configuration, Settings;
        static DateTime Build;

        //============================================================
        // 準備（asm: null は実行中のアセンブリ、daysLatest: ビルドから最新情報の確認を勧めるまでの日数）
        //============================================================
        public static void Prepare(Assembly asm, double daysLatest, string osBuildUbr) {
            // A null asm falls back to the assembly that contains this code.
            Asm = asm ?? Assembly.GetExecutingAssembly();
            DaysLatest = daysLatest;
            OsBuild = osBuildUbr ?? Environment.OSVersion.Version.ToString();
        }

        public static void MakeFixed(string title, string description, string configuration, DateTime build) {
            Title = title;
            Description = description;
            Configuration = configuration;
            Build = build;
        }

        public static void SetSettings(string iniPath, bool read, bool fileDate) {
            // Splits the path into its folder and a single file entry, so "dir\app.ini" gives
            // folder "dir" and file "app.ini".
            SetSettings(Path.GetDirectoryName(iniPath), new[] { new CStgsFile() { Name = Path.GetFileName(iniPath), Read = read } }, fileDate);
        }

        public static void SetSettings(string dir, CStgsFile[] files, bool fileDate) {
            // Each call replaces the previous text. Concatenating null leaves no prefix when
            // fileDate is false. Each file adds a line indented by an ideographic space; an empty
            // array leaves only the folder line.
            Settings = (fileDate ? "日時設定の" : null) + "設定フォルダ：" + dir;
            foreach (var f in files) {
                Settings += "\r\n\u3000" + f.Name + (f.Read ? "（読み込み済み）" : "（未読み込み）");
            }
        }

        public static void Show(IWin32Window owner, bool modal) {
            // The form is built once and reused, so SetTexts runs on every call to pick up changed
            // state.
            if (About == null) {
                About = new FmAbout();
            }
            About.SetTexts();
            if (modal) {
                About.ShowDialog(owner);
            }
            else {
                // Shows only when hidden, so a repeat call just brings the existing window
                // forward.
                if (!About.Visible) About.Show(owner);
                About.Activate();
            }
        }

        public static void ReleaseResource() {
            About?.Dispose();
            // Cleared so the next Show builds a fresh form.
            About = null;
        }

        //============================================================
        // バージョン情報のフォーム
        //============================================================
        public class FmAbout : Form {
            public LinkLabel LlInfoLatest = new LinkLabel();
            internal Label LaTitle = new Label(), LaInfo = new Label();
            internal PictureBox PbIcon = new PictureBox();
            internal Button BtHelp = new Button(), BtOk = new Button();

            internal FmAbout() {
                FormBorderStyle = FormBorderStyle.FixedDialog;
                MinimizeBox = MaximizeBox = false;
                ShowInTaskbar = false;
                StartPosition = FormStartPosition.CenterScreen;
                // Title is read only here, so a later MakeFixed does not change the caption or
                // heading of an existing form.
                Text = Title + " のバージョン情報";
                PbIcon.SetBounds(12, 12, 32, 32);
                PbIcon.SizeMode = PictureBoxSizeMode.StretchImage;
                LaTitle.Font = new Font(Font.FontFamily, Font.Size * 1.5f, FontStyle.Bold);
                LaTitle.Text = Title;
                LaTitle.AutoSize = LaInfo.AutoSize = LlInfoLatest.AutoSize = true;
                LaTitle.Location = new Point(56, 12);
                LaInfo.Location = new Point(56, 48);
                LlInfoLatest.LinkClicked += (s, e) => UfFindFile.NewInfoWeb();
                BtHelp.Text = "ヘルプ(&H)";
                BtHelp.Click += (s, e) => OnHelp?.Invoke();
                BtOk.Text = "OK";
                BtOk.Click += (s, e) => Close();
                // Enter and Esc both act as OK.
                AcceptButton = CancelButton = BtOk;
                Controls.AddRange(new Control[] { PbIcon, LaTitle, LaInfo, LlInfoLatest, BtHelp, BtOk });
                // モードレスでは閉じずに隠す（ReleaseResource で破棄）
                FormClosing += (s, e) => {
                    // Only a user close of a modeless form becomes a hide; modal dialogs and
                    // closes for other reasons, such as application exit, go ahead.
                    if (!Modal && e.CloseReason == CloseReason.UserClosing) {
                        e.Cancel = true;
                        Hide();
                    }
                };
            }

            internal void SetTexts() {
                if (AboutC.Icon != null) Icon = AboutC.Icon;
                // Frees the previous bitmap before replacing it, so repeated Show calls do not
                // pile up images.
                PbIcon.Image?.Dispose();
                PbIcon.Image = AboutC.Icon?.ToBitmap();
                LaInfo.Text = Description + "\r\n\r\n"
                    + "バージョン " + Asm.GetName().Version + "（" + Configuration + "）\r\n"
                    + "ビルド日時 " + Build.ToString("yyyy/MM/dd HH:mm") + "\r\n"
                    + "OS ビルド " + OsBuild + "\r\n"
                    + "署名 " + Util.FileSignature(Asm.Location) + "\r\n\r\n"
                    + Settings;
                if (DevEnv) {
                    var gr = new uint[4];
                    Util.GetGuiResourcesCount(ref gr);
                    LaInfo.Text += string.Format("\r\n\r\nGDI {0}（最大 {2}）、USER {1}（最大 {3}）", gr[0], gr[1], gr[2], gr[3]);
                }
                // Adds a note when the build is older than DaysLatest days; with 90 and a build
                // 100 days old, the header carries the 90-day note.
                var hdr = "最新情報" + ((DateTime.Now - Build).TotalDays > DaysLatest ? "（ビルドから " + DaysLatest + " 日以上経過）" : null) + "：";
                LlInfoLatest.Text = hdr + LatestInfoUrl;
                // Only the URL after the header is clickable; a null URL gives a zero-length link.
                LlInfoLatest.LinkArea = new LinkArea(hdr.Length, (LatestInfoUrl ?? "").Length);
                LlInfoLatest.Location = new Point(56, LaInfo.Top + LaInfo.PreferredHeight + 12);
                // The width is the widest label plus its 56 px offset and a 12 px margin, but at
                // least 360; a 400 px info text gives 468.
                int w = Math.Max(360, Math.Max(LaTitle.PreferredWidth, Math.Max(LaInfo.PreferredWidth, LlInfoLatest.PreferredWidth)) + 56 + 12);
                int y = LlInfoLatest.Top + LlInfoLatest.PreferredHeight + 16;
                BtHelp.Visible = OnHelp != null;
                BtHelp.SetBounds(12, y, 88, 26);
                // Right-aligns OK with a 12 px margin, and the client height fits the 26 px
                // buttons plus 12 px.
                BtOk.SetBounds(w - 12 - 88, y, 88, 26);
                ClientSize = new Size(w, y + 26 + 12);
                ActiveControl = BtOk;
            }
        }
    }
}
