/*
 * Declares the controls of a Windows Forms entry form: seven labels and five text boxes, plus a
 * components container. The constructor's only step is a call to InitializeComponent.
 */
using System.ComponentModel;

namespace Forms.RecordEntry
{
    public partial class RecordEntryForm : g.EntryFormBase
    {
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.Label label1;

        private GEst.UI.DbcTextBox textBox1;

        private GEst.UI.DbcTextBox textBox2;

        private System.Windows.Forms.Label label2;

        private GEst.UI.DbcTextBox textBox3;

        private System.Windows.Forms.Label label3;

        private GEst.UI.DbcTextBox textBox4;

        private System.Windows.Forms.Label label4;

        private System.Windows.Forms.Label label5;

        private System.Windows.Forms.Label label6;

        private GEst.UI.DbcTextBox textBox5;

        private System.Windows.Forms.Label label7;

        /// <summary>
        /// The control fields have no initializers and are null until set. Code added here should
        /// come after InitializeComponent so that it does not touch a field that is still null.
        /// </summary>
        public RecordEntryForm()
        {
            InitializeComponent();
        }
    }
}
