/*
 * Sets up the spoon-feeding training form and then starts three background loops that run until
 * the form is disposed. A Bluetooth loop reads the device stream and keeps a rolling join of the
 * latest input chunks in answerInput. A timer loop counts down the per-question and total time
 * labels once a second. An answer loop matches answerInput against the current step's expected
 * strings, animates the spoon with moveImage and moves curQue forward. It ends the session when
 * the attempt count or the total time runs out. The loops share the stop flags, answerInput and
 * the label texts, which serve as numeric counters.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Media;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using static spoonPractice.BlueToothDataModel;

namespace spoonPractice
{
    public partial class SceneGame : Form
    {
        private void OnInitial(object sender, EventArgs e)
        {
            this.Text = Common.programNameVersion;
            // Centres the panel in the client area, e.g. client width 1000 and panel width 600
            // give x = 500 - 300 = 200; with Anchor None the panel keeps its relative position
            // when the form is resized.
            panContent.Location = new System.Drawing.Point(this.ClientSize.Width / 2 - panContent.Size.Width / 2, this.ClientSize.Height / 2 - panContent.Size.Height / 2);
            panContent.Anchor = AnchorStyles.None;
            // The dynamic object gets its members at run time; answer1, answer2, rejectAnswer,
            // command and the hand arrays read by the answer loop must exist on it before that
            // loop runs.
            question = new System.Dynamic.ExpandoObject();
            question.name = "請使用匙羹吃飯。";
            reloadQuestion1Part();
            // Indexed by curQue: true means both expected strings must appear in the input, false
            // means either one is enough.
            question.tightCondition = new bool[] { false, true, true, false };
            // Read at curQue + 1 after a correct step; true leaves curQue unchanged, so the same
            // step has to be answered again.
            question.keepAnswer = new bool[] { false, false, false, false, false };
            question.answering = true;
            question.curQue = 0;
            // This local is captured by the answer loop and replaced there with the win sound.
            SoundPlayer sp = new SoundPlayer(Properties.Resources.game_ready_start);
            right = new SoundPlayer(Properties.Resources.right);
            wrong = new SoundPlayer(Properties.Resources.wrong);
            move = new SoundPlayer(Properties.Resources.move);
            eat = new SoundPlayer(Properties.Resources.eat);

            scale = new Dictionary<string, double>();
            scale["0_width"] = 0.55;
            scale["0_height"] = 0.55;
            scale["1_width"] = 0.75;
            scale["1_height"] = 0.2;
            depthSameQuestion = new Queue<int>();
            depthSameQuestion.Enqueue(0);
            depthSameQuestion.Enqueue(0);

            // Runs before the loops start, because the timer and answer loops int.Parse the label
            // texts and would throw on non-numeric text.
            restart(limitTimes, limitQueTime, limitAllQueTime, method);

            // Counts consecutive empty reads or exceptions; any non-empty read resets it, and 20
            // in a row ends the session.
            int toleranceError = 0;
            // The constructor argument is only the initial capacity; the loop below keeps at most
            // six chunks.
            Queue<string> bluetoothInput = new Queue<string>(20);
            answerInput = "";
            bluetoothThread = Task.Run(() =>
            {
                while (!IsDisposed)
                {
                    // While paused, the loop only polls the flag once a second and does no reads.
                    if (bluetoothStop)
                    {
                        Thread.Sleep(1000);
                        continue;
                    }

                    try
                    {
                        string result = string.Empty;
                        NetworkStream serverStream = Bluetooth.client.GetStream();
                        byte[] inStream = new byte[100];
                        // The byte count returned is ignored and the whole 100-byte buffer is
                        // decoded; the unused zero bytes are stripped as NUL characters on the
                        // next line.
                        serverStream.Read(inStream, 0, inStream.Length);
                        // A chunk such as "12F\r\n" becomes "12"; a read that carries only those
                        // characters ends up empty and counts as an error.
                        result = System.Text.Encoding.UTF8.GetString(inStream).Replace("\0", "").Replace("\r", "").Replace("\n", "").Replace("F", "");

                        if (result == "")
                        {
                            toleranceError++;
                        }
                        else
                        {
                            toleranceError = 0;
                            // Drops the oldest chunk so the join holds at most six reads.
                            if (bluetoothInput.Count >= 6)
                            {
                                bluetoothInput.Dequeue();
                            }
                            // Once the answer loop has cleared answerInput after a match, earlier
                            // chunks are discarded, so the next answer starts from the new read
                            // alone.
                            if (answerInput == "")
                            {
                                bluetoothInput.Clear();
                            }
                            bluetoothInput.Enqueue(result);
                            string joined = "";
                            foreach (string bits in bluetoothInput)
                            {
                                joined += bits;
                            }
                            answerInput = joined;
                            DateTime now = DateTime.Now;
                            Console.WriteLine(now.ToString("hh:mm:ss") + ": " + answerInput);

                            // Control updates are marshalled to the UI thread; removing before
                            // adding keeps the debug list at eleven items at most.
                            this.Invoke((MethodInvoker)delegate
                            {
                                if (listDebug.Items.Count > 10)
                                {
                                    listDebug.Items.RemoveAt(0);
                                }
                                listDebug.Items.Add(new ListViewItem(DateTime.Now.ToString("hh:mm:ss") + ": " + answerInput));
                            });
                        }
                    }
                    catch (Exception ex)
                    {
                        Console.Write("Error:" + ex);
                        toleranceError++;
                    }
                    // Disconnect handling is skipped while reading is paused.
                    if (!bluetoothStop)
                    {
                        if (toleranceError >= 20)
                        {
                            toleranceError = 0;
                            disconnect = true;
                            // The message box is shown from this worker thread and blocks the loop
                            // until it is dismissed; only then is Close sent to the UI thread.
                            MessageBox.Show("硬件連接已經中途\n\n\n", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            this.Invoke((MethodInvoker)delegate
                            {
                                this.Close();
                            });
                        }
                    }
                }
            });
            timeThread = Task.Run(() =>
            {
                while (!IsDisposed)
                {
                    if (timeStop)
                    {
                        Thread.Sleep(1000);
                        continue;
                    }

                    // The label holds whole seconds and is clamped at zero, e.g. "5" becomes "4"
                    // and "1" becomes "0".
                    int temp = int.Parse(labQueTLimit.Text) - 1;
                    if (temp <= 0)
                    {
                        this.Invoke((MethodInvoker)delegate
                        {
                            labQueTLimit.Text = "0";
                        });
                    }
                    else
                    {
                        this.Invoke((MethodInvoker)delegate
                        {
                            labQueTLimit.Text = temp.ToString();
                        });
                    }

                    // The total label is parsed as minutes and seconds, e.g. "01:00" minus one
                    // second becomes "00:59", and the result is clamped at "00:00".
                    String[] nowTimes = labAllTLimit.Text.Split(':');
                    TimeSpan time = new TimeSpan(0, int.Parse(nowTimes[0]), int.Parse(nowTimes[1]));
                    time = time.Subtract(new TimeSpan(0, 0, 1));
                    if (time.TotalSeconds <= 0)
                    {
                        this.Invoke((MethodInvoker)delegate
                        {
                            labAllTLimit.Text = "00:00";
                        });
                    }
                    else
                    {
                        this.Invoke((MethodInvoker)delegate
                        {
                            labAllTLimit.Text = time.ToString("mm\\:ss");
                        });
                    }
                    Thread.Sleep(1000);
                }
            });
            // These locals are captured by the answer loop and kept across its passes.
            string curAns1 = "";
            string curAns2 = "";
            bool rejectAnswer = false;
            answerThread = Task.Run(() =>
            {
                // Counts correct steps in the current sequence and picks the command text shown;
                // it is reset when the sequence completes.
                stepTimes = 0;
                while (!IsDisposed)
                {
                    if (answerStop)
                    {
                        Thread.Sleep(100);
                        continue;
                    }

                    // Setting answerStop marks the pass as busy; it is cleared on a failed check,
                    // after a per-question timeout and at the end of the pass.
                    Thread.Sleep(20);
                    answerStop = true;
                    curAns1 = question.answer1[question.curQue];
                    curAns2 = question.answer2[question.curQue];

                    // An empty reject string disables the rejection check; once set, rejectAnswer
                    // stays set until a failed check clears it.
                    string rejAnswer = question.rejectAnswer[question.curQue];
                    if (rejAnswer != "" && answerInput.Contains(rejAnswer))
                    {
                        rejectAnswer = true;
                    }


                    String[] curTimes = labAllTLimit.Text.Split(':');
                    TimeSpan all = new TimeSpan(0, int.Parse(curTimes[0]), int.Parse(curTimes[1]));
                    // The end and match checks run only while the form is visible; otherwise the
                    // pass just releases answerStop.
                    if (this.Visible)
                    {
                        // The session ends when the attempts handled reach the total, e.g. total
                        // 10 with 7 successes and 3 misses.
                        if (int.Parse(labTotalTimes.Text) <= int.Parse(labSuccessTimes.Text) + int.Parse(labMissing.Text))
                        {
                            bluetoothStop = true;
                            timeStop = true;
                            sp = new SoundPlayer(Properties.Resources.sound_win);
                            sp.Play();
                            uploadResult();
                            if (MessageBox.Show("己經完成訓練。", "結束", MessageBoxButtons.OK, MessageBoxIcon.Question) == DialogResult.OK)
                            {
                                this.Invoke((MethodInvoker)delegate
                                {
                                    this.Close();
                                });
                            }
                        }
                        else if (all.TotalSeconds <= 0)
                        {
                            bluetoothStop = true;
                            timeStop = true;
                            sp = new SoundPlayer(Properties.Resources.sound_win);
                            sp.Play();
                            uploadResult();
                            DialogResult dr = MessageBox.Show("己經完成訓練。", "結束", MessageBoxButtons.OK, MessageBoxIcon.Question);
                            this.Invoke((MethodInvoker)delegate
                            {
                                labAllTLimit.Text = "00:00";
                                if (dr == DialogResult.OK)
                                {
                                    this.Close();
                                }
                            });
                        }
                        else if (int.Parse(labQueTLimit.Text) <= 0)
                        {
                            // On a per-question timeout nextQuestion(false) runs, and this pass
                            // still goes on to the answer check below.
                            nextQuestion(false);
                            answerStop = false;
                        }

                        bool check = false;
                        // With expected strings "1" and "2", the loose mode accepts an input such
                        // as "13", while the tight mode needs both, as in "12".
                        if (question.tightCondition[question.curQue] != true)
                        {
                            if ((answerInput.Contains(curAns1) || answerInput.Contains(curAns2)) && !rejectAnswer)
                                check = true;
                        }
                        else
                        {
                            if (answerInput.Contains(curAns1) && answerInput.Contains(curAns2) && !rejectAnswer)
                                check = true;
                        }
                        // A failed match also clears a latched rejection, so a rejected string
                        // only blocks the pass that saw it.
                        if (!check)
                        {
                            rejectAnswer = false;
                            answerStop = false;
                            continue;
                        }
                        // Clearing answerInput makes the Bluetooth loop drop its buffered chunks
                        // on its next read.
                        this.Invoke((MethodInvoker)delegate
                        {
                            listDebug.Clear();
                            answerInput = "";
                        });
                        this.Invoke((MethodInvoker)delegate
                        {
                            // The form's control box is hidden while the animation runs and shown
                            // again after this step.
                            this.ControlBox = false;
                        });
                        stepTimes++;
                        // With three commands, stepTimes 1 and 2 show command 1 and 2, and
                        // stepTimes 3 shows command 0.
                        this.Invoke((MethodInvoker)delegate
                        {
                            var temCommand = stepTimes;
                            // Past the last command, command 0 shows again.
                            if (stepTimes >= question.command.Length)
                            {
                                temCommand = 0;
                            }
                            labQuestionCommand.Text = question.command[temCommand];
                        });

                        Bitmap[] temSpoon = new Bitmap[] { Properties.Resources.spoon01 };
                        // In method 0, from the third correct step on, the spoon image with rice
                        // is drawn.
                        if (method == 0 && stepTimes >= 3)
                        {
                            temSpoon = new Bitmap[] { Properties.Resources.spoon_rice };
                        }
                        int[] index = new int[] { 0, 1 };

                        // Reading index curQue + 1 requires curQue to be below the last index of
                        // handX, handY, handR and keepAnswer.
                        double[] trueX = new double[] { question.handX[question.curQue] };
                        double[] trueY = new double[] { question.handY[question.curQue] };
                        double[] trueR = new double[] { question.handR[question.curQue] };
                        double[] nextX = new double[] { question.handX[question.curQue + 1] };
                        double[] nextY = new double[] { question.handY[question.curQue + 1] };
                        double[] nextR = new double[] { question.handR[question.curQue + 1] };
                        double[] speed = new double[] { question.handRSpeed[question.curQue] };
                        bool keepAnswer = question.keepAnswer[question.curQue + 1];

                        double currentMemory = 0;
                        using (System.Diagnostics.Process proc = System.Diagnostics.Process.GetCurrentProcess())
                        {
                            // Private memory in MiB; the division is done on integers, so the
                            // fraction is dropped before conversion to double.
                            currentMemory = proc.PrivateMemorySize64 / (1024 * 1024);
                            System.Console.WriteLine("memory" + currentMemory.ToString());
                        }

                        // Animates the spoon from the current hand position and R value to the
                        // next one at the current step's speed.
                        moveImage(picMovie, index, temSpoon, trueX, trueY, nextX, nextY, trueR, nextR, speed, keepAnswer);


                        if (!keepAnswer)
                        {
                            question.curQue++;
                        }

                        // Reaching the last hand index completes the sequence. A rice piece is
                        // animated from the hand to y 0.15 while R goes from 0.8 to 0.45. The
                        // spoon then returns to the first hand position, and both moves run one
                        // speed unit below the current step's.
                        if (question.curQue >= question.handX.Length - 1)
                        {
                            move.Play();
                            eat.Play();
                            temSpoon = new Bitmap[] { Properties.Resources.piece_rice };
                            index = new int[] { 0 };
                            trueX = new double[] { question.handX[question.curQue] };
                            trueY = new double[] { question.handY[question.curQue] };
                            trueR = new double[] { 0.8 };
                            nextX = new double[] { question.handX[question.curQue] };
                            nextY = new double[] { 0.15 };
                            nextR = new double[] { 0.45 };
                            speed = new double[] { question.handRSpeed[question.curQue] - 1 };
                            moveImage(picMovie, index, temSpoon, trueX, trueY, nextX, nextY, trueR, nextR, speed, false);


                            temSpoon = new Bitmap[] { Properties.Resources.spoon01 };
                            index = new int[] { 0 };
                            trueX = new double[] { question.handX[question.curQue] };
                            trueY = new double[] { question.handY[question.curQue] };
                            trueR = new double[] { question.handR[question.curQue] };
                            nextX = new double[] { question.handX[0] };
                            nextY = new double[] { question.handY[0] };
                            nextR = new double[] { question.handR[0] };
                            speed = new double[] { question.handRSpeed[question.curQue] - 1 };
                            moveImage(picMovie, index, temSpoon, trueX, trueY, nextX, nextY, trueR, nextR, speed, false);

                            currentMemory = 0;
                            using (System.Diagnostics.Process proc = System.Diagnostics.Process.GetCurrentProcess())
                            {
                                currentMemory = proc.PrivateMemorySize64 / (1024 * 1024);
                                System.Console.WriteLine("memory" + currentMemory.ToString());
                            }

                            // After the sequence, stepTimes is reset and the background is loaded
                            // for the success count read from the label plus one.
                            nextQuestion(true);


                            stepTimes = 0;
                            loadBackgroundImage(int.Parse(labSuccessTimes.Text) + 1);
                        }

                        this.Invoke((MethodInvoker)delegate
                        {
                            this.ControlBox = true;
                        });
                    }
                    // Releases the loop for the next pass, including passes where the form was not
                    // visible.
                    answerStop = false;
                }
            });
        }
    }
}
