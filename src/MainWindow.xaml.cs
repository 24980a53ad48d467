/*
 * Builds a six-number lottery pick from two numbers the user types, using past draws read from a
 * CSV file into the Hist table. Each button click re-reads the file, validates the two inputs into
 * Nmb[0] and Nmb[1], and fills Nmb[2] to Nmb[5] by counting which numbers appear alongside the
 * chosen ones in past draws. NumSrch_Sub and GetMaxFreqNo share the NmbCnt tally, and Nmb is
 * shared by every step through to DispNumbers. Happy1 widens the required match one number at a
 * time, while Happy2 ranks a single tally taken from the two inputs only.
 */
using System.Windows;
using System.Windows.Controls;
using System.IO;
using System;

namespace LOTO_Birthday
{
    /// <summary>
    /// MainWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// NmbCnt is indexed directly by lottery number (1 to 49); index 0 collects matched numbers
        /// that were zeroed out, and GetMaxFreqNo skips it. Nmb holds the two user numbers in slots
        /// 0 and 1, then the derived numbers in slots 2 to 5.
        /// </summary>
        short[] NmbCnt = new short[50], Nmb = new short[7];

        const int HIST_MAX = 5000;      //データ総数

        const int NUMS_MAX = 10;        //ナンバーズ最大値

        short[,] Hist = new short[HIST_MAX, NUMS_MAX];      //履歴ファイル格納用

        int HistNum;        //履歴数

        int RangeMin;       //履歴範囲 開始
        int RangeMax;       //履歴範囲 終了

        int DataMax;        //データ総数
        int Numbers;        //当選数
        int MaxNo;          //ロト番号最大値

        TextBox[] NumBox;         //当選数入力用


        //---------------------------------------------------------------------- 
        //  初期化
        //---------------------------------------------------------------------- 
        public MainWindow()
        {
            InitializeComponent();

            // MaxNo must be set before any input check, because GetNumbers sizes its seen-flags
            // array from it.
            MaxNo = 43;

            HistNum = RangeMin = RangeMax = 0;
            Read_HistFile();

            // Seven slots are allocated but only two boxes are wired; GetNumbers reads only
            // indexes 0 and 1.
            NumBox = new TextBox[7];        //７個分用意しておく
            NumBox[0] = Num1Box;
            NumBox[1] = Num2Box;
        }
        //---------------------------------------------------------------------- 
        //  ファイル読み込み
        //----------------------------------------------------------------------
        private bool Read_HistFile()
        {
            HistNum = 0;

            int ix, iy;

            //履歴ファイルの読み込み
            for (ix = 0; ix < HIST_MAX; ++ix)
            {
                for (iy = 0; iy < NUMS_MAX; ++iy)
                {
                    // Clearing first means rows beyond the new HistNum hold zeros rather than data
                    // left from an earlier read, since the file is re-read on every click.
                    Hist[ix, iy] = 0;
                }
            }

            string path = "LT6.csv";

            if (!File.Exists(path))
            {
                // If the file is not in the working directory, a fixed project folder is tried
                // next.
                path = @"F:\Projects\LOTO Birthday\" + path;
                if (!File.Exists(path))
                {
                    Msg.Text = "履歴データがありません。";
                    return false;
                }
            }

            string line;
            string[] str;
            var sep = new string[] { "," };

            DataMax = 8;    //LT6.sys 
            Numbers = 6;

            using (var strm = new StreamReader(path))
            {
                HistNum = 0;
                while (HistNum < HIST_MAX)
                {
                    line = strm.ReadLine();
                    if (line == null) 
                        break;

                    // At most 20 fields are split out; only the first DataMax (8) are stored.
                    // Column 0 is stored but not compared; columns 1 to 6 are the drawn numbers
                    // the search compares, and column 7 holds the bonus.
                    str = line.Split(sep, 20, StringSplitOptions.None);
                    // Reading stops at the first line with fewer than 8 fields, so any lines after
                    // it are ignored.
                    if (str.Length < DataMax)
                        break;

                    for (iy = 0; iy < DataMax && iy < str.Length; ++iy)
                    {            
                        if (str[iy] == "  ")        //ボーナス数字がない時は、スペース２つになる
                            Hist[HistNum, iy] = 0;
                        else
                            Hist[HistNum, iy] = Convert.ToInt16(str[iy]);         //回答
                    }
                    HistNum += 1;
                }
            }

            if (HistNum == 0)
            {
                Msg.Text = "履歴データがありません。";
                return false;
            }

            string s = "Happy LOTO V6 [Ver 1.00]\r\n";
            s += "        By Renvano\r\n";
            s += "------------------------\r\n";
            s += "入力範囲は１～４３です。\r\n履歴数 ";
            s += HistNum.ToString();
            Msg.Text = s;

            RangeMin = 0;
            // The range always covers the whole loaded history.
            RangeMax = HistNum;     //毎回追加

            return true;
        }
        //---------------------------------------------------------------------- 
        //  入力番号のチェック
        //----------------------------------------------------------------------
        private int GetNumbers()
        {
            // A failed parse leaves 0 in Nmb[i], which the range check then rejects with -2. As a
            // result, only -1 (both inputs valid and distinct) lets the click handlers continue.
            int ret = -1;
            // b is a seen-flag per number; a second entry of the same value finds its flag already
            // set. For example, 7 and 7 returns -2.
            var b = new char[MaxNo + 1];
            Array.Clear(b, 0, b.Length);
            for (int i = 0; i < 2; ++i)
            {
                if (Int16.TryParse(NumBox[i].Text, out Nmb[i]) == false && ret == -1)
                    ret = i;
                if (Nmb[i] < 1 || MaxNo < Nmb[i])
                {
                    Msg.Text = "１～４３の範囲で入力してください。";
                    return -2;
                }
                if (b[Nmb[i]] != 0)
                {
                    Msg.Text = "同じ値は無効です。";
                    return -2;
                }
                b[Nmb[i]] = '\u0001';
            }
            return ret;
        }
        //---------------------------------------------------------------------- 
        //  重複の多いものを求める
        //----------------------------------------------------------------------
        private short GetMaxFreqNo()
        {
            short MaxFreq = 0;
            short Num = 0;

            // The comparison is strict, so on a tie the lowest number wins. If every count is 0,
            // the result is 0.
            for(int i=1;i < 50; ++i)
            {
                if (NmbCnt[i] > MaxFreq)
                {
                    MaxFreq = NmbCnt[i];
                    Num = (short)i;
                }
            }
            return Num;
        }
        //---------------------------------------------------------------------- 
        //  各入力番号の発見履歴を確認する
        //---------------------------------------------------------------------- 
        private void NumSrch_Sub(int nmb)
        {
            int ix,iy;
            int Cnt;
            int HitCnt;
            short[] Now_Numbs = new short[7];

            Array.Clear(NmbCnt, 0, NmbCnt.Length);          //念の為、クリアする

            for (ix = 0; ix < HistNum; ++ix)
            {
                for (iy = 0; iy < Numbers; ++iy)
                    Now_Numbs[iy] = Hist[ix, iy + 1];       //履歴と比較するナンバーをセットする

                HitCnt = 0;
                for (iy = 0; iy < Numbers; ++iy)
                {
                    // The inner loop zeroes each matched number so it is counted once. HitCnt
                    // reaches nmb only when the draw contains every one of Nmb[0] to Nmb[nmb-1].
                    for (Cnt = 0; Cnt < nmb; ++Cnt)      //２つ以上一致していたら、次の数字を探す
                    {
                        if (Now_Numbs[iy] == Nmb[Cnt])
                        {
                            Now_Numbs[iy] = 0;          //探した無いように（もちろん、Nmbを書き換えてはいけないよ）
                            ++HitCnt;
                        }
                    }
                }

                //一致したのはいくつですかね？
                if (HitCnt >= nmb)
                {
                    // For example, with picks 5 and 12, the draw 5,12,20,30,33,41 adds one each to
                    // 20, 30, 33 and 41. The zeroed 5 and 12 land in NmbCnt[0], which GetMaxFreqNo
                    // ignores.
                    for (iy = 0; iy < Numbers; ++iy)
                    {
                        if (Now_Numbs[iy] <= MaxNo)       //対応する番号以下なら有効
                            NmbCnt[Now_Numbs[iy]] += 1;     //一致したのでカウントアップする
                    }
                }
            }
            // The result feeds the next call: Nmb[nmb] becomes one of the numbers the following
            // search requires to appear.
            Nmb[nmb] = GetMaxFreqNo();
        }
        //---------------------------------------------------------------------- 
        //  各入力番号の発見履歴を確認する
        //---------------------------------------------------------------------- 
        private void NumSrch_Sub2(int nmb)
        {
            NumSrch_Sub(2);

            // Zeroing each chosen number's count makes the next GetMaxFreqNo return the next most
            // frequent number. Slots 2 to 5 are therefore the top four from a single tally.
            NmbCnt[Nmb[2]] = 0;            //消す

            for (int i = 3; i < Numbers; ++i)
            {
                Nmb[i] = GetMaxFreqNo();    //最大を求める
                NmbCnt[Nmb[i]] = 0;         //消す
            }
        }
        //---------------------------------------------------------------------- 
        //  出力
        //---------------------------------------------------------------------- 
        private void DispNumbers(string AddStr)
        {
            int ix;

            string s = "\r\n[ ";
            ix = 0;
            for (; ; )
            {
                // D2 pads to two digits, so the output looks like [ 05, 12, 20, 30, 33, 41 ].
                s += Nmb[ix].ToString("D2");
                if (++ix >= Numbers) 
                    break;
                s += ", ";
            }
            s += " ]";
            s += AddStr;
            s += "\r\n";

            Msg.Text += s;
        }

        //---------------------------------------------------------------------- 
        //  Happy 1's
        //---------------------------------------------------------------------- 
        private void Happy1Btn_Click(object sender, RoutedEventArgs e)
        {
            if (Read_HistFile() == false)
                return;

            if (GetNumbers() != -1)
                return;

            // Each pass requires draws to contain all numbers chosen so far. As a result, later
            // passes look at fewer draws, and a pass with no matching draw yields 0.
            for (int i = 2; i < Numbers; ++i)
            {
                NumSrch_Sub(i);     //対応する番号を１つ以上含む次の数字を探す
            }

            // Only the first Numbers (6) slots are sorted; Nmb[6] is left as it is.
            Array.Sort(Nmb, 0, this.Numbers);       //ソートして出力

            // This replaces the history message that Read_HistFile just wrote.
            Msg.Text = "あなたのラッキーナンバーは、\r\n";
            DispNumbers("");
        }

        //---------------------------------------------------------------------- 
        //  Happy 2's
        //---------------------------------------------------------------------- 
        private void Happy2Btn_Click(object sender, RoutedEventArgs e)
        {
            if (Read_HistFile() == false)
                return;

            if (GetNumbers() != -1)
                return;

            // Only the two typed numbers filter the draws here, unlike Happy1, which adds each
            // derived number to the filter.
            NumSrch_Sub2(2);

            Array.Sort(Nmb, 0, this.Numbers);       //ソートして出力

            Msg.Text = "あなたのラッキーナンバーは、\r\n";
            DispNumbers("");
        }
    }
}
