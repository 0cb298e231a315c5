/*
 * Builds a UserDic from one textual dictionary record by splitting it into fields on the sequence
 * ") (" and recognising each field by its Japanese label. It fills the part of speech, display
 * word, reading and per-phrase AccentInfo list that AccentCtrl.ReadWord(UserDic) later lays over
 * the reading's moras.
 */
using System.Text.RegularExpressions;

namespace BELLETIA.Dojo.Speech.AITalk
{
    /// <summary>
    /// 3.3.3.1以降の誰でもでぃーに用のデータ構造体
    /// </summary>
    public class UserDicUp : UserDic
    {
        public UserDicUp(string userDicData)
            : base()
        {
            // An empty record leaves every field as base() set it.
            if (userDicData != string.Empty)
            {

                Regex fieldReg = new Regex("\\) \\(");
                Regex posReg = new Regex("品詞 ");
                Regex dspWordReg = new Regex("見出し語 ");
                Regex readWordReg = new Regex("読み ");
                Regex exinfoReg = new Regex("付加情報 ");

                string[] arrLine = fieldReg.Split(userDicData);
                if (arrLine != null)
                {
                    foreach (string strLine in arrLine)
                    {
                        if (posReg.IsMatch(strLine))
                        {
                            // Fallback kept when the part-of-speech text cannot be split out of
                            // the field.
                            POSType = EnumPOS.N_NORMAL;
                            Regex posTextReg = new Regex(" \\(");
                            string[] arrPos = posTextReg.Split(strLine);
                            if (arrPos != null && arrPos.Length > 1)
                            {
                                string strPOSText = arrPos[1];
                                // Drops the text's last character and trims it, then joins spaced
                                // parts with hyphens before the lookup.
                                strPOSText = strPOSText.Substring(0, strPOSText.Length - 1).Trim();

                                strPOSText = strPOSText.Replace(" ", "-");
                                POSType = GetPOSTypeByInnerName(strPOSText);
                            }
                        }
                        else if (dspWordReg.IsMatch(strLine))
                        {
                            string[] arrLineSplitSpace = strLine.Split(' ');
                            if (arrLineSplitSpace != null && arrLineSplitSpace.Length > 1)
                            {
                                // Takes the second space-separated token without its first
                                // character.
                                DspWord = arrLineSplitSpace[1].Substring(1);
                            }
                        }
                        else if (readWordReg.IsMatch(strLine))
                        {
                            string[] arrLineSplitSpace = strLine.Split(' ');
                            if (arrLineSplitSpace != null && arrLineSplitSpace.Length > 1)
                            {
                                // The second token as is; this is the string AccentCtrl.ReadWord
                                // splits into moras.
                                Read = arrLineSplitSpace[1];
                            }
                        }
                        else if (exinfoReg.IsMatch(strLine))
                        {
                            // Greedy, so the match runs from the first { to the last } in the
                            // field.
                            Regex reg = new Regex("\\{.*\\}");
                            Match matchResult = reg.Match(strLine);
                            if (matchResult != null && matchResult.Length > 0)
                            {
                                string strAccent = matchResult.Value;
                                strAccent = strAccent.Substring(1, strAccent.Length - 2);
                                // Only the part before the first colon is used.
                                string[] strResult = strAccent.Split(':');
                                if (strResult != null && strResult.Length > 0)
                                {
                                    string arrContainerText = strResult[0];
                                    if (arrContainerText != null)
                                    {
                                        // Skips a fixed 7-character prefix. The rest is a comma
                                        // list of type-length pairs, so 0-2,1-3 gives AccentInfo
                                        // (type 0, length 2) and (type 1, length 3).
                                        arrContainerText = arrContainerText.Substring(7, arrContainerText.Length - 7);
                                        string[] arrContainerLine = arrContainerText.Split(',');
                                        if (arrContainerLine != null && arrContainerLine.Length > 0)
                                        {
                                            // Cleared only when such a list is found, so a record
                                            // without one keeps AccInfoList as the base
                                            // constructor left it.
                                            AccInfoList.Clear();
                                            foreach (string subLine in arrContainerLine)
                                            {
                                                if (string.Empty != subLine)
                                                {
                                                    string[] arrContainerCol = subLine.Split('-');
                                                    // Empty pieces, such as one after a trailing comma,
                                                    // were skipped above. A piece with no hyphen, or
                                                    // whose first two parts are not integers, throws out
                                                    // of the constructor.
                                                    AccInfoList.Add(new AccentInfo() { AccentType = int.Parse(arrContainerCol[0]), AccentLen = int.Parse(arrContainerCol[1]) });
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

            }
        }
    }

}
