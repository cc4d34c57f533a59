/*
 * Sends one finished practice session's results to the server as a form-encoded POST and checks
 * the JSON reply's status field. Time used is derived from the full time limit minus the remaining
 * time shown on a label. Any failure is caught and shown in an error dialog that includes the raw
 * reply text.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Collections.Specialized;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Web;

namespace spoonPractice
{
    public partial class SceneGame : Form
    {
        //上傳成績
        void uploadResult()
        {
            //聲明
            string responseStr = "";

            try
            {
                //計算時間
                TimeSpan timeDue = new TimeSpan(0, limitAllQueTime, 0);
                // labAllTLimit holds remaining time as "minutes:seconds"; for example "3:15" gives
                // min 3 and sec 15.
                string[] strAry = labAllTLimit.Text.Split(':');
                int min = int.Parse(strAry[0]);
                int sec = int.Parse(strAry[1]);
                TimeSpan timeUser = new TimeSpan(0, min, sec);

                // Time used is the limit minus what remains: with a 5-minute limit and "3:15"
                // left, finalTime is 1:45, sent below as 105 seconds.
                TimeSpan finalTime = timeDue - timeUser;

                //抓取url
                var httpWebRequest = (HttpWebRequest)WebRequest.Create(Common.apiUrl.ToLower() + "ews_spoon/application");

                //上傳方式
                httpWebRequest.Method = "POST";

                httpWebRequest.ContentType = "application/x-www-form-urlencoded;charset=utf8";

                // Parsing an empty string gives a collection whose ToString joins the added pairs
                // URL-encoded as key=value with &.
                NameValueCollection queryString = HttpUtility.ParseQueryString(string.Empty);
                queryString.Add("method", "addExercise");
                queryString.Add("userId", userId);
                queryString.Add("totalQuestion", limitTimes.ToString());
                // limitAllQueTime is in minutes, so it is multiplied by 60 to send seconds.
                queryString.Add("totalSecond", (limitAllQueTime * 60).ToString());
                queryString.Add("everySecond", limitQueTime.ToString());
                queryString.Add("finish", labSuccessTimes.Text);
                queryString.Add("miss", labMissing.Text);
                queryString.Add("duration", finalTime.TotalSeconds.ToString());
                queryString.Add("token", token.ToString());

                // The body is UTF-8 encoded to match the charset named in ContentType.
                byte[] data = Encoding.UTF8.GetBytes(queryString.ToString());

                using (var requestStream = httpWebRequest.GetRequestStream())
                {
                    requestStream.Write(data, 0, data.Length);
                }

                //取得回傳資訊
                using (WebResponse response = httpWebRequest.GetResponse())
                {
                    using (StreamReader streamReader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                    {
                        responseStr = streamReader.ReadToEnd();
                    }
                }

                // A reply whose status is false is turned into an exception so it reaches the same
                // error dialog as a network failure.
                if (!Convert.ToBoolean(((JObject)JsonConvert.DeserializeObject(responseStr))["status"]))
                    throw new Exception("addExercise, status is false");
            }
            catch (Exception ex)
            {
                // responseStr is still empty here if the failure happened before the reply was
                // read.
                MessageBox.Show("網絡存取資料發生錯誤，請稍後再試。 \n\n錯誤碼:PR410\n錯誤信息:" + ex.Message + "\n variable:responseStr:" + responseStr, "發生錯誤", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
