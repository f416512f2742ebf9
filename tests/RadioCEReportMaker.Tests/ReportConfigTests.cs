using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using BriroTroRadioReport;
using Xunit;

namespace RadioCEReportMaker.Tests
{
    public class ReportConfigTests
    {
        static readonly string Here = AppContext.BaseDirectory;

        static T Read<T>(string file)
        {
            // MainWindow.LoadPathInfo / LoadConfig read the files this way.
            using (StreamReader sr = new StreamReader(Path.Combine(Here, file)))
                return (T)new XmlSerializer(typeof(T)).Deserialize(sr);
        }

        // ReportProc's choice of report maker from CEPath.xml's ReportType.
        static ReportTypeCE Choose(string reportType)
        {
            KeyValuePair<int, string> item = new RowConf().CETypeList.FirstOrDefault(x => x.Value == reportType);
            return (ReportTypeCE)(item.Value == null ? -1 : item.Key);
        }

        [Fact]
        public void ShippedCEPathNamesAReportTypeAndItsTemplateFolder()
        {
            PathInfo pathInfo = Read<PathInfo>("CEPath.xml");

            Assert.Equal(ReportTypeCE.EN300_328_WiFi_SISO, Choose(pathInfo.ReportType));
            Assert.EndsWith("\\Templates\\" + pathInfo.ReportType, pathInfo.TemplatePath);
            Assert.False(string.IsNullOrEmpty(pathInfo.WorksheetPath));
            // The file has no AxWorksheetPath: the MIMO reports compare it with "".
            Assert.Equal("", pathInfo.AxWorksheetPath);
        }

        [Fact]
        public void ShippedConfGivesTheIndexTitleFont()
        {
            Conf conf = Read<Conf>("Conf.xml");

            Assert.Equal("Arial", conf.IndexTitleFont);
            Assert.Equal(14, conf.IndexTitleFontSize);
        }

        public static IEnumerable<object[]> ReportTypes()
        {
            return Enum.GetValues(typeof(ReportTypeCE)).Cast<ReportTypeCE>().Select(t => new object[] { t });
        }

        /// <summary>
        /// Each report type is found by its CEPath.xml name, and its template folder holds what
        /// MakeReport opens and MakeReportBody inserts: HeaderFooter.docx, Cover.docx and every
        /// CHn.docx that the report class asks for, each with a heading for the index and every
        /// bookmark that the class's chapters fill.
        /// </summary>
        [Theory]
        [MemberData(nameof(ReportTypes))]
        public void ReportTypeIsChosenByNameAndHasItsTemplates(ReportTypeCE type)
        {
            string name = new RowConf().CETypeList[(int)type];
            Assert.Equal(type, Choose(name));

            string folder = Path.Combine(Here, "Templates", name);
            Assert.True(File.Exists(Path.Combine(folder, "HeaderFooter.docx")));
            Assert.True(File.Exists(Path.Combine(folder, "Cover.docx")));

            string code = string.Concat(SourceFiles(type).Select(File.ReadAllText));
            List<string> chapters = Regex.Matches(code, "\"(CH\\d+)\\.docx\"").Select(m => m.Groups[1].Value).Distinct().ToList();
            Assert.NotEmpty(chapters);
            foreach (string chapter in chapters)
            {
                string body = DocumentXml(Path.Combine(folder, chapter + ".docx"));
                Assert.Contains("w:val=\"Heading1\"", body);
                List<string> bookmarks = Regex.Matches(body, "w:name=\"([^\"]+)\"").Select(m => m.Groups[1].Value).ToList();
                // A literal such as "CH5_Img" is the base of numbered picture bookmarks.
                foreach (Match used in Regex.Matches(code, "\"(" + chapter + "_\\w+)\""))
                    Assert.Contains(bookmarks, b => b == used.Groups[1].Value || b.StartsWith(used.Groups[1].Value));
            }
        }

        static IEnumerable<string> SourceFiles(ReportTypeCE type)
        {
            // EN300_328_WiFi_SISO is made by EN300_328_SISO, which stands in EN300_328_SISO*.cs.
            string cls = type.ToString().Replace("_WiFi", "");
            string src = Path.GetFullPath(Path.Combine(Here, "..", "..", "..", "..", "..", "src"));
            return Directory.GetFiles(src, "*.cs").Where(f => Path.GetFileName(f).StartsWith(cls, StringComparison.OrdinalIgnoreCase));
        }

        static string DocumentXml(string docx)
        {
            using (ZipArchive zip = ZipFile.OpenRead(docx))
            using (StreamReader sr = new StreamReader(zip.GetEntry("word/document.xml").Open()))
                return sr.ReadToEnd();
        }
    }
}
