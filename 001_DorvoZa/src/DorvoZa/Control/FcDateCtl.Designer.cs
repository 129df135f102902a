namespace DorvoZa.Control
{
    partial class FcDateCtl
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.fcDate1 = new FcDate();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // fcDate1
            // 
            this.fcDate1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.fcDate1.FC_CalendarBtn = true;
            this.fcDate1.FC_DateFormat = FcDate.eDateFromat.DateYMD_Model1;
            this.fcDate1.FC_DateFormatCustom = "";
            this.fcDate1.FC_DefaultDate = false;
            this.fcDate1.FC_EnterMove = false;
            this.fcDate1.FC_EventBtn = false;
            this.fcDate1.FC_NengoSelect = FcDate.eNengoSelect.Nomal;
            this.fcDate1.FC_ShiftKeyDateControl = FcDate.eKeyDateControl.False;
            this.fcDate1.FC_ShiftKeyTimeControl = FcDate.eKeyTimeControl.False;
            this.fcDate1.FC_SpaceKeyDateControl = FcDate.eKeyDateControl.Change_2;
            this.fcDate1.FC_SpaceKeyTimeControl = FcDate.eKeyTimeControl.Change_2;
            this.fcDate1.FC_TimeZoneSelect = FcDate.eTimeZoneSelect.Nomal;
            this.fcDate1.FC_UpDownEnable = true;
            this.fcDate1.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.fcDate1.Location = new System.Drawing.Point(0, 0);
            this.fcDate1.Name = "fcDate1";
            this.fcDate1.Size = new System.Drawing.Size(150, 16);
            this.fcDate1.TabIndex = 0;
            this.fcDate1.Text = "0000/00/00";
            this.fcDate1.ValueDateTime = null;
            this.fcDate1.ValueNumberDate = 0;
            this.fcDate1.ValueNumberDateTime = ((long)(0));
            this.fcDate1.ValueNumberTime = 0;
            this.fcDate1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.fcDate1_KeyDown);
            this.fcDate1.Fc_KeyDown += new FcDate_KeyDownHandle(this.fcDate1_Fc_KeyDown);
            // 
            // FcDateCtl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.fcDate1);
            this.Name = "FcDateCtl";
            this.Size = new System.Drawing.Size(148, 24);
            this.Load += new System.EventHandler(this.FcDateCtl_Load);
            this.ImeModeChanged += new System.EventHandler(this.FcDateCtl_ImeModeChanged);
            this.BackColorChanged += new System.EventHandler(this.FcDateCtl_BackColorChanged);
            this.FontChanged += new System.EventHandler(this.FcDateCtl_FontChanged);
            this.ForeColorChanged += new System.EventHandler(this.FcDateCtl_ForeColorChanged);
            this.EnabledChanged += new System.EventHandler(this.FcDateCtl_EnabledChanged);
            this.SizeChanged += new System.EventHandler(this.FcDateCtl_SizeChanged);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private FcDate fcDate1;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
