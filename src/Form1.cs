/*
 * Builds a small window that hashes either a file's contents or a string's UTF-8 bytes with MD5,
 * SHA1 or SHA256 and shows the uppercase hex digest. Calculate picks the input mode from the first
 * combo box, streams the data into CalHash.OneHash and writes into the read-only box; other
 * buttons handle menu registration and the machine code.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace SHashTool
{
    public class Form1 : Form
    {
        private TextBox txtInput = new TextBox { Left = 10, Top = 10, Width = 460 };
        private ComboBox cmbType = new ComboBox { Left = 10, Top = 40, DropDownStyle = ComboBoxStyle.DropDownList };
        private ComboBox cmbHash = new ComboBox { Left = 130, Top = 40, DropDownStyle = ComboBoxStyle.DropDownList };
        private TextBox txtResult = new TextBox { Left = 10, Top = 70, Width = 460, ReadOnly = true };

        public Form1()
        {
            Text = "SHashTool";
            ClientSize = new System.Drawing.Size(480, 135);
            cmbType.Items.AddRange(new object[] { "文件", "字符串" });
            cmbType.SelectedIndex = 0;
            cmbHash.Items.AddRange(new object[] { "MD5", "SHA1", "SHA256" });
            cmbHash.SelectedIndex = 0;
            Controls.AddRange(new Control[] { txtInput, cmbType, cmbHash, txtResult });
            addButton("计算", 250, 40, (s, e) => Calculate());
            addButton("注册右键菜单", 10, 100, (s, e) => Program.regMenu());
            addButton("删除右键菜单", 130, 100, (s, e) => Program.unregMenu());
            addButton("机器码", 250, 100, (s, e) => txtResult.Text = Program.MachineCode());
            // frm is set only after the constructor returns, so the start argument is hashed on Load.
            Load += (s, e) =>
            {
                // When strArgs is set, only its first element fills the input before
                // Program.Calculate runs.
                if (Program.strArgs != null)
                {
                    txtInput.Text = Program.strArgs[0];
                    Program.Calculate();
                }
            };
        }
        private void addButton(string text, int left, int top, EventHandler click)
        {
            Button btn = new Button { Text = text, Left = left, Top = top, Width = 110 };
            btn.Click += click;
            Controls.Add(btn);
        }
        public void Calculate()
        {
            // Empty input is rejected in both modes, so an empty string is never hashed.
            if (txtInput.Text == "")
            {
                MessageBox.Show("请输入文件路径或字符串！", "提示");
                return;
            }
            try
            {
                // The default item, index 0, selects file mode; any other choice hashes the typed
                // text itself, and using disposes either stream.
                using (Stream fs = cmbType.Text == "文件" ? (Stream)File.OpenRead(txtInput.Text) : new MemoryStream(CalHash.byteArr(txtInput.Text, "字符串")))
                {
                    txtResult.Text = CalHash.OneHash(fs, cmbHash.Text);
                }
            }
            catch (IOException ex)
            {
                // Only IOException is caught, so a missing file shows its message while other
                // exceptions are not handled here.
                MessageBox.Show(ex.Message, "提示");
            }
        }
    }
}
