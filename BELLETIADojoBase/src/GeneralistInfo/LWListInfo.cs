using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.XPath;

namespace BELLETIA.Dojo.Base.GeneralistInfo
{
    /// <summary>
    /// 封装列表模式檔案結構資訊【列表 Tlist 】
    /// </summary>
    public class LWListInfo
    {
        private string str_FilePath;
        private string FileSPF;
        private string str_Cname;
        /// <summary>
        /// 保存路徑
        /// </summary>
        public string SaveLWPath
        {
            get { return str_FilePath; }
            set { str_FilePath = value; }
        }
        /// <summary>
        /// 先臨時存放生活故事列表課 字串陣列
        /// The path needs the first act to cut string.
        /// </summary>
        public static List<string[]> arrLessonListFile;//;ArrLessonListFile[0][0]=AppPath,ArrLessonListFile[0][1]=LessonName
        /// <summary>
        /// 先臨時存放生活故事列表課 字串陣列
        /// The path needs the first act to cut string.
        /// </summary>
        public List<string[]> ArrLessonListFile
        {
            get { return arrLessonListFile; }
            set { arrLessonListFile = value; }
        }
        /// <summary>
        /// 先臨時儲存 C(n)資料夾底下各個D(n)檔案夾【lwex】執行檔路徑列表
        /// </summary>
        public List<string> arrTpathListFile = new List<string>();
        /// <summary>
        /// 課程名稱
        /// </summary>
        public string Cname
        {
            get { return str_Cname; }
            set { str_Cname = value; }
        }
        /// <summary>
        /// 讀寫【constant.xml】檔
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ReadWrite()
        {
            try
            {
                string FileSP = GlobalInfo.dojoExecutablePath + @"\SP\simple\constant.xml"; //讀確認範本檔路徑 
                // Output goes to an SPF subfolder of SaveLWPath, and WriteXml and
                // CourseInfoSetting both rely on this field. The folder must already exist, since
                // XmlTextWriter does not create it.
                FileSPF = SaveLWPath + @"\SPF\constant.xml";
                XmlDocument doc = new XmlDocument();
                XmlReaderSettings TargetXmlSetting = new XmlReaderSettings();//另協設定
                TargetXmlSetting.IgnoreComments = true;                     //忽視註釋,貌似加不加無所謂
                using (XmlReader reader = XmlReader.Create(FileSP, TargetXmlSetting))//使用另外設定載入讀取物件
                {
                    doc.Load(reader);
                }

                XmlNode TargetNodeCLFile = doc.SelectSingleNode("/StartProject/CourseList");//課程列表
                XmlNode TargetNodeFile = doc.SelectSingleNode("/StartProject/CourseList/Course");//課程列表--檔案
                XmlNode TargetContentFile = doc.SelectSingleNode("/StartProject/CourseList/Course/Content");//課程列表--檔案--容器

                // The template's single Course node is detached from the document and then reused
                // as a stamp. Its Path and AppFile are overwritten for each lesson and its inner
                // XML is copied into a fresh Course element, so the template entry itself never
                // appears in the output.
                TargetNodeCLFile.RemoveChild(TargetNodeFile); //移除樣版課程列表--檔案--容器
                doc.SelectSingleNode("/StartProject/Header/JobName").InnerText = Cname;//課程名稱
                string time = System.DateTime.Now.ToString("yyyyMMdd_HHmm", System.Globalization.DateTimeFormatInfo.InvariantInfo);
                doc.SelectSingleNode("/StartProject/Header/DocumentCreator").InnerText = time; //日期

                for (int i = 0; i < ArrLessonListFile.Count; i++)
                {
                    // Re-selecting CourseList from a new navigator on each pass keeps the append
                    // target tied to the live document.
                    XPathNavigator parentNode = doc.CreateNavigator().SelectSingleNode("/StartProject/CourseList");
                    //指定課程路徑
                    TargetNodeFile.SelectSingleNode("Path").InnerText = ArrLessonListFile[i][1]; //當前課程路徑載入到課程節點
                    //指定執行檔 -  用於單獨一個SPF檔底下批量導入
                    TargetContentFile.SelectSingleNode("AppFile").InnerText = arrTpathListFile[i];
                    
                    // Building the child as a string means the lesson values go through XML
                    // parsing again; InnerText assignment has already escaped them, so they
                    // round-trip as text.
                    parentNode.AppendChild("<Course>" + TargetNodeFile.InnerXml + "</Course>");//課程列表--檔案--容器
                    
                    //設定DEMO
                    XmlElement CurrentNode = (XmlElement)TargetNodeCLFile.LastChild;
                    CurrentNode.SetAttribute("FlashButtonType", "DOJO_DEMO");
                    CurrentNode.SetAttribute("FlashButtonTypeId", "1_" + (i + 1));//流水號
                    CurrentNode.SetAttribute("FlashLearnList", "");
                    CurrentNode.SetAttribute("FlashLearnOrder", (i + 1).ToString());
                    CurrentNode.SetAttribute("LType", "");
                    CurrentNode.SetAttribute("ShortCut", "");
                }
                
                WriteXml(doc);
                CourseInfoSetting();
            }
            catch (Exception err)
            {
                // Any failure, such as a missing template, a missing node or too few executable
                // paths, is logged and goes on to the caller. No file may be written, or the file
                // is left without the spacing step.
                LogCtrl.WriteTrace(LogCtrl.LblType.L_UNEXPECT, this.GetType(), err.Message,err.StackTrace);
                throw;
            }
        }      
      
        /// <summary>
        /// 課程列表[saveHere].xml
        /// </summary>
        /// <param name="doc">寫入模塊(From From_LWTemplate.xml)</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void WriteXml(XmlDocument doc)
        {
            System.Text.UTF8Encoding utf8 = new System.Text.UTF8Encoding(false);
            using (XmlTextWriter TargetXml = new XmlTextWriter(FileSPF, utf8))//宣告寫入物.
            {
                TargetXml.Formatting = Formatting.Indented;//可以智能化縮進.
                // Indenting with a newline character at width 0 puts elements on separate lines
                // with no leading spaces. Passing UTF8Encoding(false) writes no byte order mark.
                TargetXml.IndentChar = '\n';//以換行字符作為縮進字符.
                TargetXml.Indentation = 0; //個人喜歡沒縮進，方便日後修改.
                doc.Save(TargetXml);//使方法生效，同時也是生成檔案.
            }
        }
        /// <summary>
        /// 格式化輸出,
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void CourseInfoSetting()
        {
            string[] arrFile = System.IO.File.ReadAllLines(FileSPF,Encoding.UTF8);  //讀檔
            for (int i = 0; i < arrFile.Length; i++) //Line<count
            {
                string strLine = arrFile[i];
                // Only the first line with "<CourseList><Course>" is changed: a space is inserted
                // after the opening Course tag.
                if (strLine.Contains(@"<CourseList><Course>")) //尋找
                {
                    arrFile[i] = strLine.Replace(@"<CourseList><Course>", @"<CourseList><Course> "); //修改
                    break;
                }
            }
            // WriteAllLines without an encoding writes UTF-8 without a byte order mark, which
            // matches WriteXml.
            System.IO.File.WriteAllLines(FileSPF, arrFile); //存檔
        }
    }
}
