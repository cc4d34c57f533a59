/*
 * Connects a new client to the Bluetooth address in args[6] over the serial-port service and
 * stores it in the shared static field. It then shows the game window modally, passing args[0] to
 * args[3] as integers and args[4] and args[5] as strings, so at least seven arguments are
 * required.
 */
using InTheHand.Net;
using InTheHand.Net.Bluetooth;
using InTheHand.Net.Sockets;
using static spoonPractice.BlueToothDataModel;

namespace spoonPractice
{
    internal static class Program
    {
        /// <summary>
        /// 應用程式的主要進入點。
        /// 參數：限制次數 限制單題時間 限制全部題目時間 裝置 token 病患Id 匙羹藍芽地址
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Bluetooth.client = new BluetoothClient();
            Bluetooth.client.Connect(BluetoothAddress.Parse(args[6]), BluetoothService.SerialPort);
            new SceneGame(int.Parse(args[0]), int.Parse(args[1]), int.Parse(args[2]), int.Parse(args[3]), args[4], args[5]).ShowDialog();
        }
    }
}
