/*
 * Checks the sibling form's helpers and the INI reader on small inputs whose results are traced by
 * hand; the form is created with mode 1 only to reach its helpers.
 */
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using inicls;
using Xunit;

public class RuleTests
{
    private readonly dravalio.schoolmaster.g_siilsu_get.Form1 gf = new dravalio.schoolmaster.g_siilsu_get.Form1(1);

    [Fact]
    public void AnIniValueIsLookedUpOnlyInItsSection()
    {
        string path = Path.GetTempFileName();
        // Section and key differ in case and are padded, yet they match, and the value trims to
        // 2026.
        File.WriteAllText(path, "[login]\r\nuser=서울_한빛\r\n[AYEAR]\r\n Ayear = 2026 \r\n");
        Assert.Equal("2026", IniControl.getIni(path, "ayear", "ayear"));
        Assert.Equal("", IniControl.getIni(path, "login", "ayear"));
        Assert.Equal("", IniControl.getIni(path, "ayear", "user"));
        Assert.Equal("", IniControl.getIni(path, "set", "user"));
        Assert.Equal("", IniControl.getIni(path + ".missing", "ayear", "ayear"));
        File.Delete(path);
    }

    [Fact]
    public void LongLinesBreakAtTheBoxWidthInCharacters()
    {
        // '가나다라마' splits into 3 + 2 characters. The empty line survives because the loop always
        // runs once for start 0.
        Assert.Equal("가나다\r\n라마\r\n\r\n바사아", gf.get_danlinefix("가나다라마\r\n\r\n바사아", 3));
    }

    [Fact]
    public void TheRowTakesTheLinesOfItsTallestText()
    {
        using (Font font = new Font("굴림", 6f))
        {
            string line = "가나다라마바사아자차";
            float width = TextRenderer.MeasureText(line, font).Width;
            // At exactly the box width each line counts once: '' counts 1, the three short lines
            // count 3, and the measured line counts 1, so the most is 3.
            Assert.Equal(3, gf.get_boxlines_array(new string[] { "", "가\r\n나\r\n다", line }, width, font));
            // One pixel narrower, the line needs two boxes, so two such lines take 4.
            Assert.Equal(4, gf.get_boxlines_array(new string[] { "", line + "\r\n" + line }, width - 1, font));
        }
    }

    [Fact]
    public void EachTextLineBecomesAnEscapedParagraph()
    {
        Assert.Equal("<P ParaShape=\"2\" Style=\"0\"><TEXT CharShape=\"8\"><CHAR>a&lt;b&amp;c</CHAR></TEXT></P>"
            + "<P ParaShape=\"2\" Style=\"0\"><TEXT CharShape=\"8\"><CHAR></CHAR></TEXT></P>", gf.get_tag2("2", "8", "a<b&c\r\n"));
    }
}
