/*
 * Sets the shared question object to the 正面方法 round: four instruction lines, hand and meat
 * position, rotation and visibility arrays, and the answer letters that are accepted or rejected.
 */
using System.Windows.Forms;
using Newtonsoft.Json;
using System.Net.Sockets;

namespace spoonPractice;
public partial class SceneGame : Form
{
    private void reloadQuestion1Part()
    {
        question.way = "正面方法";
        question.command = new string[]{
            "1.匙羹頭正面向上，匙羹末端向下。 (信息：C)",
            "2.匙羹頭向下，並塞在飯裡。 (信息：D)",
            "3.匙羹頭正面向上，匙羹末端向下，拉高匙羹。 (信息：C)",
            "4.匙羹頭正面朝向你，模擬吃飯。 (信息：A)"
        };
        // Each hand and meat array holds five entries, one more than the four commands; X and Y
        // values all lie between 0 and 1.
        question.handX = new double[]{0.58, 0.50, 0.38, 0.36, 0.36};
        question.handY = new double[]{0.28, 0.17, 0.30, 0.27, 0.27};
        question.handR = new double[]{1, 1, 1, 0.8, 0.8};
        question.handRSpeed = new double[]{1,65, 65, 65, 65};
        question.handHiden = new bool[]{true,false,false,false,false};
        question.meatX = new double[]{0.32, 0.32, 0.32, 0.32, 0.32};
        question.meatY = new double[]{0.73, 0.73, 0.73,0.59, 0.40};
        question.meatR = new double[]{1, 1, 1, 0.7, 0.7}; 
        question.meatRSpeed = new double[]{1, 1, 65, 65, 65};
        // answer1, answer2 and rejectAnswer each hold four letters, one for each command by index.
        question.answer1 = new string[]  {"C", "B", "C", "A"};
        question.answer2 = new string[]  {"C", "B", "C", "A"};
        question.rejectAnswer = new string[]  {"A", "A", "A", ""};
    }
}
