using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.IO;

namespace ObteTor
{
    /// <summary>
    /// Installer custom actions. Each takes the installer's dispatch object and returns a Windows
    /// Installer code, 0 to continue and 1603 to fail.
    /// </summary>
    public class ObteTor
    {
        /// <summary>
        /// Windows Installer return codes.
        /// </summary>
        private const uint ERROR_INSTALL_FAILURE = 1603;
        private const uint ERROR_SUCCESS = 0;

        /// <summary>
        /// Marshals the given dispatch object into an ISuiteExtension object.
        /// </summary>
        private ISuiteExtension GetExtensionFromDispatch(object pDispatch)
        {
            // Only a COM object from the installer is accepted. Anything else is rejected before
            // the cast.
            if (!Marshal.IsComObject(pDispatch))
            {
                // Both actions catch this exception and turn it into ERROR_INSTALL_FAILURE.
                throw new ContextMarshalException(
                    "Invalid dispatch object passed to CLR method");
            }

            return ((ISuiteExtension)pDispatch);
        }

        /// <summary>
        /// Shows a message box on upgrade
        /// </summary>
        public UInt32 PromptForUpgrade(object pDispatch)
        {
            try
            {
                // This checks the handle before any dialog appears, so a bad handle fails the
                // action without showing a message.
                GetExtensionFromDispatch(pDispatch);

                String szMessage = "The installer has detected an older version of ObteTor on this system " + 
                    "and will now perform an upgrade.";

                // Form object definition .TopMost = true notation is to avoid this dialog being hidden behind the MSI Progress Bar
                using (Form owner = new Form() { TopMost = true })
                {
                    MessageBox.Show(owner, szMessage, "JMP Upgrade", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (ContextMarshalException)
            {
                // A bad handle makes the installer see a failure rather than a silent success.
                return ERROR_INSTALL_FAILURE;
            }

            // Closing the dialog always returns success, since there is only an OK button.
            return ERROR_SUCCESS;
        }

        /// <summary>
        /// Shows a message box on uninstall
        /// </summary>
        public UInt32 PromptForUninstall(object pDispatch)
        {
            try
            {
                GetExtensionFromDispatch(pDispatch);

                // This points at the Local AppData of the account whose profile sits under
                // System32\config\systemprofile, where the key file is kept.
                string jmpLocalDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System),@"config\systemprofile\AppData\Local\EvteTo\JMP");

                String szMessage = String.Format("This uninstallation will remove all JMP data including database configurations and assignments. " +
                    "If you intend to retain the existing database along with the assignments when you reinstall a new version of JMP on this host, " +
                    "please take backup of \".encryption.key\" file from the path, {0} , and then press OK.", jmpLocalDataPath);

                // Form object definition .TopMost = true notation is to avoid this dialog being hidden behind the MSI Progress Bar
                using (Form owner = new Form() {TopMost = true})
                {
                    MessageBox.Show(owner, szMessage, "JMP Uninstall", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
            catch (ContextMarshalException)
            {
                return ERROR_INSTALL_FAILURE;
            }

            return ERROR_SUCCESS;
        }

    }
}
