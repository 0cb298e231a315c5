using System.Xml;

namespace BELLETIA.Dojo.Base.Xml
{
    /// <summary>
    /// 介面字串, from LangStr.xml beside the program.
    /// </summary>
    public static class LangStrXml
    {
        /// <summary>
        /// 依ID取得字串; with boolNewLine a "\n" written in the string becomes a line break.
        /// </summary>
        public static string GetStrById(string id, bool boolNewLine = true)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(GlobalInfo.dojoExecutablePath + "\\LangStr.xml");
            string text = doc.SelectSingleNode("/LangStr/Str[@Id='" + id + "']").InnerText;
            return boolNewLine ? text.Replace("\\n", "\n") : text;
        }
    }
}
