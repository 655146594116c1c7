/*
 * Builds a landscape, two-semester lesson progress chart for one grade group, writes it as tagged
 * markup to a .hwp file and then opens that file. The grade constructor does all the work. It
 * reads week lists from sm_md.mdb, units and event counts per subject from sj1.mdb or sj2.mdb
 * depending on the semester, and settings from several ini files. For each semester it gathers one
 * row per week, drops weeks where every subject counts zero, sizes rows from measured line counts
 * and spreads leftover height. It then fills template fragments by replacing placeholder tags.
 * Fragments are built in onePart and appended to hwpToPrint, which is written once at the end;
 * first-semester totals are kept so the second total row can show the annual sum.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Text;
using System.IO;
using inicls;
using dravalio.schoolmaster.g_siilsu_get;

namespace dravalio.schoolmaster.hf_save_jindo_onega
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Jet OLE DB connection string for the database holding the ypone and yptwo week tables;
        /// the relative path resolves against the current working directory.
        /// </summary>
        private string ConStrSM = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sm_md.mdb";

        /// <summary>
        /// Sets up only the designer controls; no chart is built on this path.
        /// </summary>
        public Form1()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Builds, writes and opens the whole chart inside the constructor; the grade string picks
        /// the subject layout and template folder.
        /// </summary>
        public Form1(string grade)
        {
            save_jindo_all_one_g_hml_f(grade);
        }

        /// <summary>
        /// Only sets the wait cursor.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
        }

        /// <summary>
        /// grade selects the grade group (1–2, 3–4, 5–6). Each semester adds a header, one row per
        /// non-empty week and a total row to one buffer, which is written once at the end.
        /// </summary>
        private void save_jindo_all_one_g_hml_f(string grade)
        {
            // gf supplies the helper calls used below: get_danlinefix, get_boxlines_array,
            // get_fromfile and get_tag2.
            g_siilsu_get.Form1 gf = new g_siilsu_get.Form1(1);

            var connStr0 = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=year_table.mdb";
            using OleDbConnection conn0 = new OleDbConnection(connStr0);
            conn0.Open();
            string sQuery1 = "Select stw From time_table where u1 = '2'";
            OleDbCommand comm1 = new OleDbCommand(sQuery1, conn0);
            var reader1 = comm1.ExecuteReader();
            // The query must return at least one row whose stw parses as an int; otherwise reading
            // or int.Parse throws before any output is made.
            reader1.Read();
            int subtractor = int.Parse(reader1[0].ToString());
            reader1.Close();
            conn0.Close();
            bool bSubWeek = true;
            // Only the exact value "1" turns on second-semester renumbering, and then one less is
            // subtracted. With stw 20 the subtractor becomes 19, so week 21 prints as 2.
            if (IniControl.getIni(".\\sett.ini", "set", "st2week") != "1")
            {
                bSubWeek = false;
            }
            else
            {
                subtractor = subtractor - 1;
            }

            // The first-semester pass reads units and events through this connection, and the
            // second pass uses conn2.
            var connStr1 = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sj1.mdb";
            using OleDbConnection conn = new OleDbConnection(connStr1);
            conn.Open();

            var connStr2 = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sj2.mdb";
            using OleDbConnection conn2 = new OleDbConnection(connStr2);
            conn2.Open();

            // weeks, periods and months are parallel lists indexed by week, refilled each pass;
            // firstSemesterTotals persists across both passes.
            List<string> weeks = new List<string>(30);
            List<string> periods = new List<string>(30);
            List<string> months = new List<string>(30);
            List<int> firstSemesterTotals = new List<int>(12);

            string gradeGroup = "";

            // Placeholder tags per subject column, indexed like subjects; eleven entries cover the
            // largest subject list, so subjects must not grow past 11.
            string[] unitTags = new string[] { "レa1", "レa2", "レa3", "レa4", "レa5", "レa6", "レa7", "レa8", "レa9", "レaa", "レab" };
            string[] lessonTags = new string[] { "レb", "レc", "レd", "レe", "レf", "レg", "レh", "レi", "レj", "レk", "レl" };
            string[] subjectNameTags = new string[] { "レ교과1", "レ교과2", "レ교과3", "レ교과4", "レ교과5", "レ교과6", "レ교과7", "レ교과8", "レ교과9", "レ교과a", "レ교과b" };
            string[] lineWrapTags = new string[] { "レ셀줄1", "レ셀줄2", "レ셀줄3", "レ셀줄4", "レ셀줄5", "レ셀줄6", "レ셀줄7", "レ셀줄8", "レ셀줄9", "レ셀줄a", "レ셀줄b" };

            // Height of the total row per pass; the second is taller because its cells hold two
            // lines.
            int[] totalRowHeights = new int[] { 900, 1400 };

            // Defaults apply to any grade outside 1–6: one subject and an empty gradeGroup in the
            // template path. Grades 5–6 keep danLineFix 11 because their branch does not set it.
            string[] subjects = new string[] { "국어" };
            string unitCharShape = "8";
            string cellZoneBorderFillId = "24";
            string cellMoonEndColAddr = "9";
            float boxWidth = 148f;
            int danLineFix = 11;
            if (grade == "1" || grade == "2")
            {
                gradeGroup = "12";
                unitCharShape = "8";
                cellZoneBorderFillId = "14";
                cellMoonEndColAddr = "14";
                subjects = new string[] { "국어", "수학", "바른생활", "슬기로운생활", "즐거운생활", "창의적체험활동" };
                boxWidth = 142f;
                danLineFix = 17;
            }
            else if (grade == "3" || grade == "4")
            {
                gradeGroup = "34";
                unitCharShape = "8";
                cellZoneBorderFillId = "14";
                cellMoonEndColAddr = "22";
                subjects = new string[] { "국어", "사회", "도덕", "수학", "과학", "체육", "음악", "미술", "영어", "창체" };
                boxWidth = 93f;
                danLineFix = 12;
            }
            else if (grade == "5" || grade == "6")
            {
                gradeGroup = "56";
                unitCharShape = "8";
                cellZoneBorderFillId = "18";
                cellMoonEndColAddr = "24";
                subjects = new string[] { "국어", "사회", "도덕", "수학", "과학", "실과", "체육", "음악", "미술", "영어", "창체" };
                boxWidth = 85f;
            }

            // Template pieces are read by appending suffixes to this prefix: 1pre, 2tablehead,
            // 3row1, 3row2, 3row3, cellmoon and 5tail.
            string templatePrefix = @".\prt_db\jindo_all_one_g\" + gradeGroup + @"\jindo_pfdb_";

            // hwpToPrint collects the whole document, while onePart holds one fragment at a time,
            // so tag replacements on it touch only that fragment.
            var hwpToPrint = new StringBuilder(200000);
            var onePart = new StringBuilder(15000);

            using OleDbConnection connSM = new OleDbConnection(ConStrSM);
            connSM.Open();

            // Measuring font for row line counts; disposed after both semesters, or on a failure.
            using Font measureFont = new Font("굴림", 6f);
            // Week table read in each pass: index 0 for the first semester, index 1 for the
            // second.
            string[] weekTables = new string[] { "ypone", "yptwo" };

            for (int pass = 0; pass < 2; pass++)
            {
                string semester = "1";
                if (pass == 1)
                {
                    // Second pass reuses the week lists, so the first semester's rows are
                    // discarded here.
                    periods.Clear();
                    months.Clear();
                    weeks.Clear();
                    semester = "2";
                }

                OleDbConnection connection;
                if (pass == 0)
                {
                    connection = conn;
                }
                else
                {
                    connection = conn2;
                }

                // Rows come back in pw order, which sets the order of the printed weeks.
                string sQuery = "Select pw, pd, pm From " + weekTables[pass] + " order by pw";
                // The week lists always come from sm_md.mdb; only the per-subject queries switch
                // database.
                var comm = new OleDbCommand(sQuery, connSM);
                var reader = comm.ExecuteReader();
                while (reader.Read())
                {
                    weeks.Add(reader[0].ToString());
                    periods.Add(reader[1].ToString());
                    months.Add(reader[2].ToString());
                }
                reader.Close();

                List<int> zoneSpans = new List<int>(12);
                List<int> monthSpan = new List<int>(30);

                List<int> lessonCounts1 = new List<int>(30);
                List<int> lessonCounts2 = new List<int>(30);
                List<int> lessonCounts3 = new List<int>(30);
                List<int> lessonCounts4 = new List<int>(30);
                List<int> lessonCounts5 = new List<int>(30);
                List<int> lessonCounts6 = new List<int>(30);
                List<int> lessonCounts7 = new List<int>(30);
                List<int> lessonCounts8 = new List<int>(30);
                List<int> lessonCounts9 = new List<int>(30);
                List<int> lessonCounts10 = new List<int>(30);
                List<int> lessonCounts11 = new List<int>(30);

                // lessonCounts and unitTexts are indexed by subject, matching subjects and the tag
                // arrays.
                List<int>[] lessonCounts = { lessonCounts1, lessonCounts2, lessonCounts3, lessonCounts4, lessonCounts5, lessonCounts6, lessonCounts7, lessonCounts8, lessonCounts9, lessonCounts10, lessonCounts11 };
                int[] semesterTotals = new int[11];

                List<string> unitTexts1 = new List<string>(30);
                List<string> unitTexts2 = new List<string>(30);
                List<string> unitTexts3 = new List<string>(30);
                List<string> unitTexts4 = new List<string>(30);
                List<string> unitTexts5 = new List<string>(30);
                List<string> unitTexts6 = new List<string>(30);
                List<string> unitTexts7 = new List<string>(30);
                List<string> unitTexts8 = new List<string>(30);
                List<string> unitTexts9 = new List<string>(30);
                List<string> unitTexts10 = new List<string>(30);
                List<string> unitTexts11 = new List<string>(30);

                List<string>[] unitTexts = { unitTexts1, unitTexts2, unitTexts3, unitTexts4, unitTexts5, unitTexts6, unitTexts7, unitTexts8, unitTexts9, unitTexts10, unitTexts11 };

                List<int> rowHeights = new List<int>(30);

                int usedHeight = 0;
                List<string> units = new List<string>();
                List<string> unitLessons = new List<string>();
                int emptyWeeks = 0;

                // Each week adds exactly one entry per subject to lessonCounts and unitTexts, so
                // index w stays aligned with weeks, periods and months.
                for (int w = 0; w < weeks.Count; w++)
                {
                    string cellText = "";
                    string[] weekTexts = new string[] { "", "", "", "", "", "", "", "", "", "", "" };
                    int weekTotal = 0;

                    for (int q = 0; q < subjects.Length; q++)
                    {
                        units.Clear();
                        unitLessons.Clear();

                        int lessonCount = 0;
                        // The table is named by the subject's first character, and rows with an
                        // empty sgno are skipped.
                        string sQuery2 = @"Select sdan, scs From " +
                            subjects[q][0] +
                            @" where aweekt = ? and sgno <> '' order by sgno";
                        var comm2 = new OleDbCommand(sQuery2, connection);
                        comm2.Parameters.AddWithValue("@aweekt", weeks[w]);
                        var reader2 = comm2.ExecuteReader();
                        while (reader2.Read())
                        {
                            // Spaces are removed so unit names that differ only in spacing merge
                            // as duplicates below.
                            units.Add(reader2[0].ToString().Replace(" ", ""));
                            unitLessons.Add(reader2[1].ToString());
                            lessonCount = lessonCount + 1;
                        }
                        reader2.Close();

                        // Walking from the end, each later duplicate folds into the nearest
                        // earlier one and is marked レ, so chains end in the first: sdan A at rows
                        // 0,1,2 with scs 1,2,3 leaves row 0 with "1,2,3". lessonCount was counted
                        // before merging, so duplicates still add to the count.
                        for (int later = units.Count - 1; later >= 0; later--)
                        {
                            for (int earlier = later - 1; earlier >= 0; earlier--)
                            {
                                if (units[earlier] == units[later])
                                {
                                    unitLessons[earlier] = unitLessons[earlier] + "," + unitLessons[later];
                                    unitLessons[later] = "レ";
                                    units[later] = "レ";
                                    break;
                                }
                            }
                        }

                        cellText = "";
                        // Merged duplicates marked レ are skipped. Subjects whose name starts with
                        // 창 get each unit on one line behind a ◈ mark; the others put one unit per
                        // line.
                        for (int u = 0; u < units.Count; u++)
                        {
                            if (units[u] != "レ")
                            {
                                if (subjects[q][0] != '창')
                                {
                                    cellText = cellText + units[u] + "\r\n";
                                }
                                else
                                {
                                    cellText = cellText + "◈" + units[u] + " ";
                                }
                            }
                        }
                        // Trim drops the trailing line break or space left by the last unit.
                        cellText = cellText.Trim();

                        // Counts this week's event rows in table 행 for the subject's first
                        // character; the result is cast to int for the arithmetic below.
                        sQuery2 = @"Select count(sno) From 행 Where aweekt = ? and subj = ?";
                        comm2 = new OleDbCommand(sQuery2, connection);
                        comm2.Parameters.AddWithValue("@aweekt", weeks[w]);
                        comm2.Parameters.AddWithValue("@subj", subjects[q][0].ToString());
                        var eventCount = (int)comm2.ExecuteScalar();

                        // Events for the week count toward the subject's number and the semester
                        // total.
                        lessonCount = lessonCount + eventCount;
                        lessonCounts[q].Add(lessonCount);

                        semesterTotals[q] = semesterTotals[q] + lessonCount;
                        weekTotal = weekTotal + lessonCount;

                        // When the week has events, a fixed event label is added to the cell, on a
                        // new line if units are already there.
                        if (eventCount > 0)
                        {
                            string eventNames = "";
                            sQuery2 = @"Select sub From 행 Where aweekt = ? and subj = ? order by sgno";
                            comm2 = new OleDbCommand(sQuery2, connection);
                            comm2.Parameters.AddWithValue("@aweekt", weeks[w]);
                            comm2.Parameters.AddWithValue("@subj", subjects[q][0].ToString());
                            reader2 = comm2.ExecuteReader();
                            while (reader2.Read())
                            {
                                eventNames = eventNames + reader2[0].ToString() + ", ";
                            }
                            reader2.Close();

                            if (cellText == "")
                            {
                                cellText += "\uDB80\uDEEE행사";
                            }
                            else
                            {
                                cellText += "\r\n" + "\uDB80\uDEEE행사";
                            }

                        }
                        // Cell text is adjusted by get_danlinefix using the grade's danLineFix
                        // value before it is stored and measured.
                        cellText = gf.get_danlinefix(cellText, danLineFix);

                        unitTexts[q].Add(cellText);
                        // weekTexts keeps this week's cells for measuring; slots past
                        // subjects.Length stay empty.
                        weekTexts[q] = cellText;
                    }

                    //주별 줄수 구하기
                    if (weekTotal != 0)
                    {
                        // The count from get_boxlines_array sets the row height: 1 line gives 700
                        // and n lines give n*600+200, so 3 lines give 2000.
                        int lines = gf.get_boxlines_array(weekTexts, boxWidth, measureFont);

                        if (lines == 1)
                        {
                            rowHeights.Add(700);
                            usedHeight = usedHeight + 700;
                        }
                        else
                        {
                            int height = lines * 600 + 200;
                            rowHeights.Add(height);
                            usedHeight = usedHeight + height;
                        }

                    }
                    else
                    {
                        // A week where every subject counts zero gets no row height. Its entries
                        // are marked ヲ, or 999 for counts, so they can be removed below.
                        emptyWeeks++;
                        periods[w] = "ヲ";
                        months[w] = "ヲ";
                        weeks[w] = "ヲ";
                        for (int q = 0; q < subjects.Length; q++)
                        {
                            unitTexts[q][w] = "ヲ";
                            lessonCounts[q][w] = 999;
                        }
                    }
                }

                // List.Remove takes out only the first match, so running it once per empty week
                // clears every marker. The remaining entries then line up with rowHeights.
                for (int i = 0; i < emptyWeeks; i++)
                {
                    weeks.Remove("ヲ");
                    periods.Remove("ヲ");
                    months.Remove("ヲ");
                    for (int q = 0; q < subjects.Length; q++)
                    {
                        unitTexts[q].Remove("ヲ");
                        lessonCounts[q].Remove(999);
                    }
                }

                // Kept for the annual total printed in the second pass.
                if (pass == 0)
                {
                    for (int q = 0; q < subjects.Length; q++)
                    {
                        firstSemesterTotals.Add(semesterTotals[q]);
                    }
                }

                // Leftover height is the fixed 42049 minus the total row and all week rows; it can
                // be negative when rows overflow.
                int spareHeight = 42049 - totalRowHeights[pass] - usedHeight;

                // Distinct heights are sorted ascending so levelling raises the shortest rows
                // first.
                List<int> distinctHeights = new List<int>();
                for (int r = 0; r < rowHeights.Count; r++)
                {
                    if (!distinctHeights.Contains(rowHeights[r]))
                    {
                        distinctHeights.Add(rowHeights[r]);
                    }
                }
                distinctHeights.Sort();

                bool levelling = true;

                // Levelling: all rows at the current lowest height are raised to the next height
                // while space allows; rows raised earlier now equal that height, so rowsAtHeight
                // counts them too. If the step does not fit, the rest is shared among them and
                // levelling stops. Heights 700,700,1400 with 1000 left become 1200,1200,1400; with
                // 2000 left they become 1400 each with 600 left.
                for (int h = 0; h < distinctHeights.Count - 1; h++)
                {
                    // step is the gap to the next taller height.
                    int step = distinctHeights[h + 1] - distinctHeights[h];
                    int rowsAtHeight = 0;
                    for (int r = 0; r < rowHeights.Count; r++)
                    {
                        if (rowHeights[r] == distinctHeights[h])
                        {
                            rowsAtHeight++;
                        }
                    }

                    if (rowsAtHeight * step <= spareHeight)
                    {
                        for (int r = 0; r < rowHeights.Count; r++)
                        {
                            if (rowHeights[r] == distinctHeights[h])
                            {
                                if (spareHeight - step > -1)
                                {
                                    rowHeights[r] = rowHeights[r] + step;
                                    spareHeight = spareHeight - step;
                                }
                                else
                                {
                                    levelling = false;
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        int share = spareHeight / rowsAtHeight;
                        for (int r = 0; r < rowHeights.Count; r++)
                        {
                            if (rowHeights[r] == distinctHeights[h])
                            {
                                rowHeights[r] = rowHeights[r] + share;
                            }
                        }
                        spareHeight = 0;
                        levelling = false;
                    }

                    if (!levelling)
                    {
                        break;
                    }
                }

                // Height still left after levelling is shared equally when it exceeds 100, with
                // the remainder of the integer division dropped. 1000 over 3 rows adds 333 to
                // each.
                if (spareHeight > 100)
                {
                    if (rowHeights.Count > 0)
                    {
                        int share = spareHeight / rowHeights.Count;
                        for (int r = 0; r < rowHeights.Count; r++)
                        {
                            rowHeights[r] = rowHeights[r] + share;
                        }
                    }
                }

                // monthSpan holds, per week, the row span of its month cell at the first week of a
                // run and 0 after it: months 3,3,4,4,4 gives 2,0,3,0,0. Months must come in runs; レ
                // means no month seen yet.
                int span = 1;
                string month = "レ";
                for (int w = months.Count - 1; w >= 0; w--)
                {
                    if (month != "レ")
                    {
                        if (months[w] == month)
                        {
                            monthSpan.Add(0);
                            span++;
                        }
                        else
                        {
                            monthSpan.Add(span);
                            span = 1;
                            month = months[w];
                        }
                    }
                    else
                    {
                        month = months[w];
                    }
                }
                if (month != "レ")
                {
                    monthSpan.Add(span);
                }
                // monthSpan was built from the last week backwards, so it is reversed to match
                // week order.
                monthSpan.Reverse();

                // These templates are re-read in each pass, so each semester starts from unfilled
                // fragments.
                string tableHead = gf.get_fromfile(templatePrefix + "2tablehead");
                string row1Org = gf.get_fromfile(templatePrefix + "3row1");
                string row2Org = gf.get_fromfile(templatePrefix + "3row2");
                string cellMoonXml = gf.get_fromfile(templatePrefix + "cellmoon");

                // The preamble is added once, ahead of the first table. The gfont value must split
                // on ロ into at least six fields, which fill the font and background tags.
                if (pass == 0)
                {
                    hwpToPrint.Append(gf.get_fromfile(templatePrefix + "1pre"));
                    string[] fontSettings = IniControl.getIni(".\\printhml.ini", "gyangsic", "gfont").Split('ロ');
                    hwpToPrint.Replace("レ폰트1", fontSettings[4]);
                    hwpToPrint.Replace("レ폰트3", fontSettings[3]);
                    hwpToPrint.Replace("レ폰트4", fontSettings[1]);
                    hwpToPrint.Replace("レ폰트5", fontSettings[2]);
                    hwpToPrint.Replace("レ폰트2", fontSettings[0]);
                    hwpToPrint.Replace("レ배경색1", fontSettings[5]);
                }

                onePart.Append(tableHead);

                // The user value in usd.ini must contain an underscore; its first two parts,
                // joined by a space, replace the school tag.
                onePart.Replace("レ학교", IniControl.getIni(".\\usd.ini", "login", "user").Split('_')[0] + " " +
                    IniControl.getIni(".\\usd.ini", "login", "user").Split('_')[1]);
                // The school year comes from inis.ini.
                onePart.Replace("レ학년", IniControl.getIni(".\\inis.ini", "ayear", "ayear") + "학년도 " + semester + "학기");
                onePart.Replace("レ교과지도계획", "연간 교육과정 진도표");
                // Fills only as many subject-name tags as the grade has subjects.
                for (int q = 0; q < subjects.Length; q++)
                {
                    onePart.Replace(subjectNameTags[q], subjects[q]);
                }
                // Each nonzero monthSpan entry starts a month block, so zoneSpans holds the block
                // heights in order.
                int zoneCount = 0;

                zoneSpans.Clear();
                for (int w = 0; w < monthSpan.Count; w++)
                {
                    if (monthSpan[w] != 0)
                    {
                        zoneSpans.Add(monthSpan[w]);
                        zoneCount++;
                    }
                }

                onePart.Replace("レ셀존카운트", zoneCount.ToString());

                // Each month block becomes one CELLZONE covering columns 0 to cellMoonEndColAddr,
                // with the grade's border fill id.
                string zoneStart = @"<CELLZONE BorderFill=""" + cellZoneBorderFillId + @""" EndColAddr=""" + cellMoonEndColAddr
                    + @""" EndRowAddr=""";
                string zoneMid = @""" StartColAddr=""0"" StartRowAddr=""";
                string zoneEnd = @""" />";

                int zoneStartRow = 3;
                int zoneEndRow = 2;

                string zones = "";
                for (int m = 0; m < zoneSpans.Count; m++)
                {
                    // Spans 2 and 3 give zones for rows 3–4 and rows 5–7.
                    zoneEndRow = zoneEndRow + zoneSpans[m];
                    zones = zones + zoneStart + zoneEndRow + zoneMid + zoneStartRow + zoneEnd;
                    zoneStartRow = zoneStartRow + zoneSpans[m];
                }
                onePart.Replace("レ셀존굵은선", zones);

                // The header is appended and onePart is emptied before the week rows reuse it.
                hwpToPrint.Append(onePart);
                onePart.Remove(0, onePart.Length);

                // The first week row is 3, matching zoneStartRow.
                int row = 2;

                for (int w = 0; w < weeks.Count; w++)
                {
                    row = row + 1;
                    // The first week row uses its own template; later rows use row2Org.
                    if (w == 0)
                    {
                        //식별표시없이 첫째줄 굵은테두리
                        onePart.Append(row1Org);
                    }
                    else
                    {
                        onePart.Append(row2Org);
                    }

                    // For a week inside a month block, the month-cell markup is removed from the
                    // row so the cell spanning from above covers it.
                    if (monthSpan[w] == 0)
                    {
                        onePart.Replace(cellMoonXml, "");
                    }
                    else
                    {
                        onePart.Replace("レ로스팬월", monthSpan[w].ToString());
                    }

                    // Any row-span tag still left in the fragment is set to 1.
                    onePart.Replace("レ로스팬월", "1");

                    // Fills the row height from rowHeights and the row address from row.
                    onePart.Replace("レ높", rowHeights[w].ToString());
                    onePart.Replace("レ로에", row.ToString());

                    // Every occurrence of 월 or 주 in the fragment is replaced, not just one cell.
                    onePart.Replace("월", months[w]);
                    if (bSubWeek && semester == "2")
                    {
                        // Second-semester weeks are renumbered only when the st2week setting is
                        // on; weeks must then be numeric.
                        int weekNumber = int.Parse(weeks[w]) - subtractor;
                        onePart.Replace("주", weekNumber.ToString());
                    }
                    else
                    {
                        onePart.Replace("주", weeks[w]);
                    }

                    // A period needs the form a.b~c.d; "3.2~3.6" puts 2 in g1 and 6 in g2.
                    string[] days = periods[w].Split('~');

                    // Every g1 and g2 in the fragment receives a day.
                    onePart.Replace("g1", days[0].Split('.')[1]);
                    onePart.Replace("g2", days[1].Split('.')[1]);

                    for (int q = 0; q < subjects.Length; q++)
                    {
                        // Per subject, the wrap tag becomes Break, the unit tag gets the cell text
                        // wrapped by get_tag2 with the grade's unitCharShape, and the lesson tag
                        // gets the count.
                        onePart.Replace(lineWrapTags[q], "Break");
                        onePart.Replace(unitTags[q], gf.get_tag2("2", unitCharShape, unitTexts[q][w]));
                        onePart.Replace(lessonTags[q], lessonCounts[q][w].ToString());
                    }

                    hwpToPrint.Append(onePart);
                    onePart.Remove(0, onePart.Length);
                }

                row = row + 1;
                // The total row takes the next row address and the pass's fixed total height.
                onePart.Append(gf.get_fromfile(templatePrefix + "3row3"));
                onePart.Replace("レ높", totalRowHeights[pass].ToString());
                onePart.Replace("レ로에", row.ToString());
                // First-semester totals show the count alone. In the second semester, totals of 58
                // after 60 in the first show 2학기 58 and 연간 118.
                if (pass == 0)
                {
                    for (int q = 0; q < subjects.Length; q++)
                    {
                        onePart.Replace(unitTags[q], gf.get_tag2("4", "8", "▸" + semesterTotals[q].ToString()));
                    }
                }
                else
                {
                    for (int q = 0; q < subjects.Length; q++)
                    {
                        int val = semesterTotals[q] + firstSemesterTotals[q];
                        onePart.Replace(unitTags[q], gf.get_tag2("4", "8", 
                            "▸2학기:" + semesterTotals[q].ToString() +
                            "\r\n▸연간:" + val.ToString()));
                    }
                }
                // The month slot of the total row is labelled 계.
                onePart.Replace("월", "계");

                hwpToPrint.Append(onePart);
                onePart.Remove(0, onePart.Length);


                // Replaces across the whole buffer; tags from pass 0 were already filled, so only
                // this semester's are changed. The row count is row + 1 because rows start at 0.
                hwpToPrint.Replace("レ로카운트", (row + 1).ToString());
                hwpToPrint.Replace("レ엔드로", row.ToString());

                if (pass == 0)
                {
                    // After the first table the table and paragraph are closed and a page-break
                    // paragraph opens, so the second semester starts on a new page.
                    hwpToPrint.Append("</TABLE><CHAR /></TEXT></P><P ColumnBreak=\"false\" PageBreak=\"true\" ParaShape=\"1\" Style=\"0\"><TEXT CharShape=\"2\">");
                }

            }

            // Both semesters are done, so the connections close before the tail template ends the
            // document.
            connSM.Close();
            conn.Close();
            conn2.Close();
            hwpToPrint.Append(gf.get_fromfile(templatePrefix + "5tail"));

            measureFont.Dispose();

            // StreamWriter writes with its default encoding, the path is relative to the working
            // directory, and Process.Start then opens the written file.
            StreamWriter writer = new StreamWriter(".\\hwp\\교육과정진도표_가로.hwp");
            writer.Write(hwpToPrint);
            writer.Close();
            System.Diagnostics.Process.Start(".\\hwp\\교육과정진도표_가로.hwp");
        }

    }




}
