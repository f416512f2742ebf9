using System;
using System.Collections.Generic;

namespace BriroTroRadioReport
{
    /// <summary>
    /// 보고서 종류: MainWindow.ReportProc 이 CEPath.xml 의 ReportType 이름으로 고른다.
    /// </summary>
    public enum ReportTypeCE
    {
        EN300_328_WiFi_SISO,
        EN300_328_WiFi_MIMO,
        EN301_893_WiFi_SISO,
        EN301_893_WiFi_MIMO,
        EN300_440_WiFi_SISO,
        EN300_440_WiFi_MIMO,
        EN300_328_BT,
        EN300_328_BLE
    }

    /// <summary>
    /// CEPath.xml: 템플릿 폴더, 워크시트, 결과 파일, 보고서 종류.
    /// </summary>
    public class PathInfo
    {
        public string TemplatePath { get; set; }
        public string WorksheetPath { get; set; }
        public string AxWorksheetPath { get; set; } = "";
        public string WordOutputFile { get; set; }
        public string ReportType { get; set; }
    }

    /// <summary>
    /// Conf.xml: 목차 제목의 글꼴과 크기.
    /// </summary>
    public class Conf
    {
        public string IndexTitleFont { get; set; }
        public int IndexTitleFontSize { get; set; }
    }

    public class RowConf
    {
        // (int)ReportTypeCE -> CEPath.xml 의 ReportType 이름
        public Dictionary<int, string> CETypeList { get; set; } = new Dictionary<int, string>();

        public RowConf()
        {
            foreach (ReportTypeCE type in Enum.GetValues(typeof(ReportTypeCE)))
                CETypeList[(int)type] = type.ToString();
        }
    }
}
