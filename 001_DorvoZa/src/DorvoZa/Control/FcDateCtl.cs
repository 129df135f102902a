/*
 * Wraps one FcDate input box in a bordered UserControl. The container places the box inside its
 * margins, copies its own colours, font, IME mode and enabled state onto the box, and exposes the
 * box's settings and values as its own properties. Layout is done in FcDateCtl_SizeChanged. Load,
 * FontChanged and the alignment and margin setters call it directly with null arguments after they
 * change the fields it reads. Load, BackColorChanged and EnabledChanged share colour state through
 * m_cBackColor, so the order of assignments in those handlers matters. The box's Fc_KeyDown is
 * passed on through FcDateCtl_KeyDown, with the box as sender.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace DorvoZa.Control
{
    public partial class FcDateCtl : UserControl
    {
        /// <summary>
        /// 垂直位置定数
        /// </summary>
        public enum eVerticalAlign : int
        {
            /// <summary>
            /// Only FcDateCtl_SizeChanged reads these values, testing each of the three in turn. An
            /// int cast outside 0 to 2 matches none of its branches, so the box keeps its last size
            /// and position.
            /// </summary>
            Top = 0, Center = 1, Bottom=2
        }

         /// <summary>
         /// Raised only from fcDate1_Fc_KeyDown. It carries the inner FcDate as sender and the same
         /// KeyEventArgs object the box raised, so a handler that sets Handled writes to the box's
         /// own arguments.
         /// </summary>
         public  event FcDateCtl_KeyEventHandle   FcDateCtl_KeyDown       ;
        /// <summary>
        /// Starts at Center. It changes through VerticalAlign, whose setter lays the box out again
        /// at once.
        /// </summary>
        eVerticalAlign                            m_eTextVerticalAlign   = eVerticalAlign.Center    ;
        /// <summary>
        /// Height used for the vertical offset in Center and Bottom layout. The 16 matches the
        /// designer height of fcDate1. Load replaces it with the box's actual height, and
        /// FontChanged replaces it with Font.Height. The box's Size height is taken separately,
        /// from fcDate1.Height.
        /// </summary>
        Int32                                     m_nTextboxHeight       = 16                       ;
        /// <summary>
        /// Used only by the Top branch, as the box's y position.
        /// </summary>
        Int32                                     m_nTextMarginTop       = 2                        ;
        /// <summary>
        /// Used only by the Bottom branch, where the box's lower edge sits this many pixels above
        /// the control's bottom.
        /// </summary>
        Int32                                     m_nTextMarginBottom    = 2                        ;
        /// <summary>
        /// The left margin is both the box's x position and part of the width taken off. With the
        /// default width 148 and margins 6 and 3, the box gets 148 - 6 - 3 = 139 pixels at x 6.
        /// </summary>
        Int32                                     m_nTextMarginLeft      = 6                        ;
        /// <summary>
        /// The right margin only shrinks the box's width and never moves the box.
        /// </summary>
        Int32                                     m_nTextMarginRight     = 3                        ;
        /// <summary>
        /// Colour the container and box return to when re-enabled. It is filled at Load from the
        /// box, then overwritten by every disable in FcDateCtl_EnabledChanged with the box's colour
        /// just before greying.
        /// </summary>
        Color                                     m_cBackColor                                      ;

        public FcDateCtl()
        {
            // The designer code sets Size before it subscribes SizeChanged and FontChanged, so no
            // layout runs during construction. The box stays at its designer 150 by 16 at (0,0)
            // until Load calls FcDateCtl_SizeChanged.
            InitializeComponent();
        }

        /*************************************************************************/
        /*                                                                       */
        /* Function   :コントロールロード時処理                                  */
        /* Content    :                                                          */
        /* Programing :                                                          */
        /* Date       :                                                          */
        /* Return     :                                                          */
        /*                                                                       */
        /*************************************************************************/
        private void FcDateCtl_Load(object sender, System.EventArgs e)
        {

            // Captured before BackColor is set to White below, so it holds the box's designer
            // colour. This is the value restored if an enable reaches FcDateCtl_EnabledChanged
            // before any disable has saved one.
            m_cBackColor = fcDate1.BackColor;
            // Seeds the offset height from the box as it actually is, so the first layout
            // positions it by its real height rather than the default 16.
            m_nTextboxHeight = fcDate1.Size.Height;

            // The handler reads only fields and sizes, never its arguments, so direct calls pass
            // null. This is the first layout, since the designer's Size assignment came before the
            // handler was attached.
            FcDateCtl_SizeChanged(null, null);
            // When White differs from the current colour, this raises BackColorChanged, which
            // copies White onto the box as well.
            this.BackColor = Color.White;
            // A control disabled before Load is greyed again, with White as the colour to restore.
            if (!Enabled)
            {
                FcDateCtl_EnabledChanged(null, null);
            }

            // Asks for focus on the inner box rather than the container, which takes no input of
            // its own.
            fcDate1.Focus();

            // Tooltip delays are in milliseconds: half a second before the first show, 100 ms
            // before reshowing when the pointer moves to another tip, and 5000 ms before the tip
            // hides. They are set only here, so they apply to whatever ToolTip_FcCtrl supplied.
            toolTip1.InitialDelay = 500;
            toolTip1.ReshowDelay = 100;
            toolTip1.AutoPopDelay = 5000;

        }

        /*************************************************************************/
        /*                                                                       */
        /* Function   :サイズ変更イベント                                        */
        /* Content    :                                                          */
        /* Programing :                                                          */
        /* Date       :                                                          */
        /* Return     :                                                          */
        /*                                                                       */
        /*************************************************************************/
        private void FcDateCtl_SizeChanged(object sender, System.EventArgs e)
        {

            // The box's current height is carried over unchanged in every branch, so layout moves
            // the box vertically but never resizes it in that direction.
            Int32 TextBoxWidth = fcDate1.Width;
            Int32 TextBoxHeight = fcDate1.Height;
            Int32 BaseWidth = this.Width;
            Int32 BaseHeight = this.Height;

            //横幅一杯に合わせる
            if (m_eTextVerticalAlign == eVerticalAlign.Top)
            {
                // Top: the box spans the width between the two margins and sits m_nTextMarginTop
                // pixels down, which is (6, 2) with the defaults.
                fcDate1.Size = new Size(BaseWidth - m_nTextMarginLeft - m_nTextMarginRight, TextBoxHeight);
                fcDate1.Location = new Point(m_nTextMarginLeft, m_nTextMarginTop);
            }

            // The branches are three separate ifs; at most one matches, since the field holds a
            // single value.
            if (m_eTextVerticalAlign == eVerticalAlign.Center)
            {
                fcDate1.Size = new Size(BaseWidth - m_nTextMarginLeft - m_nTextMarginRight, TextBoxHeight);
                // Center ignores the top and bottom margins and centres on m_nTextboxHeight plus 2
                // pixels. With the control 24 high and the box 16, y = (24 - 16 - 2) / 2 = 3.
                // Integer division drops the half pixel, so a 25-high control also gives 7 / 2 =
                // 3. A control less than m_nTextboxHeight + 2 high gives a negative y.
                fcDate1.Location = new Point(m_nTextMarginLeft, (BaseHeight - m_nTextboxHeight - 2) / 2);
            }

            if (m_eTextVerticalAlign == eVerticalAlign.Bottom)
            {
                fcDate1.Size = new Size(BaseWidth - m_nTextMarginLeft - m_nTextMarginRight, TextBoxHeight);
                // Bottom: y = 24 - 16 - 2 = 6 with the defaults, so the box's lower edge lands
                // m_nTextMarginBottom pixels above the control's bottom. The offset uses the
                // stored height, not fcDate1.Height.
                fcDate1.Location = new Point(m_nTextMarginLeft, BaseHeight - m_nTextboxHeight - m_nTextMarginBottom);
            }

        }

        /*************************************************************************/
        /*                                                                       */
        /* Function   :背景色                                                    */
        /* Content    :                                                          */
        /* Programing :                                                          */
        /* Date       :                                                          */
        /* Return     :                                                          */
        /*                                                                       */
        /*************************************************************************/
        private void FcDateCtl_BackColorChanged(object sender, System.EventArgs e)
        {
            // Every BackColor change is copied to the box, including those made by Load and
            // FcDateCtl_EnabledChanged. Container and box therefore show one colour, and the box's
            // colour is what EnabledChanged saves.
            fcDate1.BackColor = this.BackColor;
        }

        /*************************************************************************/
        /*                                                                       */
        /* Function   :文字色                                                    */
        /* Content    :                                                          */
        /* Programing :                                                          */
        /* Date       :                                                          */
        /* Return     :                                                          */
        /*                                                                       */
        /*************************************************************************/
        private void FcDateCtl_ForeColorChanged(object sender, System.EventArgs e)
        {
            // Only the text colour is copied here; disabling never touches ForeColor.
            fcDate1.ForeColor = this.ForeColor;
        }

        /*************************************************************************/
        /*                                                                       */
        /* Function   :フォント                                                  */
        /* Content    :                                                          */
        /* Programing :                                                          */
        /* Date       :                                                          */
        /* Return     :                                                          */
        /*                                                                       */
        /*************************************************************************/
        private void FcDateCtl_FontChanged(object sender, System.EventArgs e)
        {

            // Copied before the stored height changes, so box and container use the same font when
            // layout runs below.
            fcDate1.Font = this.Font;
            // Font.Height is the font's line spacing in pixels. It replaces the stored height, so
            // Center and Bottom offsets follow the new font even if fcDate1 keeps its old Size
            // height.
            m_nTextboxHeight = this.Font.Height;
            // Mono scales for AutoScaleMode.Font only after this handler, which would scale the
            // box laid out below again; scaling now leaves nothing for it to do.
            this.PerformAutoScale();
            // Runs after both the height field and autoscaling are settled, so positions reflect
            // the new font.
            FcDateCtl_SizeChanged(null, null);
        }

        /*************************************************************************/
        /*                                                                       */
        /* Function   :ImeMode                                                   */
        /* Content    :                                                          */
        /* Programing :                                                          */
        /* Date       :                                                          */
        /* Return     :                                                          */
        /*                                                                       */
        /*************************************************************************/
        private void FcDateCtl_ImeModeChanged(object sender, System.EventArgs e)
        {
            // IME mode is set on the box, which receives the typing; the container's setting just
            // passes it on.
            fcDate1.ImeMode = this.ImeMode;
        }

        /*************************************************************************/
        /*                                                                       */
        /* Function   :Enabled                                                   */
        /* Content    :                                                          */
        /* Programing :                                                          */
        /* Date       :                                                          */
        /* Return     :                                                          */
        /*                                                                       */
        /*************************************************************************/
        private void FcDateCtl_EnabledChanged(object sender, System.EventArgs e)
        {
            // Enabled here is the value after the change. The handler runs once per change, and
            // from Load for a control disabled before it; each disable overwrites the saved colour.
            if (Enabled)
            {
                // Re-enabling restores the colour saved at the last disable, or at Load if there
                // was none. Assigning this.BackColor raises BackColorChanged only when the value
                // changes, so the next line also sets the box directly. That covers the case where
                // the container already had that colour.
                this.BackColor    = m_cBackColor;
                fcDate1.BackColor = m_cBackColor;
                return;
            }

            // The colour is saved before greying because the next line fires BackColorChanged,
            // which also sets the box to WhiteSmoke. Reading the box after that would store
            // WhiteSmoke, and re-enabling would leave the control grey.
            m_cBackColor      = fcDate1.BackColor       ;
            // The disabled look is WhiteSmoke for both container and box, whatever colour was set
            // before.
            this.BackColor    = Color.WhiteSmoke;
            fcDate1.BackColor = Color.WhiteSmoke;

        }

        /*************************************************************************/
        /*                                                                       */
        /* Function   : コントール関連付けデータ                                 */
        /* Content    :                                                          */
        /* Programing :                                                          */
        /* Date       :                                                          */
        /* Return     :                                                          */
        /*                                                                       */
        /*************************************************************************/
        [Category("表示"), Description("コントロールに関連付けられたテキストです。")]
        public virtual string Text
        {
            get
            {
                // Reads and writes go straight to the inner box, and the container keeps no text
                // of its own. This member hides Control.Text rather than overriding it, so a
                // reference typed as Control or UserControl reaches the base Text instead.
                return this.fcDate1.Text;
            }
            set
            {
                this.fcDate1.Text = value;
            }
        }

        /*************************************************************************/
        /*                                                                       */
        /* Function   :入力不可設定                                              */
        /* Content    :false:入力可能                                            */
        /*             true :入力不可能                                          */
        /* Programing :                                                          */
        /* Date       :                                                          */
        /* Return     :                                                          */
        /*                                                                       */
        /*************************************************************************/
        [Category("動作"), Description("エディット コントロール中の文字列を変更できるかどうかを指定します。")]
        public virtual bool ReadOnly
        {
            get
            {
                // Forwarded to the box. This only governs editing, while the container's Enabled
                // handling is separate and also changes colours.
                return this.fcDate1.ReadOnly;
            }
            set
            {
                this.fcDate1.ReadOnly = value;
            }
        }

        /*************************************************************************/
        /*                                                                       */
        /* Function   :垂直位置指定                                              */
        /* Content    :                                                          */
        /* Programing :                                                          */
        /* Date       :                                                          */
        /* Return     :                                                          */
        /*                                                                       */
        /*************************************************************************/
        [Category("表示"), Description("テキスト垂直位置を指定します。")]
        public virtual eVerticalAlign VerticalAlign
        {
            get
            {
                return this.m_eTextVerticalAlign;
            }
            set
            {
                // The value is stored first and layout runs after, since FcDateCtl_SizeChanged
                // reads the field. It takes effect at once even before Load, and Load lays out
                // again anyway.
                this.m_eTextVerticalAlign = value;
                FcDateCtl_SizeChanged(null, null);
            }
        }

        /*************************************************************************/
        /*                                                                       */
        /* Function   :左マージン指示                                            */
        /* Content    :                                                          */
        /* Programing :                                                          */
        /* Date       :                                                          */
        /* Return     :                                                          */
        /*                                                                       */
        /*************************************************************************/
        [Category("DorvoZa"), Description("左マージンを指定します。")]
        public int MarginLeft
        {
            get
            {
                return this.m_nTextMarginLeft;
            }
            set
            {
                // No range check: the value goes straight into the x position and the width
                // subtraction. MarginLeft 10 on a 148-wide control gives a box 148 - 10 - 3 = 135
                // wide at x 10.
                this.m_nTextMarginLeft = value;
                FcDateCtl_SizeChanged(null, null);
            }
        }

        /*************************************************************************/
        /*                                                                       */
        /* Function   :右マージン指定                                            */
        /* Content    :                                                          */
        /* Programing :                                                          */
        /* Date       :                                                          */
        /* Return     :                                                          */
        /*                                                                       */
        /*************************************************************************/
        [Category("DorvoZa"), Description("右マージンを指定します。")]
        public int MarginRight
        {
            get
            {
                return this.m_nTextMarginRight;
            }
            set
            {
                // Same pattern as MarginLeft. Raising MarginRight to 13 on a 148-wide control with
                // left margin 6 narrows the box to 129 without moving it.
                this.m_nTextMarginRight = value;
                FcDateCtl_SizeChanged(null, null);
            }
        }

        /*************************************************************************/
        /*                                                                       */
        /* Function   : Nullable<DateTime>型                                     */
        /* Content    :日付時刻値                                                */
        /* Programing :                                                          */
        /* Date       :                                                          */
        /* Return     :                                                          */
        /*                                                                       */
        /*************************************************************************/
        [Category("DorvoZa"), Description("Nullable<DateTime>型にて入力値の値を参照又は設定します。")]
        public virtual System.DateTime? ValueDateTime
        {
            get
            {
                // The nullable value comes straight from the box. The designer initializes it to
                // null, and which inputs yield null is decided inside FcDate.
                return this.fcDate1.ValueDateTime;
            }
            set
            {
                // The setter passes the value to the box unchanged, null included. The container
                // neither checks it nor lays out again.
                this.fcDate1.ValueDateTime = value;

            }
        }

        /*************************************************************************/
        /*                                                                       */
        /* Function   :日付時刻 数値型                                           */
        /* Content    :日付時刻値                                                */
        /* Programing :                                                          */
        /* Date       :                                                          */
        /* Return     :                                                          */
        /*                                                                       */
        /*************************************************************************/
        [Category("DorvoZa"), Description("Int64型にて入力値の日付時刻値を参照又は設定します。(yyyyMMddHHmmss)")]
        public virtual Int64 ValueNumberDateTime
        {
            get
            {
                // Int64 because the 14-digit layout in the Description exceeds Int32, whose
                // maximum 2,147,483,647 has only 10 digits.
                return this.fcDate1.ValueNumberDateTime;
            }
            set
            {
                this.fcDate1.ValueNumberDateTime = value;
            }
        }

        /*************************************************************************/
        /*                                                                       */
        /* Function   :日付値                                                    */
        /* Content    :日付値                                                    */
        /* Programing :                                                          */
        /* Date       :                                                          */
        /* Return     :                                                          */
        /*                                                                       */
        /*************************************************************************/
        [Category("DorvoZa"), Description("Int32型にて入力値の日付値を参照又は設定します。(yyyyMMdd)")]
        public virtual Int32 ValueNumberDate
        {
            get
            {
                // Int32 holds the 8-digit layout named in the Description. The designer starts
                // this value at 0.
                return this.fcDate1.ValueNumberDate;
            }
            set
            {
                this.fcDate1.ValueNumberDate = value;
            }
        }

        /*************************************************************************/
        /*                                                                       */
        /* Function   :時刻値 数値型                                             */
        /* Content    :時刻値                                                    */
        /* Programing :                                                          */
        /* Date       :                                                          */
        /* Return     :                                                          */
        /*                                                                       */
        /*************************************************************************/
        [Category("DorvoZa"), Description("Int32型にて入力値の時刻値を参照又は設定します。(HHmmss)")]
        public virtual int ValueNumberTime
        {
            get
            {
                // The 6-digit time layout in the Description fits Int32. Each of the four Value
                // properties forwards to its own FcDate member, and any link between them is kept
                // inside FcDate.
                return this.fcDate1.ValueNumberTime;
            }
            set
            {
                this.fcDate1.ValueNumberTime = value;
            }
        }

        /*************************************************************************/
        /*                                                                       */
        /* Function   :表記形式                                                  */
        /* Content    :                                                          */
        /*                                                                       */
        /* Programing :                                                          */
        /* Date       :                                                          */
        /* Return     :                                                          */
        /*                                                                       */
        /*************************************************************************/
        [Category("DorvoZa"), Description("日付の入力様式を設定します。\"Custom_Model\"を選択した場合は、\"TC_DateFormatCustom\"に日付入力書式を設定します。")]
        public virtual FcDate.eDateFromat FC_DateFormat
        {
            get
            {
                // Format and custom pattern are separate box properties. Per the Description, the
                // custom pattern applies only when Custom_Model is chosen; the designer selects
                // DateYMD_Model1.
                return this.fcDate1.FC_DateFormat;
            }
            set
            {
                // The container does not lay out again after a format change, so the box keeps the
                // Size the last layout gave it.
                this.fcDate1.FC_DateFormat       = value;
            }
        }

        /*************************************************************************/
        /*                                                                       */
        /* Function   :ユーザ日付表記形式                                        */
        /* Content    :                                                          */
        /*                                                                       */
        /* Programing :                                                          */
        /* Date       :                                                          */
        /* Return     :                                                          */
        /*                                                                       */
        /*************************************************************************/
        [Category("DorvoZa"), Description("独自の日付入力書式を設定します。有効にするには、\"TC_DateFormat\"を\"Custom_Model\"にします。")]
        public string FC_DateFormatCustom
        {
            get
            {
                return this.fcDate1.FC_DateFormatCustom;
            }
            set
            {
                this.fcDate1.FC_DateFormatCustom       = value;
            }
        }

        /*************************************************************************/
        /*                                                                       */
        /* Function   :和暦年号表示種別                                          */
        /* Content    :                                                          */
        /*                                                                       */
        /* Programing :                                                          */
        /* Date       :                                                          */
        /* Return     :                                                          */
        /*                                                                       */
        /*************************************************************************/
        [Category("DorvoZa"), Description("和暦年号の表示種別を選択します。　例(Nomal=\"平成\" : ShortName=\"平\" : SymbolName=\"H\")")]
        public FcDate.eNengoSelect FC_NengoSelect
        {
            get
            {
                // The era display choice is passed to the box as is; the designer uses Nomal.
                return this.fcDate1.FC_NengoSelect;
            }
            set
            {
                this.fcDate1.FC_NengoSelect       = value;
            }
        }

        /*************************************************************************/
        /*                                                                       */
        /* Function   :初期日付表示                                              */
        /* Content    :true :システム時間を初期表示    false :"00000000"を表示   */
        /*                                                                       */
        /* Programing :                                                          */
        /* Date       :                                                          */
        /* Return     :                                                          */
        /*                                                                       */
        /*************************************************************************/
        [Category("DorvoZa"), Description("日付の日付をデフォルトの日付とする場合、\"True\"を設定します。")]
        public bool FC_DefaultDate
        {
            get
            {
                // Whether the box starts with a default date is decided by FcDate. The designer
                // sets this to false.
                return this.fcDate1.FC_DefaultDate;
            }
            set
            {
                this.fcDate1.FC_DefaultDate       = value;
            }
        }

        /*************************************************************************/
        /*                                                                       */
        /* Function   :シフトキーの日付コントロール設定                          */
        /* Content    :                                                          */
        /*                                                                       */
        /* Programing :                                                          */
        /* Date       :                                                          */
        /* Return     :                                                          */
        /*                                                                       */
        /*************************************************************************/
        [Category("DorvoZa"), Description("シフトキーの日付入力割り当てを選択します。")]
        public FcDate.eKeyDateControl FC_ShiftKeyDateControl
        {
            get
            {
                // The Shift and Space key settings are four independent box properties, split into
                // date and time. The designer turns Shift off and gives Space Change_2 for both
                // date and time.
                return this.fcDate1.FC_ShiftKeyDateControl;
            }
            set
            {
                this.fcDate1.FC_ShiftKeyDateControl           = value;
            }
        }

        /*************************************************************************/
        /*                                                                       */
        /* Function   :シフトキーの時刻コントロール設定                          */
        /* Content    :                                                          */
        /*                                                                       */
        /* Programing :                                                          */
        /* Date       :                                                          */
        /* Return     :                                                          */
        /*                                                                       */
        /*************************************************************************/
        [Category("DorvoZa"), Description("シフトキーの時刻入力割り当てを選択します。")]
        public FcDate.eKeyTimeControl FC_ShiftKeyTimeControl
        {
            get
            {
                return this.fcDate1.FC_ShiftKeyTimeControl;
            }
            set
            {
                this.fcDate1.FC_ShiftKeyTimeControl           = value;
            }
        }

        /*************************************************************************/
        /*                                                                       */
        /* Function   :スペースキーの日付コントロール設定                        */
        /* Content    :                                                          */
        /*                                                                       */
        /* Programing :                                                          */
        /* Date       :                                                          */
        /* Return     :                                                          */
        /*                                                                       */
        /*************************************************************************/
        [Category("DorvoZa"), Description("スペースキーの日付入力割り当てを選択します。")]
        public FcDate.eKeyDateControl FC_SpaceKeyDateControl
        {

            get
            {
                return this.fcDate1.FC_SpaceKeyDateControl;
            }
            set
            {
                // Like the other key settings, this is only forwarded; the container adds no key
                // handling beyond relaying Fc_KeyDown.
                this.fcDate1.FC_SpaceKeyDateControl           = value;
            }
        }

        /*************************************************************************/
        /*                                                                       */
        /* Function   :スペースキーの時刻コントロール設定                        */
        /* Content    :                                                          */
        /*                                                                       */
        /* Programing :                                                          */
        /* Date       :                                                          */
        /* Return     :                                                          */
        /*                                                                       */
        /*************************************************************************/
        [Category("DorvoZa"), Description("スペースキーの時刻入力割り当てを選択します。")]
        public FcDate.eKeyTimeControl FC_SpaceKeyTimeControl
        {
            get
            {
                return this.fcDate1.FC_SpaceKeyTimeControl;
            }
            set
            {
                this.fcDate1.FC_SpaceKeyTimeControl           = value;
            }
        }

        /*************************************************************************/
        /*                                                                       */
        /* Function   :上下カーソルキーコントロール設定                          */
        /* Content    :True :許可   False :入力禁止                              */
        /*                                                                       */
        /* Programing :                                                          */
        /* Date       :                                                          */
        /* Return     :                                                          */
        /*                                                                       */
        /*************************************************************************/
        [Category("DorvoZa"), Description(" 矢印上下キー日付時刻入力を有効にする場合、\"True\"を設定します。")]
        public bool FC_UpDownEnable
        {
            get
            {
                // Up/down arrow entry is enabled in the designer, and the container adds no
                // arrow-key handling of its own.
                return this.fcDate1.FC_UpDownEnable;
            }
            set
            {
                this.fcDate1.FC_UpDownEnable  = value;
            }
        }

        /*************************************************************************/
        /*                                                                       */
        /* Function   :時刻表記形式                                              */
        /* Content    :                                                          */
        /*                                                                       */
        /* Programing :                                                          */
        /* Date       :                                                          */
        /* Return     :                                                          */
        /*                                                                       */
        /*************************************************************************/
        [Category("DorvoZa"), Description("時刻入力の表示種別を選択します。　例(\"AM\" , \"午前\")")]
        public FcDate.eTimeZoneSelect FC_TimeZoneSelect
        {
            get
            {
                return this.fcDate1.FC_TimeZoneSelect;
            }
            set
            {
                // Only forwarded. The designer uses Nomal, matching the era setting.
                this.fcDate1.FC_TimeZoneSelect = value;
            }
        }

        /*************************************************************************/
        /*                                                                       */
        /* Function   :カレンダー表示＝カレンダー                                */
        /* Content    :true :カレンダー表示             false :通常表示          */
        /*                                                                       */
        /* Programing :                                                          */
        /* Date       :                                                          */
        /* Return     :                                                          */
        /*                                                                       */
        /*************************************************************************/
        [Category("DorvoZa"), Description(" カレンダー表示ボタンを有効にする場合、\"True\"を設定します。")]
        public bool FC_CalendarBtn
        {
            get
            {
                // The calendar button is on in the designer, while the event button further down
                // is off.
                return this.fcDate1.FC_CalendarBtn;
            }
            set
            {
                this.fcDate1.FC_CalendarBtn  = value;
            }
        }

        /*************************************************************************/
        /*                                                                       */
        /* Function   :エンターアクティブ                                        */
        /* Content    :true :エンターで次へ進む false :エンターは動作しない     */
        /*                                                                       */
        /* Programing :                                                          */
        /* Date       :                                                          */
        /* Return     :                                                          */
        /*                                                                       */
        /*************************************************************************/
        [Category("DorvoZa"), Description("エンターにて自動フォーカス移動の有無を選択します。")]
        public bool FC_EnterMove
        {
            get
            {
                // Enter-to-next-field behaviour is left to FcDate, and the designer turns it off.
                return this.fcDate1.FC_EnterMove;
            }
            set
            {
                this.fcDate1.FC_EnterMove = value;
            }
        }

        /*************************************************************************/
        /*                                                                       */
        /* Function   :イベントボタン表示                                        */
        /* Content    :true :イベントボタン表示          false :表示なし        */
        /*                                                                       */
        /* Programing :                                                          */
        /* Date       :                                                          */
        /* Return     :                                                          */
        /*                                                                       */
        /*************************************************************************/
        [Category("DorvoZa"), Description(" イベントボタンを有効にする場合、\"True\"を設定します。")]
        public bool FC_EventBtn
        {
            get
            {
                return this.fcDate1.FC_EventBtn;
            }
            set
            {
                // The event button is off in the designer; what it does when shown is up to
                // FcDate.
                this.fcDate1.FC_EventBtn = value;
            }
        }


        public bool Focused
        {
            get
            {
                // Reports the inner box's focus, so it reads true while the user types in the date
                // even though the container itself does not hold focus. It hides Control.Focused
                // rather than overriding it, so a Control-typed reference sees the container's own
                // value.
                return this.fcDate1.Focused;
            }
        }

        /*************************************************************************/
        /*                                                                       */
        /* Function   :Txtツールヒント表示制御                                   */
        /* Content    :                                                          */
        /*                                                                       */
        /* Programing :                                                          */
        /* Date       :                                                          */
        /* Return     :                                                          */
        /*                                                                       */
        /*************************************************************************/
        [Category("その他"), Description("(FcDateCtrl)マウスポインタをコントロール上に移動した場合に、ツールヒントを表示")]
        public string ToolTip_FcCtrl
        {
            set
            {
                // Set-only. The tip is attached to the inner box, so it appears while the pointer
                // is over the box but not over the container's margins or border. Each set
                // replaces the earlier text for that box.
                toolTip1.SetToolTip(fcDate1, value);
            }
        }

        /*************************************************************************/
        /*                                                                       */
        /* Function   :キーダウンイベント                                        */
        /* Content    :                                                          */
        /*                                                                       */
        /* Programing :                                                          */
        /* Date       :                                                          */
        /* Return     :                                                          */
        /*                                                                       */
        /*************************************************************************/
        private void fcDate1_KeyDown(object sender, KeyEventArgs e)
        {

        }

        /*************************************************************************/
        /*                                                                       */
        /* Function   :コピー可能キーイベント                                    */
        /* Content    :キーイベントハンドラをそのまま外部に送信                  */
        /*                                                                       */
        /* Programing :                                                          */
        /* Date       :                                                          */
        /* Return     :                                                          */
        /*                                                                       */
        /*************************************************************************/
        private void fcDate1_Fc_KeyDown(object sender, KeyEventArgs e)
        {
            // The null test skips the call when no handler is attached. Sender is passed through
            // unchanged, so subscribers receive the inner FcDate rather than this control.
            if (FcDateCtl_KeyDown !=null)
                FcDateCtl_KeyDown(sender, e);
        }
    }
}
