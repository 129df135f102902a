using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Design;
using System.Resources;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace DorvoZa.Control
{
	public partial class FcGrid : System.Windows.Forms.UserControl
    {
        // UserControl はオーバーライドされてコンポーネント一覧を clean up するために Dispose を上書きします。
        [MethodImpl(MethodImplOptions.NoInlining)]
		protected override void Dispose(bool disposing)
		{
			if (disposing & components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		// Windows フォーム デザイナで必要です。
		private System.ComponentModel.IContainer components = null;
		// メモ : 以下のプロシージャは Windows フォーム デザイナで必要です。
		// Windows フォーム デザイナを使用して変更してください。  
		// コード エディタは使用しないでください。

		[System.Diagnostics.DebuggerStepThrough()]
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.vScrollBar = new System.Windows.Forms.VScrollBar();
            this.hScrollBar = new System.Windows.Forms.HScrollBar();
            this.CtrlTextBox = new DorvoZa.Control.ComTextBoxEx();
            this.CtrlDate = new DorvoZa.Control.FcDate();
            this.CtrlCheckBox = new System.Windows.Forms.CheckBox();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.MenuItemCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemInsert = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemSort = new System.Windows.Forms.ToolStripMenuItem();
            this.CtrlNumber = new DorvoZa.Control.FcNumber();
            this.m_timer_ToolTip = new System.Windows.Forms.Timer(this.components);
            this.m_toolTip_BigTest = new System.Windows.Forms.ToolTip(this.components);
            this.CtrlComboBox = new System.Windows.Forms.ComboBox();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // vScrollBar
            // 
            this.vScrollBar.Enabled = false;
            this.vScrollBar.Location = new System.Drawing.Point(183, 0);
            this.vScrollBar.Name = "vScrollBar";
            this.vScrollBar.Size = new System.Drawing.Size(17, 183);
            this.vScrollBar.TabIndex = 3;
            this.vScrollBar.Visible = false;
            this.vScrollBar.ValueChanged += new System.EventHandler(this.vScrollBar_ValueChanged);
            this.vScrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(this.vScrollBar_Scroll);
            this.vScrollBar.Enter += new System.EventHandler(this.vScrollBar_Enter);
            // 
            // hScrollBar
            // 
            this.hScrollBar.Enabled = false;
            this.hScrollBar.Location = new System.Drawing.Point(0, 183);
            this.hScrollBar.Name = "hScrollBar";
            this.hScrollBar.Size = new System.Drawing.Size(183, 17);
            this.hScrollBar.TabIndex = 4;
            this.hScrollBar.Visible = false;
            this.hScrollBar.ValueChanged += new System.EventHandler(this.hScrollBar_ValueChanged);
            this.hScrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(this.hScrollBar_Scroll);
            this.hScrollBar.Enter += new System.EventHandler(this.hScrollBar_Enter);
            // 
            // CtrlTextBox
            // 
            this.CtrlTextBox.BackColor = System.Drawing.SystemColors.Window;
            this.CtrlTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.CtrlTextBox.Location = new System.Drawing.Point(6, 3);
            this.CtrlTextBox.Multiline = true;
            this.CtrlTextBox.Name = "CtrlTextBox";
            this.CtrlTextBox.Size = new System.Drawing.Size(100, 15);
            this.CtrlTextBox.TabIndex = 5;
            this.CtrlTextBox.Visible = false;
            this.CtrlTextBox.DoubleClick += new System.EventHandler(this.CtrlTextBox_DoubleClick);
            this.CtrlTextBox.Click += new System.EventHandler(this.CtrlTextBox_Click);
            this.CtrlTextBox.Enter += new System.EventHandler(this.CtrlTextBox_Enter);
            // 
            // CtrlDate
            // 
            this.CtrlDate.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.CtrlDate.FC_CalendarBtn = false;
            this.CtrlDate.FC_DateFormat = DorvoZa.Control.FcDate.eDateFromat.YYYYNenMMGatsuDDNichi;
            this.CtrlDate.FC_DateFormatCustom = "";
            this.CtrlDate.FC_DefaultDate = false;
            this.CtrlDate.FC_EnterMove = false;
            this.CtrlDate.FC_EventBtn = false;
            this.CtrlDate.FC_NengoSelect = DorvoZa.Control.FcDate.eNengoSelect.UseOnly;
            this.CtrlDate.FC_ShiftKeyDateControl = DorvoZa.Control.FcDate.eKeyDateControl.Calendar;
            this.CtrlDate.FC_ShiftKeyTimeControl = DorvoZa.Control.FcDate.eKeyTimeControl.InTheSecond;
            this.CtrlDate.FC_SpaceKeyDateControl = DorvoZa.Control.FcDate.eKeyDateControl.None;
            this.CtrlDate.FC_SpaceKeyTimeControl = DorvoZa.Control.FcDate.eKeyTimeControl.None;
            this.CtrlDate.FC_TimeZoneSelect = DorvoZa.Control.FcDate.eTimeZoneSelect.KokunaiOnly;
            this.CtrlDate.FC_UpDownEnable = true;
            this.CtrlDate.Location = new System.Drawing.Point(6, 57);
            this.CtrlDate.Margin = new System.Windows.Forms.Padding(6);
            this.CtrlDate.Multiline = true;
            this.CtrlDate.Name = "CtrlDate";
            this.CtrlDate.Size = new System.Drawing.Size(100, 19);
            this.CtrlDate.TabIndex = 7;
            this.CtrlDate.Text = "0000/00/00";
            this.CtrlDate.ValueDateTime = null;
            this.CtrlDate.ValueNumberDate = 0;
            this.CtrlDate.ValueNumberDateTime = 0L;
            this.CtrlDate.ValueNumberTime = 0;
            this.CtrlDate.Visible = false;
            this.CtrlDate.DoubleClick += new System.EventHandler(this.CtrlDate_DoubleClick);
            this.CtrlDate.Enter += new System.EventHandler(this.CtrlDate_Enter);
            this.CtrlDate.Click += new System.EventHandler(this.CtrlDate_Click);
            // 
            // CtrlCheckBox
            // 
            this.CtrlCheckBox.Location = new System.Drawing.Point(6, 86);
            this.CtrlCheckBox.Name = "CtrlCheckBox";
            this.CtrlCheckBox.Size = new System.Drawing.Size(13, 13);
            this.CtrlCheckBox.TabIndex = 8;
            this.CtrlCheckBox.UseVisualStyleBackColor = true;
            this.CtrlCheckBox.Visible = false;
            this.CtrlCheckBox.Click += new System.EventHandler(this.CtrlCheckBox_Click);
            this.CtrlCheckBox.Enter += new System.EventHandler(this.CtrlCheckBox_Enter);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuItemCopy,
            this.MenuItemPaste,
            this.MenuItemInsert,
            this.MenuItemDelete,
            this.MenuItemSort});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(143, 114);
            // 
            // MenuItemCopy
            // 
            this.MenuItemCopy.Name = "MenuItemCopy";
            this.MenuItemCopy.Size = new System.Drawing.Size(142, 22);
            this.MenuItemCopy.Text = "コピー(&C)";
            this.MenuItemCopy.Click += new System.EventHandler(this.MenuItemCopy_Click);
            // 
            // MenuItemPaste
            // 
            this.MenuItemPaste.Name = "MenuItemPaste";
            this.MenuItemPaste.Size = new System.Drawing.Size(142, 22);
            this.MenuItemPaste.Text = "貼り付け(&P)";
            this.MenuItemPaste.Click += new System.EventHandler(this.MenuItemPaste_Click);
            // 
            // MenuItemInsert
            // 
            this.MenuItemInsert.Name = "MenuItemInsert";
            this.MenuItemInsert.Size = new System.Drawing.Size(142, 22);
            this.MenuItemInsert.Text = "挿入(&I)";
            this.MenuItemInsert.Click += new System.EventHandler(this.MenuItemInsert_Click);
            // 
            // MenuItemDelete
            // 
            this.MenuItemDelete.Name = "MenuItemDelete";
            this.MenuItemDelete.Size = new System.Drawing.Size(142, 22);
            this.MenuItemDelete.Text = "削除(&D)";
            this.MenuItemDelete.Click += new System.EventHandler(this.MenuItemDelete_Click);
            // 
            // MenuItemSort
            // 
            this.MenuItemSort.Name = "MenuItemSort";
            this.MenuItemSort.Size = new System.Drawing.Size(142, 22);
            this.MenuItemSort.Text = "並べ替え(&S)";
            this.MenuItemSort.Click += new System.EventHandler(this.MenuItemSort_Click);
            // 
            // CtrlNumber
            // 
            this.CtrlNumber.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.CtrlNumber.FC_CalcBtn = false;
            this.CtrlNumber.FC_EnterMove = false;
            this.CtrlNumber.FC_EventBtn = false;
            this.CtrlNumber.FC_MinusColor = DorvoZa.Control.FcNumber.eMinusColor.Standard;
            this.CtrlNumber.FC_MinusSymbol = DorvoZa.Control.FcNumber.eMinusSymbol.Standard;
            this.CtrlNumber.FC_MoneyDisp = DorvoZa.Control.FcNumber.eMoneyDisp.Standard;
            this.CtrlNumber.FC_NullInfoDisp = false;
            this.CtrlNumber.FC_NullInfoText = "入力してください。";
            this.CtrlNumber.FC_NumericFormat = "###,###,###";
            this.CtrlNumber.FC_Revers = false;
            this.CtrlNumber.FC_ZeroDisp = true;
            this.CtrlNumber.ForeColor = System.Drawing.Color.Black;
            this.CtrlNumber.Location = new System.Drawing.Point(6, 28);
            this.CtrlNumber.Margin = new System.Windows.Forms.Padding(6);
            this.CtrlNumber.Multiline = true;
            this.CtrlNumber.Name = "CtrlNumber";
            this.CtrlNumber.Size = new System.Drawing.Size(100, 17);
            this.CtrlNumber.TabIndex = 6;
            this.CtrlNumber.Text = "0";
            this.CtrlNumber.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.CtrlNumber.ValueNumber = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.CtrlNumber.ValueNumberInt = 0;
            this.CtrlNumber.Visible = false;
            this.CtrlNumber.DoubleClick += new System.EventHandler(this.CtrlNumber_DoubleClick);
            this.CtrlNumber.Enter += new System.EventHandler(this.CtrlNumber_Enter);
            this.CtrlNumber.Click += new System.EventHandler(this.CtrlNumber_Click);
            // 
            // m_timer_ToolTip
            // 
            this.m_timer_ToolTip.Interval = 1000;
            this.m_timer_ToolTip.Tick += new System.EventHandler(this.m_timer_ToolTip_Tick);
            // 
            // CtrlComboBox
            // 
            this.CtrlComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.CtrlComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CtrlComboBox.Font = new System.Drawing.Font("MS UI Gothic", 9F);
            this.CtrlComboBox.FormattingEnabled = true;
            this.CtrlComboBox.Location = new System.Drawing.Point(25, 82);
            this.CtrlComboBox.Margin = new System.Windows.Forms.Padding(0);
            this.CtrlComboBox.Name = "CtrlComboBox";
            this.CtrlComboBox.Size = new System.Drawing.Size(121, 20);
            this.CtrlComboBox.TabIndex = 11;
            this.CtrlComboBox.Visible = false;
            this.CtrlComboBox.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.CtrlComboBox_DrawItem);
            this.CtrlComboBox.SelectedIndexChanged += new System.EventHandler(this.CtrlComboBox_SelectedIndexChanged);
            this.CtrlComboBox.Click += new System.EventHandler(this.CtrlComboBox_Click);
            // 
            // FcGrid
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.CtrlComboBox);
            this.Controls.Add(this.CtrlCheckBox);
            this.Controls.Add(this.CtrlDate);
            this.Controls.Add(this.CtrlNumber);
            this.Controls.Add(this.CtrlTextBox);
            this.Controls.Add(this.hScrollBar);
            this.Controls.Add(this.vScrollBar);
            this.Name = "FcGrid";
            this.Size = new System.Drawing.Size(198, 198);
            this.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.FcGrid_MouseWheel);
            this.MouseLeave += new System.EventHandler(this.FcGrid_MouseLeave);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.FcGrid_Paint);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FcGrid_MouseMove);
            this.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.MouseDoubleClickIn);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FcGrid_MouseDown);
            this.Resize += new System.EventHandler(this.FcGrid_Resize);
            this.Enter += new System.EventHandler(this.FcGrid_Enter);
            this.SizeChanged += new System.EventHandler(this.FcGrid_SizeChanged);
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        private System.Windows.Forms.VScrollBar vScrollBar;
        private System.Windows.Forms.HScrollBar hScrollBar;
        private DorvoZa.Control.ComTextBoxEx CtrlTextBox;
        private DorvoZa.Control.FcNumber CtrlNumber;
        private DorvoZa.Control.FcDate CtrlDate;
        private System.Windows.Forms.CheckBox CtrlCheckBox;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem MenuItemCopy;
        private System.Windows.Forms.ToolStripMenuItem MenuItemPaste;
        private System.Windows.Forms.ToolStripMenuItem MenuItemInsert;
        private System.Windows.Forms.ToolStripMenuItem MenuItemDelete;
        private System.Windows.Forms.ToolStripMenuItem MenuItemSort;
        private System.Windows.Forms.Timer m_timer_ToolTip;
        private System.Windows.Forms.ToolTip m_toolTip_BigTest;
        private System.Windows.Forms.ComboBox CtrlComboBox;

        public event FcGrid_ScrollBarEventHandler FcGrid_vScrollBarScroll = null;
        public event FcGrid_ScrollBarEventHandler FcGrid_hScrollBarScroll = null;
        public event FcGrid_MouseEventHandler FcGrid_MouseClick = null;
        public event FcGrid_MouseEventHandler FcGrid_MouseDoubleClick = null;
        public event FcGrid_KeyEventHandle FcGrid_KeyDown = null;
        public event FcGrid_KeyMsgEventHandle FcGrid_KeyDownMsg = null;
        public event FcGrid_GridEventHandle FcGrid_CellMove = null;
        public event FcGrid_GridEventHandle FcGrid_CellMoving = null;
        public event FcGrid_GridEventHandle FcGrid_Validate = null;
        public event FcGrid_GridEventHandle FcGrid_Scroll = null;
        public event FcGrid_GridEventHandle FcGrid_ButtonClick = null;
        public event FcGrid_GridEventHandle FcGrid_SelectedIndexChanged = null;

        private const bool bDev = false;
        private const bool bDev2 = false;
        private const bool bDevCatch = true;
        private const bool bDevCatchLog = true;
        private const bool bDevBitmap = false;
        private const bool bDevDB = false;

        private System.Drawing.Pen m_PenMain = new System.Drawing.Pen(Color.Black, 1F);
        private System.Drawing.Pen m_PenStatic = new System.Drawing.Pen(Color.Red, 2F);
        private System.Drawing.Pen m_PenPit = new System.Drawing.Pen(Color.Red, 1F);
        private System.Drawing.Bitmap m_BitmapMake = null;
        private System.Drawing.Bitmap m_BitmapFull = null;
        private System.Drawing.Bitmap m_BitmapTemp = null;
        private System.Drawing.Bitmap m_BitmapCheckOn = null;
        private System.Drawing.Bitmap m_BitmapCheckOff = null;
        private System.Drawing.Bitmap m_BitmapTest = null;
        private System.Drawing.Graphics m_GraphicsMake = null;
        private System.Drawing.Graphics m_GraphicsFull = null;
        private System.Drawing.Graphics m_GraphicsTemp = null;
        private System.Drawing.Graphics m_GraphicsDisp = null;
        private System.Drawing.Graphics m_GraphicsTest = null;
        private FcDateCommon FcPriCom = null;
        private FcGridData m_cGridData = null;
        private int m_nEditPosY = 0;
        private int m_nEditPosX = 0;
        private int m_nSelectPosY = 0;
        private int m_nSelectPosX = 0;
        private int m_nDirectPosY = 0;
        private int m_nDirectPosX = 0;
        private int m_nTopLeftY = 0;
        private int m_nTopLeftX = 0;
        private int m_nEnterScrollY = 0;
        private int m_nEnterScrollX = 0;
        private int m_nCellMoveY = 0;
        private int m_nCellMoveX = 0;
        private int m_nScrollMoveY = 0;
        private int m_nScrollMoveX = 0;
        private int m_nKeyDownY = 0;
        private int m_nKeyDownX = 0;
        private int m_nMouseMoveY = 0;
        private int m_nMouseMoveX = 0;
        private int m_nDataChangeY = 0;
        private int m_nDataChangeX = 0;
        private int m_nCalcTargetY = 0;
        private int m_nCalcTargetX = 0;
        private int m_nSortPosX = 0;
        private int m_nCellSoloY = 0;
        private int m_nScrollBarPos = 0;
        private int m_nWidthMax = 0;
        private int m_nHeightMax = 0;
        private int m_nScrollverMoveY = 0;
        private int m_nScrollverMoveX = 0;
        private int m_nComboPattern = 0;
        private int m_nTaniScrollLine = 0;
        private int m_nMenuCopyY = 0;   // メニューのコピーで覚えた行（0 = なし）
        private Rectangle m_rectXY_Full = new Rectangle();
        private Rectangle m_rectXY_Disp = new Rectangle();
        private Rectangle m_rectXY_Backup = new Rectangle();
        private Rectangle m_rectPX_Full = new Rectangle();
        private Rectangle m_rectPX_Disp = new Rectangle();
        private Size m_sizeCellPlus = new Size();
        private Size m_sizeChangePX_Old = new Size();
        private bool m_bDispFlg = false;
        private bool m_bControlDispOneFlg = false;
        private bool m_bCellMoveFlg = false;
        private bool m_bCellMovingFlg = false;
        private bool m_bSortUseFlg = false;
        private bool m_bSortOrderFlg = false;
        private bool m_bRunningFlg = false;
        private bool m_bSumFlg = false;
        private bool m_bScrollBarSkipFlg = false;
        private bool m_bKeySkipFlg = false;
        private bool m_bMouseWheelPageScroll = false;
        private bool m_bClickFlg = false;
        private bool m_bComboSelectFlg = false;
        private bool m_bGridDispFlg = false;
        private bool m_bDragOn = false;
        private bool m_bEventCallFlg = false;
        private eScrollInner m_eScrollInner_Input;
        private eScrollInner m_eScrollInner_Control;
        private eSelectMode m_eSelectMode = eSelectMode.Edit;
        private eEnterScroll_inner m_eEnterScroll;

        private bool m_bDB_Flg = (bDev) ? true : false;
        private FcGrid_DBAccess m_DB = null;
        private int m_nDB_RecNo = 0;
        private bool m_bDB_Disp = false;
        private bool m_bContextMenuFlg = false;
        private eJob m_eJob;

        private Microsoft.JScript.Vsa.VsaEngine m_ve = Microsoft.JScript.Vsa.VsaEngine.CreateEngine();


        private bool bDevUtil = false;

        private System.Diagnostics.Stopwatch m_sw1 = new System.Diagnostics.Stopwatch();
        private System.Diagnostics.Stopwatch m_sw2 = new System.Diagnostics.Stopwatch();
        private System.Diagnostics.Stopwatch m_sw3 = new System.Diagnostics.Stopwatch();
        }
}
