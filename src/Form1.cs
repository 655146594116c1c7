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
        private string ConStr3 = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sm_md.mdb";

        public Form1()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Builds and opens the whole document inside the constructor, without InitializeComponent,
        /// so creating the form is the action.
        /// </summary>
        public Form1(string ayear)
        {
            save_jindo_all_one_g_hml_f(ayear);
        }

        private void button1_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
        }

        /// <summary>
        /// yyear selects the grade group (1–2, 3–4, 5–6). Each semester adds a header, one row per
        /// non-empty week and a total row to one buffer, which is written once at the end.
        /// </summary>
        private void save_jindo_all_one_g_hml_f(string yyear)
        {
            g_siilsu_get.Form1 gf = new g_siilsu_get.Form1(1);

            var connStr0 = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=year_table.mdb";
            using OleDbConnection conn0 = new OleDbConnection(connStr0);
            conn0.Open();
            // Needs at least one row with u1 = '2' holding an integer stw; otherwise the read or
            // int.Parse throws.
            string sQuery1 = "Select stw From time_table where u1 = '2'";
            OleDbCommand comm1 = new OleDbCommand(sQuery1, conn0);
            var reader1 = comm1.ExecuteReader();
            reader1.Read();
            int subtractor = int.Parse(reader1[0].ToString());
            reader1.Close();
            conn0.Close();
            bool bSubWeek = true;
            // With st2week = 1, second-semester weeks are renumbered from 1: stw 20 gives
            // subtractor 19, so week 21 prints as 2.
            if (IniControl.getIni(".\\sett.ini", "set", "st2week") != "1")
            {
                bSubWeek = false;
            }
            else
            {
                subtractor = subtractor - 1;
            }

            var connStr1 = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sj1.mdb";
            using OleDbConnection conn = new OleDbConnection(connStr1);
            conn.Open();

            var connStr2 = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=sj2.mdb";
            using OleDbConnection conn2 = new OleDbConnection(connStr2);
            conn2.Open();

            List<string> pwek = new List<string>(30);
            List<string> pdan = new List<string>(30);
            List<string> pmon = new List<string>(30);
            List<int> cRelacd = new List<int>(12);

            string giving = "";

            // Placeholder tags per subject column, indexed like fff; eleven entries cover the
            // largest subject list, so fff must not grow past 11.
            string[] tagCon = new string[] { "レa1", "レa2", "レa3", "レa4", "レa5", "レa6", "レa7", "レa8", "レa9", "レaa", "レab" };
            string[] tddn = new string[] { "レb", "レc", "レd", "レe", "レf", "レg", "レh", "レi", "レj", "レk", "レl" };
            string[] teaccn = new string[] { "レ교과1", "レ교과2", "レ교과3", "レ교과4", "レ교과5", "レ교과6", "レ교과7", "レ교과8", "レ교과9", "レ교과a", "レ교과b" };
            string[] slowwolow = new string[] { "レ셀줄1", "レ셀줄2", "レ셀줄3", "レ셀줄4", "レ셀줄5", "レ셀줄6", "レ셀줄7", "レ셀줄8", "レ셀줄9", "レ셀줄a", "レ셀줄b" };

            // Height of the total row per semester; the second total prints two lines, semester
            // and annual.
            int[] weyleria = new int[] { 900, 1400 };

            string[] fff = new string[] { "국어" };
            string fzTagConstant = "8";
            string cellZoneBorderFillId = "24";
            string cellMoonEndColAddr = "9";
            float boxWidth = 148f;
            int danLineFix = 11;
            // Subject names double as table keys by their first character, so names in one list
            // must differ in that character.
            if (yyear == "1" || yyear == "2")
            {
                giving = "12";
                fzTagConstant = "8";
                cellZoneBorderFillId = "14";
                cellMoonEndColAddr = "14";
                fff = new string[] { "국어", "수학", "바른생활", "슬기로운생활", "즐거운생활", "창의적체험활동" };
                boxWidth = 142f;
                danLineFix = 17;
            }
            else if (yyear == "3" || yyear == "4")
            {
                giving = "34";
                fzTagConstant = "8";
                cellZoneBorderFillId = "14";
                cellMoonEndColAddr = "22";
                fff = new string[] { "국어", "사회", "도덕", "수학", "과학", "체육", "음악", "미술", "영어", "창체" };
                boxWidth = 93f;
                danLineFix = 12;
            }
            else if (yyear == "5" || yyear == "6")
            {
                giving = "56";
                fzTagConstant = "8";
                cellZoneBorderFillId = "18";
                cellMoonEndColAddr = "24";
                fff = new string[] { "국어", "사회", "도덕", "수학", "과학", "실과", "체육", "음악", "미술", "영어", "창체" };
                boxWidth = 85f;
            }

            // Templates are read from this prefix plus suffixes such as 1pre, 2tablehead, 3row1
            // and 5tail.
            string prtpfdb = @".\prt_db\jindo_all_one_g\" + giving + @"\jindo_pfdb_";

            var hwpToPrint = new StringBuilder(200000);
            var onePart = new StringBuilder(15000);

            using OleDbConnection connSM = new OleDbConnection(ConStr3);
            connSM.Open();

            // Measuring font for row line counts; disposed after both semesters, or on a failure.
            using Font figure = new Font("굴림", 6f);
            string[] pans = new string[] { "ypone", "yptwo" };

            // Pass 0 is the first semester (sj1.mdb, week table ypone), pass 1 the second
            // (sj2.mdb, yptwo); both append to hwpToPrint.
            for (int left = 0; left < 2; left++)
            {
                string gan = "1";
                if (left == 1)
                {
                    // Week lists were shortened in pass 0, so they are refilled rather than
                    // reused.
                    pdan.Clear();
                    pmon.Clear();
                    pwek.Clear();
                    gan = "2";
                }

                OleDbConnection connection;
                if (left == 0)
                {
                    connection = conn;
                }
                else
                {
                    connection = conn2;
                }

                string sQuery = "Select pw, pd, pm From " + pans[left] + " order by pw";
                // The week list comes from sm_md.mdb, not from the semester database.
                var comm = new OleDbCommand(sQuery, connSM);
                var reader = comm.ExecuteReader();
                while (reader.Read())
                {
                    pwek.Add(reader[0].ToString());
                    pdan.Add(reader[1].ToString());
                    pmon.Add(reader[2].ToString());
                }
                reader.Close();

                List<int> g1_18 = new List<int>(12);
                List<int> monthSpan = new List<int>(30);

                List<int> g1un1 = new List<int>(30);
                List<int> g1un2 = new List<int>(30);
                List<int> g1un3 = new List<int>(30);
                List<int> g1un4 = new List<int>(30);
                List<int> g1un5 = new List<int>(30);
                List<int> g1un6 = new List<int>(30);
                List<int> g1un7 = new List<int>(30);
                List<int> g1un8 = new List<int>(30);
                List<int> g1un9 = new List<int>(30);
                List<int> g1un10 = new List<int>(30);
                List<int> g1un11 = new List<int>(30);

                List<int>[] tdnll = { g1un1, g1un2, g1un3, g1un4, g1un5, g1un6, g1un7, g1un8, g1un9, g1un10, g1un11 };
                int[] g1un = new int[11];

                List<string> teaccn1 = new List<string>(30);
                List<string> teaccn2 = new List<string>(30);
                List<string> teaccn3 = new List<string>(30);
                List<string> teaccn4 = new List<string>(30);
                List<string> teaccn5 = new List<string>(30);
                List<string> teaccn6 = new List<string>(30);
                List<string> teaccn7 = new List<string>(30);
                List<string> teaccn8 = new List<string>(30);
                List<string> teaccn9 = new List<string>(30);
                List<string> teaccn10 = new List<string>(30);
                List<string> teaccn11 = new List<string>(30);

                List<string>[] tllarr = { teaccn1, teaccn2, teaccn3, teaccn4, teaccn5, teaccn6, teaccn7, teaccn8, teaccn9, teaccn10, teaccn11 };

                List<int> linesArray = new List<int>(30);

                int clewal = 0;
                List<string> hsss = new List<string>();
                List<string> hsss2 = new List<string>();
                int mounsu = 0;

                // Each week adds exactly one entry per subject to tdnll and tllarr, so index aaan
                // stays aligned with pwek, pdan and pmon.
                for (int aaan = 0; aaan < pwek.Count; aaan++)
                {
                    string demos = "";
                    string[] vssserw = new string[] { "", "", "", "", "", "", "", "", "", "", "" };
                    int hangTyp = 0;

                    for (int q = 0; q < fff.Length; q++)
                    {
                        hsss.Clear();
                        hsss2.Clear();

                        int noStart = 0;
                        // The table name is the subject's first character, e.g. 국어 reads table 국;
                        // rows with empty sgno are skipped.
                        string sQuery2 = @"Select sdan, scs From " +
                            fff[q][0] +
                            @" where aweekt = ? and sgno <> '' order by sgno";
                        var comm2 = new OleDbCommand(sQuery2, connection);
                        comm2.Parameters.AddWithValue("@aweekt", pwek[aaan]);
                        var reader2 = comm2.ExecuteReader();
                        while (reader2.Read())
                        {
                            // Spaces are removed so units differing only in spacing merge below.
                            hsss.Add(reader2[0].ToString().Replace(" ", ""));
                            hsss2.Add(reader2[1].ToString());
                            noStart = noStart + 1;
                        }
                        reader2.Close();

                        // Walking from the end, each later duplicate folds into the nearest
                        // earlier one and is marked レ, so chains end in the first: sdan A at rows
                        // 0,1,2 with scs 1,2,3 leaves row 0 with "1,2,3". noStart was counted
                        // before merging, so duplicates still add to the count.
                        for (int uuss = hsss.Count - 1; uuss >= 0; uuss--)
                        {
                            for (int heur = uuss - 1; heur >= 0; heur--)
                            {
                                if (hsss[heur] == hsss[uuss])
                                {
                                    hsss2[heur] = hsss2[heur] + "," + hsss2[uuss];
                                    hsss2[uuss] = "レ";
                                    hsss[uuss] = "レ";
                                    break;
                                }
                            }
                        }

                        demos = "";
                        for (int hann = 0; hann < hsss.Count; hann++)
                        {
                            if (hsss[hann] != "レ")
                            {
                                // Subjects starting with 창 list units on one line with ◈ marks;
                                // others put one unit per line.
                                if (fff[q][0] != '창')
                                {
                                    demos = demos + hsss[hann] + "\r\n";
                                }
                                else
                                {
                                    demos = demos + "◈" + hsss[hann] + " ";
                                }
                            }
                        }
                        demos = demos.Trim();

                        sQuery2 = @"Select count(sno) From 행 Where aweekt = ? and subj = ?";
                        comm2 = new OleDbCommand(sQuery2, connection);
                        comm2.Parameters.AddWithValue("@aweekt", pwek[aaan]);
                        comm2.Parameters.AddWithValue("@subj", fff[q][0].ToString());
                        var hang = (int)comm2.ExecuteScalar();

                        // Events for the week count toward the subject's number and the semester
                        // total g1un.
                        noStart = noStart + hang;
                        tdnll[q].Add(noStart);

                        g1un[q] = g1un[q] + noStart;
                        hangTyp = hangTyp + noStart;

                        if (hang > 0)
                        {
                            string hansub = "";
                            sQuery2 = @"Select sub From 행 Where aweekt = ? and subj = ? order by sgno";
                            comm2 = new OleDbCommand(sQuery2, connection);
                            comm2.Parameters.AddWithValue("@aweekt", pwek[aaan]);
                            comm2.Parameters.AddWithValue("@subj", fff[q][0].ToString());
                            reader2 = comm2.ExecuteReader();
                            while (reader2.Read())
                            {
                                hansub = hansub + reader2[0].ToString() + ", ";
                            }
                            reader2.Close();

                            if (demos == "")
                            {
                                demos += "\uDB80\uDEEE행사";
                            }
                            else
                            {
                                demos += "\r\n" + "\uDB80\uDEEE행사";
                            }

                        }
                        demos = gf.get_danlinefix(demos, danLineFix);

                        tllarr[q].Add(demos);
                        // Holds this week's text per subject for measuring; unused slots stay
                        // empty.
                        vssserw[q] = demos;
                    }

                    //주별 줄수 구하기
                    if (hangTyp != 0)
                    {
                        int uget = gf.get_boxlines_array(vssserw, boxWidth, figure);

                        // One line gives 700; n lines give n*600+200, e.g. 3 lines give 2000.
                        if (uget == 1)
                        {
                            linesArray.Add(700);
                            clewal = clewal + 700;
                        }
                        else
                        {
                            int uget2 = uget * 600 + 200;
                            linesArray.Add(uget2);
                            clewal = clewal + uget2;
                        }

                    }
                    else
                    {
                        // Entries are marked instead of removed so indexes stay valid for the rest
                        // of the loop.
                        mounsu++;
                        pdan[aaan] = "ヲ";
                        pmon[aaan] = "ヲ";
                        pwek[aaan] = "ヲ";
                        for (int yy = 0; yy < fff.Length; yy++)
                        {
                            tllarr[yy][aaan] = "ヲ";
                            tdnll[yy][aaan] = 999;
                        }
                    }
                }

                // List.Remove drops the first match, so one marker per empty week is removed; real
                // entries must never equal ヲ or 999.
                for (int tststst = 0; tststst < mounsu; tststst++)
                {
                    pwek.Remove("ヲ");
                    pdan.Remove("ヲ");
                    pmon.Remove("ヲ");
                    for (int yy = 0; yy < fff.Length; yy++)
                    {
                        tllarr[yy].Remove("ヲ");
                        tdnll[yy].Remove(999);
                    }
                }

                // First-semester totals, kept for the annual figure in pass 1 in the same subject
                // order.
                if (left == 0)
                {
                    for (int g1t = 0; g1t < fff.Length; g1t++)
                    {
                        cRelacd.Add(g1un[g1t]);
                    }
                }

                // Height left after the total row and week rows, to be spread over the week rows
                // below.
                int nrect = 42049 - weyleria[left] - clewal;

                // Distinct row heights in ascending order.
                List<int> linesArray3 = new List<int>();
                for (int rs = 0; rs < linesArray.Count; rs++)
                {
                    if (!linesArray3.Contains(linesArray[rs]))
                    {
                        linesArray3.Add(linesArray[rs]);
                    }
                }
                linesArray3.Sort();

                bool bcok = true;

                // Levelling: all rows at the current lowest height are raised to the next height
                // while space allows; rows raised earlier now equal that height, so tests2 counts
                // them too. If the step does not fit, the rest is shared among them and levelling
                // stops. Heights 700,700,1400 with 1000 left become 1200,1200,1400; with 2000 left
                // they become 1400 each with 600 left.
                for (int rs2 = 0; rs2 < linesArray3.Count - 1; rs2++)
                {
                    int tests = linesArray3[rs2 + 1] - linesArray3[rs2];
                    int tests2 = 0;
                    for (int ty = 0; ty < linesArray.Count; ty++)
                    {
                        if (linesArray[ty] == linesArray3[rs2])
                        {
                            tests2++;
                        }
                    }

                    if (tests2 * tests <= nrect)
                    {
                        for (int ty = 0; ty < linesArray.Count; ty++)
                        {
                            if (linesArray[ty] == linesArray3[rs2])
                            {
                                if (nrect - tests > -1)
                                {
                                    linesArray[ty] = linesArray[ty] + tests;
                                    nrect = nrect - tests;
                                }
                                else
                                {
                                    bcok = false;
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        int tests3 = nrect / tests2;
                        for (int ty = 0; ty < linesArray.Count; ty++)
                        {
                            if (linesArray[ty] == linesArray3[rs2])
                            {
                                linesArray[ty] = linesArray[ty] + tests3;
                            }
                        }
                        nrect = 0;
                        bcok = false;
                    }

                    if (!bcok)
                    {
                        break;
                    }
                }

                // A leftover over 100 is split evenly; the integer remainder and leftovers of 100
                // or less stay unused. 600 over three rows adds 200 each.
                if (nrect > 100)
                {
                    if (linesArray.Count > 0)
                    {
                        int testsr = nrect / linesArray.Count;
                        for (int ty = 0; ty < linesArray.Count; ty++)
                        {
                            linesArray[ty] = linesArray[ty] + testsr;
                        }
                    }
                }

                // monthSpan holds, per week, the row span of its month cell at the first week of a
                // run and 0 after it: pmon 3,3,4,4,4 gives 2,0,3,0,0. Months must come in runs; レ
                // means no month seen yet.
                int beom = 1;
                string hllq = "レ";
                for (int aaan = pmon.Count - 1; aaan >= 0; aaan--)
                {
                    if (hllq != "レ")
                    {
                        if (pmon[aaan] == hllq)
                        {
                            monthSpan.Add(0);
                            beom++;
                        }
                        else
                        {
                            monthSpan.Add(beom);
                            beom = 1;
                            hllq = pmon[aaan];
                        }
                    }
                    else
                    {
                        hllq = pmon[aaan];
                    }
                }
                if (hllq != "レ")
                {
                    monthSpan.Add(beom);
                }
                monthSpan.Reverse();

                string totalFix = gf.get_fromfile(prtpfdb + "2tablehead");
                string row1Org = gf.get_fromfile(prtpfdb + "3row1");
                string row2Org = gf.get_fromfile(prtpfdb + "3row2");
                string cellMoonXml = gf.get_fromfile(prtpfdb + "cellmoon");

                // The preamble and fonts go in once. The gfont setting must split on ロ into at
                // least six parts.
                if (left == 0)
                {
                    hwpToPrint.Append(gf.get_fromfile(prtpfdb + "1pre"));
                    string[] d1 = IniControl.getIni(".\\printhml.ini", "gyangsic", "gfont").Split('ロ');
                    hwpToPrint.Replace("レ폰트1", d1[4]);
                    hwpToPrint.Replace("レ폰트3", d1[3]);
                    hwpToPrint.Replace("レ폰트4", d1[1]);
                    hwpToPrint.Replace("レ폰트5", d1[2]);
                    hwpToPrint.Replace("レ폰트2", d1[0]);
                    hwpToPrint.Replace("レ배경색1", d1[5]);
                }

                onePart.Append(totalFix);

                // user must hold an underscore; its first two parts form the school name.
                onePart.Replace("レ학교", IniControl.getIni(".\\usd.ini", "login", "user").Split('_')[0] + " " +
                    IniControl.getIni(".\\usd.ini", "login", "user").Split('_')[1]);
                // The year comes from inis.ini, not from yyear.
                onePart.Replace("レ학년", IniControl.getIni(".\\inis.ini", "ayear", "ayear") + "학년도 " + gan + "학기");
                onePart.Replace("レ교과지도계획", "연간 교육과정 진도표");
                for (int rys = 0; rys < fff.Length; rys++)
                {
                    onePart.Replace(teaccn[rys], fff[rys]);
                }
                int vleky = 0;

                g1_18.Clear();
                // Non-zero spans give one entry per month; their count fills the cell zone count.
                for (int tyu = 0; tyu < monthSpan.Count; tyu++)
                {
                    if (monthSpan[tyu] != 0)
                    {
                        g1_18.Add(monthSpan[tyu]);
                        vleky++;
                    }
                }

                onePart.Replace("レ셀존카운트", vleky.ToString());

                // One CELLZONE per month, covering its week rows across to cellMoonEndColAddr.
                // Spans 2,3 give zones over rows 3–4 and 5–7, since rows 0–2 are header.
                string ctnatks = @"<CELLZONE BorderFill=""" + cellZoneBorderFillId + @""" EndColAddr=""" + cellMoonEndColAddr
                    + @""" EndRowAddr=""";
                string zoneMid = @""" StartColAddr=""0"" StartRowAddr=""";
                string zoneEnd = @""" />";

                int tko = 3;
                int zoneEndRow = 2;

                string aart = "";
                for (int oeir = 0; oeir < g1_18.Count; oeir++)
                {
                    zoneEndRow = zoneEndRow + g1_18[oeir];
                    aart = aart + ctnatks + zoneEndRow + zoneMid + tko + zoneEnd;
                    tko = tko + g1_18[oeir];
                }
                onePart.Replace("レ셀존굵은선", aart);

                hwpToPrint.Append(onePart);
                onePart.Remove(0, onePart.Length);

                // The first week row is 3, matching tko.
                int lStart = 2;

                for (int aaan = 0; aaan < pwek.Count; aaan++)
                {
                    lStart = lStart + 1;
                    if (aaan == 0)
                    {
                        //식별표시없이 첫째줄 굵은테두리
                        onePart.Append(row1Org);
                    }
                    else
                    {
                        onePart.Append(row2Org);
                    }

                    // Only the first week of a month keeps the month cell; cellMoonXml must match
                    // the template text exactly to be removed.
                    if (monthSpan[aaan] == 0)
                    {
                        onePart.Replace(cellMoonXml, "");
                    }
                    else
                    {
                        onePart.Replace("レ로스팬월", monthSpan[aaan].ToString());
                    }

                    // After the month cell is removed, any remaining tag gets span 1.
                    onePart.Replace("レ로스팬월", "1");

                    onePart.Replace("レ높", linesArray[aaan].ToString());
                    onePart.Replace("レ로에", lStart.ToString());

                    // Replaces every 월 in the row, so it must run after the レ로스팬월 tags are filled
                    // and before subject text is inserted.
                    onePart.Replace("월", pmon[aaan]);
                    if (bSubWeek && gan == "2")
                    {
                        // The week must be an integer here.
                        int rsd = int.Parse(pwek[aaan]) - subtractor;
                        onePart.Replace("주", rsd.ToString());
                    }
                    else
                    {
                        onePart.Replace("주", pwek[aaan]);
                    }

                    // pdan needs the form a.b~c.d; "3.2~3.6" puts 2 in g1 and 6 in g2.
                    string[] hgdt = pdan[aaan].Split('~');

                    onePart.Replace("g1", hgdt[0].Split('.')[1]);
                    onePart.Replace("g2", hgdt[1].Split('.')[1]);

                    for (int smas = 0; smas < fff.Length; smas++)
                    {
                        onePart.Replace(slowwolow[smas], "Break");
                        onePart.Replace(tagCon[smas], gf.get_tag2("2", fzTagConstant, tllarr[smas][aaan]));
                        onePart.Replace(tddn[smas], tdnll[smas][aaan].ToString());
                    }

                    hwpToPrint.Append(onePart);
                    onePart.Remove(0, onePart.Length);
                }

                // The total row follows the last week row.
                lStart = lStart + 1;
                onePart.Append(gf.get_fromfile(prtpfdb + "3row3"));
                onePart.Replace("レ높", weyleria[left].ToString());
                onePart.Replace("レ로에", lStart.ToString());
                if (left == 0)
                {
                    for (int tuys = 0; tuys < fff.Length; tuys++)
                    {
                        onePart.Replace(tagCon[tuys], gf.get_tag2("4", "8", "▸" + g1un[tuys].ToString()));
                    }
                }
                else
                {
                    for (int tuys = 0; tuys < fff.Length; tuys++)
                    {
                        // The annual total is this semester's plus the first semester's.
                        int val = g1un[tuys] + cRelacd[tuys];
                        onePart.Replace(tagCon[tuys], gf.get_tag2("4", "8", 
                            "▸2학기:" + g1un[tuys].ToString() +
                            "\r\n▸연간:" + val.ToString()));
                    }
                }
                // The month column of the total row reads 계.
                onePart.Replace("월", "계");

                hwpToPrint.Append(onePart);
                onePart.Remove(0, onePart.Length);


                // Replaces across the whole buffer; tags from pass 0 were already filled, so only
                // this semester's are changed. The row count is lStart + 1 because rows start at
                // 0.
                hwpToPrint.Replace("レ로카운트", (lStart + 1).ToString());
                hwpToPrint.Replace("レ엔드로", lStart.ToString());

                // Closes the first table and breaks the page before the second semester's header.
                if (left == 0)
                {
                    hwpToPrint.Append("</TABLE><CHAR /></TEXT></P><P ColumnBreak=\"false\" PageBreak=\"true\" ParaShape=\"1\" Style=\"0\"><TEXT CharShape=\"2\">");
                }

            }

            connSM.Close();
            conn.Close();
            conn2.Close();
            hwpToPrint.Append(gf.get_fromfile(prtpfdb + "5tail"));

            figure.Dispose();

            // Overwrites any existing file; the hwp folder must exist. StreamWriter writes UTF-8.
            StreamWriter sss = new StreamWriter(".\\hwp\\교육과정진도표_가로.hwp");
            sss.Write(hwpToPrint);
            sss.Close();
            // Opens the file with the program associated with its extension.
            System.Diagnostics.Process.Start(".\\hwp\\교육과정진도표_가로.hwp");
        }

    }




}
