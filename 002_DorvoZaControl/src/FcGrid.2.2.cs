/*
 * Selects the whole text of the editor control for the cell at (m_nEditPosX, m_nEditPosY),
 * choosing the control by that cell's data style.
 */
using System.Windows.Forms;
using System.Security.Permissions;
namespace DorvoZa.Control
{
	public partial class FcGrid : UserControl
	{
		#region グリッドの選択モードＭｅｔｈｏｄ

		/// <summary>
		/// 選択状態を反転させるMethod
		/// </summary>
		public void SetCell_ReversNow()
		{
			bool bRtn = true;

			// Only cells with bRevers set are selected; Static, Date, CheckBox and ComboBox cells
			// are left untouched.
			if (!m_cGridData.lstGyo[m_nEditPosY].lstCell[m_nEditPosX].bRevers) return;

			switch (m_cGridData.getDataStyle(m_nEditPosX, m_nEditPosY))
			{
				case eDataStyle.Static:	//固定表示はReversなし
					break;
				case eDataStyle.Text:
					CtrlTextBox.SelectionStart = 0;
					CtrlTextBox.SelectionLength = CtrlTextBox.Text.Length;
					break;
				case eDataStyle.Number:
					CtrlNumber.FC_Revers = true;
					CtrlNumber.SelectionStart = 0;
					CtrlNumber.SelectionLength = CtrlNumber.Text.Length;
					break;
				case eDataStyle.Date:
					break;
				case eDataStyle.CheckBox:
					break;
				case eDataStyle.ComboBox:
					break;
			}
		}
		#endregion
	}
}
