/*
 * Checks that a raw window handle wrapped in Win32WindowHandle still makes the matching Form the
 * dialog's Owner, which the Shown handler reads before closing.
 */
using System.Windows.Forms;
using Obrotro.RedirectionManager.Manager.Common;
using Xunit;

public class Win32WindowHandleTests
{
    [Fact]
    public void RawHandleOwnsTheDialog()
    {
        using (var owner = new Form())
        using (var dialog = new Form())
        {
            Form seen = null;
            dialog.Shown += (s, e) => { seen = dialog.Owner; dialog.Close(); };
            owner.Show();
            dialog.ShowDialog(new Win32WindowHandle(owner.Handle));
            Assert.Same(owner, seen);
        }
    }
}
