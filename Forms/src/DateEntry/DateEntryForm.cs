/*
 * Declares the controls of a Windows Forms entry form: four labels, a text box, a date box and two
 * check boxes. The constructor's only step is a call to InitializeComponent.
 */
using System.ComponentModel;

namespace Forms.DateEntry
{
    public partial class DateEntryForm : g.EntryFormBase
    {
        private bool isLoading;

        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.Label label1;

        private GEst.UI.DbcTextBox textBox1;

        private System.Windows.Forms.Label label2;

        private System.Windows.Forms.Label dateLabel;

        private GEst.UI.VCLibDateBox dateBox;

        private GEst.UI.DbcCheckBox checkBox1;

        private GEst.UI.DbcCheckBox checkBox2;

        private System.Windows.Forms.Label label3;

        /// <summary>
        /// None of the control fields has an initializer, so each stays null until
        /// InitializeComponent sets it.
        /// </summary>
        public DateEntryForm()
        {
            InitializeComponent();
        }
    }
}
