using InTheHand.Net.Sockets;
using System.Media;

namespace spoonPractice
{
    partial class SceneGame
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form 設計工具產生的程式碼

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SceneGame));
            panContent = new Panel();
            panel5 = new Panel();
            label6 = new Label();
            labTotalTimes = new Label();
            panel6 = new Panel();
            panel2 = new Panel();
            labQuestionName = new Label();
            label1 = new Label();
            picMovie = new PictureBox();
            label3 = new Label();
            labSuccessTimes = new Label();
            labQueTLimit = new Label();
            labAllTLimit = new Label();
            labQuestionCommand = new Label();
            label7 = new Label();
            label8 = new Label();
            picMiss = new PictureBox();
            picCorrect = new PictureBox();
            labMissing = new Label();
            label2 = new Label();
            listDebug = new ListView();
            label5 = new Label();
            label11 = new Label();
            label12 = new Label();
            label9 = new Label();
            label10 = new Label();
            panel1 = new Panel();
            label13 = new Label();
            label14 = new Label();
            labWay = new Label();
            pictureBox1 = new PictureBox();
            panContent.SuspendLayout();
            panel5.SuspendLayout();
            panel6.SuspendLayout();
            panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)picMovie).BeginInit();
            ((System.ComponentModel.ISupportInitialize)picMiss).BeginInit();
            ((System.ComponentModel.ISupportInitialize)picCorrect).BeginInit();
            panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)pictureBox1).BeginInit();
            SuspendLayout();
            // 
            // panContent
            // 
            resources.ApplyResources(panContent, "panContent");
            panContent.BackColor = Color.FromArgb(47, 52, 120);
            panContent.Controls.Add(panel5);
            panContent.Controls.Add(panel6);
            panContent.Controls.Add(panel2);
            panContent.Controls.Add(pictureBox1);
            panContent.Name = "panContent";
            // 
            // panel5
            // 
            panel5.BackColor = Color.FromArgb(84, 83, 95);
            panel5.Controls.Add(label6);
            panel5.Controls.Add(labTotalTimes);
            resources.ApplyResources(panel5, "panel5");
            panel5.Name = "panel5";
            // 
            // label6
            // 
            resources.ApplyResources(label6, "label6");
            label6.BackColor = Color.Transparent;
            label6.Name = "label6";
            // 
            // labTotalTimes
            // 
            resources.ApplyResources(labTotalTimes, "labTotalTimes");
            labTotalTimes.BackColor = Color.Transparent;
            labTotalTimes.Name = "labTotalTimes";
            // 
            // panel6
            // 
            panel6.BackColor = Color.FromArgb(84, 83, 95);
            resources.ApplyResources(panel6, "panel6");
            panel6.Name = "panel6";
            // 
            // panel2
            // 
            panel2.BackColor = Color.FromArgb(84, 83, 95);
            panel2.Controls.Add(labQuestionName);
            panel2.Controls.Add(label1);
            panel2.Controls.Add(picMovie);
            panel2.Controls.Add(label3);
            panel2.Controls.Add(labSuccessTimes);
            panel2.Controls.Add(labQueTLimit);
            panel2.Controls.Add(labAllTLimit);
            panel2.Controls.Add(labQuestionCommand);
            panel2.Controls.Add(label7);
            panel2.Controls.Add(label8);
            resources.ApplyResources(panel2, "panel2");
            panel2.Name = "panel2";
            // 
            // labQuestionName
            // 
            resources.ApplyResources(labQuestionName, "labQuestionName");
            labQuestionName.BackColor = Color.Transparent;
            labQuestionName.Name = "labQuestionName";
            // 
            // label1
            // 
            resources.ApplyResources(label1, "label1");
            label1.BackColor = Color.Transparent;
            label1.Name = "label1";
            // 
            // picMovie
            // 
            picMovie.BackgroundImage = spoonPractice.Properties.Resources.ring;
            resources.ApplyResources(picMovie, "picMovie");
            picMovie.Name = "picMovie";
            picMovie.TabStop = false;
            // 
            // label3
            // 
            resources.ApplyResources(label3, "label3");
            label3.BackColor = Color.Transparent;
            label3.Name = "label3";
            // 
            // labSuccessTimes
            // 
            resources.ApplyResources(labSuccessTimes, "labSuccessTimes");
            labSuccessTimes.BackColor = Color.Transparent;
            labSuccessTimes.Name = "labSuccessTimes";
            // 
            // labQueTLimit
            // 
            resources.ApplyResources(labQueTLimit, "labQueTLimit");
            labQueTLimit.BackColor = Color.Transparent;
            labQueTLimit.Name = "labQueTLimit";
            // 
            // labAllTLimit
            // 
            resources.ApplyResources(labAllTLimit, "labAllTLimit");
            labAllTLimit.BackColor = Color.Transparent;
            labAllTLimit.Name = "labAllTLimit";
            // 
            // labQuestionCommand
            // 
            resources.ApplyResources(labQuestionCommand, "labQuestionCommand");
            labQuestionCommand.BackColor = Color.Transparent;
            labQuestionCommand.Name = "labQuestionCommand";
            // 
            // label7
            // 
            resources.ApplyResources(label7, "label7");
            label7.BackColor = Color.Transparent;
            label7.Name = "label7";
            // 
            // label8
            // 
            resources.ApplyResources(label8, "label8");
            label8.BackColor = Color.Transparent;
            label8.Name = "label8";
            // 
            // picMiss
            // 
            picMiss.BackgroundImage = spoonPractice.Properties.Resources.miss;
            resources.ApplyResources(picMiss, "picMiss");
            picMiss.Name = "picMiss";
            picMiss.TabStop = false;
            // 
            // picCorrect
            // 
            picCorrect.BackgroundImage = spoonPractice.Properties.Resources.correct;
            resources.ApplyResources(picCorrect, "picCorrect");
            picCorrect.Name = "picCorrect";
            picCorrect.TabStop = false;
            // 
            // labMissing
            // 
            resources.ApplyResources(labMissing, "labMissing");
            labMissing.BackColor = Color.Transparent;
            labMissing.Name = "labMissing";
            // 
            // label2
            // 
            resources.ApplyResources(label2, "label2");
            label2.BackColor = Color.Transparent;
            label2.Name = "label2";
            // 
            // listDebug
            // 
            resources.ApplyResources(listDebug, "listDebug");
            listDebug.Name = "listDebug";
            listDebug.UseCompatibleStateImageBehavior = false;
            listDebug.View = View.List;
            // 
            // label5
            // 
            resources.ApplyResources(label5, "label5");
            label5.BackColor = Color.Transparent;
            label5.Name = "label5";
            // 
            // label11
            // 
            resources.ApplyResources(label11, "label11");
            label11.BackColor = Color.Transparent;
            label11.Name = "label11";
            // 
            // label12
            // 
            resources.ApplyResources(label12, "label12");
            label12.BackColor = Color.Transparent;
            label12.Name = "label12";
            // 
            // label9
            // 
            resources.ApplyResources(label9, "label9");
            label9.BackColor = Color.Transparent;
            label9.Name = "label9";
            // 
            // label10
            // 
            resources.ApplyResources(label10, "label10");
            label10.BackColor = Color.Transparent;
            label10.Name = "label10";
            // 
            // panel1
            // 
            panel1.BackColor = Color.FromArgb(84, 83, 95);
            panel1.Controls.Add(label13);
            panel1.Controls.Add(label14);
            panel1.Controls.Add(labWay);
            resources.ApplyResources(panel1, "panel1");
            panel1.Name = "panel1";
            // 
            // label13
            // 
            resources.ApplyResources(label13, "label13");
            label13.BackColor = Color.Transparent;
            label13.Name = "label13";
            // 
            // label14
            // 
            resources.ApplyResources(label14, "label14");
            label14.BackColor = Color.Transparent;
            label14.Name = "label14";
            // 
            // labWay
            // 
            resources.ApplyResources(labWay, "labWay");
            labWay.BackColor = Color.Transparent;
            labWay.Name = "labWay";
            // 
            // pictureBox1
            // 
            pictureBox1.BackgroundImage = spoonPractice.Properties.Resources.miss;
            resources.ApplyResources(pictureBox1, "pictureBox1");
            pictureBox1.Name = "pictureBox1";
            pictureBox1.TabStop = false;
            // 
            // SceneGame
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.FromArgb(47, 52, 120);
            BackgroundImageLayout = ImageLayout.Stretch;
            Controls.Add(panContent);
            Controls.Add(label2);
            Controls.Add(label5);
            Controls.Add(picCorrect);
            Controls.Add(label10);
            Controls.Add(listDebug);
            Controls.Add(panel1);
            Controls.Add(labMissing);
            Controls.Add(picMiss);
            Controls.Add(label12);
            Controls.Add(label11);
            Controls.Add(label9);
            DoubleBuffered = true;
            FormBorderStyle = FormBorderStyle.None;
            Name = "SceneGame";
            FormClosing += new FormClosingEventHandler(OnLeave);
            Load += new EventHandler(OnInitial);
            panContent.ResumeLayout(false);
            panel5.ResumeLayout(false);
            panel5.PerformLayout();
            panel6.ResumeLayout(false);
            panel2.ResumeLayout(false);
            panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)picMovie).EndInit();
            ((System.ComponentModel.ISupportInitialize)picMiss).EndInit();
            ((System.ComponentModel.ISupportInitialize)picCorrect).EndInit();
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)pictureBox1).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        private Panel panContent;
        private Panel panel2;
        private Label labQuestionName;
        private Label label3;
        private Panel panel5;
        private Label label6;
        private Label labAllTLimit;
        private Panel panel6;
        private Label label7;
        private Label labQuestionCommand;
        private PictureBox picMovie;
        private Label label8;
        private Label labMissing;
        private Label label2;
        private Label labSuccessTimes;
        private Label label5;
        private Label labTotalTimes;
        private Label label1;
        private Label labQueTLimit;
        private PictureBox picCorrect;
        private PictureBox picMiss;
        private ListView listDebug;
        private Label label10;
        private Label label9;
        private Label label4;
        private Label label12;
        private Label label11;
        private Panel panel1;
        private Label labWay;
        private Label label14;
        private Label label13;
        private PictureBox pictureBox1;
    }
}
