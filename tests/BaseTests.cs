/*
 * Tests several DojoBase helpers on files in a temporary folder. They cover folder size summing
 * and scaling, and the course list written to SPF/constant.xml. They also cover export and import
 * of the two settings files, and saving and loading the sidebar layout both in lesson XML and in
 * the user's appinfo.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using BELLETIA.Dojo.Base;
using BELLETIA.Dojo.Base.GeneralistInfo;
using BELLETIA.Dojo.Base.Xml;
using Xunit;
using IE = BELLETIA.Dojo.Base.ImportExport.ImportExport;

namespace Tests
{
    public class FileSizeViewerTests : TempFolder
    {
        [Fact]
        public void SizeOfFileAndOfFolderWithSubfolders()
        {
            File.WriteAllBytes(Dir + "/a.bin", new byte[100]);
            Directory.CreateDirectory(Dir + "/sub/deeper");
            File.WriteAllBytes(Dir + "/sub/b.bin", new byte[20]);
            File.WriteAllBytes(Dir + "/sub/deeper/c.bin", new byte[3]);
            Assert.Equal(100, FileSizeViewer.GetFilesSize(Dir + "/a.bin"));
            // The folder total includes the nested subfolder: 100 + 20 + 3 = 123.
            Assert.Equal(123, FileSizeViewer.GetFilesSize(Dir));
            int multiple = 0;
            Assert.Equal(123, FileSizeViewer.GetFilesSizeWithMultiple(Dir, 1024, ref multiple));
            // 123 fits in an Int32, so it is returned unscaled and multiple is 1.
            Assert.Equal(1, multiple);
        }

        [Fact]
        public void SizePastInt32IsScaledByTheBase()
        {
            int multiple = 0;
            // 5000000000 is past Int32, so it is divided once by the base: 5000000000 / 1024 =
            // 4882812.5, truncated to 4882812, and multiple becomes 1024.
            Assert.Equal(4882812, FileSizeViewer.GetFilesSizeWithMultiple(5000000000L, 1024, ref multiple));
            Assert.Equal(1024, multiple);
        }

        [Fact]
        public void MissingPathThrows()
        {
            Assert.Throws<FileNotFoundException>(() => FileSizeViewer.GetFilesSize(Dir + "/none"));
        }
    }

    public class LWListInfoTests : TempFolder
    {
        private LWListInfo NewList()
        {
            // Two lessons and two app files, paired by position.
            var info = new LWListInfo { SaveLWPath = Dir, Cname = "Course A" };
            info.ArrLessonListFile = new List<string[]> { new[] { "app", "L1" }, new[] { "app", "L2" } };
            info.arrTpathListFile.AddRange(new[] { "D1\\a.lwex", "D2\\b.lwex" });
            return info;
        }

        [Fact]
        public void ReadWriteWritesOneCourseALesson()
        {
            Directory.CreateDirectory(Dir + "/SPF");
            NewList().ReadWrite();
            var doc = new XmlDocument();
            doc.Load(Dir + "/SPF/constant.xml");
            Assert.Equal("Course A", doc.SelectSingleNode("/StartProject/Header/JobName").InnerText);
            // DocumentCreator is a time stamp of eight digits, an underscore and four digits.
            Assert.Matches(@"^\d{8}_\d{4}$", doc.SelectSingleNode("/StartProject/Header/DocumentCreator").InnerText);
            XmlNodeList courses = doc.SelectNodes("/StartProject/CourseList/Course");
            Assert.Equal(2, courses.Count);
            // Path comes from the second element of the lesson entry, and AppFile from the
            // matching entry of arrTpathListFile.
            Assert.Equal("L2", courses[1].SelectSingleNode("Path").InnerText);
            Assert.Equal("D2\\b.lwex", courses[1].SelectSingleNode("Content/AppFile").InnerText);
            Assert.Equal("1_1", courses[0].Attributes["FlashButtonTypeId"].Value);
            // FlashButtonTypeId numbers the courses from 1.
            Assert.Equal("1_2", courses[1].Attributes["FlashButtonTypeId"].Value);
        }

        [Fact]
        public void NoSpfFolderWritesNothing()
        {
            Assert.ThrowsAny<IOException>(() => NewList().ReadWrite());
            // Without an SPF folder, ReadWrite throws and does not create the folder.
            Assert.False(Directory.Exists(Dir + "/SPF"));
        }
    }

    public class ImportExportTests : TempFolder
    {
        [Fact]
        public void ExportThenImportGivesBothFilesBack()
        {
            var xml = new AppInfoXml();
            xml.SetNodeText("Content/TTS/LastLan", "CN");
            xml.Save();
            File.WriteAllText(Dir + "/DojoConfig.xml", "<Common><Key>v1</Key></Common>");
            Assert.True(IE.ExportTo(Dir + "/export.xml"));

            // Import recreates both files in the target folder under their usual names.
            Assert.True(IE.ImportTo(Dir + "/export.xml", Dir + "/in/new"));
            // The imported user file keeps Belletia_Dojo_Lessons as a child of its root, holding
            // the value set above.
            Assert.Equal("CN", XDocument.Load(Dir + "/in/new/AppInfoCustom.xml").Root.Element("Belletia_Dojo_Lessons").Element("Content").Element("TTS").Element("LastLan").Value);
            Assert.Equal("v1", XDocument.Load(Dir + "/in/new/DojoConfig.xml").Root.Element("Common").Element("Key").Value);
        }

        [Fact]
        public void ImportReadsTheOlderRootLayout()
        {
            File.WriteAllText(Dir + "/old.xml", "<Root><AppInfoCustom><A>1</A></AppInfoCustom><AppInfoCommon><B>2</B></AppInfoCommon></Root>");
            // The older layout keeps the user settings under AppInfoCustom and the shared config
            // under AppInfoCommon, and the latter becomes DojoConfig.xml.
            Assert.True(IE.ImportTo(Dir + "/old.xml", Dir + "/in"));
            Assert.Equal("1", XDocument.Load(Dir + "/in/AppInfoCustom.xml").Root.Value);
            Assert.Equal("2", XDocument.Load(Dir + "/in/DojoConfig.xml").Root.Value);
        }

        [Fact]
        public void UnreadableSourceGivesFalse()
        {
            File.WriteAllText(Dir + "/bad.xml", "not xml");
            Assert.False(IE.ImportTo(Dir + "/bad.xml", Dir + "/in"));
            // Both an unparseable source and a missing one give false rather than an exception.
            Assert.False(IE.ImportTo(Dir + "/missing.xml", Dir + "/in"));
        }
    }

    public class SidebarInfoTests : TempFolder
    {
        private static SidebarInfo Sample()
        {
            return new SidebarInfo { StepBar = "10", PropertyBar = "20", HistoryBar = "30", TimelineBar = "40", LeftWidth = 111, BottomHight = 222, IsLeftExpanded = false, IsBottomExpanded = false };
        }

        private static void AssertSample(SidebarInfo info)
        {
            Assert.Equal(new object[] { "10", "20", "30", "40", 111, 222, false, false },
                new object[] { info.StepBar, info.PropertyBar, info.HistoryBar, info.TimelineBar, info.LeftWidth, info.BottomHight, info.IsLeftExpanded, info.IsBottomExpanded });
        }

        [Fact]
        public void SaveThenLoadGivesTheValuesBack()
        {
            var sb = new StringBuilder();
            using (XmlWriter writer = XmlWriter.Create(sb))
            {
                writer.WriteStartElement("Lesson");
                // Save writes into the element that is already open, so the test supplies the
                // Lesson wrapper around it.
                Sample().Save(writer);
                writer.WriteEndElement();
            }
            var loaded = new SidebarInfo();
            loaded.Load(new XmlDocument { InnerXml = sb.ToString() }.CreateNavigator().SelectSingleNode("Lesson"));
            AssertSample(loaded);
        }

        [Fact]
        public void OlderSplitLayoutReads()
        {
            // The older layout splits the fields across SidebarInfo2 and SidebarInfo3, and
            // booleans are read whether they are written as False or false.
            var doc = new XmlDocument
            {
                InnerXml = "<L><SidebarInfo2><StepBar>10</StepBar><PropertyBar>20</PropertyBar><HistoryBar>30</HistoryBar><LeftWidth>111</LeftWidth><IsLeftExpanded>False</IsLeftExpanded></SidebarInfo2>"
                    + "<SidebarInfo3><TimelineBar>40</TimelineBar><BottomHight>222</BottomHight><IsBottomExpanded>false</IsBottomExpanded></SidebarInfo3></L>"
            };
            var loaded = new SidebarInfo();
            loaded.Load(doc.CreateNavigator().SelectSingleNode("L"));
            AssertSample(loaded);
        }

        [Fact]
        public void SaveToAppInfoXmlReadsBack()
        {
            var fresh = new SidebarInfo(true);
            // Before any save, SidebarInfo(true) gives these defaults; after SaveToAppInfoXml it
            // gives the saved values.
            Assert.Equal(new object[] { 300, 230, true, true }, new object[] { fresh.LeftWidth, fresh.BottomHight, fresh.IsLeftExpanded, fresh.IsBottomExpanded });
            Sample().SaveToAppInfoXml();
            AssertSample(new SidebarInfo(true));
        }
    }
}
