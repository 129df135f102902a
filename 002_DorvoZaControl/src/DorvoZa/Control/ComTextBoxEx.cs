/*
 * Limits typed text by its Shift_JIS byte count, separately from MaxLength. OnKeyPress rejects a
 * typed character that would push the count over MaxByteLength, and OnTextChanged catches other
 * growth, such as a paste, by restoring m_strLastText. Text assigned by code passes through
 * m_bTextSetFlg, skips both checks and becomes the new baseline.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;

namespace DorvoZa.Control
{
    /// <summary>
    /// バイト数(Shift_JIS)で入力桁数を制限するテキストボックス
    /// </summary>
    public class ComTextBoxEx : TextBox
    {
        /// <summary>
        /// In Shift_JIS, single-byte characters count 1 and double-byte characters count 2.
        /// </summary>
        private static readonly Encoding m_cEncoding = Encoding.GetEncoding("Shift_JIS");
        private int m_nMaxByteLength = 65535;
        /// <summary>最後に受け付けた文字列(超過時の戻し先)</summary>
        private string m_strLastText = string.Empty;
        /// <summary>プログラムからの文字列設定中(制限しない)</summary>
        private bool m_bTextSetFlg = false;

        /*************************************************************************/
        /*                                                                       */
        /* Function   :最大バイト数                                              */
        /* Content    :MaxLength(文字数)とは別に Shift_JIS のバイト数で制限する  */
        /*                                                                       */
        /*************************************************************************/
        [Category("DorvoZa"), Description("入力できる最大バイト数(Shift_JIS)を指定します。")]
        public int MaxByteLength
        {
            get { return m_nMaxByteLength; }
            // No check on the value; lowering it does not trim text already present.
            set { m_nMaxByteLength = value; }
        }

        /*************************************************************************/
        /*                                                                       */
        /* Function   :テキスト                                                  */
        /* Content    :プログラムからの設定は制限しない(入力のみ制限する)        */
        /*                                                                       */
        /*************************************************************************/
        public override string Text
        {
            get { return base.Text; }
            set
            {
                // The flag stops OnTextChanged from reverting a value set by code, which then
                // becomes the restore point.
                m_bTextSetFlg = true;
                base.Text = value;
                m_bTextSetFlg = false;
                m_strLastText = base.Text;
            }
        }

        /*************************************************************************/
        /*                                                                       */
        /* Function   :キー入力                                                  */
        /* Content    :入力後のバイト数が最大を超えるキーは受け付けない          */
        /*                                                                       */
        /*************************************************************************/
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // Control characters such as Backspace always pass.
            if (!char.IsControl(e.KeyChar))
            {
                // Appending the character at the end gives the same byte count as inserting it at
                // the caret. With a limit of 10 and 9 bytes present, a double-byte character makes
                // 11 and is rejected.
                string strNew = base.Text.Remove(SelectionStart, SelectionLength) + e.KeyChar;
                if (m_cEncoding.GetByteCount(strNew) > m_nMaxByteLength) e.Handled = true;
            }
            base.OnKeyPress(e);
        }

        /*************************************************************************/
        /*                                                                       */
        /* Function   :文字列変更                                                */
        /* Content    :貼り付け等で最大バイト数を超えて増えた場合は元に戻す      */
        /*                                                                       */
        /*************************************************************************/
        protected override void OnTextChanged(EventArgs e)
        {
            string strNew = base.Text;
            int nNewByte = m_cEncoding.GetByteCount(strNew);

            // Reverts only when the text is over the limit and has grown in bytes since the last
            // accepted text, so over-limit text set by code can still be edited down.
            if (!m_bTextSetFlg && nNewByte > m_nMaxByteLength && nNewByte > m_cEncoding.GetByteCount(m_strLastText))
            {
                // 変更の始まった位置(先頭一致の長さ)へカーソルを戻す
                int i = 0;
                while (i < strNew.Length && i < m_strLastText.Length && strNew[i] == m_strLastText[i]) i++;
                // The flag makes the nested TextChanged from this assignment accept the old text,
                // and the return keeps TextChanged from being raised for the rejected text.
                m_bTextSetFlg = true;
                base.Text = m_strLastText;
                m_bTextSetFlg = false;
                Select(i, 0);
                return;
            }
            // Accepted text becomes the new restore point before TextChanged is raised.
            m_strLastText = strNew;
            base.OnTextChanged(e);
        }
    }
}
