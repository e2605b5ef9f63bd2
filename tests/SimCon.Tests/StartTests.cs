/*
 * Starts the program through its private static Main and checks the window it opens. A timer
 * ticking inside Main's message loop records that window and its images, then closes it so Main
 * returns. The assembly attribute runs all tests one at a time, since they share the application's
 * open forms. Forms reads private fields and calls private methods by reflection.
 */
extern alias app;

using System;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SimCon.Tests
{
    public class StartTests
    {
        [Fact]
        public void MainOpensTheWindowWithItsImages()
        {
            Form shown = null;
            object[] images = null;
            var timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                timer.Stop();
                // The first open form is taken to be the window that Main opened.
                shown = Application.OpenForms[0];
                images = new object[] { shown.Icon, ((PictureBox)Forms.Field(shown, "pictureBox1")).Image, ((PictureBox)Forms.Field(shown, "pboxLoader")).Image };
                // Closing the window ends Main's message loop, so the Invoke call below returns.
                shown.Close();
            };
            timer.Start();

            typeof(app::VISSIMConvertor.frmMain).Assembly.GetType("VISSIMConvertor.Program")
                .GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);

            Assert.Equal("SimCon 1.0", shown.Text);
            // The icon and both picture box images must all have loaded.
            Assert.All(images, Assert.NotNull);
        }
    }

    /// <summary>Reaches the form's private members, as its own event handlers do.</summary>
    static class Forms
    {
        public static object Field(object target, string name)
        {
            // When no field has that name, GetField returns null and the call throws a
            // NullReferenceException.
            return target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
        }

        public static object Call(object target, string name, params object[] args)
        {
            return target.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, args);
        }
    }
}
