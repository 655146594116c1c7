/*
 * Builds progress charts end to end. Each test inserts week and lesson rows into fresh SQLite
 * databases, runs the chart form for a grade, and reads the written .hwp back as XML. The
 * constructor prepares a private working folder and makes it the current directory; Dispose
 * restores the old directory and deletes the folder. Run and Insert bind values by position, and
 * Rows and Text reduce the chart's tables to short strings for the assertions.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using dravalio.schoolmaster.hf_save_jindo_onega;
using Mono.Data.Sqlite;
using Mono.Unix;
using Xunit;

/// <summary>
/// Builds charts in a working folder holding the shipped templates and settings and databases made
/// from src/db/, filled with the rows of each test.
/// </summary>
public class ChartTests : IDisposable
{
    private readonly string bin = AppDomain.CurrentDomain.BaseDirectory;
    private readonly string home = Environment.CurrentDirectory;
    /// <summary>
    /// A random folder under the temp path, so each test instance works on its own copies.
    /// </summary>
    private readonly string work = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

    public ChartTests()
    {
        Directory.CreateDirectory(Path.Combine(work, "hwp"));
        // Settings files come from the top of the output folder, and jindo_pfdb_* files come from
        // any depth below it.
        foreach (string file in Directory.GetFiles(bin, "*.ini").Concat(Directory.GetFiles(bin, "jindo_pfdb_*", SearchOption.AllDirectories)))
        {
            // Keeps each path relative to bin, so the same subfolders are recreated under work.
            string copy = Path.Combine(work, file.Substring(bin.Length).TrimStart(Path.DirectorySeparatorChar));
            Directory.CreateDirectory(Path.GetDirectoryName(copy));
            File.Copy(file, copy);
        }
        foreach (string db in new[] { "year_table", "sm_md", "sj1", "sj2" })
        {
            // sj1 and sj2 are both built from sj.sql.
            Run(db, File.ReadAllText(Path.Combine(bin, "db", (db.StartsWith("sj") ? "sj" : db) + ".sql")));
        }
        // Changed only once every file exists. The current directory is process-wide, so the
        // assembly runs its tests one at a time.
        Environment.CurrentDirectory = work;
    }

    public void Dispose()
    {
        Environment.CurrentDirectory = home;
        Directory.Delete(work, true);
    }

    private void Run(string db, string sql, params object[] values)
    {
        // This connection has no FailIfMissing, so it creates each .mdb on first use. The stub's
        // connections used by Form1 fail instead.
        using (SqliteConnection conn = new SqliteConnection("Data Source=" + Path.Combine(work, db + ".mdb")))
        using (SqliteCommand comm = new SqliteCommand(sql, conn))
        {
            conn.Open();
            foreach (object value in values)
            {
                // A null name leaves the parameter unnamed, so values bind to the ? marks in the
                // order added, which Insert relies on.
                comm.Parameters.AddWithValue(null, value);
            }
            comm.ExecuteNonQuery();
        }
    }

    private void Insert(string db, string table, params object[] row)
    {
        // One ? per value, so three values give VALUES (?, ?, ?).
        Run(db, "INSERT INTO " + table + " VALUES (" + string.Join(", ", row.Select(v => "?")) + ")", row);
    }

    // The chart is written before the final open step fails for want of a program for .hwp.
    private XDocument Build(string grade)
    {
        Assert.Throws<Win32Exception>(() => new Form1(grade));
        // Read from a fixed path, so inside a loop each Build reads the chart just written.
        return XDocument.Load(Path.Combine(work, "hwp", "교육과정진도표_가로.hwp"));
    }

    // The databases that this process still holds open, from its file descriptors.
    private string[] OpenDatabases()
    {
        // Each descriptor link is resolved, entries that are not links give null and are dropped,
        // and only files inside work are kept.
        return Directory.GetFiles("/proc/self/fd").Select(UnixPath.TryReadLink).Where(file => file != null && file.StartsWith(work)).ToArray();
    }

    private static string Text(XElement cell)
    {
        // Paragraph texts are joined by '/', so a cell with paragraphs 'a' and 'b' reads 'a/b'.
        return string.Join("/", cell.Descendants("P").Select(p => string.Concat(p.Descendants("CHAR").Select(c => c.Value))));
    }

    // Each row as "ColAddr:text*RowSpan" of its cells that hold text.
    private static string[] Rows(XElement table)
    {
        return table.Elements("ROW").Select(row => string.Join(" ", row.Elements("CELL")
            .Where(c => Text(c) != "")
            .Select(c => c.Attribute("ColAddr").Value + ":" + Text(c) + (c.Attribute("RowSpan") == null ? "" : "*" + c.Attribute("RowSpan").Value)))).ToArray();
    }

    [Fact]
    public void TheChartShowsEachSemestersWeeksUnitsLessonsAndTotals()
    {
        // Rows are week number, period and month, and the month value decides the month cell: week
        // 21 with 8.31~9.4 falls under 9.
        Insert("sm_md", "ypone", 1, "3.2~3.6", 3);
        Insert("sm_md", "ypone", 2, "3.9~3.13", 3);
        Insert("sm_md", "ypone", 3, "3.16~3.20", 3);
        Insert("sm_md", "ypone", 5, "4.6~4.10", 4);
        Insert("sm_md", "yptwo", 20, "8.24~8.28", 8);
        Insert("sm_md", "yptwo", 21, "8.31~9.4", 9);
        Insert("sj1", "국", "1", 1, "1. 비유하는 표현", "1");
        Insert("sj1", "국", "2", 1, "1. 비유하는 표현", "2");
        // This lesson has an empty second value and is not counted, so week 2 shows 국어 as 0 and
        // the 국어 total stays 2.
        Insert("sj1", "국", "", 2, "지운 차시", "3");
        Insert("sj1", "수", "1", 2, "2. 덧셈", "1");
        // This 행 row with 과 appears in the 과학 columns 11 and 12 and adds 1 to the 과학 total.
        Insert("sj1", "행", 1, 5, "과", "현장 체험", "1");
        Insert("sj2", "국", "1", 21, "3. 인물", "1");

        XElement[] tables = Build("3").Descendants("TABLE").ToArray();

        Assert.Equal(2, tables.Length);
        Assert.All(tables, t => Assert.Equal(t.Elements("ROW").Count().ToString(), t.Attribute("RowCount").Value));
        // 23 columns: month, week and period, then ten subjects with a unit column and a count
        // column each.
        Assert.All(tables, t => Assert.Equal("23", t.Attribute("ColCount").Value));
        string[] first = Rows(tables[0]);
        Assert.Equal("0:연간 교육과정 진도표", first[0]);
        Assert.Equal("0:서울 한빛초등학교  2026학년도 1학기", first[1]);
        Assert.StartsWith("0:월 1:주 2:기간 3:국어 5:사회 7:도덕 9:수학 11:과학", first[2]);
        // Rows 3 to 5 hold weeks 1, 2 and 5, so week 3, which has no lessons, does not appear
        // between them. March spans two rows (*2), '3.2~3.6' shows as '2~6', and unit names lose
        // their spaces.
        Assert.Equal("0:3*2 1:1 2:2~6 3:1.비유하는표현 4:2 6:0 8:0 10:0 12:0 14:0 16:0 18:0 20:0 22:0", first[3]);
        Assert.Equal("1:2 2:9~13 4:0 6:0 8:0 9:2.덧셈 10:1 12:0 14:0 16:0 18:0 20:0 22:0", first[4]);
        Assert.Equal("0:4*1 1:5 2:6~10 4:0 6:0 8:0 10:0 11:\uDB80\uDEEE행사 12:1 14:0 16:0 18:0 20:0 22:0", first[5]);
        Assert.Equal("0:계 3:▸2 5:▸0 7:▸0 9:▸1 11:▸1 13:▸0 15:▸0 17:▸0 19:▸0 21:▸0", first[6]);
        string[] second = Rows(tables[1]);
        Assert.Equal(5, second.Length);
        Assert.Equal("0:서울 한빛초등학교  2026학년도 2학기", second[1]);
        Assert.Equal("0:9*1 1:2 2:31~4 3:3.인물 4:1 6:0 8:0 10:0 12:0 14:0 16:0 18:0 20:0 22:0", second[3]);
        // Second-semester totals give the semester and the year: 국어 has 1 in semester 2 and 2 + 1
        // = 3 for the year.
        Assert.StartsWith("0:계 3:▸2학기:1/▸연간:3 5:▸2학기:0/▸연간:0 7:▸2학기:0/▸연간:0 9:▸2학기:0/▸연간:1", second[4]);
        // One cell zone per month span: March covers rows 3-4 and April covers row 5.
        Assert.Equal(new[] { "3-4", "5-5" }, tables[0].Descendants("CELLZONE").Select(z => z.Attribute("StartRowAddr").Value + "-" + z.Attribute("EndRowAddr").Value));
    }

    [Fact]
    public void TheOtherGradeGroupsFillTheirOwnColumns()
    {
        Insert("sm_md", "ypone", 1, "3.2~3.6", 3);
        Insert("sm_md", "yptwo", 20, "8.24~8.28", 8);
        Insert("sj1", "창", "1", 1, "자율 활동", "1");
        Insert("sj1", "창", "2", 1, "동아리", "2");
        Insert("sj2", "국", "1", 20, "1. 시", "1");

        // Each group is a grade, its expected column count, and the unit column of the last
        // subject pair (column count minus 2).
        foreach (string[] group in new[] { new[] { "1", "15", "13" }, new[] { "5", "25", "23" } })
        {
            XElement table = Build(group[0]).Descendants("TABLE").First();
            Assert.Equal(group[1], table.Attribute("ColCount").Value);
            // Every row below the two title rows must fill the width exactly once ColSpan is
            // counted.
            Assert.All(table.Elements("ROW").Skip(2), row => Assert.Equal(group[1], row.Elements("CELL")
                .Sum(c => c.Attribute("ColSpan") == null ? 1 : int.Parse(c.Attribute("ColSpan").Value)).ToString()));
            // Both 창 lessons of week 1 share one cell, each unit marked ◈ and stripped of spaces.
            Assert.Contains(group[2] + ":◈자율활동 ◈동아리", Rows(table)[3]);
        }
    }

    [Fact]
    public void AFailedBuildLeavesNoDatabaseOpen()
    {
        // A period without '~', and no second-semester weeks.
        Insert("sm_md", "ypone", 1, "3.2", 3);
        Insert("sj1", "국", "1", 1, "1. 시", "1");
        // Even after the failure, no database file under work may remain open.
        Assert.Throws<IndexOutOfRangeException>(() => new Form1("3"));
        Assert.Empty(OpenDatabases());

        // With time_table emptied as well, the build is expected to fail with FormatException
        // instead.
        Run("year_table", "DELETE FROM time_table");
        Assert.Throws<FormatException>(() => new Form1("3"));
        Assert.Empty(OpenDatabases());
    }
}
