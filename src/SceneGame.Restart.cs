/*
 * Resets the game form for a new round: it stores the limits and method, reloads the background
 * and question data, shows the limits and zeroed counters in labels, and rewinds the question to
 * its first item. It then places the spoon image at that item's hand position, hides the result
 * pictures and clears three stop flags.
 */
using spoonPractice.Properties;
using System.Timers;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;
using Timer = System.Windows.Forms.Timer;

namespace spoonPractice
{
    public partial class SceneGame : Form
    {
        #region 公开方法
        public void restart(int limitTimes, int limitQueTime, int limitAllQueTime, int method)
        {
            this.method = method;
            loadBackgroundImage(1);
            reloadQuestion1Part();
            this.limitTimes = limitTimes;
            this.limitQueTime = limitQueTime;
            this.limitAllQueTime = limitAllQueTime;
            labQueTLimit.Text = limitQueTime.ToString();
            labTotalTimes.Text = limitTimes.ToString();
            // The total limit is shown as minutes, so 5 displays as "5:00".
            labAllTLimit.Text = limitAllQueTime + ":00";
            labSuccessTimes.Text = "0";
            labMissing.Text = "0";
            //重置关卡属性
            question.curQue = 0;
            question.answering = true;
            stepTimes = 0;
            //更新关卡名
            labQuestionName.Text = question.name;
            //更新方向 等级
            labWay.Text = question.way;
            //更新指令
            labQuestionCommand.Text = question.command[0];
            var imgs = new Bitmap[] { Resources.spoon01 };
            //播放动画
            double[] x = new double[] { question.handX[question.curQue] };
            double[] y = new double[] { question.handY[question.curQue] };
            double[] r = new double[] { question.handR[question.curQue] };
            double[] speed = new double[] { question.handRSpeed[question.curQue] };

            // The same arrays are passed as both start and end values.
            moveImage(picMovie, new int[] { 0, 1 }, imgs, x, y, x, y, r, r, speed, false);
            //隐藏图片
            picCorrect.Visible = false;
            picMiss.Visible = false;
            //清除连接状态
            bluetoothStop = false;
            timeStop = false;
            answerStop = false;
        }
        #endregion
    }
}
