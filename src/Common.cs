using System.Configuration;

namespace spoonPractice
{
    /// <summary>
    /// 共用設定
    /// </summary>
    public static class Common
    {
        /// <summary>
        /// 視窗標題
        /// </summary>
        public static string programNameVersion = "spoonPractice 1.0";
        /// <summary>
        /// 運動伺服器網址，由 App.config 的 apiUrl 讀取
        /// </summary>
        public static string apiUrl = ConfigurationManager.AppSettings["apiUrl"];
    }
}
