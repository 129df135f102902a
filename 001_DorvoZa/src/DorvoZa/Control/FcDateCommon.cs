/*
 * Loads a table of up to five Japanese eras (name, short name, symbol and start date as a yyyymmdd
 * integer) from DorvoZa.xml beside the assembly into four parallel arrays, and writes a default
 * file first when none exists. The constructor fills the table, so every instance has it before
 * xml_SeiToWa reads m_strNengoStartYmd by index; the era scans assume the slots hold ascending
 * start dates, and a start date of 0 marks the end of the loaded eras. The other methods work on
 * yyyymmdd and hhmmss integers: they check and parse dates, find weekdays and month lengths, and
 * add years, months and days. IsCustomFormat checks a format string against the token constants by
 * substring search.
 */
using System;
using System.Reflection;
using System.Resources;
using System.IO;
using System.Text;
using System.Xml;
using System.Windows.Forms;

namespace DorvoZa.Control
{
    /// <summary>
    /// 日付生成共通クラス
    /// </summary>
    public class FcDateCommon
    {
        #region 定数

        /// <summary>
        /// 西暦4桁
        /// </summary>
        public const string m_strFormat_Seireki4 = "YYYY";
        /// <summary>
        /// 西暦2桁
        /// </summary>
        public const string m_strFormat_Seireki2 = "yy";
        /// <summary>
        /// 和暦2桁
        /// </summary>
        public const string m_strFormat_Wareki = "jj";
        /// <summary>
        /// 月
        /// </summary>
        public const string m_strFormat_Month = "MM";
        /// <summary>
        /// 日
        /// </summary>
        public const string m_strFormat_Day = "dd";
        /// <summary>
        /// 時(24時間)
        /// </summary>
        public const string m_strFormat_Hour24 = "HH";
        /// <summary>
        /// 時(12時間)
        /// </summary>
        public const string m_strFormat_Hour12 = "hh";
        /// <summary>
        /// 分
        /// </summary>
        public const string m_strFormat_Minutes = "mm";
        /// <summary>
        /// 秒
        /// </summary>
        public const string m_strFormat_Second = "ss";
        /// <summary>
        /// 年号
        /// </summary>
        public const string m_strFormat_Nengou2 = "NG";
        /// <summary>
        /// 年号
        /// </summary>
        public const string m_strFormat_Nengou1 = "n";
        /// <summary>
        /// 年号
        /// </summary>
        public const string m_strFormat_NengouS = "g";
        /// <summary>
        /// AM/PM
        /// </summary>
        public const string m_strFormat_Time12_24 = "tt";
        /// <summary>
        /// 曜日(3文字)
        /// </summary>
        public const string m_strFormat_Week3 = "WWW";
        /// <summary>
        /// 曜日(1文字)
        /// </summary>
        public const string m_strFormat_Week1 = "w";

        /// <summary>
        /// 西暦4桁
        /// </summary>
        public const string m_strFormat_Seireki4_S = "Y";
        /// <summary>
        /// 西暦2桁
        /// </summary>
        public const string m_strFormat_Seireki2_S = "y";
        /// <summary>
        /// 和暦2桁
        /// </summary>
        public const string m_strFormat_Wareki_S = "j";
        /// <summary>
        /// 月
        /// </summary>
        public const string m_strFormat_Month_S = "M";
        /// <summary>
        /// 日
        /// </summary>
        public const string m_strFormat_Day_S = "d";
        /// <summary>
        /// 時(24時間)
        /// </summary>
        public const string m_strFormat_Hour24_S = "H";
        /// <summary>
        /// 時(12時間)
        /// </summary>
        public const string m_strFormat_Hour12_S = "h";
        /// <summary>
        /// 分
        /// </summary>
        public const string m_strFormat_Minutes_S = "m";
        /// <summary>
        /// 秒
        /// </summary>
        public const string m_strFormat_Second_S = "s";

        /// <summary>
        /// 午前1
        /// </summary>
        public const string m_strDateAm1Text = "AM";
        /// <summary>
        /// 午後1
        /// </summary>
        public const string m_strDatePm1Text = "PM";
        /// <summary>
        /// 午前2
        /// </summary>
        public const string m_strDateAm2Text = "午前";
        /// <summary>
        /// 午後2
        /// </summary>
        public const string m_strDatePm2Text = "午後";

        #endregion 定数

        #region "クラス変数"		

        /// <summary>
        /// 元号名を格納するための配列
        /// </summary>
        public string[] m_strNengoName = new string[5];
        /// <summary>
        /// 元号略称名を格納するための配列(元号変換で1桁を使用)
        /// </summary>
        public string[] m_strNengoShortName = new string[5];
        /// <summary>
        /// 元号記号名を格納するための配列(外部ツールの使用時に使用)
        /// </summary>
        public string[] m_strNengoSymbolName = new string[5];
        /// <summary>
        /// 元号スタート年月日を格納するための配列(yyyymmddにより格納)
        /// </summary>
        public int [] m_strNengoStartYmd = new int[5];

        #endregion "クラス変数"

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public FcDateCommon()
        {
            // The bool result is not checked, so an instance can hold empty slots: null names and
            // start dates of 0, which xml_SeiToWa treats as the end of the era table.
            xmlInitRead();
        }

        #endregion コンストラクタ



        #region xml処理

        /// <summary>
        /// DorvoZa.xml初期読込み
        /// </summary>
        /// <returns>true=正常、false=異常</returns>
        public bool xmlInitRead()
        {
            // nId is the array slot for the next nengo element, counted in document order;
            // elements past the fifth still raise it but are not stored because of the nId < 5
            // tests.
            int nId = 0;
            int nValue;
            string strValue;

            // The file name is joined to the assembly's directory below, so the lookup does not
            // depend on the process's current directory.
            string strPath = @"DorvoZa.xml";

            //アセンブリ格納場所を取得
            string strStartPath = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

            strPath = strStartPath + @"\" + strPath;

            // Any exception from writing the default file is not caught here and leaves
            // xmlInitRead, and so the constructor.
            if (System.IO.File.Exists(strPath) == false)
            {
                //ファイルが存在しない場合は作る。
                xmlInitWrite(strPath);
            }

            // Checked again so that a file still absent after writing leads straight to return
            // true with nothing loaded.
            if (System.IO.File.Exists(strPath))
            {
                // The stream is opened before the try, so an open failure is thrown to the caller
                // rather than turned into false.
                System.IO.FileStream fs = new System.IO.FileStream(strPath, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                //XmlReaderオブジェクト作成
                System.Xml.XmlTextReader reader = new System.Xml.XmlTextReader(fs);
                // With no resolver, external resources named in the document, such as a DTD, are
                // not fetched.
                reader.XmlResolver = null;

                try
                {
                    //全てのノードを読み込む
                    while (reader.Read())
                    {
                        // MoveToContent skips declarations, comments and whitespace so that the
                        // element test below sees the next element or text node.
                        reader.MoveToContent();
                        if ((reader.NodeType == System.Xml.XmlNodeType.Element) && (reader.HasAttributes))
                        {
                            // The idcode attribute is never read, so an era's slot comes from its
                            // position in the file, not from its id; the file must list eras in
                            // ascending start order.
                            if (reader.Name == "nengo")
                            {
                                // Attributes are visited by index and matched by exact,
                                // case-sensitive name; unknown attributes are ignored.
                                for (int i = 0; i < reader.AttributeCount; i++)
                                {
                                    reader.MoveToAttribute(i);

                                    // アイテムを取得
                                    if ((nId < 5) && (reader.Name == "name"))
                                    {
                                        m_strNengoName[nId] = reader.Value;
                                    }
                                    if ((nId < 5) && (reader.Name == "shortName"))
                                    {
                                        m_strNengoShortName[nId] = reader.Value;
                                    }
                                    if ((nId < 5) && (reader.Name == "symbol"))
                                    {
                                        m_strNengoSymbolName[nId] = reader.Value;
                                    }
                                    if ((nId < 5) && (reader.Name == "startDate"))
                                    {
                                        // "1868-09-08" becomes "18680908" and then 18680908; text
                                        // that does not parse leaves nValue at 0, which is stored
                                        // and read later as an empty slot.
                                        strValue = reader.Value.Replace("-","");
                                        int.TryParse(strValue, out  nValue);
                                        m_strNengoStartYmd[nId] = nValue;
                                    }

                                }

                                // Raised once per nengo element even when attributes are missing,
                                // so a missing attribute leaves null or 0 in that slot instead of
                                // shifting later eras.
                                nId++;
                            }
                            // Returns the reader from its last attribute to the element so the
                            // next Read moves on from the element itself.
                            reader.MoveToElement();
                        }

                    }
                }
                catch
                {
                    // A malformed file keeps the eras read before the fault.
                    return false;
                }
                finally
                {
                    fs.Close();
                    reader.Close();
                }
            }


            // A file read to its end, or none at all, gives true.
            return true;

        }

        /// <summary>
        /// DorvoZa.xml書き込み
        /// </summary>
        /// <param name="strPath">書き込むファイルのパス</param>
        /// <returns>ファイルの書き込みが成功したらtrue、失敗したらfalse</returns>
        public bool xmlInitWrite(string strPath)
        {
            // append is false, so an existing file at strPath is overwritten; the file is written
            // in Shift_JIS to match the declaration written next.
            StreamWriter writer = new StreamWriter(strPath, false, System.Text.Encoding.GetEncoding("Shift_JIS"));

            // The declared encoding lets the XmlTextReader in xmlInitRead decode the era names
            // with the same code page used to write them.
            writer.WriteLine("<?xml version=\"1.0\" encoding=\"shift_jis\" ?>");
            writer.WriteLine("<configuration>");


            writer.WriteLine("  <nengogroup>");

            // The five eras are written in ascending start order, which the scans in xml_SeiToWa
            // rely on; idcode is written but not loaded back.
            writer.WriteLine("    <nengo name = \"明治\" shortName = \"明\"  symbol = \"M\" startDate = \"1868-09-08\" idcode  = \"1\"/>");
            writer.WriteLine("    <nengo name = \"大正\" shortName = \"大\"  symbol = \"T\" startDate = \"1912-07-30\" idcode  = \"2\"/>");
            writer.WriteLine("    <nengo name = \"昭和\" shortName = \"昭\"  symbol = \"S\" startDate = \"1926-12-25\" idcode  = \"3\"/>");
            writer.WriteLine("    <nengo name = \"平成\" shortName = \"平\"  symbol = \"H\" startDate = \"1989-01-08\" idcode  = \"4\"/>");
            writer.WriteLine("    <nengo name = \"令和\" shortName = \"令\"  symbol = \"R\" startDate = \"2019-05-01\" idcode  = \"5\"/>");

            writer.WriteLine("  </nengogroup>");

            writer.WriteLine("  <calcgroup>");
            // xmlInitRead stores only nengo attributes, so this rate is not loaded by the code
            // here.
            writer.WriteLine("    <calctax rate= \"10.0\" />");
            writer.WriteLine("  </calcgroup>");

            writer.WriteLine("</configuration>");

            writer.Close();

            // Reached only when no exception is thrown; a failed write throws instead of returning
            // false.
            return true;
        }


        #endregion xml処理






        #region 分析

        /// <summary>
        /// 数値判定
        /// </summary>
        /// <param name="strInputData">データ</param>
        /// <returns>真:数値／FALSE非数値</returns>
        public bool IsNumeric(string strInputData)
        {
            // decimal.Parse with its default number style and the current culture, so values such
            // as " -1.5 " or "1,000" count as numeric, while null, empty or out-of-range text
            // throws and gives false.
            try
            {
                decimal deConv = decimal.Parse(strInputData);
            }
            catch 
            {
                return false;
            }


            return true;
        }

        /// <summary>
        /// 日付判定
        /// </summary>
        /// <param name="strDate">YYYMMDD</param>
        /// <returns>TRUE:日付／False:日付ではなかった</returns>
        public bool IsDateTime(string strDate, out int nLastDay)
        {
            // nLastDay is set only for eight-character input; other lengths leave it 0 even when
            // the date is valid.
            nLastDay = 0;

            try
            {
                if (strDate.Length == 8)
                {
                    // The last day comes from the first of the month plus one month minus one day:
                    // "20240215" gives 2024/02/01, then 2024/03/01, then 2024/02/29, so nLastDay
                    // is 29.
                    DateTime dtDate = DateTime.Parse(strDate.Substring(0, 4) + "/" + strDate.Substring(4, 2) + "/01");
                    dtDate = dtDate.AddMonths(1);
                    dtDate = dtDate.AddDays(-1);

                    nLastDay = dtDate.Day;
                }

                // The full date is checked after nLastDay is set, so "20240230" returns false with
                // nLastDay still 29; text of other lengths goes to DateTime.Parse unchanged, and
                // null throws on Length and gives false.
                if (strDate.Length == 8)
                {
                    strDate = strDate.Substring(0, 4) + "/" + strDate.Substring(4, 2) + "/" + strDate.Substring(6, 2);
                }
                // 日付型へ変換
                DateTime.Parse(strDate);
            }
            catch
            {
                return false;
            }

            return true;
        }


        /// <summary>
        /// システム日付取得
        /// </summary>
        /// <returns>システム日付</returns>
        public int GetNowDate()
        {
            string strDate = "";
            System.DateTime dtNow = System.DateTime.Now;
            // Uses local time; the padded year, month and day form an eight-digit value such as
            // 20240215, which fits in an int.
            strDate = dtNow.Year.ToString("0000") + dtNow.Month.ToString("00") + dtNow.Day.ToString("00");
            return int.Parse(strDate);
        }

        /// <summary>
        /// 指定日付から年号を判定し、西暦から和暦に変換して年月日を取得する。
        /// </summary>
        /// <param name="nDate">変換対象日付(YYYYMMDD形式)</param>
        /// <param name="nDateKbn">変換後和暦のタイプ(0 = 「明治」以降 / 1 = 「大正」以降 / 2 = 「昭和」以降 / 3 = 「平成」以降)</param>
        public void xml_SeiToWa(ref int nDate, ref int nDateKbn)
        {
            // Calls the main overload with the hold flag on and nFormatDay 0, so an out-of-range
            // date moves one era back or forward instead of being pinned to the chosen era.
            xml_SeiToWa(ref nDate, ref nDateKbn , true, 0);
        }

        /// <summary>
        /// 指定日付から年号を判定し、西暦から和暦に変換して年月日を取得する。
        /// </summary>
        /// <param name="nDate">変換対象日付(YYYYMMDD形式)</param>
        /// <param name="nDateKbn">変換後和暦のタイプ(0 = 「明治」以降 / 1 = 「大正」以降 / 2 = 「昭和」以降 / 3 = 「平成」以降)</param>
        /// <param name="bHoldEnableFlg">確定/保留の状態(True = 確定 / False = 保留)</param>
        /// <param name="nFormatDay">フォーマット(日)　0=1以下の日付は1日(初期値)、-1=1以下の年号は切り替え</param>
        public void xml_SeiToWa(ref int nDate, ref int nDateKbn, bool bHoldEnableFlg, int nFormatDay)
        {

            int nWYear;
            int nWMonth;
            int nWDay;
            int nNengoYear;

            bool bParamFlg = false;

            // 20190501 splits into year 2019, month 5 and day 1; every result below is era year *
            // 10000 + month * 100 + day, with the era year being the Gregorian year minus the
            // era's start year plus one, whatever the month and day.
            nWYear = nDate / 10000;
            nWMonth = (nDate % 10000) / 100;
            nWDay = nDate % 100;

            // Indexes 0 through 4 keep the caller's era; anything else becomes -1, which sends the
            // date to the full scan at the end of the method.
            if (nDateKbn >= 0 && nDateKbn <= 4)
            {
                if (nWYear == 0 || nWMonth == 0 || nWDay == 0)
                {
                    bParamFlg = true;
                }

            }
            else
            {
                nDateKbn = -1;
            }


            // A partial date with a year keeps the chosen era and skips all era switching:
            // 20190000 with index 3 (start 19890108) gives 2019 - 1989 + 1 = 31, so 310000, with
            // the zero month and day kept.
            if (bParamFlg == true && nWYear > 0)
            {
                if (bHoldEnableFlg == true)
                {
                    nNengoYear = m_strNengoStartYmd[nDateKbn] / 10000;
                    nNengoYear = nWYear - nNengoYear + 1;
                    nDate = (nNengoYear * 10000) + (nWMonth * 100) + nWDay;

                    return;
                }
            }


            // 和暦区分指定ありかつ、保留がTrueの場合
            if (nDateKbn >= 0)
            {
                if (bHoldEnableFlg == true)
                {

                    // nDateKbn cannot be negative inside this block, so the test only catches a
                    // full eight-digit date earlier than the first era. With index 0, 18000101
                    // becomes year 1 at the first era's start month and day, 10908 from 18680908;
                    // any other index gives 0 and -1.
                    if (nDateKbn < 0 || (nDate < m_strNengoStartYmd[0] && nDate > 9999999))
                    {
                        if (nDateKbn == 0)
                        {
                            nWMonth = m_strNengoStartYmd[0] % 10000 / 100;
                            nWDay = m_strNengoStartYmd[0] % 100;
                            nDate = (10000) + (nWMonth * 100) + nWDay;
                            nDateKbn = 0;
                        }
                        else
                        {
                            nDate = 0;
                            nDateKbn = -1;

                        }
                        return;
                    }

                    // A partial date here always has a zero year, because one with a year returned
                    // above, so the result is 0 with the era index unchanged.
                    if (bParamFlg == true)
                    {
                        nDate = 0;

                        return;
                    }

                    // 今の値から大きいかどうか判定
                    // 小さい場合は一つ小さい和暦にする
                    // 大きい場合は一つ大きい和暦にする
                    if (nDate < m_strNengoStartYmd[nDateKbn])
                    {
                        // Index 0 or nFormatDay -1 pins the date to year 1 of the chosen era at
                        // its start month and day: 20190430 with index 4 (start 20190501) gives
                        // 10501 and keeps index 4.
                        if (nDateKbn == 0 || nFormatDay == -1)
                        {
                            nWMonth = m_strNengoStartYmd[nDateKbn] % 10000 / 100;
                            nWDay = m_strNengoStartYmd[nDateKbn] % 100;
                            nDate = (10000) + (nWMonth * 100) + nWDay;
                        }
                        else
                        {
                            // Moves back one era only: 20190430 with index 4 uses start 19890108,
                            // giving 2019 - 1989 + 1 = 31 and so 310430, with index 3; the date is
                            // not checked against that earlier era's own start.
                            nNengoYear = m_strNengoStartYmd[nDateKbn - 1] / 10000;
                            nNengoYear = nWYear - nNengoYear + 1;
                            nDate = (nNengoYear * 10000) + (nWMonth * 100) + nWDay;
                            nDateKbn = nDateKbn - 1;
                        }
                    }
                    else
                    {

                        // Moves forward one era only when the next slot is loaded (non-zero) and
                        // the date has reached it: 20190501 with index 3 gives 2019 - 2019 + 1 =
                        // 1, so 10501 with index 4. Otherwise the chosen era stays: 20190430 with
                        // index 3 gives 310430.
                        if ((nDateKbn < 4 && (nDate >= m_strNengoStartYmd[nDateKbn + 1]) && (m_strNengoStartYmd[nDateKbn + 1]>0)))
                        {
                            nNengoYear = m_strNengoStartYmd[nDateKbn + 1] / 10000;
                            nNengoYear = nWYear - nNengoYear + 1;
                            nDate = (nNengoYear * 10000) + (nWMonth * 100) + nWDay;
                            nDateKbn = nDateKbn + 1;
                        }
                        else
                        {
                            nNengoYear = m_strNengoStartYmd[nDateKbn] / 10000;
                            nNengoYear = nWYear - nNengoYear + 1;
                            nDate = (nNengoYear * 10000) + (nWMonth * 100) + nWDay;

                        }
                    }

                    return;
                }

            }


            // The full scan finds the first era whose start is after the date and uses the one
            // before it: 19890107 passes the starts at slots 0 to 2, stops at 19890108 in slot 3,
            // and becomes 1989 - 1926 + 1 = 64, so 640107 with index 2.
            for (int i = 0; i <= 4; i++)
            {

                if (nDate < m_strNengoStartYmd[i])
                {
                    // A date before the first era's start cannot be converted and gives 0 with
                    // index -1.
                    if (i == 0)
                    {
                        nDate = 0;
                        nDateKbn = -1;

                        return;
                    }
                    else
                    {
                        nNengoYear = m_strNengoStartYmd[i - 1] / 10000;
                        nNengoYear = nWYear - nNengoYear + 1;
                        nDate = (nNengoYear * 10000) + (nWMonth * 100) + nWDay;
                        nDateKbn = i - 1;

                        return;
                    }

                }
                else if (m_strNengoStartYmd[i] == 0)
                {
                    if (i == 0)
                    {
                        nDate = 0;
                        nDateKbn = -1;

                        return;
                    }
                    else
                    {
                        nNengoYear = m_strNengoStartYmd[i - 1] / 10000;

                        nNengoYear = nWYear - nNengoYear + 1;
                        nDate = (nNengoYear * 10000) + (nWMonth * 100) + nWDay;
                        nDateKbn = i - 1;
                        return;
                    }

                }
            }

            // The loop ends without returning only when the date is on or after all five starts,
            // so it falls in the last era: 20240101 gives 2024 - 2019 + 1 = 6, so 60101 with index
            // 4.
            if (m_strNengoStartYmd[4] > 0)
            {
                if(nDate >= m_strNengoStartYmd[4])
                {
                    nNengoYear = m_strNengoStartYmd[4] / 10000;

                    nNengoYear = nWYear - nNengoYear + 1;
                    nDate = (nNengoYear * 10000) + (nWMonth * 100) + nWDay;
                    nDateKbn = 4;
                }
            }




        }

        /// <summary>
        /// 日付から曜日を取得する
        /// </summary>
        /// <param name="nDate">判定する日付</param>
        /// <returns>曜日の記号</returns>
        public string GetWeekString(int nDate)
        {

            // The order matches DayOfWeek numbering, where Sunday is 0, so the numeric value
            // indexes this array directly.
            string[] strWeek = { "日", "月", "火", "水", "木", "金", "土" };

            int nWYear;
            int nWMonth;
            int nWDay;

            nWYear = nDate / 10000;
            nWMonth = (nDate % 10000) / 100;
            nWDay = nDate % 100;

            string strDateTime;

            try
            {
                // Year 0 or an impossible month or day makes Parse throw, and the catch returns an
                // empty string.
                strDateTime = nWYear.ToString("0000") + "/" + nWMonth.ToString("00") + "/" + nWDay.ToString("00");

                System.DateTime dtDate = System.DateTime.Parse(strDateTime);
                // ToString("d") gives the enum's numeric value as text, such as "4" for Thursday,
                // which is parsed back into an index.
                int nDayOfWeek = int.Parse(dtDate.DayOfWeek.ToString("d"));

                if (nDayOfWeek < 0 | nDayOfWeek > 6)
                {
                    return "";
                }

                return strWeek[nDayOfWeek];
            }
            catch
            {
                return "";

            }
        }

        /// <summary>
        /// YYYYMMDD形式の日付を年月日の日付型に変換する
        /// </summary>
        /// <param name="nDate">yyyymmdd</param>
        /// <returns>日付型</returns>
        public object Conv_NumToDate(int nDate)
        {

            string strDate;
            System.DateTime dtDate;
            object objret;

            try
            {

                // The digits are cut as yyyy, mm and dd, so 20240215 becomes "2024/02/15"; fewer
                // than eight digits, including 0, make Substring throw, and the result is null.
                strDate = nDate.ToString();
                strDate = strDate.Substring(0, 4) + "/" + strDate.Substring(4, 2) + "/" + strDate.Substring(6, 2);

                // 日付型へ変換

                dtDate = System.DateTime.Parse(strDate);
                // The boxed DateTime is returned as object so that null can signal a failed
                // conversion.
                objret = dtDate;
            }
            catch
            {
                objret = null;
            }
            return objret;
        }

        /// <summary>
        /// HHMMSS形式の時間を年月日の日付型に変換する
        /// </summary>
        /// <param name="nTime">HHMMSS</param>
        /// <returns>日付型</returns>
        public object Conv_NumToTime(int nTime)
        {

            string strDate;
            string strTime;

            System.DateTime dtDate;
            object objret;

            try
            {

                // A fixed date carries the time, so callers get a DateTime on 1900/01/01 with only
                // the time part meaningful.
                strDate = "1900/01/01";

                strTime = nTime.ToString();
                // Padding restores a leading zero dropped by the int: 93000 becomes "093000" and
                // then "09:30:00"; an hour of 24 or more, or minutes or seconds of 60 or more,
                // fail Parse and give null.
                strTime = strTime.PadLeft(6, '0');
                strTime = strTime.Substring(0, 2) + ":" + strTime.Substring(2, 2) + ":" + strTime.Substring(4, 2);

                // 日付型へ変換

                dtDate = System.DateTime.Parse(strDate + " " + strTime);
                objret = dtDate;
            }
            catch
            {
                objret = null;
            }
            return objret;
        }

        /// <summary>
        /// YYYYMMDD&HHMMSS形式の時間を年月日の日付型に変換する
        /// </summary>
        /// <param name="nDate">YYYYMMDD</param>
        /// <param name="nTime">HHMMSS</param>
        /// <returns>日付型</returns>
        public object Conv_NumToDateTime(int nDate, int nTime)
        {
            // Zero means "not given": both zero gives null, a date alone gives midnight of that
            // date, and a time alone gives that time on 1900/01/01.
            if (nDate == 0 && nTime == 0)
            {
                return null;
            }
            else if (nDate > 0 && nTime == 0)
            {
                return Conv_NumToDate(nDate);
            }
            else if (nDate == 0 && nTime > 0)
            {
                return Conv_NumToTime(nTime);

            }

            string strDate;
            string strTime;

            System.DateTime dtDate;
            object objret;

            try
            {

                // Both parts are formatted as in Conv_NumToDate and Conv_NumToTime, so 20240215
                // with 93000 becomes "2024/02/15 09:30:00".
                strDate = nDate.ToString();
                strDate = strDate.Substring(0, 4) + "/" + strDate.Substring(4, 2) + "/" + strDate.Substring(6, 2);

                strTime = nTime.ToString();
                strTime = strTime.PadLeft(6, '0');
                strTime = strTime.Substring(0, 2) + ":" + strTime.Substring(2, 2) + ":" + strTime.Substring(4, 2);


                // 日付型へ変換
                dtDate = System.DateTime.Parse(strDate + " " + strTime);
                objret = dtDate;
            }
            catch
            {
                objret = null;
            }
            return objret;
        }



        /// <summary>
        /// 月の末日を返す
        /// </summary>
        /// <param name="nDate">対象日付(yyyymm)</param>
        /// <returns>月の末日</returns>
        public int GetMonthDay(int nDate)
        {
            // The value is split as yyyymmdd inside AddDateTime: 20240215 moves to 20240315, drops
            // to 20240301, then steps back to 20240229, giving 29. An invalid date is returned
            // unchanged at each step, so the day part of the input comes back.
            nDate = AddDateTime(nDate, 0, 1, 0);
            nDate = (nDate / 100) * 100 + 1;
            nDate = AddDateTime(nDate, 0, 0, -1);
            return nDate % 100;
        }


        /// <summary>
        /// 指定日付に年月日情報を足し算し年月日を返す
        /// </summary>
        /// <param name="nDate">yyyymmdd</param>
        /// <param name="nAddYear">加算する年</param>
        /// <param name="nAddMonth">加算する月</param>
        /// <param name="nAddDay">加算する日</param>
        /// <returns>変換した値</returns>
        public int AddDateTime(int nDate, int nAddYear, int nAddMonth, int nAddDay)
        {
            try
            {
                // An impossible year, month or day makes the constructor throw; the empty catch
                // then returns nDate unchanged, so callers cannot tell failure from a zero
                // addition.
                DateTime dt = new DateTime(nDate / 10000, (nDate % 10000) / 100, nDate % 100);
                dt = AddDateTime(dt, nAddYear, nAddMonth, nAddDay);
                nDate = dt.Year * 10000 + dt.Month * 100 + dt.Day;
            }
            catch
            {

            }
            return nDate;
        }

        /// <summary>
        /// 指定日付に年月日情報を足し算し年月日を返す
        /// </summary>
        /// <param name="dtDate">日付型</param>
        /// <param name="nAddYear">加算する年</param>
        /// <param name="nAddMonth">加算する月</param>
        /// <param name="nAddDay">加算する日</param>
        /// <returns>加算した結果の日付型オブジェクト</returns>
        public System.DateTime AddDateTime(System.DateTime dtDate, int nAddYear, int nAddMonth, int nAddDay)
        {
            // Years, then months, then days are added in that order, and AddMonths clamps to the
            // month's end: 20240131 plus one month gives 20240229. If a step overflows the
            // DateTime range, the date from the earlier steps is returned.
            try
            {
                if (nAddYear != 0)
                {
                    dtDate = dtDate.AddYears(nAddYear);
                }
                if (nAddMonth != 0)
                {
                    dtDate = dtDate.AddMonths(nAddMonth);
                }
                if (nAddDay != 0)
                {
                    dtDate = dtDate.AddDays(nAddDay);
                }

            }
            catch
            {
            }
            return dtDate;
        }

        /// <summary>
        /// フォーマットの整合性チェック
        /// </summary>
        /// <param name="strFormat">フォーマット文字列</param>
        /// <param name="strMes">改行.エラーメッセージ</param>
        /// <returns>True=正常、False=異常</returns>
        public static bool IsCustomFormat(string strFormat, out string strMes)
        {
            // Checks run in order and the first failure sets strMes and returns false; searches
            // are ordinal and case-sensitive, so "MM" and "mm" or "HH" and "hh" are told apart. A
            // null strFormat throws from IndexOf.
            strMes = string.Empty;

            int nSeirekiKbn = 0;

            // At most one year style may appear: "YYYY/jj" counts two and fails, while "yyyy"
            // counts once because only the presence of "yy" is tested.
            if (strFormat.IndexOf(m_strFormat_Seireki4, StringComparison.Ordinal) != -1) nSeirekiKbn++;
            if (strFormat.IndexOf(m_strFormat_Seireki2, StringComparison.Ordinal) != -1) nSeirekiKbn++;
            if (strFormat.IndexOf(m_strFormat_Wareki, StringComparison.Ordinal) != -1) nSeirekiKbn++;

            if (nSeirekiKbn >= 2)
            {
                strMes = "年の様式が複数定義されています。";
                return false;
            }


            // A Gregorian year may not appear with any era token; since "n" and "g" are single
            // letters, any lowercase n or g anywhere in the string counts as an era token.
            int nSeirekiKbn1 = 0;
            int nSeirekiKbn2 = 0;
            if (strFormat.IndexOf(m_strFormat_Seireki4, StringComparison.Ordinal) != -1) nSeirekiKbn1 = 1;
            if (strFormat.IndexOf(m_strFormat_Seireki2, StringComparison.Ordinal) != -1) nSeirekiKbn1 = 1;
            if (strFormat.IndexOf(m_strFormat_Nengou2, StringComparison.Ordinal) != -1) nSeirekiKbn2++;
            if (strFormat.IndexOf(m_strFormat_Nengou1, StringComparison.Ordinal) != -1) nSeirekiKbn2++;
            if (strFormat.IndexOf(m_strFormat_NengouS, StringComparison.Ordinal) != -1) nSeirekiKbn2++;

            if (nSeirekiKbn1 == 1 && nSeirekiKbn2 >= 1)
            {
                strMes = "年の様式が西暦様式の場合、年号表示は設定出来ません。";
                return false;
            }

            int nTukiKbn = 0;
            if (strFormat.IndexOf(m_strFormat_Month, StringComparison.Ordinal) != -1) nTukiKbn++;

            // A month needs some year style; the era year "jj" satisfies this as well as the
            // Gregorian styles.
            if (nTukiKbn == 1 && nSeirekiKbn == 0)
            {
                strMes = "年の様式が定義されていません。(月の様式を定義するために必要です。)";
                return false;
            }

            int nHiKbn = 0;
            if (strFormat.IndexOf(m_strFormat_Day, StringComparison.Ordinal) != -1) nHiKbn++;
            // The year count is at most 1 by now, so a sum of 2 means both a year and a month are
            // present, as "dd" requires.
            if (nHiKbn == 1 && (nSeirekiKbn + nTukiKbn != 2))
            {
                strMes = "年と月の様式が定義されていません。(日の様式を定義するために必要です。)";
                return false;
            }

            int nJikanKbn = 0;
            if (strFormat.IndexOf(m_strFormat_Hour24, StringComparison.Ordinal) != -1) nJikanKbn++;
            if (strFormat.IndexOf(m_strFormat_Hour12, StringComparison.Ordinal) != -1) nJikanKbn++;

            if (nJikanKbn == 2)
            {
                strMes = "時の様式が複数定義されています。";
                return false;
            }

            nSeirekiKbn1 = 0;
            nSeirekiKbn2 = 0;
            // The 24-hour style cannot be combined with the AM/PM token "tt".
            if (strFormat.IndexOf(m_strFormat_Hour24, StringComparison.Ordinal) != -1) nSeirekiKbn1 = 1;
            if (strFormat.IndexOf(m_strFormat_Time12_24, StringComparison.Ordinal) != -1) nSeirekiKbn2 = 1;

            if (nSeirekiKbn1 == 1 && nSeirekiKbn2 == 1)
            {
                strMes = "時の様式が24時間様式の場合、午前午後表示は設定出来ません。";
                return false;
            }

            nSeirekiKbn1 = 0;
            nSeirekiKbn2 = 0;
            // The 12-hour style requires "tt"; "tt" without any hour is not rejected.
            if (strFormat.IndexOf(m_strFormat_Hour12, StringComparison.Ordinal) != -1) nSeirekiKbn1 = 1;
            if (strFormat.IndexOf(m_strFormat_Time12_24, StringComparison.Ordinal) != -1) nSeirekiKbn2 = 1;

            if (nSeirekiKbn1 == 1 && nSeirekiKbn2 == 0)
            {
                strMes = "午前午後表示[tt]が定義されていません。(時の様式が12時間様式の場合は必要です。)";
                return false;
            }

            int nFunKbn = 0;
            if (strFormat.IndexOf(m_strFormat_Minutes, StringComparison.Ordinal) != -1) nFunKbn++;

            // nJikanKbn is 0 or 1 here, since 2 already failed, so minutes need exactly one hour
            // style.
            if (nFunKbn == 1 && nJikanKbn == 0)
            {
                strMes = "時の様式が定義されていません。(分の様式を定義するために必要です。)";
                return false;
            }

            int nByouKbn = 0;
            if (strFormat.IndexOf(m_strFormat_Second, StringComparison.Ordinal) != -1) nByouKbn++;
            // Seconds need both an hour style and minutes, as the sum of 2 shows.
            if (nByouKbn == 1 && (nJikanKbn + nFunKbn != 2))
            {
                strMes = "時と分の様式が定義されていません。(秒の様式を定義するために必要です。)";
                return false;
            }


            // Reached when no rule fails; strMes stays empty.
            return true;

        }




        #endregion 分析


    }
}
