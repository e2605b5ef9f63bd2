/*
 * Runs the main form end to end. Each test writes vehicle-record text files into a new temporary
 * folder and hands them to the form through its private setNewFiles. It then presses the convert
 * button, waits for the worker thread while pumping messages, and reads the output database back
 * through BaseDataAccess. A timer closes any message box so a run finishes without a person at the
 * screen. The asserts expect all good files to land in one database, named after the first input
 * with _001 added.
 */
extern alias app;

using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using app::VISSIMConvertor;
using app::VISSIMConvertor.classes;
using Xunit;

namespace SimCon.Tests
{
    public class ConvertTests
    {
        /// <summary>
        /// Three header lines in the order the asserts need: the $VISION first line, a comment
        /// line, and the $VEHICLE line naming table VEHICLE and its four semicolon-separated
        /// columns. The column name LANE\LINK\NO holds real backslashes, and Rows reads the column
        /// back under that same name.
        /// </summary>
        const string Header = "$VISION\n* Vehicle record\n$VEHICLE:SIMSEC;NO;LANE\\LINK\\NO;SPEED\n";

        static string Folder()
        {
            // A new GUID-named folder per call keeps the tests' inputs and output databases apart.
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
        }

        static string Write(string folder, string name, string text)
        {
            string path = Path.Combine(folder, name);
            File.WriteAllText(path, text);
            return path;
        }

        /// <summary>
        /// Presses Convert and pumps the form's messages until the worker ends; returns the text of
        /// the message box that ReadFile opened, which this closes.
        /// </summary>
        static string Convert(frmMain form)
        {
            string message = null;
            // A Windows Forms timer ticks on the UI thread, so it runs during the DoEvents loop
            // below and can reach a box that was opened there.
            System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer { Interval = 50 };
            closer.Tick += (s, e) =>
            {
                // The box form is found by its type name and its text is read from its private
                // msgbox_text field. When several boxes open, the last one read wins. When none
                // opens, Convert returns null.
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToArray())
                {
                    message = (string)box.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(box);
                    box.Close();
                }
            };
            closer.Start();
            ((Button)Forms.Field(form, "btnGenerateBTDetection")).PerformClick();
            // The field is read only after the click, because the click is what starts the thread.
            Thread worker = (Thread)Forms.Field(form, "ThreadReceive");
            while (worker.IsAlive)
            {
                // Pumping messages lets the timer tick and lets any calls the worker posts to the
                // form run while the loop waits.
                Application.DoEvents();
                Thread.Sleep(10);
            }
            closer.Stop();
            return message;
        }

        static string Rows(string database)
        {
            // Rows are ordered by SIMSEC, then NO, and each is written as
            // SIMSEC/NO/LANE\LINK\NO/SPEED. Values come back as numbers, so the input
            // "0.20;1;1;51.00" reads as 0.2/1/1/51.
            return string.Join(",", new BaseDataAccess(database).GetAll("VEHICLE", "SIMSEC,NO").Rows.Cast<System.Data.DataRow>()
                .Select(r => r["SIMSEC"] + "/" + r["NO"] + "/" + r["LANE\\LINK\\NO"] + "/" + r["SPEED"]));
        }

        [Fact]
        public void ConvertImportsEveryRowAndNamesTheFilesThatFailed()
        {
            // noVision.fzp lacks the $VISION first line and noHeader.fzp lacks the $VEHICLE line,
            // so both must be reported. run2.fzp has an extra blank line and must import.
            string folder = Folder();
            string[] inputs =
            {
                Write(folder, "run one.fzp", Header + "0.10;1;1;50.25\n0.20;1;1;51.00\n0.20;2;3;30.5\n"),
                Write(folder, "noVision.fzp", "* no first line\n$VEHICLE:SIMSEC;NO\n1;1\n"),
                // A blank line before the header is skipped like a comment.
                Write(folder, "run2.fzp", Header.Replace("* ", "\n* ") + "0.30;3;2;12\n0.40;3;2;13\n"),
                Write(folder, "noHeader.fzp", "$VISION\n* no header\n1;1\n")
            };
            using (frmMain form = new frmMain())
            {
                form.Show();
                Forms.Call(form, "setNewFiles", new object[] { inputs });

                // The text of the first run is not checked. The five rows expected below, rather
                // than ten, show that the second run did not add to the first.
                Convert(form);
                // A second run copies a fresh template over the same database and starts again.
                string message = Convert(form);

                Assert.Contains("noVision.fzp", message);
                Assert.Contains("noHeader.fzp", message);
                Assert.DoesNotContain("run2.fzp", message);
            }
            // Three rows from "run one.fzp" followed by two from run2.fzp, all in the database
            // named after the first input.
            Assert.Equal("0.1/1/1/50.25,0.2/1/1/51,0.2/2/3/30.5,0.3/3/2/12,0.4/3/2/13", Rows(Path.Combine(folder, "run one_001.accdb")));
        }

        [Fact]
        public void StopEndsTheRunBeforeTheNextFile()
        {
            string folder = Folder();
            string[] inputs = { Write(folder, "a.fzp", Header + "1;1;1;1\n"), Write(folder, "b.fzp", Header + "2;2;2;2\n") };
            using (frmMain form = new frmMain())
            {
                form.Show();
                Forms.Call(form, "setNewFiles", new object[] { inputs });
                Label current = (Label)Forms.Field(form, "lblCurrentFile");
                // The label shows b.fzp once the first file is done. Pressing Stop at that point
                // must keep b.fzp from being imported.
                current.TextChanged += (s, e) =>
                {
                    if (current.Text == "b.fzp")
                        ((Button)Forms.Field(form, "btnStopAs")).PerformClick();
                };

                Assert.Equal("Process stopped by user", Convert(form));
            }
            // Only a.fzp's single row reaches the database.
            Assert.Equal("1/1/1/1", Rows(Path.Combine(folder, "a_001.accdb")));
        }

        [Fact]
        public void InputChoiceListsTheFilesAndDefaultsTheOutputFolder()
        {
            string folder = Folder(), chosen = Folder();
            string[] inputs = { Path.Combine(folder, "a.fzp"), Path.Combine(folder, "b.fzp") };
            using (frmMain form = new frmMain())
            {
                Forms.Call(form, "setNewFiles", new object[] { inputs });
                // Passing an empty choice leaves the earlier input list and output folder as they
                // were.
                Forms.Call(form, "setNewFiles", new object[] { new string[0] });
                // The names are shown without their folder, each in single quotes, joined by
                // commas.
                Assert.Equal("'a.fzp','b.fzp'", ((TextBox)Forms.Field(form, "txtInput")).Text);
                Assert.Equal(folder, ((TextBox)Forms.Field(form, "txtOutPutFolder")).Text);
            }
            using (frmMain form = new frmMain())
            {
                // An output folder chosen before the inputs is kept, not replaced by the inputs'
                // folder.
                Forms.Call(form, "setOutPutFolder", chosen);
                Forms.Call(form, "setNewFiles", new object[] { inputs });
                Assert.Equal(chosen, ((TextBox)Forms.Field(form, "txtOutPutFolder")).Text);
            }
        }
    }
}
