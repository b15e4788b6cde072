/*
 * Provides a dialog that lists the DVD titles described by a MediaFileInfo and writes the user's
 * choice back into that same object, plus a bit-level stream used for packing values into bytes.
 * The form fills its list on Load. OK, or activating a row, stores the 1-based title number in
 * DvdSelectedTitle, Cancel stores 0, and Preview starts VLC on the selected title. BitStream
 * layers bit reads, writes and Exp-Golomb decoding over a byte Stream, keeping pending bits in a
 * shared buffer. OutputBitStream emits those bits most significant first and pads partial bytes
 * with zeros on Flush, Seek or Align.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace FENSALIO {
    public class DvdTitleForm : Form {
        /// <summary>
        /// Serves as both input and output: titles are read from it, and the chosen title is
        /// written back for the caller after Close.
        /// </summary>
        private MediaFileInfo _mf;
        private ListView lvTitles;
        private ColumnHeader colTrackNo;
        private ColumnHeader colChapters;
        private ColumnHeader colLen;
        private Button btnCancel;
        private Button btnOk;
        private Button btnTest;
        private Label lblInfo;
        private IContainer components = null;

        public DvdTitleForm(MediaFileInfo mf) {
            InitializeComponent();
            BackColor = Common.BackgroundColor;
            _mf = mf;
        }

        private void DvdTitleForm_Load(object sender, EventArgs e) {
            // Expects DvdTitleChapters and DvdTitleLengths to hold at least DvdTitleCount entries;
            // a length of 1 h 5 min 7 s is shown as "1:05:07".
            for (var i = 0; i < _mf.DvdTitleCount; i++)
                lvTitles.Items.Add(new ListViewItem(new[] {
                    (i + 1).ToString(),
                    _mf.DvdTitleChapters[i].ToString(),
                    string.Format("{0:D}:{1:D2}:{2:D2}",
                        _mf.DvdTitleLengths[i].Hours, _mf.DvdTitleLengths[i].Minutes, _mf.DvdTitleLengths[i].Seconds)
                }));

            // Preselects the first row so OK works without a click; the guard skips this for a DVD
            // with no titles.
            if (lvTitles.Items.Count > 0)
                lvTitles.Items[0].Selected = true;
            lvTitles.Focus();
        }

        private void btnTest_Click(object sender, EventArgs e) {
            if (lvTitles.SelectedItems.Count == 0)
                return;
            // The item text is the first column, the 1-based title number, not a list index.
            var title = lvTitles.SelectedItems[0].Text;
            Process.Start(Settings.VlcPath + "\\vlc.exe",
                string.Format("\"dvd://{0}@{1}\"", _mf.DvdDevice, title));
        }

        private void btnCancel_Click(object sender, EventArgs e) {
            // 0 tells the caller that no title was chosen.
            _mf.DvdSelectedTitle = 0;
            Close();
        }

        private void btnOk_Click(object sender, EventArgs e) {
            // With nothing selected, OK leaves the form open and the previous value untouched.
            if (lvTitles.SelectedItems.Count == 0)
                return;
            var title = lvTitles.SelectedItems[0].Text;
            _mf.DvdSelectedTitle = Int32.Parse(title);
            Close();
        }

        private void lvTitles_ItemActivate(object sender, EventArgs e) {
            // A double-click or Enter on a row behaves exactly like OK.
            btnOk_Click(null, EventArgs.Empty);
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            var resources = new ComponentResourceManager(typeof(DvdTitleForm));
            lvTitles = new ListView();
            colTrackNo = new ColumnHeader();
            colChapters = new ColumnHeader();
            colLen = new ColumnHeader();
            btnCancel = new Button();
            btnOk = new Button();
            btnTest = new Button();
            lblInfo = new Label();
            SuspendLayout();

            // lvTitles
            lvTitles.Columns.AddRange(new[] {
                colTrackNo,
                colChapters,
                colLen
            });
            lvTitles.FullRowSelect = true;
            lvTitles.HideSelection = false;
            lvTitles.Location = new Point(9, 31);
            lvTitles.MultiSelect = false;
            lvTitles.Name = "lvTitles";
            lvTitles.Size = new Size(180, 195);
            lvTitles.TabIndex = 0;
            lvTitles.UseCompatibleStateImageBehavior = false;
            lvTitles.View = View.Details;
            lvTitles.ItemActivate += lvTitles_ItemActivate;

            // colTrackNo
            colTrackNo.Text = "#";
            colTrackNo.Width = 30;

            // colChapters
            colChapters.Text = "Kapitel";
            colChapters.TextAlign = HorizontalAlignment.Center;

            // colLen
            colLen.Text = "Länge";
            colLen.TextAlign = HorizontalAlignment.Right;

            // btnCancel
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new Point(115, 238);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(75, 23);
            btnCancel.TabIndex = 20;
            btnCancel.Text = "Abbrechen";
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += btnCancel_Click;

            // btnOk
            btnOk.Location = new Point(196, 238);
            btnOk.Name = "btnOk";
            btnOk.Size = new Size(75, 23);
            btnOk.TabIndex = 21;
            btnOk.Text = "OK";
            btnOk.UseVisualStyleBackColor = true;
            btnOk.Click += btnOk_Click;

            // btnTest
            btnTest.Image = (Image) resources.GetObject("btnTest.Image");
            btnTest.ImageAlign = ContentAlignment.MiddleLeft;
            btnTest.Location = new Point(196, 55);
            btnTest.Name = "btnTest";
            btnTest.Size = new Size(75, 23);
            btnTest.TabIndex = 22;
            btnTest.Text = "Vorschau";
            btnTest.TextAlign = ContentAlignment.MiddleRight;
            btnTest.UseVisualStyleBackColor = true;
            btnTest.Click += btnTest_Click;

            // lblInfo
            lblInfo.AutoSize = true;
            lblInfo.Location = new Point(7, 11);
            lblInfo.Name = "lblInfo";
            lblInfo.Size = new Size(220, 13);
            lblInfo.TabIndex = 23;
            lblInfo.Text = "Bitte den zu übernehmenden Titel auswählen";

            // DvdTitleForm
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.FromArgb(227, 239, 255);
            ClientSize = new Size(281, 270);
            Controls.Add(lblInfo);
            Controls.Add(btnTest);
            Controls.Add(btnCancel);
            Controls.Add(btnOk);
            Controls.Add(lvTitles);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            Icon = (Icon) resources.GetObject("$this.Icon");
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "DvdTitleForm";
            StartPosition = FormStartPosition.CenterParent;
            Text = "DVD Titel auswählen";
            Load += DvdTitleForm_Load;
            ResumeLayout(false);
            PerformLayout();
        }
    }

    public abstract class BitStream : Stream {
        protected Stream _stream;
        /// <summary>
        /// Holds bits not yet emitted; _length counts how many of its low bits are valid.
        /// </summary>
        protected ulong _buffer;
        protected int _length;

        public abstract ulong Read(int count, bool peek);
        public abstract void Write(ulong value, int count);

        public abstract void Align();

        public BitStream(Stream stream) {
            _stream = stream;
        }

        public override bool CanSeek {
            get { return _stream.CanSeek; }
        }

        public override void Flush() {
            // Discards the count of pending bits, so a subclass must write them out before calling
            // this.
            _length = 0;
            _stream.Flush();
        }

        public override long Length {
            get { return _stream.Length; }
        }

        public override long Position {
            // Whole bytes still held in the buffer are subtracted, so the result is the byte
            // position at the bit level rather than how far the inner stream has moved.
            get { return _stream.Position - (_length >> 3); }
            set { Seek(value, SeekOrigin.Begin); }
        }

        public long Remaining {
            get { return Length - Position; }
        }

        public override long Seek(long offset, SeekOrigin origin) {
            // Flushing first keeps pending bits from being carried over to the new position.
            Flush();
            return _stream.Seek(offset, origin);
        }

        public override void SetLength(long value) {
            _stream.SetLength(value);
        }

        public override int ReadByte() {
            return (int) Read(8);
        }

        public ulong Read(int count) {
            return Read(count, false);
        }

        public ulong Peek(int count) {
            return Read(count, true);
        }

        public ushort ReadUInt16() {
            ushort result = 0;
            for (var i = 0; i < 2; i++)
                result |= (ushort) (Read(8) << i * 8);
            return result;
        }

        public uint ReadUInt32() {
            var result = 0u;
            for (var i = 0; i < 4; i++)
                result |= (uint) (Read(8) << i * 8);
            return result;
        }

        public ulong ReadUInt64() {
            ulong result = 0;
            for (var i = 0; i < 8; i++)
                result |= Read(8) << i * 8;
            return result;
        }

        public byte[] ReadBytes(int count) {
            var a = new byte[count];
            Read(a, 0, count);
            return a;
        }

        public string ReadString(int count) {
            var result = "";
            while (count-- > 0)
                result += (char) ReadByte();
            return result;
        }

        public bool ReadBool() {
            return Read(1) == 1;
        }

        public long ReadSExpGolomb() {
            var k = ReadUExpGolomb();
            // Maps the code number to alternating signs: 0→0, 1→1, 2→−1, 3→2, 4→−2.
            return (long) (k + 1 >> 1) * ((k & 1) == 1 ? 1 : -1);
        }

        public ulong ReadUExpGolomb() {
            var leadingZeroBits = 0;
            while (!ReadBool())
                leadingZeroBits++;
            // For the bits 00101, two zeros precede the 1, then two more bits give 1, so the
            // result is 3 + 1 = 4.
            return (1ul << leadingZeroBits) - 1 + Read(leadingZeroBits);
        }

        public override void WriteByte(byte value) {
            Write(value, 8);
        }
    }

    public class OutputBitStream : BitStream {
        // Construction

        public OutputBitStream(Stream stream)
            : base(stream) {
        }

        public override bool CanRead {
            get { return false; }
        }

        public override bool CanWrite {
            get { return true; }
        }

        public override void Flush() {
            // Pads the partial byte with zero bits; with 3 pending bits, 5 zeros are written.
            if (_length > 0)
                Write(0, 8 - _length);
            base.Flush();
        }

        public override int Read(byte[] buffer, int offset, int count) {
            throw new NotSupportedException();
        }

        public override ulong Read(int count, bool peek) {
            throw new NotSupportedException();
        }

        public override void Write(byte[] buffer, int offset, int count) {
            // Aligns to a byte boundary so the raw bytes do not interleave with pending bits.
            Flush();
            _stream.Write(buffer, offset, count);
        }

        public override void Write(ulong value, int count) {
            // At most 7 bits can be pending, so limiting each step to 56 bits keeps everything
            // within the 64-bit buffer; the top bits are written first.
            if (count > 56) {
                Write(value >> 56, count - 56);
                count = 56;
            }

            _buffer <<= count;
            _buffer |= value & ((1ul << count) - 1);
            _length += count;

            while (_length >= 8) {
                // Emits the oldest 8 bits first: 3 bits 101 followed by 5 bits 10000 produce the
                // byte 0xB0.
                _stream.WriteByte((byte) (_buffer >> (_length - 8)));
                _length -= 8;
            }
        }

        public override void Align() {
            Flush();
        }
    }
}
