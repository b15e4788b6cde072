/*
 * Opens a window that, when it loads, reads each given binary file as little-endian Int32 values
 * and shows selected ones as labels, one 55-pixel column per file in the order given. The load
 * handler puts the folder name at the top of each column and passes every value to AddLabel, which
 * turns a row and column into a label position.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace FENSALIO
{
    public class IfoInfo : Form
    {
        private IContainer components = null;
        /// <summary>
        /// The files are only opened when the form loads, not when it is constructed.
        /// </summary>
        private String[] _files;

        /// <summary>
        /// Shows the aufnahme.ifo files given, one column each.
        /// </summary>
        public IfoInfo(params String[] files)
        {
            InitializeComponent();
            _files = files;
        }

        private void IfoInfo_Load(object sender, EventArgs e)
        {
            int col = 0;
            foreach (String s in _files)
            {
                Label l = new Label();
                l.Top = 10;
                l.Left = (col * 55) + 10;
                l.Width = 52;
                l.Height = 15;
                // The recording folder's name, as every file is called aufnahme.ifo.
                l.Text = Path.GetFileName(Path.GetDirectoryName(s));
                this.Controls.Add(l);
                using (BinaryReader br = new BinaryReader(File.OpenRead(s)))
                {
                    // Skips a 576-byte header of 144 Int32 values without showing it.
                    for (int i = 0; i < 144; i++)
                    {
                        br.ReadInt32();
                    }
                    int row = 0;
                    int count = br.ReadInt32();
                    AddLabel(row, col, String.Format("Anz:{0}", count));
                    row += 2;
                    // Reads count minus two AT/AP pairs at two rows each, so a count of two or
                    // less reads none. With a count of 4, two pairs fill rows 2 to 5.
                    for (int i = 0; i < count - 2; i++)
                    {
                        int at = br.ReadInt32();
                        AddLabel(row, col, String.Format("AT:{0:X}", at));
                        row++;
                        int ap = br.ReadInt32();
                        AddLabel(row, col, String.Format("AP:{0:X}", ap));
                        row++;
                    }
                    // The four trailing values always start at row 12 (Top 270), whatever the
                    // count was.
                    row = 12;
                    int vt = br.ReadInt32();
                    AddLabel(row, col, String.Format("VT:{0:X}", vt));
                    row++;
                    int vp = br.ReadInt32();
                    AddLabel(row, col, String.Format("VP:{0:X}", vp));
                    row += 2;
                    int x1 = br.ReadInt32();
                    AddLabel(row, col, String.Format("X1:{0:X}", x1));
                    row++;
                    int x2 = br.ReadInt32();
                    AddLabel(row, col, String.Format("X2:{0:X}", x2));
                    row++;
                }

                col++;
            }
        }

        private void AddLabel(int row, int col, String text)
        {
            Label l = new Label();
            // Rows are 20 pixels apart and start at 30, below the folder name label at Top 10.
            l.Top = row * 20 + 30;
            l.Left = (col * 55) + 10;
            l.Width = 52;
            l.Height = 15;
            l.Text = text;
            this.Controls.Add(l);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.ClientSize = new Size(786, 816);
            this.Name = "IfoInfo";
            this.Text = "IfoInfo";
            this.Load += new EventHandler(this.IfoInfo_Load);
            this.ResumeLayout(false);
        }
    }
}
