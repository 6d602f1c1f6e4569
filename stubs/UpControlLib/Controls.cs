// Stand-in for the maker's library UpControlLib, which cannot be had: small controls and grid columns.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace UpControlLib
{
    public class UpDataGridViewBlankImageColumn : DataGridViewImageColumn
    {
        public UpDataGridViewBlankImageColumn()
        {
            CellTemplate = new UpDataGridViewBlankImageCell();
            DefaultCellStyle.NullValue = null;
        }
    }

    /// <summary>An image cell that draws nothing, instead of the "red X", when its value is null.</summary>
    public class UpDataGridViewBlankImageCell : DataGridViewImageCell
    {
        public UpDataGridViewBlankImageCell()
            : this(false)
        {
        }

        public UpDataGridViewBlankImageCell(bool valueIsIcon)
            : base(valueIsIcon)
        {
        }

        public override object DefaultNewRowValue
        {
            get { return null; }
        }

        protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle,
            TypeConverter valueTypeConverter, TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
        {
            if (value == null || value == DBNull.Value) return null;
            return base.GetFormattedValue(value, rowIndex, ref cellStyle, valueTypeConverter, formattedValueTypeConverter, context);
        }

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex,
            DataGridViewElementStates cellState, object value, object formattedValue, string errorText,
            DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            if (formattedValue == null) paintParts &= ~DataGridViewPaintParts.ContentForeground;
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
        }
    }

    public class UpDataGridViewDisableCheckBoxColumn : DataGridViewCheckBoxColumn
    {
    }

    /// <summary>An info panel: an icon, a message and a command link.</summary>
    public class UpInfo : UserControl
    {
        private readonly PictureBox _picture = new PictureBox();
        private readonly Label _label = new Label();
        private readonly LinkLabel _link = new LinkLabel();
        private Icon _icon;
        private bool _commandVisible = true;

        public event EventHandler CommandClicked;

        public UpInfo()
        {
            _picture.Dock = DockStyle.Left;
            _picture.Width = 40;
            _picture.SizeMode = PictureBoxSizeMode.CenterImage;
            _picture.Visible = false;
            _label.Dock = DockStyle.Fill;
            _label.Padding = new Padding(4);
            _link.Dock = DockStyle.Bottom;
            _link.Padding = new Padding(4);
            _link.AutoSize = true;
            _link.LinkClicked += (s, e) => CommandClicked?.Invoke(this, EventArgs.Empty);
            Controls.Add(_label);
            Controls.Add(_link);
            Controls.Add(_picture);
            BackColor = SystemColors.Info;
            ForeColor = SystemColors.InfoText;
        }

        public Icon Icon
        {
            get { return _icon; }
            set
            {
                _icon = value;
                _picture.Image?.Dispose();
                _picture.Image = value?.ToBitmap();
                _picture.Visible = value != null;
            }
        }

        public string Msg
        {
            get { return _label.Text; }
            set { _label.Text = value; }
        }

        public string CommandText
        {
            get { return _link.Text; }
            set { _link.Text = value; }
        }

        public bool CommandVisible
        {
            get { return _commandVisible; }
            set { _link.Visible = _commandVisible = value; }
        }

        public object DicInfo { get; set; }
    }

    public class UpTooltipButton : Button
    {
        private readonly ToolTip _toolTip = new ToolTip();
        private string _toolTipText;

        public string ToolTipText
        {
            get { return _toolTipText; }
            set
            {
                _toolTipText = value;
                _toolTip.SetToolTip(this, value);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) _toolTip.Dispose();
            base.Dispose(disposing);
        }
    }

    /// <summary>A horizontal etched line: LineColorA on top, LineColorB below, with Text as a caption.</summary>
    public class UpDivider : Control
    {
        private Color _lineColorA = SystemColors.ControlDark;
        private Color _lineColorB = SystemColors.ControlLightLight;
        private HorizontalAlignment _captionAlign = HorizontalAlignment.Left;

        public UpDivider()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.SupportsTransparentBackColor, true);
            Height = 16;
        }

        public Color LineColorA
        {
            get { return _lineColorA; }
            set { _lineColorA = value; Invalidate(); }
        }

        public Color LineColorB
        {
            get { return _lineColorB; }
            set { _lineColorB = value; Invalidate(); }
        }

        public HorizontalAlignment CaptionAlign
        {
            get { return _captionAlign; }
            set { _captionAlign = value; Invalidate(); }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            Invalidate();
            base.OnTextChanged(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int y = Height / 2;
            int gapFrom = 0, gapTo = 0;
            if (!string.IsNullOrEmpty(Text))
            {
                Size size = TextRenderer.MeasureText(e.Graphics, Text, Font);
                int x = _captionAlign == HorizontalAlignment.Left ? 8
                    : _captionAlign == HorizontalAlignment.Right ? Width - size.Width - 8
                    : (Width - size.Width) / 2;
                TextRenderer.DrawText(e.Graphics, Text, Font, new Point(x, Math.Max(0, y - size.Height / 2)), ForeColor);
                gapFrom = x;
                gapTo = x + size.Width;
            }
            using (Pen a = new Pen(_lineColorA))
            using (Pen b = new Pen(_lineColorB))
            {
                foreach (int[] part in new[] { new[] { 0, gapFrom }, new[] { gapTo, Width } })
                {
                    if (part[1] <= part[0]) continue;
                    e.Graphics.DrawLine(a, part[0], y - 1, part[1], y - 1);
                    e.Graphics.DrawLine(b, part[0], y, part[1], y);
                }
            }
        }
    }
}
