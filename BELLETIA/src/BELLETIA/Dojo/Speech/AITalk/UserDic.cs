/*
 * Holds one user dictionary entry and converts it to and from a semicolon-separated line. The
 * fields are: inner part-of-speech name, display word, a number, reading, and accent pairs
 * followed by ":*". The string constructor parses such a line, and ToString writes one back. The
 * part-of-speech value goes through private constant inner names for storage, and through
 * localized strings looked up by id for display. Both directions fall back to N_NORMAL when
 * nothing matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using BELLETIA.Dojo.Base;
using BELLETIA.Dojo.Base.Xml;

namespace BELLETIA.Dojo.Speech.AITalk
{
    public class UserDic
    {
        #region フィールド
        /// <summary>
        /// Backing store for AccInfoList. It is created on first read, so a null here is never
        /// handed out.
        /// </summary>
        private List<AccentInfo> _accentInfoList = null;
        #endregion

        #region プロパティ
        public EnumPOS POSType { get; set; }
        /// <summary>
        /// Recomputed on every read from POSType, so it follows later changes to POSType and the
        /// current language strings.
        /// </summary>
        public String POSDisplayName { get { return GetPOSDisplayName(this.POSType); } }
        public string DspWord { get; set; }
        public string Read { get; set; }
        /// <summary>
        /// The getter recreates an empty list whenever the field is null, including after a null is
        /// assigned through the setter.
        /// </summary>
        public List<AccentInfo> AccInfoList
        {
            get
            {
                if (_accentInfoList == null)
                {
                    _accentInfoList = new List<AccentInfo>();
                }
                return _accentInfoList;
            }
            set
            {
                _accentInfoList = value;
            }
        }
        #endregion

        #region コンストラクタ
        public UserDic()
        {
        }

        /// <summary>
        /// Parses a line such as "名詞-一般;X;2000;Y;3-2,0-1:*". Fields 0, 1 and 3 set POSType, DspWord
        /// and Read. Field 2 is not read back. An empty string leaves every property at its
        /// default.
        /// </summary>
        public UserDic(string strUserDic)
        {
            if (strUserDic != string.Empty)
            {
                Regex regexSemiCol = new Regex(";");
                String[] strUserDicArr = regexSemiCol.Split(strUserDic);
                if (strUserDicArr != null)
                {
                    // Indexes 1 and 3 are read outside the try, so the line must have at least
                    // four fields for construction to finish.
                    POSType = GetPOSTypeByInnerName(strUserDicArr[0]);
                    DspWord = strUserDicArr[1];
                    Read = strUserDicArr[3];
                    // Any failure while reading accents, including a missing fifth field or a
                    // non-numeric part, lands in the catch. The accent list ends up empty rather
                    // than partly filled.
                    try
                    {
                        // Only the text before the first colon holds accent pairs. In "3-2,0-1:*"
                        // the "*" after the colon is ignored.
                        string[] strTmp = strUserDicArr[4]?.Split(':');
                        if ((strTmp != null) && (strTmp.Count() > 0))
                        {
                            // With no accents written, the text before the colon is "". Splitting
                            // it gives one empty pair, Int32.Parse("") throws, and the catch
                            // leaves the list empty.
                            string[] strAccentPairs = strTmp[0].Split(',');
                            if ((strAccentPairs != null) && (strAccentPairs.Count() > 0))
                            {
                                // Cleared before adding so a parse starts from an empty list.
                                AccInfoList.Clear();
                                foreach (string accentPair in strAccentPairs)
                                {
                                    // Each pair is "type-length": "3-2" gives AccentType 3 and
                                    // AccentLen 2. A pair without '-' fails on index 1 and is
                                    // caught below.
                                    String[] strAccentTypeAndLen = accentPair.Split('-');
                                    AccInfoList.Add(
                                        new AccentInfo()
                                        {
                                            AccentType = Int32.Parse(strAccentTypeAndLen[0]),
                                            AccentLen = Int32.Parse(strAccentTypeAndLen[1])
                                        });
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {
                        // Discards pairs already added before the failing one, so the entry holds
                        // either all pairs or none.
                        this.AccInfoList.Clear();
                    }
                }
            }
        }
        #endregion

        #region メソッド
        /// <summary>
        /// 品詞列挙子から品詞表示名を取得
        /// </summary>
        private string GetPOSDisplayName(EnumPOS posType)
        {
            string retval;

            // N_NORMAL has no case of its own and shares the default id TTS_I_041 with any
            // unlisted value.
            switch (posType)
            {
                case EnumPOS.N_PN_NORMAL:
                    retval = LangStrXml.GetStrById("TTS_I_042", false);
                    break;
                case EnumPOS.N_PN_NAME_NORMAL:
                    retval = LangStrXml.GetStrById("TTS_I_043", false);
                    break;
                case EnumPOS.N_PN_NAME_FAMILY:
                    retval = LangStrXml.GetStrById("TTS_I_044", false);
                    break;
                case EnumPOS.N_PN_NAME_FIRST:
                    retval = LangStrXml.GetStrById("TTS_I_045", false);
                    break;
                case EnumPOS.N_PN_GROUP:
                    retval = LangStrXml.GetStrById("TTS_I_046", false);
                    break;
                case EnumPOS.N_PN_PLACE_NORMAL:
                    retval = LangStrXml.GetStrById("TTS_I_047", false);
                    break;
                case EnumPOS.N_SA:
                    retval = LangStrXml.GetStrById("TTS_I_048", false);
                    break;
                case EnumPOS.NOTE_NORMAL:
                    retval = LangStrXml.GetStrById("TTS_I_049", false);
                    break;
                default:
                    retval = LangStrXml.GetStrById("TTS_I_041", false);
                    break;
            }

            return retval;
        }

        /// <summary>
        /// 品詞列挙子から品詞内部名を取得
        /// </summary>
        private string GetPOSInnerName(EnumPOS posType)
        {
            LogCtrl.MethodStart();

            string retval;

            // Mirrors GetPOSTypeByInnerName. Each enum value maps to exactly one constant, so
            // writing and parsing an inner name returns the same POSType.
            switch (posType)
            {
                case EnumPOS.N_PN_NORMAL:
                    retval = _innerName_N_PN_NORMAL;
                    break;
                case EnumPOS.N_PN_NAME_NORMAL:
                    retval = _innerName_N_PN_NAME_NORMAL;
                    break;
                case EnumPOS.N_PN_NAME_FAMILY:
                    retval = _innerName_N_PN_NAME_FAMILY;
                    break;
                case EnumPOS.N_PN_NAME_FIRST:
                    retval = _innerName_N_PN_NAME_FIRST;
                    break;
                case EnumPOS.N_PN_GROUP:
                    retval = _innerName_N_PN_GROUP;
                    break;
                case EnumPOS.N_PN_PLACE_NORMAL:
                    retval = _innerName_N_PN_PLACE_NORMAL;
                    break;
                case EnumPOS.N_SA:
                    retval = _innerName_N_SA;
                    break;
                case EnumPOS.NOTE_NORMAL:
                    retval = _innerName_NOTE_NORMAL;
                    break;
                default:
                    retval = _innerName_N_NORMAL;
                    break;
            }

            return retval;
        }

        /// <summary>
        /// 品詞内部名から品詞列挙子を取得
        /// </summary>
        public EnumPOS GetPOSTypeByInnerName(string posInnerName)
        {
            LogCtrl.MethodStart();

            EnumPOS retval;

            // C# needs switch case labels to be constants, which is why the inner names are const
            // fields. Exact, case-sensitive matching is used, and any unknown or misspelled name
            // falls to N_NORMAL.
            switch (posInnerName)
            {
                case _innerName_N_PN_NORMAL:
                    retval = EnumPOS.N_PN_NORMAL;
                    break;
                case _innerName_N_PN_NAME_NORMAL:
                    retval = EnumPOS.N_PN_NAME_NORMAL;
                    break;
                case _innerName_N_PN_NAME_FAMILY:
                    retval = EnumPOS.N_PN_NAME_FAMILY;
                    break;
                case _innerName_N_PN_NAME_FIRST:
                    retval = EnumPOS.N_PN_NAME_FIRST;
                    break;
                case _innerName_N_PN_GROUP:
                    retval = EnumPOS.N_PN_GROUP;
                    break;
                case _innerName_N_PN_PLACE_NORMAL:
                    retval = EnumPOS.N_PN_PLACE_NORMAL;
                    break;
                case _innerName_N_SA:
                    retval = EnumPOS.N_SA;
                    break;
                case _innerName_NOTE_NORMAL:
                    retval = EnumPOS.NOTE_NORMAL;
                    break;
                default:
                    retval = EnumPOS.N_NORMAL;
                    break;
            }

            return retval;
        }

        /// <summary>
        /// 品詞表示名から品詞列挙子を取得
        /// </summary>
        public static EnumPOS GetPOSTypeByDisplayName(string posDisplayName)
        {
            LogCtrl.MethodStart();

            EnumPOS retval;

            // Checks the localized strings in a fixed order and stops at the first equal one,
            // fetching one string per branch tried. If two ids resolve to the same text, the
            // earlier branch wins. No match yields N_NORMAL, the same result as TTS_I_041.
            if (posDisplayName == LangStrXml.GetStrById("TTS_I_041", false))
            {
                retval = EnumPOS.N_NORMAL;
            }
            else if (posDisplayName == LangStrXml.GetStrById("TTS_I_042", false))
            {
                retval = EnumPOS.N_PN_NORMAL;
            }
            else if (posDisplayName == LangStrXml.GetStrById("TTS_I_043", false))
            {
                retval = EnumPOS.N_PN_NAME_NORMAL;
            }
            else if (posDisplayName == LangStrXml.GetStrById("TTS_I_044", false))
            {
                retval = EnumPOS.N_PN_NAME_FAMILY;
            }
            else if (posDisplayName == LangStrXml.GetStrById("TTS_I_045", false))
            {
                retval = EnumPOS.N_PN_NAME_FIRST;
            }
            else if (posDisplayName == LangStrXml.GetStrById("TTS_I_046", false))
            {
                retval = EnumPOS.N_PN_GROUP;
            }
            else if (posDisplayName == LangStrXml.GetStrById("TTS_I_047", false))
            {
                retval = EnumPOS.N_PN_PLACE_NORMAL;
            }
            else if (posDisplayName == LangStrXml.GetStrById("TTS_I_048", false))
            {
                retval = EnumPOS.N_SA;
            }
            else if (posDisplayName == LangStrXml.GetStrById("TTS_I_049", false))
            {
                retval = EnumPOS.NOTE_NORMAL;
            }
            else
            {
                retval = EnumPOS.N_NORMAL;
            }

            return retval;
        }

        /// <summary>
        /// Declared with new, so it hides object.ToString only when called through a UserDic
        /// reference. A call through object or string formatting uses the base method instead.
        /// </summary>
        public new string ToString()
        {
            LogCtrl.MethodStart();

            StringBuilder sbUserDic = new StringBuilder();
            sbUserDic.Append(GetPOSInnerName(POSType) + ";");
            sbUserDic.Append(DspWord + ";");
            // The third field is "0" for NOTE_NORMAL and "2000" for every other part of speech.
            // The parsing constructor skips it, so it is regenerated on each write.
            sbUserDic.Append((POSType == EnumPOS.NOTE_NORMAL) ? "0" : "2000");
            sbUserDic.Append(";");
            sbUserDic.Append(Read + ";");
            // Pairs are joined with commas and no trailing comma. For accents (3,2) and (0,1) the
            // output is "3-2,0-1:*". An empty list writes just ":*", which parses back to an empty
            // list.
            for (int i = 0; i < (AccInfoList.Count); i++)
            {
                AccentInfo accInfo = AccInfoList[i];
                sbUserDic.Append(accInfo.AccentType.ToString());
                sbUserDic.Append(@"-");
                sbUserDic.Append(accInfo.AccentLen.ToString());

                if (i < (AccInfoList.Count - 1))
                {
                    sbUserDic.Append(",");
                }
            }
            sbUserDic.Append(":");
            sbUserDic.Append("*");

            return sbUserDic.ToString();
        }
        #endregion

        #region フィールド
        /// <summary>
        /// These inner names are written by ToString and matched by GetPOSTypeByInnerName. Changing
        /// one changes the text both sides use.
        /// </summary>
        private const string _innerName_N_NORMAL = "名詞-一般";
        private const string _innerName_N_PN_NORMAL = "名詞-固有名詞-一般";
        private const string _innerName_N_PN_NAME_NORMAL = "名詞-固有名詞-人名-一般";
        private const string _innerName_N_PN_NAME_FAMILY = "名詞-固有名詞-人名-姓";
        private const string _innerName_N_PN_NAME_FIRST = "名詞-固有名詞-人名-名";
        private const string _innerName_N_PN_GROUP = "名詞-固有名詞-組織";
        private const string _innerName_N_PN_PLACE_NORMAL = "名詞-固有名詞-地域-一般";
        private const string _innerName_N_SA = "名詞-サ変接続";
        private const string _innerName_NOTE_NORMAL = "記号-一般";
        #endregion
    }
}
