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
        string Debug() => Game.OnUi(() => string.Join("|", ((ListView)game.Form.Controls.Find("listDebug", true)[0]).Items.Cast<ListViewItem>().Select(i => i.Text)));
        game.Send("XF");
        Game.WaitUntil(() => Debug().EndsWith(": X"));
        game.Send("Y");
        Game.WaitUntil(() => Debug().EndsWith(": XY"));
    }
}
