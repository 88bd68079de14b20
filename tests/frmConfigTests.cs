/*
 * Drives the settings dialog through its controls as a user would, and checks what it shows
 * against RSPlus.conf and what it writes back there. The constructor gives each test its own empty
 * temporary working directory, and Dispose removes it after closing any forms left open. Write and
 * Read move a Config through XmlSerializer, Shown copies every control into a Config, and
 * AssertSame compares two Configs field by field, so a test can state the expected file as one
 * Config. Browse answers the modal file dialog from a timer, because clicking a Browse button does
 * not return until that dialog closes.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using Xunit;

// RSPlus.conf is relative and the working directory is one per process, so no two tests may run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RapidSharePlus.Tests
{
    /// <summary>
    /// Each test opens frmConfig as Program.Main does, in a fresh temporary working directory.
    /// </summary>
    public class frmConfigTests : IDisposable
    {
        /// <summary>
        /// The name is relative, so it resolves against the temporary directory that the
        /// constructor makes current.
        /// </summary>
        const string ConfigFile = "RSPlus.conf";
        /// <summary>
        /// Field initializers run before the constructor body, so this captures the directory
        /// before it is changed.
        /// </summary>
        readonly string previous = Directory.GetCurrentDirectory();
        readonly string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public frmConfigTests()
        {
            Directory.CreateDirectory(dir);
            Directory.SetCurrentDirectory(dir);
        }

        public void Dispose()
        {
            // The form list is copied with ToList first, because disposing a form removes it from
            // OpenForms while the loop walks it.
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                form.Dispose();
            Directory.SetCurrentDirectory(previous);
            // The recursive delete also removes the empty executables that the Browse test
            // creates.
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// A saved file whose every setting differs from the defaults; the booleans are mixed so a
        /// setting copied into the wrong member shows. All auto-execute paths but one hold a backslash.
        /// </summary>
        static Config Saved() => new Config
        {
            AEFiles = true, AENFiles = 2, AEFilesEXE = @"C:\Tools\files.exe",
            AEMB = false, AENMB = 300, AEMBEXE = "mb.exe",
            AERetry = true, AENRetry = 4, AERetryEXE = @"D:\retry.bat",
            AEQueue = false, AEQueueEXE = @"C:\q\queue.exe",
            BALERR = true, BALLFileEnd = false, BALLQueueEnd = true, DownloadInterupt = false,
            DownloadStart = new DateTime(2026, 1, 2, 3, 4, 0), DownloadStop = new DateTime(2026, 1, 2, 22, 30, 0),
            SchedulerStart = true, SchedulerStop = false, StartDown = true, StartMinimized = false,
            TryAgain = 120, MiniToTray = true, Log = false, ExDown = true,
            ExDownEXE = @"C:\dl\get.exe", ExDownArg = "-O %url%",
        };

        /// <summary>
        /// The using block closes the writer, so the form can open the file afterwards.
        /// </summary>
        static void Write(Config config)
        {
            using (var writer = new StreamWriter(ConfigFile))
                new XmlSerializer(typeof(Config)).Serialize(writer, config);
        }

        /// <summary>Reads RSPlus.conf; XDocument refuses anything left after the root element.</summary>
        static Config Read() => (Config)new XmlSerializer(typeof(Config)).Deserialize(XDocument.Load(ConfigFile).CreateReader());

        /// <summary>
        /// Values are compared as name=value strings, so a failure names the field that differs.
        /// </summary>
        static void AssertSame(Config expected, Config actual)
        {
            foreach (var field in typeof(Config).GetFields())
                Assert.Equal(field.Name + "=" + field.GetValue(expected), field.Name + "=" + field.GetValue(actual));
        }

        /// <summary>
        /// The DTD test shows that the constructor already reads RSPlus.conf; showing the form also
        /// raises Load before the test reads any controls.
        /// </summary>
        static frmConfig Open()
        {
            var form = new frmConfig();
            form.Show();
            return form;
        }

        /// <summary>
        /// The search covers nested containers, and Single fails the test if a name is missing or
        /// repeated.
        /// </summary>
        static T Find<T>(Form form, string name) where T : Control => (T)form.Controls.Find(name, true).Single();

        /// <summary>
        /// The four auto-execute paths are read from their label's Tag, which holds the full path
        /// while Text shows only the file name; for example, a saved C:\Tools\files.exe gives Tag
        /// C:\Tools\files.exe and Text files.exe. The downloader path is read from its label's
        /// Text.
        /// </summary>
        static Config Shown(frmConfig form) => new Config
        {
            AEFiles = Find<CheckBox>(form, "ckbAEFiles").Checked, AENFiles = Find<NumericUpDown>(form, "nudAEFiles").Value,
            AEFilesEXE = (string)Find<Label>(form, "lblAEFiles").Tag,
            AEMB = Find<CheckBox>(form, "ckbAEMb").Checked, AENMB = Find<NumericUpDown>(form, "nudAEMb").Value,
            AEMBEXE = (string)Find<Label>(form, "lblAEMb").Tag,
            AERetry = Find<CheckBox>(form, "ckbAERetry").Checked, AENRetry = Find<NumericUpDown>(form, "nudAERetry").Value,
            AERetryEXE = (string)Find<Label>(form, "lblAERetry").Tag,
            AEQueue = Find<CheckBox>(form, "ckbAEQue").Checked, AEQueueEXE = (string)Find<Label>(form, "lblAEQue").Tag,
            BALERR = Find<CheckBox>(form, "ckbBallErr").Checked, BALLFileEnd = Find<CheckBox>(form, "ckbBallFile").Checked,
            BALLQueueEnd = Find<CheckBox>(form, "ckbBallQueue").Checked, DownloadInterupt = Find<CheckBox>(form, "ckbInterupt").Checked,
            DownloadStart = Find<DateTimePicker>(form, "dtpStart").Value, DownloadStop = Find<DateTimePicker>(form, "dtpStop").Value,
            SchedulerStart = Find<CheckBox>(form, "ckbStart").Checked, SchedulerStop = Find<CheckBox>(form, "ckbStop").Checked,
            StartDown = Find<CheckBox>(form, "ckbStartDQue").Checked, StartMinimized = Find<CheckBox>(form, "ckbStartTray").Checked,
            TryAgain = Find<NumericUpDown>(form, "nudRetry").Value, MiniToTray = Find<CheckBox>(form, "ckbMinitoTray").Checked,
            Log = Find<CheckBox>(form, "ckbLog").Checked, ExDown = Find<CheckBox>(form, "ckbExDown").Checked,
            ExDownEXE = Find<Label>(form, "lblExDown").Text, ExDownArg = Find<TextBox>(form, "txtExDownArg").Text,
        };

        /// <summary>
        /// Clicks a Browse button and answers the file dialog it opens: picks file, or cancels when
        /// file is null. The timer ticks inside the dialog's modal loop and answers on each tick
        /// until the dialog has closed.
        /// </summary>
        static void Browse(frmConfig form, string button, string file)
        {
            // A Windows Forms timer ticks on the UI thread, so it keeps firing inside the modal
            // loop that the click enters; disposing it ends the ticks.
            using (var timer = new Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    // Any visible form other than the settings window is taken as the dialog;
                    // until one appears, the tick does nothing and waits for the next.
                    Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != form && f.Visible);
                    if (dialog == null)
                        return;
                    // The dialog's one editable drop-down combo box receives the file name.
                    if (file != null)
                        dialog.Controls.OfType<ComboBox>().Single(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
                    // If the dialog is still open on the next tick, the same answer is given
                    // again.
                    dialog.Controls.OfType<Button>().Single(b => b.Text == (file == null ? "Cancel" : "Open")).PerformClick();
                };
                timer.Start();
                // This returns only after the dialog has closed and the button's handler has
                // finished.
                Find<Button>(form, button).PerformClick();
            }
        }

        /// <summary>
        /// The pickers have no fixed default, so their current values are copied into the expected
        /// Config.
        /// </summary>
        [Fact]
        public void Start_WithNoFile_ShowsTheDefaults()
        {
            var form = Open();

            // This checks the label's visible text, since Shown reads only its Tag.
            Assert.Equal("calc.exe", Find<Label>(form, "lblAEQue").Text);
            AssertSame(new Config { DownloadStart = Find<DateTimePicker>(form, "dtpStart").Value,
                                    DownloadStop = Find<DateTimePicker>(form, "dtpStop").Value }, Shown(form));
        }

        [Fact]
        public void Load_SavedFile_ShowsEverySettingAndTheFileNameOfEachPath()
        {
            // Every setting differs from its default, so a setting the form failed to load shows
            // up as a mismatch.
            Write(Saved());

            var form = Open();

            AssertSame(Saved(), Shown(form));
            // mb.exe has no folder, so its label text equals its whole path.
            Assert.Equal("files.exe", Find<Label>(form, "lblAEFiles").Text);
            Assert.Equal("mb.exe", Find<Label>(form, "lblAEMb").Text);
        }

        [Fact]
        public void Load_FileHoldingADtd_IsRefusedAndLetGo()
        {
            // The document type declaration defines an entity; the form is expected to reject it
            // rather than put the entity's text into ExDownArg.
            File.WriteAllText(ConfigFile, "<?xml version=\"1.0\"?><!DOCTYPE Config [<!ENTITY e \"x\">]><Config><ExDownArg>&e;</ExDownArg></Config>");

            // XmlSerializer wraps the parser's XmlException in an InvalidOperationException, which
            // escapes the constructor.
            var error = Assert.Throws<InvalidOperationException>(() => new frmConfig());
            Assert.IsType<XmlException>(error.InnerException);
            // The refused file is let go, so it can be mended and read.
            Write(Saved());
            AssertSame(Saved(), Shown(Open()));
        }

        [Fact]
        public void OK_WritesEveryControlBackAndReplacesTheFile()
        {
            // The old file ends in a long comment, so a save that did not replace it would leave a tail.
            Write(Saved());
            // A comment after the root is valid XML, so the file reads fine now; a save that only
            // overwrote the start of the file would leave part of this comment as stray text after
            // the new root, which Read rejects.
            File.AppendAllText(ConfigFile, "<!--" + new string('x', 4000) + "-->");
            var form = Open();
            Config expected = Saved();
            // This flips all 15 booleans, matching the 15 checkbox toggles below one for one.
            foreach (var field in typeof(Config).GetFields().Where(f => f.FieldType == typeof(bool)))
                field.SetValue(expected, !(bool)field.GetValue(expected));
            foreach (var box in new[] { "ckbAEFiles", "ckbAEMb", "ckbAERetry", "ckbAEQue", "ckbBallErr", "ckbBallFile", "ckbBallQueue", "ckbInterupt",
                                        "ckbStart", "ckbStop", "ckbStartDQue", "ckbStartTray", "ckbMinitoTray", "ckbLog", "ckbExDown" })
                Find<CheckBox>(form, box).Checked = !Find<CheckBox>(form, box).Checked;
            // Each line sets the control and the expected value from one literal, so the two
            // cannot drift apart.
            Find<NumericUpDown>(form, "nudAEFiles").Value = expected.AENFiles = 3;
            Find<NumericUpDown>(form, "nudAEMb").Value = expected.AENMB = 5;
            Find<NumericUpDown>(form, "nudAERetry").Value = expected.AENRetry = 7;
            // Zero must come back as 0, not as the default of 60.
            Find<NumericUpDown>(form, "nudRetry").Value = expected.TryAgain = 0;
            Find<DateTimePicker>(form, "dtpStart").Value = expected.DownloadStart = new DateTime(2026, 5, 6, 7, 8, 0);
            Find<DateTimePicker>(form, "dtpStop").Value = expected.DownloadStop = new DateTime(2026, 5, 6, 9, 10, 0);
            Find<TextBox>(form, "txtExDownArg").Text = expected.ExDownArg = "%url% -q";

            Find<Button>(form, "btnOK").PerformClick();

            // OK is expected both to save and to close the form.
            Assert.True(form.IsDisposed);
            AssertSame(expected, Read());
        }

        [Fact]
        public void Cancel_ClosesAndLeavesTheFileAsItWas()
        {
            Write(Saved());
            // Comparing bytes catches any rewrite, even one that repeats the same settings.
            byte[] before = File.ReadAllBytes(ConfigFile);
            var form = Open();
            // Both values differ from the saved ones (Log false, TryAgain 120), so saving them
            // would change the bytes.
            Find<CheckBox>(form, "ckbLog").Checked = true;
            Find<NumericUpDown>(form, "nudRetry").Value = 1;

            Find<Button>(form, "btnCancel").PerformClick();

            Assert.True(form.IsDisposed);
            Assert.Equal(before, File.ReadAllBytes(ConfigFile));
        }

        [Fact]
        public void Browse_EachButtonShowsThePickedFileAndOKSavesIt_ACancelledDialogKeepsIt()
        {
            var form = Open();
            // The files must exist, since an open file dialog by default refuses names that are
            // not there.
            string[] files = { "files.exe", "mb.exe", "retry.exe", "queue.exe", "down.exe" };
            foreach (string file in files)
                File.WriteAllText(file, "");
            string[] paths = files.Select(Path.GetFullPath).ToArray();
            // Mono's dialog opens in the folder it showed last, and refuses every file if that is gone.
            var dialog = (OpenFileDialog)typeof(frmConfig).GetField("openFileDialog", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
            dialog.InitialDirectory = dir;

            Browse(form, "btnAEFiles", paths[0]);
            Browse(form, "btnAEMb", paths[1]);
            Browse(form, "btnAERetry", paths[2]);
            Browse(form, "btnAEQue", paths[3]);
            Browse(form, "btnExDown", paths[4]);
            // Cancelling after a pick must keep the earlier path, both for a Tag-backed label and
            // for the downloader's Text-backed label.
            Browse(form, "btnAEFiles", null);
            Browse(form, "btnExDown", null);

            Assert.Equal(paths[0], Find<Label>(form, "lblAEFiles").Tag);
            Assert.Equal(paths[4], Find<Label>(form, "lblExDown").Text);
            Find<Button>(form, "btnOK").PerformClick();
            Config saved = Read();
            // The order matches files, which checks that each Browse button saved into its own
            // setting.
            Assert.Equal(paths, new[] { saved.AEFilesEXE, saved.AEMBEXE, saved.AERetryEXE, saved.AEQueueEXE, saved.ExDownEXE });
        }
    }
}
