/*
 * Settings dialog that records in okstart whether the user closed it with OK; Cancel or any other
 * way of closing leaves okstart false, so the caller reads it after the form closes.
 */
using System;
using System.Windows.Forms;

namespace Elevation
{
    public partial class SettingsForm : Form
    {
        //true - пользователь нажал ОК
        public bool okstart = false;

        public SettingsForm()
        {
            InitializeComponent();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            okstart = true;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
