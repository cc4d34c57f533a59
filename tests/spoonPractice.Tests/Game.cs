/*
 * Runs SceneGame from tests through one hidden STA thread with a message loop, and every access to
 * the window is marshalled there through Invoke. Each Game starts a loopback listener on the
 * configured port, connects the shared client to it, and keeps the accepted socket as the spoon
 * end. It then builds and shows the window on the UI thread. Send and Unplug act on that socket,
 * and the query helpers read label text, visibility or pixels from the window. ExerciseServer
 * answers one HTTP request on an ephemeral port, points Common.apiUrl at it and exposes the
 * request body and path as a task. Parallel runs are disabled because the client field, apiUrl and
 * the port are process-wide.
 */
using System.Configuration;
using System.Net;
using System.Net.Sockets;
using System.Text;
using InTheHand.Net;
using InTheHand.Net.Bluetooth;
using InTheHand.Net.Sockets;
using spoonPractice;
using static spoonPractice.BlueToothDataModel;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace spoonPractice.Tests;

/// <summary>
/// 一局遊戲：匙羹由本機 TCP 扮演，視窗在共用的介面線程上開啟，連接方式與 Program 相同。
/// </summary>
sealed class Game : IDisposable
{
    /// <summary>
    /// This is created once per process when Game is first used. If StartUi throws here, every
    /// later use of Game fails with a TypeInitializationException.
    /// </summary>
    static readonly Control invoker = StartUi();

    /// <summary>
    /// 共用的介面線程（STA，有訊息迴圈）
    /// </summary>
    static Control StartUi()
    {
        Control control = null;
        Exception failed = null;
        var ready = new ManualResetEvent(false);
        var ui = new Thread(() =>
        {
            try
            {
                control = new Control();
                // Reading Handle creates the window handle on this thread. Invoke needs that
                // handle to marshal calls back to this thread.
                _ = control.Handle;
            }
            catch (Exception e)
            {
                // 機器忙時 Mono 偶爾連不上 X 顯示（Could not open display）：測試即時失敗，由 tests/run 重跑
                failed = e;
            }
            // The event is set on both success and failure, so WaitOne below never hangs.
            ready.Set();
            // Application.Run without a form keeps pumping messages for the process's lifetime.
            // IsBackground lets the test host exit anyway.
            if (failed == null)
                Application.Run();
        }) { IsBackground = true };
        ui.SetApartmentState(ApartmentState.STA);
        ui.Start();
        ready.WaitOne();
        if (failed != null)
            throw new InvalidOperationException("介面線程未能啟動", failed);
        return control;
    }

    public readonly SceneGame Form;
    readonly Socket spoon;

    public Game(int limitTimes, int limitQueTime, int limitAllQueTime)
    {
        // The listener must already be listening when Connect runs, because Connect opens its TCP
        // connection at once. AcceptSocket then returns the other end.
        var listener = new TcpListener(IPAddress.Loopback, int.Parse(ConfigurationManager.AppSettings["spoonPort"]));
        listener.Start();
        Bluetooth.client = new BluetoothClient();
        Bluetooth.client.Connect(BluetoothAddress.Parse("00:11:22:33:44:55"), BluetoothService.SerialPort);
        spoon = listener.AcceptSocket();
        // Stopping the listener after one accept frees the port for the next Game, while the
        // accepted socket stays open.
        listener.Stop();
        // The fourth argument 0 and the strings "tok" and "u1" reappear as token=tok and userId=u1
        // in the upload that GameTests expects.
        Form = OnUi(() => new SceneGame(limitTimes, limitQueTime, limitAllQueTime, 0, "tok", "u1"));
        // Show is used rather than ShowDialog, so the UI loop stays free to serve later Invoke
        // calls. The 0 only satisfies OnUi's return type.
        OnUi(() => { Form.Show(); return 0; });
    }

    /// <summary>
    /// Invoke blocks until the delegate has run on the UI thread, then returns its boxed result.
    /// Exceptions thrown by the delegate reach the caller.
    /// </summary>
    public static T OnUi<T>(Func<T> f) => (T)invoker.Invoke(f);

    /// <summary>
    /// Find searches nested controls too. Indexing [0] throws if no control has that name.
    /// </summary>
    public string Text(string name) => OnUi(() => Form.Controls.Find(name, true)[0].Text);

    /// <summary>
    /// A CRLF is appended, so Send("C") writes the bytes C, CR and LF.
    /// </summary>
    public void Send(string code) => spoon.Send(Encoding.UTF8.GetBytes(code + "\r\n"));

    public void Unplug() => spoon.Close();

    /// <summary>
    /// 匙羹是否畫在第 k 步的位置（picMovie 500x500，匙羹 66x165 左上角在 handX、handY）
    /// </summary>
    public bool SpoonAt(double x, double y) => OnUi(() =>
    {
        var img = (Bitmap)((PictureBox)Form.Controls.Find("picMovie", true)[0]).Image;
        // For example, X0 and Y0 (0.58, 0.28) give left 290 and top 140. The two probes are then
        // (293,143) and (350,268), near opposite corners inside the 66x165 spoon box.
        int left = (int)(500 * x), top = (int)(500 * y);
        return img.GetPixel(left + 3, top + 3).A != 0 && img.GetPixel(left + 60, top + 128).A != 0;
    });

    public bool Visible => OnUi(() => Form.Visible);

    /// <summary>
    /// Polls every 50 ms. Once the deadline passes with done still false, the Assert fails with
    /// "timed out".
    /// </summary>
    public static void WaitUntil(Func<bool> done, int seconds = 15)
    {
        var end = DateTime.Now.AddSeconds(seconds);
        while (!done())
        {
            Assert.True(DateTime.Now < end, "timed out");
            Thread.Sleep(50);
        }
    }

    /// <summary>
    /// 等待標題為 caption 的訊息框，按下確定
    /// </summary>
    public static void AnswerBox(string caption)
    {
        Form box = null;
        // The open-forms collection is copied with ToArray before searching, because boxes open
        // and close on other threads meanwhile. A match needs both the caption and visibility.
        WaitUntil(() => (box = Application.OpenForms.Cast<Form>().ToArray().FirstOrDefault(f => f.Text == caption && f.Visible)) != null);
        // Setting DialogResult on a modal form closes it. The call goes through the box's own
        // Invoke so it runs on the thread that shows the box.
        box.Invoke(new MethodInvoker(() => box.DialogResult = DialogResult.OK));
    }

    public void Dispose()
    {
        OnUi(() => { Form.Close(); return 0; });
        spoon.Close();
    }
}

/// <summary>
/// 扮演運動伺服器：在自己的線程上收下一次上傳，回答 status
/// </summary>
sealed class ExerciseServer : IDisposable
{
    /// <summary>
    /// Port 0 lets the OS choose a free port, which is read back when building apiUrl.
    /// </summary>
    readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
    /// <summary>
    /// Completed by the server thread, so a test can wait on Body with a timeout.
    /// </summary>
    readonly TaskCompletionSource<string> body = new TaskCompletionSource<string>();
    public Task<string> Body => body.Task;

    public ExerciseServer(bool status)
    {
        listener.Start();
        // Every later request built from apiUrl goes to this listener, so the server must exist
        // before the Game whose upload it should catch.
        Common.apiUrl = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/";
        new Thread(() =>
        {
            using var client = listener.AcceptTcpClient();
            var stream = client.GetStream();
            var reader = new StreamReader(stream, Encoding.UTF8);
            // The request line has the form "METHOD path version", so index 1 is the path.
            string path = reader.ReadLine().Split(' ')[1];
            int length = 0;
            // Headers are read up to the blank line. The 15 skipped characters are
            // "Content-Length:", and a missing header leaves length 0.
            for (string line; (line = reader.ReadLine()) != "";)
                if (line.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
                    length = int.Parse(line.Substring(15).Trim());
            var chars = new char[length];
            // Read may return fewer characters than asked for, so the loop keeps reading until
            // length characters have arrived.
            for (int read = 0; read < length;)
                read += reader.Read(chars, read, length - read);
            // 16 and 17 are the lengths of {"status": true} and {"status": false}.
            byte[] reply = Encoding.UTF8.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: application/json\r\nConnection: close\r\nContent-Length: " + (status ? 16 : 17) + "\r\n\r\n" + (status ? "{\"status\": true}" : "{\"status\": false}"));
            stream.Write(reply, 0, reply.Length);
            // The result is the body, a space, then the path, which is the shape the tests' regex
            // expects.
            body.SetResult(new string(chars) + " " + path);
        }) { IsBackground = true }.Start();
    }

    public void Dispose() => listener.Stop();
}
