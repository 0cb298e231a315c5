/*
 * Reads and writes the pause dictionary file at AITalkBase.PAUSE_UDIC_FULL_FILENAME in Shift-JIS,
 * exchanging entries with a ListView's items as (text, milliseconds) rows. Each entry is stored as
 * three lines: num:N, the text, and the time wrapped in a full-width pause tag. Load pairs a text
 * line with the tag line after it, while Save and MakeDefaultPauseDic both write through
 * WritePauseDic.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.IO;
using BELLETIA.Dojo.Base;

namespace BELLETIA.Dojo.Speech.AITalk
{
    public class PauseDic
    {
        #region "定数"
        private const string _preTextNum = "num:";
        /// <summary>
        /// Load recognises a time line by this prefix; the digits after it may be full-width.
        /// </summary>
        private const string _preTextTime = "＜｛＆Ｐａｕ\u3000ＭＳＥＣ＝";
        private const string _sufTextTime = "＆｝＞";
        private const string _encoding = "shift-jis";
        #endregion

        #region "ファイル操作系"

        /// <summary>
        /// Appends one ListViewItem per complete entry without clearing items first. Returns false
        /// only when file access is denied; a missing file or any other logged error still returns
        /// true and keeps the rows already added.
        /// </summary>
        public static bool Load(ListView.ListViewItemCollection items)
        {
            if (File.Exists(AITalkBase.PAUSE_UDIC_FULL_FILENAME))
            {
                try
                {
                    using (StreamReader sr = new StreamReader(AITalkBase.PAUSE_UDIC_FULL_FILENAME, Encoding.GetEncoding(_encoding)))
                    {
                        string str = "";
                        string strTime = "";
                        while (sr.EndOfStream == false)
                        {
                            string strRead = sr.ReadLine();
                            //num:n は無視する
                            if (!strRead.Contains(_preTextNum))
                            {
                                //&Pause Msec= を含む行であれば
                                if (strRead.Contains(_preTextTime))
                                {
                                    //数字を取得してlist化
                                    foreach (System.Text.RegularExpressions.Match matchNum in System.Text.RegularExpressions.Regex.Matches(strRead, @"\d+"))
                                    {
                                        // \d also matches full-width digits, so only the first
                                        // digit run is taken and converted to half-width before
                                        // int.Parse. A value too large for int throws and ends the
                                        // load.
                                        strTime = int.Parse(SBCCaseToNumberic(matchNum.Value)).ToString();
                                        break;
                                    }   //for

                                    // A tag line with no text line before it, or with no digits,
                                    // adds nothing; both slots are reset either way.
                                    if (str != "" && strTime != "")
                                    {
                                        ListViewItem lvi = new ListViewItem(new string[] { str, strTime });
                                        items.Add(lvi);
                                    }

                                    str = "";
                                    strTime = "";
                                }
                                else
                                    str = strRead;
                            }
                        }
                    }
                }
                catch (UnauthorizedAccessException ex)
                {
                    LogCtrl.WriteTrace(2, ex.GetType(), ex.Message, ex.StackTrace);
                    return false;
                }
                catch (Exception ex)
                {
                    LogCtrl.WriteTrace(2, ex.GetType(), ex.Message, ex.StackTrace);
                }
            }
            return true;
        }

        public static void Save(ListView.ListViewItemCollection items)
        {
            LogCtrl.MethodStart();

            // Resets attributes such as read-only so the overwrite in WritePauseDic can open the
            // file.
            if (File.Exists(AITalkBase.PAUSE_UDIC_FULL_FILENAME))
                File.SetAttributes(AITalkBase.PAUSE_UDIC_FULL_FILENAME, FileAttributes.Normal);

            #region 書き込み処理
            // WritePauseDic rethrows its errors, so they reach Save's caller.
            WritePauseDic(items);

            #endregion
        }

        public static void MakeDefaultPauseDic()
        {
            LogCtrl.MethodStart();
            try
            {
                // Only when the file is absent, writes one default entry: the text ● with 800 ms.
                // A throwaway ListView supplies the ListViewItemCollection that WritePauseDic
                // takes.
                if (!File.Exists(AITalkBase.PAUSE_UDIC_FULL_FILENAME))
                {
                    using (ListView lv = new ListView())
                    {
                        ListViewItem item = new ListViewItem(new string[] { "●", "800" });
                        lv.Items.Add(item);
                        WritePauseDic(lv.Items);
                    }
                }
            }
            catch (Exception exc)
            {
                LogCtrl.WriteTrace(2, exc.GetType(), exc.Message, exc.StackTrace);
            }
        }

        private static void WritePauseDic(ListView.ListViewItemCollection items)
        {
            try
            {
                if (!Directory.Exists(Path.GetDirectoryName(AITalkBase.PAUSE_UDIC_FULL_FILENAME)))
                    Directory.CreateDirectory(Path.GetDirectoryName(AITalkBase.PAUSE_UDIC_FULL_FILENAME));

                // Overwrites the file (append is false). Numbering starts at 0, so the first item
                // writes num:0, then its text, then the tag holding its time.
                using (StreamWriter sw = new StreamWriter(AITalkBase.PAUSE_UDIC_FULL_FILENAME, false, Encoding.GetEncoding(_encoding)))
                {
                    int intNum = 0;            //0から開始するnum:Nの番号を管理するのに利用
                    foreach (ListViewItem lvi in items)
                    {
                        sw.WriteLine(_preTextNum + intNum++.ToString());
                        sw.WriteLine(lvi.SubItems[0].Text);
                        sw.WriteLine(_preTextTime + lvi.SubItems[1].Text + _sufTextTime);
                    }

                }
            }
            catch (Exception exc)
            {
                LogCtrl.WriteTrace(2, exc.GetType(), exc.Message, exc.StackTrace);
                // Rethrown after logging so that Save's caller sees the failure, while
                // MakeDefaultPauseDic logs it again.
                throw;
            }
        }

        #endregion

        #region "数値変換"
        /// <summary>
        /// 全角数字を半角数字に変換するメソッド
        /// </summary>
        /// <param name="SBCCase">全角数字を含む文字列</param>
        /// <returns>半角英数字の文字列</returns>
        public static string SBCCaseToNumberic(string SBCCase)
        {
            char[] Chars = SBCCase.ToCharArray();

            for (int i = 0; i < Chars.Length; i++)
            {
                // A char whose UTF-16 high byte is 0xFF gets 32 added to its low byte and its high
                // byte cleared. Full-width 1 is U+FF11 with bytes 11 FF, which become 31 00, the
                // ASCII digit 1; other chars pass through unchanged.
                byte[] bytes = Encoding.Unicode.GetBytes(Chars, i, 1);
                if (bytes.Length == 2)
                {
                    if (bytes[1] == 255)
                    {
                        bytes[0] = (byte)(bytes[0] + 32);
                        bytes[1] = 0;

                        Chars[i] = Encoding.Unicode.GetChars(bytes)[0];
                    }
                }
            }
            return new string(Chars);
        }
        #endregion
    }
}
