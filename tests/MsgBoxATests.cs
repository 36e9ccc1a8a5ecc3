/*
 * Tests for the MsgBoxA message and input boxes, the AboutC window and NumericUpDownB. The boxes
 * are modal, so each box test first arms a timer through Answer and then makes the blocking MBox
 * or InputText call. While the box's message loop runs, the timer finds the box through
 * MsgBoxA.LastBox and runs the scripted steps, such as reading button captions, typing or
 * clicking. After every test, Dispose calls Shared.Reset so that static forms from one test do not
 * carry into the next.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Library;
using Xunit;

[Collection("Forms")]
public class MsgBoxATests : IDisposable {
    /// <summary>
    /// xUnit creates a new instance for each test, so this runs once after every test in the class.
    /// </summary>
    public void Dispose() => Shared.Reset();

    // 表示中のボックス（MsgBoxA.LastBox）に対して steps を順に実行する
    static void Answer(params Action<MsgBoxA.MBForm>[] steps) {
        // n is the index of the next step to run; it is shared by every tick of this timer.
        int n = 0;
        var tm = new System.Windows.Forms.Timer { Interval = 50 };
        tm.Tick += (s, e) => {
            var mb = MsgBoxA.LastBox;
            // Ticks are skipped until a box is showing. Each step runs on its own tick, so a step
            // that leaves the box open is followed by the next step on the same box.
            if (mb == null || mb.IsDisposed || !mb.Visible) return;
            // The timer is disposed just before the last step so that no later tick indexes past
            // the end. With two steps, the tick where n is 1 disposes the timer and then runs
            // steps[1].
            if (n == steps.Length - 1) tm.Dispose();
            steps[n++](mb);
        };
        // The timer only ticks once a message loop runs, which here is the modal loop inside the
        // following MBox or InputText call.
        tm.Start();
    }
    /// <summary>
    /// Buttons are indexed by their position in the form's Controls collection.
    /// </summary>
    static Button[] Bts(Form f) => f.Controls.OfType<Button>().ToArray();

    [Fact]
    public void YesNoAnswersTheButtonPressed() {
        string[] caps = null;
        // Clicking the second button of a YesNo box is expected to return No.
        Answer(mb => { caps = Bts(mb).Select(b => b.Text).ToArray(); Bts(mb)[1].PerformClick(); });
        var res = MsgBoxA.MBox(null, "再起動しますか。", MsgBoxA.MBBtns.YesNo);
        Assert.Equal(DialogResult.No, res);
        Assert.Equal(new[] { "はい(&Y)", "いいえ(&N)" }, caps);
    }

    [Fact]
    public void CustomWithoutResSAnswersOkYesCancel() {
        var ress = new DialogResult[3];
        for (int i = 0; i < 3; i++) {
            // k is a copy so each closure clicks its own index; one Answer is armed per MBox call.
            int k = i;
            Answer(mb => Bts(mb)[k].PerformClick());
            ress[i] = MsgBoxA.MBox(new MsgBoxA.MBData {
                Msg = "読み取り専用を解除して設定しますか？", Title = "日時設定", Btns = MsgBoxA.MBBtns.Custom,
                BtnsS = new[] { "解除する", "解除し戻す", "キャンセル" } });
        }
        // A Custom box with no result list maps its three buttons, by position, to OK, Yes and
        // Cancel.
        Assert.Equal(new[] { DialogResult.OK, DialogResult.Yes, DialogResult.Cancel }, ress);
    }

    [Fact]
    public void InputTextKeepsOpenWhileInvalid() {
        bool stayed = false;
        string sts = null;
        // The first step enters 9, which the validator rejects. The box must then stay open so the
        // second step can read its status text and enter a valid value.
        Answer(mb => { mb.tbMsg.Text = "9"; Bts(mb)[0].PerformClick(); },
               mb => { stayed = mb.Visible; sts = mb.MBS; mb.tbMsg.Text = "2"; Bts(mb)[0].PerformClick(); });
        bool ok = MsgBoxA.InputText(null, "設定する日時の番号を入力します。", "1", (s, mb) => {
            var b = int.Parse(s) <= 3;
            // The validator sets the status text and InValid itself; returning false keeps the box
            // open.
            mb.MBS = !b ? "無効な番号です。" : null;
            mb.InValid = !b;
            return b;
        }, out string res);
        Assert.True(stayed);
        Assert.Equal("無効な番号です。", sts);
        Assert.True(ok);
        Assert.Equal("2", res);
    }

    [Fact]
    public void BoxFromWorkerThreadShowsOnOwnersThread() {
        using (var owner = new Form()) {
            owner.Show();
            bool onOwner = false;
            // InvokeRequired is false inside the step only if the box was created on the thread
            // that owns owner, where the timer ticks.
            Answer(mb => { onOwner = !mb.InvokeRequired; Bts(mb)[2].PerformClick(); });
            var res = DialogResult.None;
            var th = new Thread(() => res = MsgBoxA.MBox(owner, "検索を中止しますか？", MsgBoxA.MBBtns.YesNoCancel));
            th.Start();
            // The test thread keeps pumping messages while the worker blocks, so the box
            // marshalled to this thread can show and the timer can tick.
            while (th.IsAlive) { Application.DoEvents(); Thread.Sleep(10); }
            Assert.True(onOwner);
            Assert.Equal(DialogResult.Cancel, res);
        }
    }

    [Fact]
    public void NumericUpDownBTextBoxFollowsItsParentAndDisposedOnesAreLeft() {
        var p = new Panel();
        var n = new NumericUpDownB();
        p.Controls.Add(n);
        // Once the control is placed in a parent, the numeric text box is expected to share that
        // parent and to lose it when the control is removed.
        n.SetTbNumeric(true);
        Assert.Same(p, n.TbNumeric.Parent);
        p.Controls.Remove(n);
        Assert.Null(n.TbNumeric.Parent);
        n.SetTbNumeric(false);
        n.Dispose();
        // SetTbNumericAll does not recreate the text box of a disposed control, so TbNumeric stays
        // null.
        NumericUpDownB.SetTbNumericAll(true);
        Assert.Null(n.TbNumeric);
        p.Dispose();
    }

    [Fact]
    public void AboutShowsGivenTexts() {
        bool help = false;
        AboutC.LatestInfoUrl = "https://www.example.com/findfile/#New";
        // Prepare, OnHelp, MakeFixed and SetSettings are all called before Show. Each CStgsFile's
        // Read flag decides whether LaInfo marks it as read or not read.
        AboutC.Prepare(null, 60d, "19045.1234");
        AboutC.OnHelp = () => help = true;
        AboutC.MakeFixed("ファイル・フォルダ検索と日時設定", "ファイル・フォルダを検索します。", "Release", DateTime.Now);
        AboutC.SetSettings("/tmp/ini", new[] {
            new AboutC.CStgsFile() { Name = "FindFile.ini", Read = true },
            new AboutC.CStgsFile() { Name = "FindFileDate.ini", Read = false } }, false);
        AboutC.Show(null, false);
        var ab = AboutC.About;
        try {
            Assert.True(ab.Visible);
            Assert.Contains("ファイル・フォルダ検索と日時設定", ab.Text);
            Assert.Contains("OS ビルド 19045.1234", ab.LaInfo.Text);
            Assert.Contains("FindFile.ini（読み込み済み）", ab.LaInfo.Text);
            Assert.Contains("FindFileDate.ini（未読み込み）", ab.LaInfo.Text);
            Assert.EndsWith(AboutC.LatestInfoUrl, ab.LlInfoLatest.Text);
            ab.BtHelp.PerformClick();
            Assert.True(help);
            ab.BtOk.PerformClick();
            Assert.False(ab.Visible);
            Assert.Same(ab, AboutC.About);   // 閉じても再表示用に残る
        }
        finally {
            // This runs in finally so a failed assert still releases the window before the next
            // test. After the release, About is null.
            AboutC.ReleaseResource();
        }
        Assert.Null(AboutC.About);
    }
}
