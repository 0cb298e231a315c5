/*
 * Packs two configuration XML files into one DojoConfig document, with an AppInfoCustom and an
 * AppInfoCommon section each tagged with a NeedImport attribute. Import splits such a document
 * back into one file per section. Both methods are static and share no state. Each logs any
 * exception and reports success as a bool.
 */
using System;
using System.IO;
using System.Xml.Linq;
using System.Xml.XPath;
using BELLETIA.Dojo.Base.Xml;

namespace BELLETIA.Dojo.Base.ImportExport
{
    public class ImportExport
    {

        //匯出設定用的 XML。
        public static bool ExportTo(string desFullPath)
        {
            try
            {
                // Both sections start with NeedImport "0"; the flags are adjusted after loading,
                // below.
                XElement appInfoCustom = new XElement("AppInfoCustom", new XAttribute("NeedImport", "0"));
                XElement appInfoCommon = new XElement("AppInfoCommon", new XAttribute("NeedImport", "0"));
                XDocument doc = new XDocument(
              new XComment("匯出用的Xml 檔案"),
              new XElement("DojoConfig", new[]
              {
                appInfoCustom,
                appInfoCommon
              }));
                doc.Declaration = new XDeclaration("1.0", "utf-8", "yes");


                //XML：匯出資訊
                String fileCustom = AppInfoXml.AppInfoFileCustom;
                // A missing source file is not an error; with no custom file the output simply
                // holds an empty AppInfoCustom element.
                if (File.Exists(fileCustom))
                {
                    XDocument xDoc = XDocument.Load(fileCustom);
                    // The loaded file's root element is nested inside the section, so the section
                    // wraps the whole file rather than replacing it.
                    appInfoCustom.Add(xDoc.Elements());
                }

                // The common file is read from the shared temp folder rather than through
                // AppInfoXml.
                String fileCommon = GlobalInfo.strCommonTempFolderPath + "//DojoConfig.xml";
                if (File.Exists(fileCommon))
                {
                    XDocument xDoc = XDocument.Load(fileCommon);
                    appInfoCommon.Add(xDoc.Elements());
                }

                // The NeedImport flags are set on the sections; their loaded content stays.
                XElement node = doc.XPathSelectElement("//DojoConfig/AppInfoCustom");
                if (node != null)
                {
                    if (node.Attribute("NeedImport").Value != "0")
                    {
                        node.SetAttributeValue("NeedImport", "0");
                    }
                }


                // After both checks AppInfoCustom ends as "0" and AppInfoCommon as "1", whatever
                // they held before.
                node = doc.XPathSelectElement("//DojoConfig/AppInfoCommon");
                if (node != null)
                {
                    if (node.Attribute("NeedImport").Value == "0")
                    {
                        node.SetAttributeValue("NeedImport", "1");
                    }
                }


                // Save creates or overwrites the file at desFullPath.
                doc.Save(desFullPath);

            }
            catch (Exception ex)
            {
                // Any load, query or save failure lands here; the caller only sees false, with
                // details in the trace log.
                LogCtrl.WriteTrace(LogLevel.ERROR, ex.GetType(), ex.Message, ex.StackTrace);
                return false;
            }
            return true;
        }


        //匯入惠用的 XML。
        public static bool ImportTo(string srcFullPath, string desDir)
        {
            try
            {
                // Load throws on a missing or malformed file, which the catch turns into false.
                XDocument document = XDocument.Load(srcFullPath);
                if (document != null)
                {
                    if (!Directory.Exists(desDir))
                    {
                        Directory.CreateDirectory(desDir);
                    }

                    //取得惠用 AppInfoCustom
                    XElement node = document.XPathSelectElement("//DojoConfig/AppInfoCustom");

                    //檢查是否是舊格式
                    if (node == null)
                    {
                        // A document whose root is Root instead of DojoConfig is still accepted,
                        // with the same section names.
                        node = document.XPathSelectElement("//Root/AppInfoCustom");
                    }
                    if (node != null)
                    {
                        XDocument customDocument = new XDocument();
                        customDocument.Declaration = new XDeclaration("1.0", "utf-8", "yes");
                        // The section element itself becomes the new root, so AppInfoCustom.xml
                        // holds the AppInfoCustom wrapper around what ExportTo embedded; because
                        // node still belongs to the source document, Add inserts a copy.
                        customDocument.Add(node);
                        // An existing file is overwritten; a missing section leaves any old file
                        // in desDir untouched.
                        customDocument.Save(desDir + "\\AppInfoCustom.xml");
                    }

                    //取得惠用 AppInfoCommon
                    node = document.XPathSelectElement("//DojoConfig/AppInfoCommon");

                    //檢查是否是舊格式
                    if (node == null)
                    {
                        node = document.XPathSelectElement("//Root/AppInfoCommon");
                    }
                    if (node != null)
                    {
                        XDocument commonDocument = new XDocument();
                        commonDocument.Declaration = new XDeclaration("1.0", "utf-8", "yes");
                        commonDocument.Add(node);
                        // The common section is written as DojoConfig.xml, the name ExportTo
                        // reads. If this save fails, the custom file written above stays on disk
                        // while the method returns false.
                        commonDocument.Save(desDir + "\\DojoConfig.xml");
                    }
                }

            }
            catch (Exception ex)
            {
                LogCtrl.WriteTrace(LogLevel.ERROR, ex.GetType(), ex.Message, ex.StackTrace);
                return false;
            }
            // True is also returned when neither section was found and nothing was written.
            return true;

        }
    }
}
