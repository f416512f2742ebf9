using Microsoft.Office.Interop.Excel;
using RadioReport;
using System.Collections.Generic;
using System.Windows;

namespace RadioCEReportMaker
{
    /// <summary>
    /// EN301_893
    /// MIMOソフトで出力されたファイルにより作成されたレポートを処理する
    /// </summary>
    partial class EN301_893_MIMO : ReportBase
    {
        /// <summary>
        /// 最大振幅のデータの取得
        /// </summary>
        private bool GetWorstPower(ref List<string> channelList, ref List<string> PowerList, string sheetName)
        {
            // Starts true and can only turn false, so one blank cell in either column fails the
            // whole read.
            bool errorCheck = true;

            _Worksheet temp = this.ExcelWorkbook.Sheets[sheetName];

            // Both lists are emptied first, so earlier contents never mix with this sheet's
            // values.
            channelList.Clear();
            PowerList.Clear();

            string writeColumnCH = "H";
            string writeColumnLEV = "I";

            // With the inclusive bound writeRowStart + 19, rows 6 through 25 are read, twenty per
            // column.
            int writeRowStart = 6;

            //チャンネル
            for (int i = writeRowStart; i <= writeRowStart + 19; i++)
            {
                channelList.Add(GetCellString(temp, i, writeColumnCH));
            }

            for (int i = writeRowStart; i <= writeRowStart + 19; i++)
            {
                PowerList.Add(GetCellString_UnderPoint2(temp, i, writeColumnLEV));
            }

            //取得したデータが""の場合の処理
            foreach (string item in PowerList)
            {
                if (item == "" || item == string.Empty)
                {
                    errorCheck = false;
                }
            }

            foreach (string item in channelList)
            {
                if (item == "" || item == string.Empty)
                {
                    errorCheck = false;
                }

            }


            // Even on false, the lists stay filled, blanks included, in row order.
            return errorCheck;

        }

    }
}
