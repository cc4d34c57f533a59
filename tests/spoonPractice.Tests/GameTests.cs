/*
 * Tests SceneGame end to end through Game: each test sends spoon codes over the socket and polls
 * the window's labels, debug list and picture until the expected state appears. Together they
 * cover the start screen, how device reads are cleaned and joined, the four-step cycle C, B, C, A,
 * per-question timeouts, training end by count or by total time with its upload, a refused upload,
 * a lost connection, and close followed by restart.
 */
using System.Reflection;
using System.Text.RegularExpressions;

namespace spoonPractice.Tests;

public class GameTests
{
    // handX、handY 的第 0 步與第 1 步
    const double X0 = 0.58, Y0 = 0.28, X1 = 0.50, Y1 = 0.17;

    [Fact]
    public void StartShowsLimitsQuestionAndSpoonAtStartPose()
    {
        using var game = new Game(5, 30, 3);
        Assert.Equal("5", game.Text("labTotalTimes"));
        // Each check accepts either the full value or one second less, since the countdown may
        // tick before the label is read. The total-time label is written as 3:00 at first but in
        // the form 02:59 after the tick.
        Assert.Matches("^(30|29)$", game.Text("labQueTLimit"));
        Assert.Matches("^(3:00|02:59)$", game.Text("labAllTLimit"));
        Assert.Equal("0", game.Text("labSuccessTimes"));
        Assert.Equal("0", game.Text("labMissing"));
        Assert.Equal("請使用匙羹吃飯。", game.Text("labQuestionName"));
        Assert.Equal("正面方法", game.Text("labWay"));
        Assert.StartsWith("1.", game.Text("labQuestionCommand"));
        Assert.True(game.SpoonAt(X0, Y0));
    }

    [Fact]
    public void DeviceReadsAreCleanedJoinedAndListed()
    {
        using var game = new Game(5, 30, 3);
        // Joins the text of every debug list item with "|", reading the items on the UI thread.
        string Debug() => Game.OnUi(() => string.Join("|", ((ListView)game.Form.Controls.Find("listDebug", true)[0]).Items.Cast<ListViewItem>().Select(i => i.Text)));
        // The test expects "XF" to be listed as "X", and the following "Y" to be appended to it as
        // "XY".
        game.Send("XF");
        Game.WaitUntil(() => Debug().EndsWith(": X"));
        game.Send("Y");
        Game.WaitUntil(() => Debug().EndsWith(": XY"));
    }

    [Fact]
    public void StepCodeShowsNextCommandAndMovesSpoonButRejectedCodeDoesNot()
    {
        using var game = new Game(5, 30, 3);
        game.Send("C");
        Game.WaitUntil(() => game.Text("labQuestionCommand").StartsWith("2."));
        Game.WaitUntil(() => game.SpoonAt(X1, Y1));
        // 第 2 步要 B，但同時有 rejectAnswer 的 A
        game.Send("A");
        game.Send("B");
        // A fixed wait is used here, because the check is that the step does not advance.
        Thread.Sleep(1000);
        Assert.StartsWith("2.", game.Text("labQuestionCommand"));
    }

    [Fact]
    public void FourStepsMakeASpoonful()
    {
        using var game = new Game(5, 30, 3);
        // Each code is paired with the prefix the next command must show. A brings the cycle back
        // to step 1 and counts one success.
        foreach (var (code, next) in new[] { ("C", "2."), ("B", "3."), ("C", "4."), ("A", "1.") })
        {
            game.Send(code);
            Game.WaitUntil(() => game.Text("labQuestionCommand").StartsWith(next));
        }
        Game.WaitUntil(() => game.Text("labSuccessTimes") == "1");
        Game.WaitUntil(() => game.SpoonAt(X0, Y0));
        Assert.Equal("0", game.Text("labMissing"));
    }

    [Fact]
    public void TimeoutCountsAMissAndAsksStepOneAgain()
    {
        // Each question allows 3 seconds, so after moving to step 2 the countdown should run out
        // in a few seconds.
        using var game = new Game(5, 3, 3);
        game.Send("C");
        Game.WaitUntil(() => game.Text("labQuestionCommand").StartsWith("2."));
        var seen = new HashSet<string>();
        Game.WaitUntil(() =>
        {
            seen.Add(game.Text("labQueTLimit"));
            return game.Text("labMissing") == "1";
        });
        // Subset checks that no value outside 3..0 was ever shown, and Contains checks that the
        // countdown was seen while it ticked.
        Assert.Subset(new HashSet<string> { "3", "2", "1", "0" }, seen);
        Assert.Contains("1", seen);
        // Only a few seconds of the 3 minutes have passed, so the total is expected between 02:50
        // and 02:59.
        Assert.Matches("^02:5[0-9]$", game.Text("labAllTLimit"));
        Game.WaitUntil(() => Game.OnUi(() => game.Form.Controls.Find("picMiss", true)[0].Visible));
        Assert.StartsWith("1.", game.Text("labQuestionCommand"));
        Assert.True(game.SpoonAt(X0, Y0));
        Assert.Equal("0", game.Text("labSuccessTimes"));
    }

    [Fact]
    public void CountReachedEndsTrainingUploadsResultAndHides() => EndsTrainingUploadsResultAndHides(1, 1, 3, 1);

    [Fact]
    public void TotalTimeOverEndsTrainingUploadsResultAndHides() => EndsTrainingUploadsResultAndHides(5, 30, 0, 0);

    static void EndsTrainingUploadsResultAndHides(int limitTimes, int limitQueTime, int limitAllQueTime, int miss)
    {
        using var server = new ExerciseServer(true);
        using var game = new Game(limitTimes, limitQueTime, limitAllQueTime);
        // Waits up to 15 seconds for the upload.
        Assert.True(server.Body.Wait(15000));
        // For the count case the expected body has totalQuestion=1, totalSecond=180 and
        // everySecond=1, followed by the path /ews_spoon/application.
        Assert.Matches($"^method=addExercise&userId=u1&totalQuestion={limitTimes}&totalSecond={limitAllQueTime * 60}&everySecond={limitQueTime}&finish=0&miss={miss}&duration=[0-9]+&token=tok /ews_spoon/application$", server.Body.Result);
        // The window is expected to hide only after the "結束" box is dismissed.
        Game.AnswerBox("結束");
        Game.WaitUntil(() => !game.Visible);
    }

    [Fact]
    public void RefusedUploadShowsErrorBoxAndTrainingStillEnds()
    {
        using var server = new ExerciseServer(false);
        using var game = new Game(1, 1, 3);
        // A status of false is expected to show the "發生錯誤" box first, and the end box still
        // follows.
        Game.AnswerBox("發生錯誤");
        Game.AnswerBox("結束");
        Game.WaitUntil(() => !game.Visible);
    }

    [Fact]
    public void LostSpoonShowsDisconnectAndCloses()
    {
        using var game = new Game(5, 30, 3);
        // Closing the spoon end of the socket should raise the "提示" prompt, set disconnect and
        // hide the window.
        game.Unplug();
        Game.AnswerBox("提示");
        Assert.True(game.Form.disconnect);
        Game.WaitUntil(() => !game.Visible);
    }

    [Fact]
    public void CloseHidesAndRestartResets()
    {
        using var game = new Game(5, 30, 3);
        game.Send("C");
        Game.WaitUntil(() => game.SpoonAt(X1, Y1));
        // The test expects Close to hide the window without disposing it, so restart can reuse it.
        Game.OnUi(() => { game.Form.Close(); return 0; });
        Assert.False(game.Visible);
        Assert.False(game.Form.IsDisposed);
        string shown = Game.OnUi(() =>
        {
            // restart runs on the UI thread with new limits. The labels should then read 3, 20,
            // 2:00, 0 and 0.
            game.Form.restart(3, 20, 2, 0);
            return string.Join(",", new[] { "labTotalTimes", "labQueTLimit", "labAllTLimit", "labSuccessTimes", "labMissing" }.Select(game.Text));
        });
        Assert.Equal("3,20,2:00,0,0", shown);
        // 重新開始後、顯示之前，答題線程在隱藏的視窗上空轉
        Thread.Sleep(500);
        Game.OnUi(() => { game.Form.Show(); return 0; });
        Assert.StartsWith("1.", game.Text("labQuestionCommand"));
        Assert.True(game.SpoonAt(X0, Y0));
        // 重新開始後，第 1 步的信息帶出第 2 步的指令
        game.Send("C");
        Game.WaitUntil(() => game.SpoonAt(X1, Y1));
        Assert.StartsWith("2.", game.Text("labQuestionCommand"));
        // 視窗釋放後，三條工作線程都會結束
        Thread.Sleep(500);
        // The window is closed and disposed, and X is sent afterwards. The test then expects all
        // three loops to finish.
        Game.OnUi(() => { game.Form.Close(); game.Form.Dispose(); return 0; });
        game.Send("X");
        // Reads the private Task fields by reflection. A renamed field makes GetField return null,
        // and GetValue then throws.
        var loops = new[] { "bluetoothThread", "timeThread", "answerThread" }.Select(name => (Task)typeof(SceneGame).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(game.Form)).ToArray();
        Game.WaitUntil(() => loops.All(loop => loop.IsCompleted));
    }
}
