/*
 * Holds one process-wide Bluetooth client in a static field, which startup code and tests both
 * assign.
 */
using InTheHand.Net.Sockets;

namespace spoonPractice
{
    public class BlueToothDataModel
    {
        public class Bluetooth
        {
            /// <summary>
            /// 已連接的匙羹
            /// </summary>
            public static BluetoothClient client;
        }
    }
}
