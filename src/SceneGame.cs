using InTheHand.Net.Sockets;
using Newtonsoft.Json;
using System.Media;
using static spoonPractice.BlueToothDataModel;
namespace spoonPractice
{
    public partial class SceneGame : Form
    {
        /// <summary>
        /// 患者接續進來的token，用來連接伺服器用
        /// </summary>
        private string token;
        /// <summary>
        /// 患者接續進來的病患ID，用來連接伺服器用
        /// </summary>
        private string userId;
        /// <summary>
        /// 限制次數
        /// </summary>
        private int limitTimes;
        /// <summary>
        /// 限制整體題目時間
        /// </summary>
        private int limitAllQueTime;
        /// <summary>
        /// 限制題目時間
        /// </summary>
        private int limitQueTime;
        /// <summary>
        /// 目前使用什麼裝置
        /// </summary>
        private int method;
        /// <summary>
        /// 目前題目
        /// </summary>
        private dynamic question;
        /// <summary>
        /// 速度比例縮放
        /// </summary>
        private Dictionary<string, double> scale;
        /// <summary>
        /// 是否斷線
        /// </summary>
        public bool disconnect = false;
        /// <summary>
        /// 計時器線程
        /// </summary>
        private Task timeThread;
        /// <summary>
        /// 監聽計時器
        /// </summary>
        private bool timeStop;
        /// <summary>
        /// 藍芽訊號線程
        /// </summary>
        private Task bluetoothThread;
        /// <summary>
        /// 監聽藍芽
        /// </summary>
        private bool bluetoothStop;
        /// <summary>
        /// 輸入線程
        /// </summary>
        private Task answerThread;
        /// <summary>
        /// 輸入值
        /// </summary>
        private string answerInput;
        /// <summary>
        /// 監聽輸入
        /// </summary>
        private bool answerStop;
        /// <summary>
        /// 是否同層
        /// </summary>
        private Queue<int> depthSameQuestion;
        /// <summary>
        /// 答對聲音
        /// </summary>
        private SoundPlayer right;
        /// <summary>
        /// 答錯聲音
        /// </summary>
        private SoundPlayer wrong;

        /// <summary>
        /// 是否需要串接外圍設備
        /// </summary>
        public bool listenData = true;



        private SoundPlayer move;
        private SoundPlayer eat;
        private Random rnd=new Random();
        private int stepTimes;
        /// <summary>
        /// 主畫面初始化
        /// </summary>
        /// <param name="limitTimes">限制次數</param>
        /// <param name="limitQueTime">限制單題時間</param>
        /// <param name="limitAllQueTime">限制全部題目時間</param>
        /// <param name="method">裝置</param>
        /// <param name="token">患者接續參數</param>
        /// <param name="userId">病患Id</param>
        public SceneGame(int limitTimes, int limitQueTime, int limitAllQueTime, int method, string token, string userId)
        {
            // Builds the controls and wires Load to OnInitial and FormClosing to OnLeave. The
            // fields below are set afterwards but before Load fires, so OnInitial already sees
            // them.
            InitializeComponent();
            // The three limits are stored exactly as passed, with no range check, so zero or
            // negative values reach the game unchanged.
            this.limitTimes = limitTimes;
            this.limitQueTime = limitQueTime;
            this.limitAllQueTime = limitAllQueTime;
            // The device code is kept as a bare int; this constructor does not check it against
            // any set of known values.
            this.method = method;
            // Token and patient id are copied as given; null or empty values are not rejected
            // here.
            this.token = token;
            this.userId = userId;

        }
    }
}
