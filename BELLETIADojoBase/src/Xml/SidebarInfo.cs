/*
 * Holds eight sidebar layout values (four bar strings, a left pane width, a bottom pane height and
 * two expanded flags) and moves them between objects and XML. The constructor sets defaults and,
 * when asked, fills them from appinfo.xml through AppInfoXml. Load reads from a caller's
 * XPathNavigator and prefers one SidebarInfo child; if that child is absent, it reads the split
 * SidebarInfo2 and SidebarInfo3 nodes. Save writes the single-node form to an XmlWriter, and
 * SaveToAppInfoXml writes the same eight values to appinfo.xml. Clone copies one instance into
 * another, and Dispose does nothing.
 */
using System;
using System.Xml;
using System.Xml.XPath ;

namespace BELLETIA.Dojo.Base.Xml
{
    /// <summary>
    /// SidebarInfo  的摘要描述 (sidebar.xml)
    /// </summary>
    public class SidebarInfo : IDisposable
    {
        #region Para

        /*Tag name of sidebar.xml*/
        private const string SidebarInfoNodeTag = @"SidebarInfo";  //主要節點
        /// <summary>
        /// The four bar tags name values that are kept as raw strings and never parsed. The two
        /// size tags and the two flag tags below name values that are converted on load.
        /// </summary>
        private const string StepBarTag = @"StepBar";                       // 步驟面板寬度,用於佈局
        private const string PropertyBarTag = @"PropertyBar";          // 屬性面板寬度,用於佈局
        private const string HistoryBarTag = @"HistoryBar";              //歷史面板寬度,用於佈局
        private const string TimelineBarTag = @"TimelineBar";               //見歷面板寬度,用於佈局
        private const string LeftWidthTag = @"LeftWidth";                    //左邊窗格寬度,用於佈局
        /// <summary>
        /// LoadFromAppInfoXml and SaveToAppInfoXml spell this element name out literally in their
        /// paths. Renaming the constant changes only what Load and Save use, and leaves the
        /// appinfo.xml paths as they are.
        /// </summary>
        private const string BottomHightTag = @"BottomHight";             //底部窗格寬度,用於佈局
        /// <summary>
        /// The flag tags hold the text of a bool, such as "True" or "False", so that
        /// Convert.ToBoolean can parse it back.
        /// </summary>
        private const string IsLeftExpandedTag = @"IsLeftExpanded";     //左邊窗格是否展開
        private const string IsBottomExpandedTag = @"IsBottomExpanded";//底部窗格是否展開
        /// <summary>
        /// Unused here; Load reads relative to the navigator it is given.
        /// </summary>
        private const string ContentSidebarInfoTag = @"Content/SidebarInfo";


        /*data*/
        /// <summary>
        /// 步驟面板寬度,用於佈局
        /// </summary>
        string istrStepBar;
        /// <summary>
        /// 屬性面板寬度,用於佈局
        /// </summary>
        string istrPropertyBar;

        /// <summary>
        ///歷史面板寬度,用於佈局
        /// </summary>
        string istrHistoryBar;

        /// <summary>
        ///見歷面板寬度,用於佈局
        /// </summary>
        string istrTimelineBar;
        /// <summary>
        /// 左邊窗格寬度,用於佈局
        /// </summary>
        int iintLeftWidth;
        /// <summary>
        ///底部窗格寬度,用於佈局
        /// </summary>
        int iintBottomHight;
        /// <summary>
        /// 左邊窗格是否展開
        /// </summary>
        bool iisLeftExpanded;

        /// <summary>
        /// 底部窗格是否展開
        /// </summary>
        bool iisBottomExpanded;
        #endregion
        #region Property
        /// <summary>
        /// 步驟面板寬度,用於佈局
        /// </summary>
        public string StepBar
        {
            // NoInlining only stops the JIT from inlining the accessor. Get and set remain a plain
            // read and write of the backing field.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return istrStepBar; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { istrStepBar = value; }
        }
        /// <summary>
        /// 屬性面板寬度,用於佈局
        /// </summary>
        public string PropertyBar
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                // The value comes back exactly as Load stored it from InnerXml, with no trimming
                // and no numeric check.
                return istrPropertyBar;
            }
           
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { istrPropertyBar = value; }
        }

        /// <summary>
        ///歷史面板寬度,用於佈局
        /// </summary>
        public string HistoryBar
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return istrHistoryBar; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { istrHistoryBar = value; }
        }
        /// <summary>
        ///見歷面板寬度,用於佈局
        /// </summary>
        public string TimelineBar
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return istrTimelineBar; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { istrTimelineBar = value; }
        }
        /// <summary>
        /// 左邊窗格寬度,用於佈局
        /// </summary>
        public int LeftWidth
        {
            // Any int is accepted, including zero or a negative number. Nothing in this class
            // clamps the width.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return iintLeftWidth; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { iintLeftWidth = value; }
        }
        /// <summary>
        ///底部窗格寬度,用於佈局
        /// </summary>
        public int BottomHight
        {
            // The getter and setter keep the BottomHight spelling that the element name uses, so
            // the property, the tag and the appinfo.xml path all match.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return iintBottomHight; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { iintBottomHight = value; }
        }
        /// <summary>
        /// 左邊窗格是否展開
        /// </summary>
        public bool IsLeftExpanded
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return iisLeftExpanded; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { iisLeftExpanded = value; }
        }

        /// <summary>
        /// 底部窗格是否展開
        /// </summary>
        public bool IsBottomExpanded
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return iisBottomExpanded; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { iisBottomExpanded = value; }
        }
        #endregion

        #region Construction
        /// <summary>
        /// 類初始化
        /// </summary>
        /// <param name="initload">
        /// 預設為【false】Load(xmldoc) ;為【true】Load() From appinfo.xml
        /// </param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public SidebarInfo(bool initload = false)
        {
            // The bars start as empty strings rather than null, so Save has text to write even if
            // no load ever runs.
            istrStepBar= "";
            istrPropertyBar = "";
            istrHistoryBar = "";
            istrTimelineBar = "";
            // Defaults used when no saved layout exists or a node is absent: left pane 300, bottom
            // pane 230, both expanded.
            iintLeftWidth = 300;
            iintBottomHight = 230;
            iisLeftExpanded = true;
            iisBottomExpanded = true;

            // Only the true path touches appinfo.xml; with the default false the caller is
            // expected to call Load with a navigator.
            if (initload)
            {
               // LoadFromAppInfoXml overwrites all eight values, so these defaults survive only
               // when initload is false. An exception there escapes the constructor, and no object
               // is created.
               LoadFromAppInfoXml();

            }


        }
        #endregion

        #region 方法
        /// <summary>
        /// 類物件拷貝克隆
        /// </summary>
        /// <param name="info">被克隆的物件</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Clone(SidebarInfo info)
        {
            // Copies every layout field from info, so after this call the two objects hold equal
            // values; info must not be null.
            this.StepBar = info.StepBar;
            // Strings are immutable, so sharing the references with info cannot let either object
            // change the other's bar values.
            this.PropertyBar = info.PropertyBar;
            this.HistoryBar = info.HistoryBar;
            this.TimelineBar = info.TimelineBar;
            this.LeftWidth = info.LeftWidth;
            this.BottomHight = info.BottomHight;
            // The flags and sizes are value types, so they are copied outright. Later changes to
            // info do not reach this object.
            this.IsLeftExpanded = info.IsLeftExpanded;
            this.IsBottomExpanded = info.IsBottomExpanded;
        }
        /// <summary>
        /// 釋放資源
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Dispose()
        {

        }
        /// <summary>
        /// 自sidebar.xml讀取【配置資訊】.
        /// <remarks>
        /// 異常最小化:
        /// 當任意的路徑不存在時,認為xml中侷部節點不存在;當任意路徑存在,但get節點資料時失敗,認為讀取失敗
        /// </remarks>
        /// </summary>
        /// <param name="xPathSubNodeMain">讀取目標檔案是【exa第xxx課.tsdml】的某個節點的前驅,通常從 /SiderbarInfo 節點讀取
        /// 讀取檔案是【appinfo.xml】的第xxx課的前驅,通常從/belletia_dojo_lessons/SidebarInfo 節點讀取
        /// </param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Load(XPathNavigator xPathSubNodeMain)
        {
            // Both navigators start null. xPathSubNode is reused for each child lookup in the
            // newer branch.
            XPathNavigator xPathNode =null;
            XPathNavigator xPathSubNode =null;
            
            // A SidebarInfo child means the newer layout, where all eight values sit under one
            // node. Each missing child keeps its current value, so a partial node only overrides
            // what it contains.
            xPathNode = xPathSubNodeMain.SelectSingleNode(SidebarInfoNodeTag);
            // The lookup is relative to the given navigator. For example, if the navigator sits on
            // the lessons root, this finds its direct SidebarInfo child only, not one nested
            // deeper.
            if (xPathNode != null)
            {
                #region 讀取【exa第xxx課.tsdml】(課程檔)
                //步驟面板寬度,用於佈局
                xPathSubNode = xPathNode.SelectSingleNode(StepBarTag);
                if (xPathSubNode != null)
                {
                    // InnerXml, not Value, is read. Entity escapes or child markup inside the
                    // element therefore come back as literal text in the property.
                    this.StepBar = xPathSubNode.InnerXml;
                }
                //屬性面板寬度,用於佈局
                xPathSubNode = xPathNode.SelectSingleNode(PropertyBarTag);
                if (xPathSubNode != null)
                {
                    this.PropertyBar = xPathSubNode.InnerXml;
                }
                //歷史面板寬度,用於佈局
                xPathSubNode = xPathNode.SelectSingleNode(HistoryBarTag);
                if (xPathSubNode != null)
                {
                    this.HistoryBar = xPathSubNode.InnerXml;
                }
                //見歷面板寬度,用於佈局
                xPathSubNode = xPathNode.SelectSingleNode(TimelineBarTag);
                // The timeline bar is read only in this branch and from SidebarInfo3. SidebarInfo2
                // never supplies it.
                if (xPathSubNode != null)
                {
                    this.TimelineBar = xPathSubNode.InnerXml;
                }
                //左邊窗格寬度,用於佈局
                xPathSubNode = xPathNode.SelectSingleNode(LeftWidthTag);
                if (xPathSubNode != null)
                {
                    // Convert.ToInt32 throws on text that is not an integer; an empty element also
                    // fails here rather than falling back to the default.
                    this.LeftWidth = Convert.ToInt32(xPathSubNode.InnerXml);
                }
                //底部窗格寬度 ,用於佈局
                xPathSubNode = xPathNode.SelectSingleNode(BottomHightTag);
                if (xPathSubNode != null)
                {
                    // The rules match LeftWidth: "230" gives 230, while "" or "12.5" throws
                    // FormatException, and a number past int.MaxValue throws OverflowException.
                    this.BottomHight = Convert.ToInt32(xPathSubNode.InnerXml);
                }
                //左邊窗格是否展開
                xPathSubNode = xPathNode.SelectSingleNode(IsLeftExpandedTag);
                if (xPathSubNode != null)
                {
                    // Convert.ToBoolean accepts only "True" or "False" in any letter case, which
                    // matches what Save writes via bool.ToString.
                    this.IsLeftExpanded = Convert.ToBoolean(xPathSubNode.InnerXml);
                }
                
                // This is the last of the eight lookups. Any value whose child was absent keeps
                // its constructor default, or whatever an earlier Load or Clone left there.
                xPathSubNode = xPathNode.SelectSingleNode(IsBottomExpandedTag);
                if (xPathSubNode != null)
                {
                    this.IsBottomExpanded = Convert.ToBoolean(xPathSubNode.InnerXml);
                }
                #endregion
            }
            else
            {
                #region 讀取【appinfo.xml】
                //向下相容:
                xPathNode = xPathSubNodeMain.SelectSingleNode("SidebarInfo2");  //2017401 appinfo 這裡還是原來的
                // This is the fallback for XML without a SidebarInfo child. SidebarInfo2 carries
                // the step, property and history bars together with the left pane width and flag.
                if (xPathNode != null)
                {
                    XPathNavigator xPathNode2 = xPathNode.SelectSingleNode(StepBarTag);
                    if (xPathNode2 != null)
                    {
                        this.StepBar = xPathNode2.InnerXml;
                    }
                    xPathNode2 = xPathNode.SelectSingleNode(PropertyBarTag);
                    if (xPathNode2 != null)
                    {
                        this.PropertyBar = xPathNode2.InnerXml;
                    }
                    xPathNode2 = xPathNode.SelectSingleNode(HistoryBarTag);
                    if (xPathNode2 != null)
                    {
                        this.HistoryBar = xPathNode2.InnerXml;
                    }

                    xPathNode2 = xPathNode.SelectSingleNode(LeftWidthTag);
                    if (xPathNode2 != null)
                    {
                        // The same Convert.ToInt32 rules apply here as in the newer branch. A
                        // non-integer width throws and stops the rest of the load.
                        this.LeftWidth = Convert.ToInt32(xPathNode2.InnerXml);
                    }
                    xPathNode2 = xPathNode.SelectSingleNode(IsLeftExpandedTag);
                    if (xPathNode2 != null)
                    {
                        this.IsLeftExpanded = Convert.ToBoolean(xPathNode2.InnerXml);
                    }
                }

                // This is checked on its own, not as an else of SidebarInfo2, so a file may have
                // either node, both or neither. With neither, this Load changes nothing.
                xPathNode = xPathSubNodeMain.SelectSingleNode("SidebarInfo3");
                if (xPathNode != null)
                {
                    // SidebarInfo3 carries the timeline bar and the bottom pane height and flag,
                    // which are the values SidebarInfo2 lacks.
                    XPathNavigator xPathNode2 = xPathNode.SelectSingleNode(TimelineBarTag);
                    if (xPathNode2 != null)
                    {
                        this.TimelineBar = xPathNode2.InnerXml;
                    }

                    xPathNode2 = xPathNode.SelectSingleNode(BottomHightTag);
                    if (xPathNode2 != null)
                    {
                        this.BottomHight = Convert.ToInt32(xPathNode2.InnerXml);
                    }
                    xPathNode2 = xPathNode.SelectSingleNode(IsBottomExpandedTag);
                    if (xPathNode2 != null)
                    {
                        this.IsBottomExpanded = Convert.ToBoolean(xPathNode2.InnerXml);
                    }
                }
                #endregion
            }

        }
        /// <summary>
        /// 保存結點資訊
        /// </summary>
        /// <param name="xmlWriter">執行將【配置資訊】寫入 sidebar.xml 的XmlWriter物件</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Save(XmlWriter xmlWriter)
        {

            // Writes all eight values under a single SidebarInfo element, the newer layout that
            // Load checks first. Numbers and flags are written with ToString so that Load can
            // parse them back.
            xmlWriter.WriteStartElement(SidebarInfoNodeTag);
            // The children are written in a fixed order. Load finds each child by name, so reading
            // does not depend on that order.
            xmlWriter.WriteElementString(StepBarTag, this.StepBar);
            xmlWriter.WriteElementString(PropertyBarTag, this.PropertyBar);
            xmlWriter.WriteElementString(HistoryBarTag, this.HistoryBar);
            xmlWriter.WriteElementString(TimelineBarTag, this.TimelineBar);
            // An int written with ToString comes back through Convert.ToInt32 unchanged. For
            // example, 300 is written as "300" and read back as 300.
            xmlWriter.WriteElementString(LeftWidthTag, this.LeftWidth.ToString());
            xmlWriter.WriteElementString(BottomHightTag, this.BottomHight.ToString ());
            // bool.ToString writes "True" or "False", which Convert.ToBoolean in Load accepts.
            xmlWriter.WriteElementString(IsLeftExpandedTag, this.IsLeftExpanded.ToString());
            xmlWriter.WriteElementString(IsBottomExpandedTag, this.IsBottomExpanded.ToString());
            // Only the SidebarInfo element is closed here. The caller owns the writer, its parent
            // elements and flushing it.
            xmlWriter.WriteEndElement();

        }
        /// <summary>
        /// 自appinfo.xml讀取資訊,僅在初始化的時候調用
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void LoadFromAppInfoXml()
        {
            // Each call builds its own AppInfoXml. Nothing read here is kept on this object except
            // the eight values.
            AppInfoXml xml = new AppInfoXml();
            // When the newer SidebarInfo node is absent, the split SidebarInfo2 and SidebarInfo3
            // layout is read instead. Unlike Load, every value is read unconditionally here, and
            // the numeric and boolean conversions throw if the text cannot be parsed.
            if (xml.isHaveNode("/Belletia_Dojo_Lessons/SidebarInfo/"))
            {
                // All four bar strings come from the SidebarInfo node, which is the same node that
                // SaveToAppInfoXml writes.
                this.StepBar = xml.GetNodeText("/Belletia_Dojo_Lessons/SidebarInfo/StepBar/", "StepBarNullException");
                this.PropertyBar = xml.GetNodeText("/Belletia_Dojo_Lessons/SidebarInfo/PropertyBar/", "PropertyBarNullException");
                this.HistoryBar = xml.GetNodeText("/Belletia_Dojo_Lessons/SidebarInfo/HistoryBar/", "HistoryBarNullException");
                this.TimelineBar = xml.GetNodeText("/Belletia_Dojo_Lessons/SidebarInfo/TimelineBar/", "TimelineBarNullException");

                // For example, a stored "300" sets LeftWidth to 300, and a missing or non-numeric
                // value makes the conversion throw before the remaining values are set.
                this.LeftWidth = Convert.ToInt32(xml.GetNodeText("/Belletia_Dojo_Lessons/SidebarInfo/LeftWidth/", "LeftWidthNullException"));
                this.BottomHight = Convert.ToInt32(xml.GetNodeText("/Belletia_Dojo_Lessons/SidebarInfo/BottomHight/", "BottomHightNullException"));

                // The two flags are read last, so a failure on either one leaves the bars and
                // sizes already updated.
                this.IsLeftExpanded = Convert.ToBoolean(xml.GetNodeText("/Belletia_Dojo_Lessons/SidebarInfo/IsLeftExpanded/", "IsLeftExpandedNullException"));
                this.IsBottomExpanded = Convert.ToBoolean(xml.GetNodeText("/Belletia_Dojo_Lessons/SidebarInfo/IsBottomExpanded/", "IsBottomExpandedNullException"));
            }
            else
            {
                // This branch splits the values the way Load does. The step, property and history
                // bars and the left width and flag come from SidebarInfo2, and the rest come from
                // SidebarInfo3.
                this.StepBar = xml.GetNodeText("/Belletia_Dojo_Lessons/SidebarInfo2/StepBar/", "StepBarNullException");
                this.PropertyBar = xml.GetNodeText("/Belletia_Dojo_Lessons/SidebarInfo2/PropertyBar/", "PropertyBarNullException");
                this.HistoryBar = xml.GetNodeText("/Belletia_Dojo_Lessons/SidebarInfo2/HistoryBar/", "HistoryBarNullException");
                // TimelineBar is read from SidebarInfo3 even though the surrounding reads use
                // SidebarInfo2.
                this.TimelineBar = xml.GetNodeText("/Belletia_Dojo_Lessons/SidebarInfo3/TimelineBar/", "TimelineBarNullException");
                this.LeftWidth = Convert.ToInt32(xml.GetNodeText("/Belletia_Dojo_Lessons/SidebarInfo2/LeftWidth/", "LeftWidthNullException"));
                // As in Load's fallback, the bottom height lives under SidebarInfo3, not
                // SidebarInfo2.
                this.BottomHight = Convert.ToInt32(xml.GetNodeText("/Belletia_Dojo_Lessons/SidebarInfo3/BottomHight/", "BottomHightNullException"));
                this.IsLeftExpanded = Convert.ToBoolean(xml.GetNodeText("/Belletia_Dojo_Lessons/SidebarInfo2/IsLeftExpanded/", "IsLeftExpandedNullException"));
                this.IsBottomExpanded = Convert.ToBoolean(xml.GetNodeText("/Belletia_Dojo_Lessons/SidebarInfo3/IsBottomExpanded/", "IsBottomExpandedNullException"));
            }

        }
        /// <summary>
        /// 保存資訊到appinfo.xml
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SaveToAppInfoXml()
        {
            // This AppInfoXml instance is separate from the one LoadFromAppInfoXml uses. The
            // values written below are persisted only by the Save call at the end.
            AppInfoXml xml = new AppInfoXml();
            // Always writes to the newer SidebarInfo paths, so the next read through
            // LoadFromAppInfoXml takes the first branch.
            xml.SetNodeText("/Belletia_Dojo_Lessons/SidebarInfo/StepBar/", this.StepBar);
            xml.SetNodeText("/Belletia_Dojo_Lessons/SidebarInfo/PropertyBar/", this.PropertyBar);
            xml.SetNodeText("/Belletia_Dojo_Lessons/SidebarInfo/HistoryBar/", this.HistoryBar);
            xml.SetNodeText("/Belletia_Dojo_Lessons/SidebarInfo/TimelineBar/", this.TimelineBar);
            // Sizes are written with ToString, and flags on the next lines likewise, matching the
            // text that LoadFromAppInfoXml parses with Convert.
            xml.SetNodeText("/Belletia_Dojo_Lessons/SidebarInfo/LeftWidth/", this.LeftWidth.ToString());
            xml.SetNodeText("/Belletia_Dojo_Lessons/SidebarInfo/BottomHight/", this.BottomHight.ToString());
            xml.SetNodeText("/Belletia_Dojo_Lessons/SidebarInfo/IsLeftExpanded/", this.IsLeftExpanded.ToString());
            xml.SetNodeText("/Belletia_Dojo_Lessons/SidebarInfo/IsBottomExpanded/", this.IsBottomExpanded.ToString());
            // This runs only after all eight SetNodeText calls. If any of them throws, Save is
            // never reached.
            xml.Save();
        }
        #endregion
    }
}
