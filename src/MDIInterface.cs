using System;
using System.Windows.Forms;
using Interfaces;

namespace CBMSIT
{
    /// <summary>
    /// The host reads this attribute for the tool's name, version and embedded icon resource.
    /// </summary>
    [Interfaces.DBCAttribute("CBM Standard Import Tool", "2.00", "CBMSIT.Views.CBMGIT.ico")]
    public class MDIInterface : IDBCreate
    {
        internal Views.frmCBMSIT newForm;

        /// <summary>
        /// Zero parameters opens the tool in normal mode. Exactly one must be "AddDataMode", and
        /// two or more are ignored and also give normal mode. Returns true only if the dialog
        /// closes with OK.
        /// </summary>
        public bool Run(string DBPath, string AIDBPath, ref ILog log, params string[] Parameters)
        {
            bool addDataMode = false;
            if (Parameters.Length == 1)
            {
                if (Parameters[0] == "AddDataMode")
                {
                    addDataMode = true;
                }
                else
                {
                    throw new ArgumentException("Expected \"AddDataMode\" as first parmameter argument.");
                }
            }
            //use add data mode to bypass the initial loading and parsign of CBMSIT data tables
            //and allow the AIDB passed from a CBM4 AIDB profile to populate the combo boxes of
            //the open cbmsit instance
            newForm = new Views.frmCBMSIT(DBPath, AIDBPath, addDataMode);
            // The form is modal, so Run blocks the host until the user closes it.
            DialogResult result = newForm.ShowDialog();
            newForm.Dispose();
            if (result == DialogResult.OK)
            {
                return true;
            }
            return false;
        }
    }
}
