// 代替品（stand-in）：代替 32feet.NET 的藍芽庫，只有 spoonPractice 用到的成員。
// 匙羹的藍芽序列埠換成本機 127.0.0.1 的 TCP 連線，埠號由設定 appSettings "spoonPort" 指定；
// 匙羹本身由 `nc -l 127.0.0.1 埠號` 代替。
using System;
using System.Configuration;
using System.Net.Sockets;

namespace InTheHand.Net
{
    /// <summary>
    /// 藍芽地址；代替品不用它，所有地址都連到同一個埠
    /// </summary>
    public class BluetoothAddress
    {
        public static BluetoothAddress Parse(string bluetoothString)
        {
            return new BluetoothAddress();
        }
    }
}

namespace InTheHand.Net.Bluetooth
{
    public static class BluetoothService
    {
        /// <summary>
        /// 序列埠服務 (SPP)
        /// </summary>
        public static readonly Guid SerialPort = new Guid("00001101-0000-1000-8000-00805F9B34FB");
    }
}

namespace InTheHand.Net.Sockets
{
    public class BluetoothClient
    {
        private TcpClient tcp;

        /// <summary>
        /// 連接匙羹：任何地址都連到本機設定的埠
        /// </summary>
        public void Connect(BluetoothAddress address, Guid service)
        {
            tcp = new TcpClient("127.0.0.1", int.Parse(ConfigurationManager.AppSettings["spoonPort"]));
        }

        public NetworkStream GetStream()
        {
            return tcp.GetStream();
        }
    }
}
