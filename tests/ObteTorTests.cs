/*
 * Runs ObteTor's upgrade and uninstall prompts against SuiteHost's COM object or a plain object,
 * and checks each returned code. Run starts a Windows Forms timer that records and closes every
 * open form, so a prompt's box cannot block the test. The recorded captions are then compared with
 * the expected titles.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ObteTor
{
    /// <summary>
    /// Runs each custom action with the installer stand-in's COM object and closes its box.
    /// </summary>
    public class ObteTorTests
    {
        /// <summary>
        /// Calls the action while a timer closes every open form, and returns the action's code.
        /// </summary>
        private static UInt32 Run(Func<object, UInt32> action, object pDispatch, List<String> captions)
        {
            using (Timer timer = new Timer { Interval = 200 })
            {
                // A Windows Forms timer ticks on the message loop, so it fires only while the
                // action pumps messages, such as during a modal box.
                timer.Tick += (sender, e) =>
                {
                    // Copying the forms first keeps each Close from changing the collection being
                    // enumerated.
                    foreach (Form form in new List<Form>(Application.OpenForms.Cast<Form>()))
                    {
                        captions.Add(form.Text);
                        form.Close();
                    }
                };
                timer.Start();
                return action(pDispatch);
            }
        }

        [Fact]
        public void PromptForUpgradeShowsBoxAndSucceeds()
        {
            List<String> captions = new List<String>();
            Assert.Equal(0u, Run(new ObteTor().PromptForUpgrade, SuiteHost.CreateDispatch(), captions));
            Assert.Equal(new[] { "JMP Upgrade" }, captions);
        }

        [Fact]
        public void PromptForUninstallShowsBoxAndSucceeds()
        {
            List<String> captions = new List<String>();
            Assert.Equal(0u, Run(new ObteTor().PromptForUninstall, SuiteHost.CreateDispatch(), captions));
            Assert.Equal(new[] { "JMP Uninstall" }, captions);
        }

        [Fact]
        public void NonComHandleFailsWithoutBox()
        {
            List<String> captions = new List<String>();
            Assert.Equal(1603u, Run(new ObteTor().PromptForUpgrade, new object(), captions));
            Assert.Equal(1603u, Run(new ObteTor().PromptForUninstall, new object(), captions));
            // One caption list spans both calls, so an empty list means neither call showed a box.
            Assert.Empty(captions);
        }
    }
}
