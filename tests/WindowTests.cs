/*
 * Opens the progress-chart window and clicks its only button, then checks the title, that the
 * window is still visible, and that the wait cursor is set.
 */
using System.Linq;
using System.Windows.Forms;
using dravalio.schoolmaster.hf_save_jindo_onega;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class WindowTests
{
    [Fact]
    public void TheWindowOpensWithItsButtonAndTheClickSetsTheWaitCursor()
    {
        using (Form1 form = new Form1())
        {
            form.Show();
            // Reset first, so the assertion shows that the click changed the cursor.
            Cursor.Current = Cursors.Default;
            form.Controls.OfType<Button>().Single().PerformClick();
            Assert.True(form.Visible);
            Assert.Equal("전과목진도표-가로", form.Text);
            Assert.Same(Cursors.WaitCursor, Cursor.Current);
        }
    }
}
