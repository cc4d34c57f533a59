/*
 * Animates and updates the game form: nextQuestion scores a finished round and returns to step 0,
 * moveImage plays an interpolated spoon animation over picMovie's background, and
 * loadBackgroundImage rebuilds that background. moveImage blocks its caller until the last frame
 * is shown, so the answer worker in OnInitial cannot check new input while the spoon moves. Frames
 * and backgrounds are built on the calling thread and handed to the UI thread through Invoke,
 * which disposes the image they replace. OnLeave pauses the worker loops and hides the form
 * instead of closing it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Text.Json;
using System.Buffers;
using System.Threading.Tasks;
using System.Net.Sockets;
using InTheHand.Net.Bluetooth;

namespace spoonPractice
{
    public partial class SceneGame : Form
    {
        /// <summary>
        /// Sets curQue and stepTimes back to 0, so the next round starts at command 0. addScore
        /// picks which counter label goes up, which sound plays and which icon flashes. The labels
        /// hold the only running counts, and the answer loop reads them to decide when training
        /// ends.
        /// </summary>
        void nextQuestion(bool addScore)
        {
            question.curQue = 0;
            stepTimes = 0;
            question.answering = false;
            depthSameQuestion.Enqueue(1);
            depthSameQuestion.Dequeue();
            question.answering = true;
            this.Invoke(new MethodInvoker(delegate ()
            {
                labQueTLimit.Text = limitQueTime.ToString();
                labQuestionName.Text = question.name;
                labQuestionCommand.Text = question.command[0];
                answerInput = "";
                if (addScore)
                {
                    right.Play();
                    // Assumes the label always holds an integer, or int.Parse throws.
                    labSuccessTimes.Text = (int.Parse(labSuccessTimes.Text) + 1).ToString();
                }
                else
                {
                    labMissing.Text = (int.Parse(labMissing.Text) + 1).ToString();
                }
            }));
            // The task is not awaited, so the spoon animation below starts while the icon is still
            // showing.
            Task.Run(() =>
            {
                this.Invoke(new MethodInvoker(delegate ()
                {
                    if (addScore)
                        picCorrect.Visible = true;
                    else
                    {
                        picMiss.Visible = true;
                        wrong.Play();
                    }
                }));
                // This sleep runs on a pool thread, so the UI stays responsive while the icon
                // shows for about a second.
                System.Threading.Thread.Sleep(1000);
                this.Invoke(new MethodInvoker(delegate ()
                {
                    if (addScore)
                        picCorrect.Visible = false;
                    else
                        picMiss.Visible = false;
                }));
            });
            // Start and end poses are both the step-0 pose, so the spoon is only redrawn there.
            // With handRSpeed[0] of 1 this takes a single frame.
            Bitmap[] imgPlat = [Properties.Resources.spoon01];
            int[] index = [0];
            double[] xPlat = [question.handX[0]], yPlat = [question.handY[0]],
                RPlat = [question.handR[0]], speedPlat = [question.handRSpeed[0]];
            moveImage(picMovie, index, imgPlat, xPlat, yPlat, xPlat, yPlat, RPlat, RPlat, speedPlat, false);
        }

        /// <summary>
        /// 播放动画：每張圖由 (x, y, r) 分 speed 格移到 (nextX, nextY, nextR)，畫在 pic 的背景圖之上，移完才返回。
        /// x、y 是 pic 寬高的比例（圖的左上角），r 是大小比例，scale 按 index 給出每張圖的寬高係數。
        /// keepAnswer 為真時同一步要再答，圖片移完後回到起點。
        /// </summary>
        void moveImage(PictureBox pic, int[] index, Bitmap[] imgs, double[] x, double[] y, double[] nextX, double[] nextY, double[] r, double[] nextR, double[] speed, bool keepAnswer)
        {
            // The slowest sprite sets the frame count. A sprite with a smaller speed reaches its
            // end pose early and stays there. For example, speeds {65, 30} give 65 frames, and the
            // second sprite holds still from frame 30.
            int frames = (int)speed.Max();
            for (int f = 1; f <= frames; f++)
            {
                // Each frame gets a fresh bitmap because the previous one may still be on screen.
                // It is disposed only after the UI thread has replaced it.
                Bitmap frame = new Bitmap(pic.Width, pic.Height);
                using (Graphics g = Graphics.FromImage(frame))
                {
                    for (int i = 0; i < imgs.Length; i++)
                    {
                        // t is the fraction of the move done, capped at 1. Example: speed 65 at f
                        // = 13 gives t = 0.2, so x goes from 0.50 to 0.50 + (0.38 − 0.50) × 0.2 =
                        // 0.476. When keepAnswer is set, the last frame uses t = 0 and snaps the
                        // sprite back to its start.
                        double t = keepAnswer && f == frames ? 0 : Math.Min(1, f / speed[i]);
                        double size = r[i] + (nextR[i] - r[i]) * t;
                        // The scale entry is looked up as index[i] + "_width" and "_height". Every
                        // index value passed in must therefore have both keys in the scale
                        // dictionary, or the lookup throws.
                        g.DrawImage(imgs[i], (int)(pic.Width * (x[i] + (nextX[i] - x[i]) * t)), (int)(pic.Height * (y[i] + (nextY[i] - y[i]) * t)),
                            (int)(imgs[i].Width * scale[index[i] + "_width"] * size), (int)(imgs[i].Height * scale[index[i] + "_height"] * size));
                    }
                }
                // Invoke waits for the UI thread, so a frame is on screen before the next one is
                // drawn.
                pic.Invoke(new MethodInvoker(delegate ()
                {
                    Image old = pic.Image;
                    pic.Image = frame;
                    old?.Dispose();
                }));
                // There is no pause after the last frame. At speed 65 that gives 64 pauses of 15
                // ms, so the move takes about one second plus drawing time.
                if (f < frames)
                    System.Threading.Thread.Sleep(15);
            }
        }

        /// <summary>
        /// Only the alpha scale in the colour matrix changes. Red, green and blue pass through as
        /// they are, so the copy differs from bmpIn in opacity alone.
        /// </summary>
        private System.Drawing.Bitmap SetAlpha(System.Drawing.Bitmap bmpIn, int alpha)
        {
            System.Drawing.Bitmap bmpOut = new Bitmap(bmpIn.Width, bmpIn.Height);
            // Maps alpha 0–255 onto the matrix's alpha scale; 128 gives about 0.502, roughly half
            // opacity.
            float a = alpha / 255f;
            Rectangle r = new Rectangle(0, 0, bmpIn.Width, bmpIn.Height);

            System.Drawing.Imaging.ColorMatrix cm = new System.Drawing.Imaging.ColorMatrix(
                                       new float[][]
                                         {
         new float[] {1, 0, 0, 0, 0},
         new float[] {0, 1, 0, 0, 0},
         new float[] {0, 0, 1, 0, 0},
         new float[] {0, 0, 0, a, 0}, new float[] {0, 0, 0, 0, 1}
                                         });

            using System.Drawing.Imaging.ImageAttributes ia = new System.Drawing.Imaging.ImageAttributes();
            ia.SetColorMatrix(cm, System.Drawing.Imaging.ColorMatrixFlag.Default, System.Drawing.Imaging.ColorAdjustType.Bitmap);
            using (Graphics g = Graphics.FromImage(bmpOut))
            {
                g.DrawImage(bmpIn, r,
                r.X, r.Y, r.Width, r.Height, GraphicsUnit.Pixel, ia);
            }
            // The caller owns the returned bitmap; bmpIn is left unchanged.
            return bmpOut;
        }

        /// <summary>
        /// The background is drawn at fractions of picMovie's current size. It has to be rebuilt if
        /// the picture box changes size.
        /// </summary>
        private void loadBackgroundImage(int noOfPlate)
        {
            Bitmap bg = new Bitmap(picMovie.Width, picMovie.Height);
            using Bitmap imgTable = new Bitmap(Properties.Resources.table);
            using Bitmap imgRice = new Bitmap(Properties.Resources.rice);

            using Graphics g = Graphics.FromImage(bg);
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.Low;
            // E.g. on a 500-pixel-high picture the table's top edge sits at 365.
            g.DrawImage(imgTable, (int)(bg.Width * 0.16),
                (int)(bg.Height * 0.73), (int)(imgTable.Width * 1.8), (int)(imgTable.Height * 1.3));
            g.DrawImage(imgRice, (int)(bg.Width * 0.25),
                (int)(bg.Height * 0.65), (int)(imgRice.Width * 0.8), (int)(imgRice.Height * 0.8));

            // Rows above 30 cycle through fy with i % 3. For example, i = 31 gives row 0.68 with
            // indx 10, and i = 33 moves indx to 11.
            double[] fy = { 0.55, 0.68, 0.81 };
            int indx = 0;
            for (int i = 0; i < noOfPlate; i++)
            {
                // Plates 0–9 use the middle row, 10–19 the bottom and 20–29 the top, with indx 0–9
                // in each.
                if (i < 10)
                {
                    double plateY = fy[1];
                    indx = i;
                }
                else if (i < 20)
                {
                    double plateY = fy[2];
                    indx = i % 10;
                }
                else if (i < 30)
                {
                    double plateY = fy[0];
                    indx = i % 20;
                }
                else
                {
                    if (i == 30) indx = 10;
                    else if ((i % 3) == 0) indx++;

                    double plateY = fy[i % 3];
                }
            }
            // The old background is disposed only after the new one is assigned on the UI thread,
            // so the control never paints a disposed image.
            picMovie.Invoke(new MethodInvoker(delegate ()
            {
                Image old = picMovie.BackgroundImage;
                picMovie.BackgroundImage = bg;
                old?.Dispose();
            }));
        }

        private void OnLeave(object sender, FormClosingEventArgs e)
        {
            // The worker loops in OnInitial idle while their flag is set. restart clears all three
            // flags again.
            bluetoothStop = true;
            timeStop = true;
            answerStop = true;
            // Cancelling the close and hiding instead keeps the form and its controls alive so it
            // can be shown again; the stop flags are set before it disappears.
            e.Cancel = true;
            this.Visible = false;
        }

        private void picMovie_Click(object sender, EventArgs e)
        {
        
        }
    }
}
