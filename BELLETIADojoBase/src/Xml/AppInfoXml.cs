using System.IO;
using System.Xml;

namespace BELLETIA.Dojo.Base.Xml
{
    /// <summary>
    /// 程式設定 (appinfo.xml): the base file beside the program, and the user's file over it.
    /// A path is relative to the root element, or absolute; a trailing "/" is ignored.
    /// </summary>
    public class AppInfoXml
    {
        private const string RootTag = "Belletia_Dojo_Lessons";

        private readonly XmlDocument xmlBase;
        private readonly XmlDocument xmlCustom;

        /// <summary>
        /// 使用者設定檔
        /// </summary>
        public static string AppInfoFileCustom
        {
            get { return GlobalInfo.CustomDataFolderPath + "\\AppInfoCustom.xml"; }
        }

        public AppInfoXml()
        {
            xmlBase = LoadXml(GlobalInfo.dojoExecutablePath + "\\AppInfo.xml");
            xmlCustom = LoadXml(AppInfoFileCustom);
        }

        private static XmlDocument LoadXml(string path)
        {
            XmlDocument doc = new XmlDocument();
            if (File.Exists(path))
            {
                doc.Load(path);
            }
            else
            {
                doc.AppendChild(doc.CreateElement(RootTag));
            }
            return doc;
        }

        private static string ToXPath(string path)
        {
            path = path.TrimEnd('/');
            return path.StartsWith("/") ? path : "/" + RootTag + "/" + path;
        }

        /// <summary>
        /// The node in the user's file, else in the base file, else null.
        /// </summary>
        private XmlNode SelectNode(string path)
        {
            string xpath = ToXPath(path);
            return xmlCustom.SelectSingleNode(xpath) ?? xmlBase.SelectSingleNode(xpath);
        }

        public string GetNodeText(string path, string strDefault)
        {
            XmlNode node = SelectNode(path);
            return node == null ? strDefault : node.InnerText;
        }

        public string GetNodeTextBase(string path, string strDefault)
        {
            XmlNode node = xmlBase.SelectSingleNode(ToXPath(path));
            return node == null ? strDefault : node.InnerText;
        }

        public bool isHaveNode(string path)
        {
            return SelectNode(path) != null;
        }

        /// <summary>
        /// 設定使用者設定檔的節點, creating the missing elements of the path
        /// </summary>
        public void SetNodeText(string path, string text)
        {
            XmlNode node = xmlCustom;
            foreach (string name in ToXPath(path).Split(new[] { '/' }, System.StringSplitOptions.RemoveEmptyEntries))
            {
                node = node.SelectSingleNode(name) ?? node.AppendChild(xmlCustom.CreateElement(name));
            }
            node.InnerText = text;
        }

        public void Save()
        {
            Directory.CreateDirectory(GlobalInfo.CustomDataFolderPath);
            xmlCustom.Save(AppInfoFileCustom);
        }
    }
}
