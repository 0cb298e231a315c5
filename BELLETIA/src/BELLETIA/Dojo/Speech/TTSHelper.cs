/*
 * Decides which speech language to use from the LastLan setting and the two permission flags in
 * AuthCtrl. It returns MultiSpeech for "JP" and MultiSpeechCN for "CN".
 */
namespace BELLETIA.Dojo.Speech
{
    using BELLETIA.Dojo.Base;
    using BELLETIA.Dojo.Base.Auth;
    using BELLETIA.Dojo.Base.Xml;

    /// <summary>
    /// TTSHelper
    /// </summary>
    public class TTSHelper
    {
        /// <summary>
        /// 取得目前TTS語音類型
        /// </summary>
        /// <returns>TTSTypeFlag</returns>
        public static TTSTypeFlag GetCurrentTTSType()
        {
            AppInfoXml appInfoXml = new AppInfoXml();
            string lastLan = appInfoXml.GetNodeText("Content/TTS/LastLan", string.Empty);
            // With no valid saved choice, JP wins when it is allowed, otherwise CN. Only this
            // branch writes the choice back: with both flags set and LastLan empty, the result is
            // MultiSpeech and "JP" is stored.
            if (lastLan != "CN" && lastLan != "JP")
            {
                if (AuthCtrl.boolCanTextSpeech)
                {
                    appInfoXml.SetNodeText("Content/TTS/LastLan", "JP");
                    appInfoXml.Save();
                    return TTSTypeFlag.MultiSpeech;
                }
                else if (AuthCtrl.boolCanTextSpeechCN)
                {
                    appInfoXml.SetNodeText("Content/TTS/LastLan", "CN");
                    appInfoXml.Save();
                    return TTSTypeFlag.MultiSpeechCN;
                }
            }
            else
            {
                // A saved choice is preferred, but falls back to the other language when only that
                // one is allowed, and the setting is not updated.
                if (lastLan == "JP")
                {
                    if (AuthCtrl.boolCanTextSpeech)
                    {
                        return TTSTypeFlag.MultiSpeech;
                    }
                    else if (AuthCtrl.boolCanTextSpeechCN)
                    {
                        return TTSTypeFlag.MultiSpeechCN;
                    }
                }
                else
                {
                    if (AuthCtrl.boolCanTextSpeechCN)
                    {
                        return TTSTypeFlag.MultiSpeechCN;
                    }
                    else if (AuthCtrl.boolCanTextSpeech)
                    {
                        return TTSTypeFlag.MultiSpeech;
                    }
                }
            }

            // None is returned when neither permission flag is set.
            return TTSTypeFlag.None;
        }
    }
}
