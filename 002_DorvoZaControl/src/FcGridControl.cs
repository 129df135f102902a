/*
 * Renders the grid's cells and shows the result on the control. Button cells are painted straight
 * into m_GraphicsMake, or, for joined cells, into the shared m_GraphicsTemp scratch surface first,
 * with a clipped piece then copied across. GraphicsDisp_Main is the display entry point. In Edit
 * mode it first places the editing control through ControlMove_ControlDisp. It then calls
 * GraphicsDisp_FormDrawImage to copy m_BitmapFull onto the control, moves the scroll bars to the
 * current cell and raises cell-move and scroll notifications. Two shared flags gate these steps:
 * m_bDispFlg blocks drawing while false, and m_bControlDispOneFlg lets editor placement run once
 * each time it is set.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
namespace DorvoZa.Control {
	/// <summary>
	/// FcGridControl の概要の説明です。
	/// </summary>
	public partial class FcGrid : System.Windows.Forms.UserControl {

		#region FormMake Dispメソッド

		#region FormMake セル作表メソッド

		#region FormMake ボタン作表
		/// <summary>
		/// ボタン作表
		/// </summary>
		private void BitmapCreate_CellButton( System.Drawing.Rectangle	rectCell,
											  FcGridData.FcGridCell		cCell,
											  System.Int32				nPosY, 
											  System.Int32				nPosX ,
											  System.Boolean			bJoin) {

			// Paints one button-style cell: background, the borders the grid data enables, a grey
			// inset frame, a two-tone button face and the centred text. When bJoin is false,
			// rectCell is already in m_GraphicsMake coordinates and everything is drawn there.
			// When bJoin is true, the whole joined area is drawn at the origin of m_GraphicsTemp,
			// and only the slice in rectCutPixel is copied to rectCellMargin's position in
			// m_GraphicsMake. nErrKbn is 1 until the background fill is done and 15 after, and
			// appears in the error text.
			System.Int32	nErrKbn = 1 ;
			System.Boolean	bRet = true ;
			System.String	strPrn ;
			System.Drawing.StringFormat	cStrFmt ;
			System.Windows.Forms.Padding r ;
			System.Drawing.Point	pi ;
			System.Drawing.Rectangle rectCellMargin ;
			System.Drawing.Rectangle rectText ;
			System.Drawing.Rectangle rectBottom ;
			System.Drawing.Rectangle rectUPJoint ;
			System.Drawing.Rectangle rectUP ;
			System.Drawing.Rectangle rectDownJoint ;
			System.Drawing.Rectangle rectDown ;
			System.Drawing.Size		 rectJointWK ;
			System.Drawing.Rectangle rectCutPixel;
			System.Drawing.Size		 rectCutCalc ;
			System.Drawing.SolidBrush cBrBackColor ;
			System.Drawing.SolidBrush cBrBackColorButton ;
			System.Drawing.SolidBrush cBrBackColorButtonTop ;

			int nHeightHalf ;
			int nUpDim ;
			int nDownDim ;

			int nTmpY ;

			DorvoZa.Control.FcGrid.eJoinAngle			eJointAngle ;
			System.Boolean						bCutVertical ;

			try {																							// エラー補足開始

				#region モジュール初期化

				cStrFmt	=	new System.Drawing.StringFormat(StringFormat.GenericTypographic) ;
				// Inset of the grey frame from the cell edge: 3 px on the left and right, 2 px on
				// the top and bottom.
				r = new System.Windows.Forms.Padding(3, 2, 3, 2) ;
				pi		=	new System.Drawing.Point(0, 0) ;
				rectCellMargin		=		new System.Drawing.Rectangle( 0, 0, 13, 13) ;
				rectText			=		new System.Drawing.Rectangle( 0, 0,  0 , 0) ;
				rectBottom			=		new System.Drawing.Rectangle( 0, 0,  0 , 0) ;
				rectUPJoint			=		new System.Drawing.Rectangle( 0, 0, 13, 13) ;
				rectUP				=		new System.Drawing.Rectangle( 0, 0,  0 , 0) ;
				rectDownJoint		=		new System.Drawing.Rectangle( 0, 0, 13, 13) ;
				rectDown			=		new System.Drawing.Rectangle( 0, 0,  0 , 0) ;
				// Stays 0,0,13,13 when bJoin is false, or when eJointAngle matches none of the
				// cases below.
				rectCutPixel		=		new System.Drawing.Rectangle( 0, 0, 13, 13) ;

				#endregion

				#region ジョイントコントロールの場合

				if( bJoin == true) {

					// Keeps the on-screen cell rectangle as the copy destination, because rectCell
					// is about to be replaced by a rectangle for the whole joined area at 0,0.
					rectCellMargin				=		rectCell ;

					// Only rectJointWK, the size of the joined area, is used from this call.
					fuc_GetJointRect( out rectUP , out rectDown , out rectJointWK , nPosX , nPosY) ;

					rectCell.X		=		0 ;
					rectCell.Y		=		0 ;
					rectCell.Width	=		rectJointWK.Width ;
					rectCell.Height =		rectJointWK.Height ;

					// rectCutCalc gives the width and height of the slice to copy, and eJointAngle
					// picks which edges of the joined bitmap that slice is anchored to, as the
					// cases below show.
					bCutVertical = fuc_GetJointCutSize( nPosX , nPosY , out rectCutCalc , out eJointAngle) ;

					switch( eJointAngle) {

						case FcGrid.eJoinAngle.Full :
							rectCutPixel.X		=		0 ;
							rectCutPixel.Width	=		rectCell.Width ;
							rectCutPixel.Y		=		0 ;
							rectCutPixel.Height	=		rectCell.Height ;
							break ;

						case FcGrid.eJoinAngle.Top :
							rectCutPixel.X		=		0 ;
							rectCutPixel.Width	=		rectCell.Width ;
							// Anchored to the bottom edge: with a joined height of 60 and
							// rectCutCalc.Height of 20, the slice is rows 40 to 59 at full width.
							rectCutPixel.Y		=		rectCell.Height - rectCutCalc.Height ;
							rectCutPixel.Height	=		rectCutCalc.Height ;
							break ;

						case FcGrid.eJoinAngle.Bottom :
							rectCutPixel.X		=		0 ;
							rectCutPixel.Width	=		rectCell.Width ;
							// Bottom and Right keep the origin and take the first rectCutCalc rows
							// or columns.
							rectCutPixel.Y		=		0 ;
							rectCutPixel.Height	=		rectCutCalc.Height ;
							break ;

						case FcGrid.eJoinAngle.Left :
							// Anchored to the right edge: a joined width of 90 and
							// rectCutCalc.Width of 30 give columns 60 to 89 at full height.
							rectCutPixel.X		=		rectCell.Width - rectCutCalc.Width ;
							rectCutPixel.Width	=		rectCutCalc.Width ;
							rectCutPixel.Y		=		0 ;
							rectCutPixel.Height	=		rectCell.Height ;
							break ;

						case FcGrid.eJoinAngle.Right :
							rectCutPixel.X		=		0 ;
							rectCutPixel.Width	=		rectCutCalc.Width ;
							rectCutPixel.Y		=		0 ;
							rectCutPixel.Height	=		rectCell.Height ;
							break ;

						case FcGrid.eJoinAngle.TopLeft :
							// The corner cases combine the two rules. TopLeft takes the
							// bottom-right corner of the joined bitmap, TopRight the bottom-left,
							// BottomLeft the top-right and BottomRight the top-left, each of
							// rectCutCalc size.
							rectCutPixel.X		=		rectCell.Width - rectCutCalc.Width ;
							rectCutPixel.Width	=		rectCutCalc.Width ;
							rectCutPixel.Y		=		rectCell.Height - rectCutCalc.Height ;
							rectCutPixel.Height	=		rectCutCalc.Height ;
							break ;

						case FcGrid.eJoinAngle.TopRight :
							rectCutPixel.X		=		0 ;
							rectCutPixel.Width	=		rectCutCalc.Width ;
							rectCutPixel.Y		=		rectCell.Height - rectCutCalc.Height ;
							rectCutPixel.Height	=		rectCutCalc.Height ;
							break ;

						case FcGrid.eJoinAngle.BottomLeft :
							rectCutPixel.X		=		rectCell.Width - rectCutCalc.Width ;
							rectCutPixel.Width	=		rectCutCalc.Width ;
							rectCutPixel.Y		=		0 ;
							rectCutPixel.Height	=		rectCutCalc.Height ;
							break ;

						case FcGrid.eJoinAngle.BottomRight :
							rectCutPixel.X		=		0 ;
							rectCutPixel.Width	=		rectCutCalc.Width ;
							rectCutPixel.Y		=		0 ;
							rectCutPixel.Height	=		rectCutCalc.Height ;
							break ;
					}
				}
				#endregion

				// The fill is grown by one pixel each way because the right and bottom border
				// lines are drawn at X+Width and Y+Height, one pixel past what a fill of the plain
				// size covers. The size is restored right after.
				rectCell.Height					+=		1 ;
				rectCell.Width					+=		1 ;
				cBrBackColor			=		new System.Drawing.SolidBrush( cCell.clCellBackColor) ;

				// Joined cells go to the scratch surface and others go straight to m_GraphicsMake;
				// the same either/or repeats for every drawing step below.
				if( bJoin == true) {
					m_GraphicsTemp.FillRectangle( cBrBackColor , rectCell) ;		
				}
				if( bJoin == false) {
					m_GraphicsMake.FillRectangle( cBrBackColor , rectCell) ;		
				}
				cBrBackColor.Dispose() ;

				rectCell.Height					-=		1 ;
				rectCell.Width					-=		1 ;

				nErrKbn			=		15 ;
				// rectText keeps the un-inset cell rectangle for the lines and button shapes,
				// while rectCell itself is later shrunk to hold the text.
				rectText		=		rectCell ;

				cStrFmt.Alignment			=		System.Drawing.StringAlignment.Center ;
				cStrFmt.LineAlignment		=		System.Drawing.StringAlignment.Center ;
				strPrn			=		cCell.strCellDispData ;
				System.Drawing.SolidBrush	scrForeColor		=		new System.Drawing.SolidBrush( cCell.clCellForeColor) ;			// セル文字色

				// Each side is drawn only if the grid data enables it, using that side's own
				// colour and dash style. m_PenMain is shared and keeps whatever was set last.
				if( m_cGridData.getLineEnabled( nPosX , nPosY , FcGrid.eCellDirection.Left) == true) {
					m_PenMain.Color			=		m_cGridData.getLineColor( nPosX , nPosY , FcGrid.eCellDirection.Left) ;
					m_PenMain.DashStyle		=		m_cGridData.getLineType( nPosX , nPosY , FcGrid.eCellDirection.Left) ;
					if( bJoin == true) {
						m_GraphicsTemp.DrawLine( m_PenMain , rectText.X , rectText.Y , rectText.X , rectText.Y + rectText.Height) ;
					}
					if( bJoin == false) {
						m_GraphicsMake.DrawLine( m_PenMain , rectText.X , rectText.Y , rectText.X , rectText.Y + rectText.Height) ;
					}
				}
				if( m_cGridData.getLineEnabled( nPosX , nPosY , FcGrid.eCellDirection.Top) == true) {
					m_PenMain.Color			=		m_cGridData.getLineColor( nPosX , nPosY , FcGrid.eCellDirection.Top) ;
					m_PenMain.DashStyle		=		m_cGridData.getLineType( nPosX , nPosY , FcGrid.eCellDirection.Top) ;
					if( bJoin == true) {
						m_GraphicsTemp.DrawLine( m_PenMain , rectText.X , rectText.Y , rectText.X + rectText.Width , rectText.Y) ;
					}
					if( bJoin == false) {
						m_GraphicsMake.DrawLine( m_PenMain , rectText.X , rectText.Y , rectText.X + rectText.Width , rectText.Y ) ;
					}
				}
				if( m_cGridData.getLineEnabled( nPosX , nPosY , FcGrid.eCellDirection.Right) == true) {
					m_PenMain.Color			=		m_cGridData.getLineColor( nPosX , nPosY , FcGrid.eCellDirection.Right) ;
					m_PenMain.DashStyle		=		m_cGridData.getLineType( nPosX , nPosY , FcGrid.eCellDirection.Right) ;
					if( bJoin == true) {
						m_GraphicsTemp.DrawLine( m_PenMain , rectText.X + rectText.Width , rectText.Y , rectText.X + rectText.Width , rectText.Y + rectText.Height) ; 
					}
					if( bJoin == false) {
						m_GraphicsMake.DrawLine( m_PenMain , rectText.X + rectText.Width , rectText.Y, rectText.X + rectText.Width , rectText.Y + rectText.Height) ;
					}
				}
				if( m_cGridData.getLineEnabled( nPosX , nPosY , FcGrid.eCellDirection.Bottom) == true) {
					m_PenMain.Color			=		m_cGridData.getLineColor( nPosX , nPosY , FcGrid.eCellDirection.Bottom) ;
					m_PenMain.DashStyle		=		m_cGridData.getLineType( nPosX , nPosY , FcGrid.eCellDirection.Bottom) ;
					if( bJoin == true) {
						m_GraphicsTemp.DrawLine( m_PenMain , rectText.X , rectText.Y + rectText.Height , rectText.X + rectText.Width , rectText.Y + rectText.Height) ; 
					}
					if( bJoin == false) {
						m_GraphicsMake.DrawLine( m_PenMain , rectText.X , rectText.Y + rectText.Height, rectText.X + rectText.Width , rectText.Y + rectText.Height) ;
					}
				}

				// Resets the shared pen, so the frame below and any later user of m_PenMain draw
				// solid GrayText whatever border styles were applied.
				m_PenMain.Color		=		System.Drawing.SystemColors.GrayText ;
				m_PenMain.DashStyle		=		System.Drawing.Drawing2D.DashStyle.Solid ;

				if( bJoin == true) {
					// Draws the left, top, right and bottom sides of the inset frame, r pixels
					// inside the cell edges.
					m_GraphicsTemp.DrawLine( m_PenMain , rectText.X + r.Left	 , rectText.Y + r.Top , rectText.X			+ r.Left	, rectText.Y			  + rectText.Height - r.Bottom ) ;
					m_GraphicsTemp.DrawLine( m_PenMain , rectText.X + r.Left	 , rectText.Y + r.Top , rectText.X + rectText.Width - r.Right	, rectText.Y			 + r.Top) ;
					m_GraphicsTemp.DrawLine( m_PenMain , rectText.X + rectText.Width - r.Right , rectText.Y + r.Top , rectText.X + rectText.Width - r.Right , rectText.Y + rectText.Height - r.Bottom ) ;
					m_GraphicsTemp.DrawLine( m_PenMain , rectText.X + r.Left	, rectText.Y + rectText.Height - r.Bottom , rectText.X + rectText.Width - r.Right , rectText.Y + rectText.Height - r.Bottom) ; 
				}

				if( bJoin == false) {
					m_GraphicsMake.DrawLine( m_PenMain , rectText.X + r.Left	 , rectText.Y + r.Top , rectText.X			+ r.Left	, rectText.Y			  + rectText.Height - r.Bottom ) ;
					m_GraphicsMake.DrawLine( m_PenMain , rectText.X + r.Left	 , rectText.Y + r.Top , rectText.X + rectText.Width - r.Right	, rectText.Y			 + r.Top) ;
					m_GraphicsMake.DrawLine( m_PenMain , rectText.X + rectText.Width - r.Right , rectText.Y + r.Top , rectText.X + rectText.Width - r.Right , rectText.Y + rectText.Height - r.Bottom ) ;
					m_GraphicsMake.DrawLine( m_PenMain , rectText.X + r.Left	, rectText.Y + rectText.Height - r.Bottom , rectText.X + rectText.Width - r.Right , rectText.Y + rectText.Height - r.Bottom) ; 
				}

				#region ボタン図形作表

				cBrBackColorButton	=		new System.Drawing.SolidBrush( System.Drawing.SystemColors.ButtonFace) ;		// ボタン領域背景色
				cBrBackColorButtonTop	=		new System.Drawing.SolidBrush( System.Drawing.SystemColors.ControlLight) ;		// ボタン領域中段背景色

				// Splits the height inside the frame into two bands, the upper one slightly
				// smaller. For rectText.Height 20: nTmpY = 20-2-2-3 = 13, nUpDim = 13/2-1 = 5 and
				// nDownDim = 8, so the bands cover rows Y+4 to Y+8 and Y+9 to Y+16.
				nTmpY					=		rectText.Height - r.Top - r.Bottom - 3 ;
				nHeightHalf				=		nTmpY / 2 - 1 ;
				nUpDim					=		nHeightHalf ;
				nDownDim				=		nTmpY - nHeightHalf ;

				// ボタン図形（上部）
				rectBottom.X			=		rectText.X + r.Left + 2 ;
				rectBottom.Y			=		rectText.Y + r.Top + 2 ;
				// The bands start 2 px inside the frame and are r.Left+r.Right+3 = 9 px narrower
				// than the cell, so they sit inside the grey frame lines.
				rectBottom.Width		=		rectText.Width - r.Left - r.Right - 3 ;
				rectBottom.Height		=		nUpDim ;
				if( bJoin == true) {
					m_GraphicsTemp.FillRectangle( cBrBackColorButton , rectBottom) ;																		// 枠外背景ブラシ
				}
				if( bJoin == false) {
					m_GraphicsMake.FillRectangle( cBrBackColorButton , rectBottom) ;																		// 枠外背景ブラシ
				}

				// ボタン図形（下部）
				rectBottom.Y			=		rectBottom.Y + nUpDim ;
				rectBottom.Height		=		nDownDim ;
				if( bJoin == true) {
					m_GraphicsTemp.FillRectangle( cBrBackColorButtonTop , rectBottom) ;																	// 枠内背景ブラシ
				}
				if( bJoin == false) {
					m_GraphicsMake.FillRectangle( cBrBackColorButtonTop , rectBottom) ;																	// 枠内背景ブラシ
				}
				cBrBackColorButton.Dispose() ;
				cBrBackColorButtonTop.Dispose() ;

				#endregion

				#region コントロール図形作表
				// Shrinks rectCell from the cell edge to form the text box. It removes the grid's
				// top margin and this column's left and right margins, plus 1 px on the left and
				// top and 4 px in height.
				rectCell.Y						+=		m_cGridData.pdMargin.Top + 1 ;
				rectCell.X						+=		m_cGridData.lstMarginLeft[ nPosX] + 1 ;
				rectCell.Width					-=		m_cGridData.lstMarginLeft[ nPosX] + m_cGridData.lstMarginRight[ nPosX] ;
				rectCell.Height					-=		 m_cGridData.pdMargin.Top + m_cGridData.pdMargin.Bottom + 4 ;

				// Text is centred both ways on one line; anything past the box is clipped by
				// DrawString rather than wrapped.
				cStrFmt.FormatFlags = System.Drawing.StringFormatFlags.NoWrap;

				if( bJoin == true) {
					// The font is chosen by the cell's nFontCode, used as an index into lstFont.
					m_GraphicsTemp.DrawString( strPrn , m_cGridData.lstFont[ cCell.nFontCode] , scrForeColor , rectCell , cStrFmt ) ; 
				}
				if( bJoin == false) {
					m_GraphicsMake.DrawString( strPrn , m_cGridData.lstFont[ cCell.nFontCode] , scrForeColor , rectCell , cStrFmt ) ;
				}
				scrForeColor.Dispose() ;
				cStrFmt.Dispose() ;
				#endregion

				if( bJoin == true) {
					// The slice is grown by one pixel so the right and bottom border lines, drawn
					// at the edge coordinates, are copied too.
					rectCutPixel.Height		+=	1 ;
					rectCutPixel.Width		+=	1 ;
					// Copies the chosen slice of the scratch bitmap to the cell's real position.
					// The scratch bitmap is the m_BitmapTemp that GraphicsDisp_FormDrawImage
					// rebuilds at display size on resize.
					m_GraphicsMake.DrawImage( m_BitmapTemp , (rectCellMargin.X) , (rectCellMargin.Y) , rectCutPixel , GraphicsUnit.Pixel) ;
				}
			} catch ( System.Exception e ) {
				bRet		=		false ;
				// Errors are shown and logged, not rethrown. The code number tells whether the
				// failure came before or after the background fill.
				System.Windows.Forms.MessageBox.Show( "FcGridセルBtn作表ERR [ " + nErrKbn.ToString() + " ]" + e.Message) ;
				bRet		=		false ;
				ErrLog( "FcGridセルBtn作表ERR [ " + nErrKbn.ToString() + " ]" + e.Message) ;
			}
		}

		#endregion

		#endregion

		#region FormMake 表示メソッド

		#region FormMake 表示メソッド
		/// <summary>
		/// ペイント処理
		/// </summary>
		private void GraphicsDisp_Main() {

			// Shows the current grid image, then brings scrolling and notifications in line with
			// the current cell. The order is: editor placement and image copy, then scroll-bar
			// moves, then cell-move and scroll events, so the events are raised last.
			System.Int32	nErrKbn ;
			System.Boolean	bRet ;

			bRet = true ;																															// 正処理

			// m_bDispFlg is also false while GraphicsDisp_FormDrawImage is copying, so a call made
			// during that copy returns here.
			if( m_bDispFlg == false) {																												// 非表示は出力無し
				return ;
			}

			nErrKbn			=		1 ;

			try {																																	// エラー補足開始

				#region コントロール表示

				if( m_eSelectMode == DorvoZa.Control.FcGrid.eSelectMode.Edit) {																	// 入力指定の場合
					nErrKbn = 10 ;
					// コントロールを配置換える。
					ControlMove_ControlDisp( m_eScrollInner_Control) ;																				// コントロール配置

					nErrKbn = 11 ;
					if( m_cGridData.getDataStyle( m_nEditPosX , m_nEditPosY) != DorvoZa.Control.FcGrid.eDataStyle.Button && 			// ボタンの場合は出力無し
						m_cGridData.getDataStyle( m_nEditPosX , m_nEditPosY) != DorvoZa.Control.FcGrid.eDataStyle.Static &&			// 空白
						m_cGridData.getDataStyle( m_nEditPosX , m_nEditPosY) != DorvoZa.Control.FcGrid.eDataStyle.Disable &&		// 操作不可は出力なし
						m_cGridData.getDataStyle( m_nEditPosX , m_nEditPosY) != DorvoZa.Control.FcGrid.eDataStyle.CheckBox) {		// チェックボックスは表示無し
						ControlMove_BitmapDisp( true , false , true) ;																	// ビットマップの画像表示より塗りつぶされるため出力指定
					}

				nErrKbn = 12 ;

					GraphicsDisp_FormDrawImage() ;																									// 表示

				nErrKbn = 13 ;

					if( m_cGridData.getDataStyle( m_nEditPosX , m_nEditPosY) == DorvoZa.Control.FcGrid.eDataStyle.Number){		// 数値の場合
						if( CtrlNumber.FC_Revers == true) ((System.Windows.Forms.TextBoxBase)CtrlNumber).SelectAll() ;				// 表示した場合にアクティブにして全選択する。
					}

				} else {																														// 参照・選択
					nErrKbn = 20 ;
					GraphicsDisp_FormDrawImage() ;																									// 表示

				nErrKbn = 21 ;
					if( m_bControlDispOneFlg == true) {															// コントロールは初回起動のみしか実行しない（表示したのとスクロールした場合は先に実行）
						nErrKbn = 22 ;
						CtrlTextBox.Visible		=		true ;																					// テキストコントロールは非表示フラグを出す
						CtrlTextBox.Visible		=		false ;																					// テキストコントロールは非表示
						// Clearing the flag also makes ControlMove_ControlDisp return at once
						// until the flag is set again.
						m_bControlDispOneFlg	=		false ;																					// コントロールは起動しない
					}
				}
				#endregion

				#region スクロール位置調整
				nErrKbn = 30 ;
				if( m_eSelectMode == DorvoZa.Control.FcGrid.eSelectMode.Edit) {																	// 編集モード指定
					nErrKbn = 31 ;
					if( m_bDragOn == false) {
						// The scroll value is the edit cell's row or column, minus one, minus the
						// fixed header rows or columns. For example, edit row 10 with nFrameFixedY
						// 2 gives 7. These moves are skipped while m_bDragOn is set.
						SetScrollBarValueY( m_nEditPosY - 1 - m_cGridData.nFrameFixedY) ;														// Ｙ方向のスクロールを移動
						SetScrollBarValueX( m_nEditPosX - 1 - m_cGridData.nFrameFixedX) ;														// Ｘ方向のスクロールを移動
					}
				}
				// With a database source, the Y value adds the record offset m_nDB_RecNo. In
				// Select mode, m_nDB_RecNo 100, m_nSelectPosY 3 and nFrameFixedY 1 give 100+3-2-1
				// = 100.
				if( m_cGridData.bDbUse == true) {																									// データベースを使用する
					if( m_eSelectMode == DorvoZa.Control.FcGrid.eSelectMode.Select) { 															// 参照モード指定
						if( m_bDragOn == false) {
							SetScrollBarValueY( m_nDB_RecNo + m_nSelectPosY - 2 - m_cGridData.nFrameFixedY) ;										// Ｙ方向のスクロールを移動
						}
					} 
					if( m_eSelectMode == DorvoZa.Control.FcGrid.eSelectMode.MultiSelect || m_eSelectMode == DorvoZa.Control.FcGrid.eSelectMode.Static) {			// 選択モード指定
						if( m_bDragOn == false) {
							SetScrollBarValueY( m_nDB_RecNo - 1 - m_cGridData.nFrameFixedY) ;													// Ｙ方向のスクロールを移動
						}
					} 
					// When bDbUse is set, this X move runs for every mode, Edit included, and is
					// not held back by m_bDragOn.
					SetScrollBarValueX( m_nSelectPosX - 1 - m_cGridData.nFrameFixedX) ;															// Ｘ方向のスクロールを移動
				} else {																															// データベース未指定
					// Without a database, Select, MultiSelect and Static all scroll to the
					// selection cell the same way.
					if( m_eSelectMode == DorvoZa.Control.FcGrid.eSelectMode.Select || m_eSelectMode == DorvoZa.Control.FcGrid.eSelectMode.MultiSelect || m_eSelectMode == DorvoZa.Control.FcGrid.eSelectMode.Static) {		// 参照・選択モード指定
						nErrKbn = 32 ;
						if( m_bDragOn == false) {
							SetScrollBarValueY( m_nSelectPosY - 1 - m_cGridData.nFrameFixedY) ;													// Ｙ方向のスクロールを移動
							SetScrollBarValueX( m_nSelectPosX - 1 - m_cGridData.nFrameFixedX) ;													// Ｘ方向のスクロールを移動
						}
					}
				}
				#endregion

				#region セル移動並びにスクロール時移動時の処理
				nErrKbn = 33 ;
				// m_bCellMoveFlg is cleared before the calls, so a move is reported once each time
				// the flag is set.
				if( m_bCellMoveFlg == true) {																										// セル移動の処理が必要な場合

					nErrKbn = 34 ;
					m_bCellMoveFlg = false ;

					if( m_eSelectMode == DorvoZa.Control.FcGrid.eSelectMode.Edit) {																// 編集モード指定
						nErrKbn = 35 ;

						bDevUtil = true ;
						// Events fire only when the edit position or scroll origin differs from
						// what the last pass recorded. The recorded values are then updated, so
						// the next pass compares against this one.
						if( m_nCellMoveY != m_nEditPosY || m_nCellMoveX != m_nEditPosX) {												// 移動位置の場合は呼出
							FcGrid_CellMove_Call();
						}
						
						//この位置にする必要あり。
						if( m_nScrollMoveY != m_rectXY_Disp.Y || m_nScrollMoveX != m_rectXY_Disp.X) {													// スクロール位置の場合は呼出
							FcGrid_Scroll_Call();
						}

						m_nCellMoveY	=		m_nEditPosY ;
						m_nCellMoveX	=		m_nEditPosX ;
						m_nScrollMoveX	=		m_rectXY_Disp.X ;
						m_nScrollMoveY	=		m_rectXY_Disp.Y;										
					} 
					nErrKbn = 36 ;
					// In Select mode only the row and the vertical scroll origin are compared and
					// recorded. MultiSelect and Static modes raise neither event in this block.
					if( m_eSelectMode == DorvoZa.Control.FcGrid.eSelectMode.Select) { 														// 参照モード指定
						nErrKbn = 37 ;
						if( m_nCellMoveY != m_nSelectPosY) FcGrid_CellMove_Call() ;															// セル移動の場合はセル移動命令
						if( m_nScrollMoveY != m_rectXY_Disp.Y) FcGrid_Scroll_Call() ;														// スクロールの場合はスクロール移動命令
						m_nCellMoveY = m_nSelectPosY;
						m_nScrollMoveY = m_rectXY_Disp.Y;
					}
				}
				#endregion

			} catch ( System.Exception e ) {																										// エラー補足
				bRet		= false ;
				System.Windows.Forms.MessageBox.Show( "FcGrid表示ERR [ " + nErrKbn.ToString() + " ]" + e.Message) ;
				bRet		= false ;
				ErrLog( "FcGrid表示ERR [ " + nErrKbn.ToString() + " ]" + e.Message) ;
			}
		}
		#endregion

		#region FormMake フォーム表示
		/// <summary>
		/// フォームへ表示
		/// </summary>
		private void GraphicsDisp_FormDrawImage() {

			// Copies the visible top-left area of m_BitmapFull onto the control's surface. When
			// the display size has changed, it first rebuilds the scratch bitmap m_BitmapTemp and
			// its Graphics at the new size and recreates the control's Graphics.
			System.Boolean	bRet ;
			System.Int32	nErrKbn ;

			bRet			=		true ;

			if( m_bDispFlg == false) {																						// 非表示フラグの場合は抜ける（初回起動時に不正呼出を防止）
				return ;
			}

			if( m_GraphicsMake == null) {																					// フォームのグラフィックオブジェクトが未作成は抜ける。
				return ;
			}

			nErrKbn = 1 ;

			try {																											// エラー補足開始

				// These early returns come before m_bDispFlg is cleared, so they leave it set.
				if( m_rectPX_Disp.Width <= 0 || m_rectPX_Disp.Height <= 0) return ;											// 表示サイズ未満

				// ベースとするビットマップが存在しない場合は抜ける
				if (m_BitmapFull == null) return ;

				// m_bDispFlg stays false for the rest of the copy and is set back after the catch,
				// so it is restored even if drawing throws. Any GraphicsDisp_Main call made in
				// between returns at once.
				m_bDispFlg		=		false ;																				// 再表示回避フラグ

				// The rebuild runs only when m_rectPX_Disp differs in width or height from the
				// size stored at the previous rebuild. Otherwise the existing m_GraphicsDisp is
				// reused, or created if it is still null.
				if( m_sizeChangePX_Old.Height != m_rectPX_Disp.Height ||													// 大きさが変わった場合はリサイズする。
					m_sizeChangePX_Old.Width != m_rectPX_Disp.Width) {

						nErrKbn = 2 ;
						m_sizeChangePX_Old.Height		= m_rectPX_Disp.Height ;											// 前回サイズは次回の比較用に覚えておく。
						m_sizeChangePX_Old.Width		= m_rectPX_Disp.Width ;											// 前回サイズは次回の比較用に覚えておく。
						// The old bitmap and its Graphics are disposed before new ones are made, so
						// GDI+ memory is freed and not held until garbage collection.
						if( m_BitmapTemp != null) { m_GraphicsTemp.Dispose() ; m_BitmapTemp.Dispose() ; System.GC.Collect() ; m_BitmapTemp = null ; }		// テンポラリビットマップ

						nErrKbn = 3 ;
						m_BitmapTemp	=		new System.Drawing.Bitmap( m_rectPX_Disp.Width , m_rectPX_Disp.Height) ;		// 実際に表示するビットマップサイズ
						nErrKbn = 4 ;
						m_GraphicsTemp	=		System.Drawing.Graphics.FromImage( m_BitmapTemp) ;

						nErrKbn = 5 ;
						Rectangle	rectXY_Disp ;
						rectXY_Disp		=		m_rectPX_Full ;
						// The source rectangle is the full grid's pixel extent plus nLineWidth+2,
						// so the last right and bottom lines are included in the copy.
						rectXY_Disp.Width	+= 		m_cGridData.nLineWidth + 2 ;											// 線の分を足しこむ
						rectXY_Disp.Height	+= 		m_cGridData.nLineWidth + 2 ;											// 線の分を足しこむ

						nErrKbn = 6 ;
						// The dummy back colour fills any part of the new display area that the
						// grid image does not reach.
						m_GraphicsTemp.FillRectangle( m_cGridData.brDammyBackColor, m_rectPX_Disp) ;

						nErrKbn = 7 ;
						m_GraphicsTemp.DrawImage( m_BitmapFull , 0 , 0 , rectXY_Disp , GraphicsUnit.Pixel) ;

						nErrKbn = 8 ;
						// The display-sized region of the scratch bitmap is then drawn back onto
						// m_GraphicsFull at the origin.
						m_GraphicsFull.DrawImage( m_BitmapTemp , 0 , 0 , m_rectPX_Disp , GraphicsUnit.Pixel) ;																		// 表示用フォームオブジェクト作成

						nErrKbn = 9 ;
						if( m_GraphicsDisp != null) m_GraphicsDisp.Dispose() ;
						// After a resize, a new Graphics is taken from the control in place of the
						// earlier one, which is disposed first.
						m_GraphicsDisp		=	this.CreateGraphics() ;
						nErrKbn = 10 ;
						m_GraphicsDisp.DrawImage( m_BitmapFull , 0 , 0 , m_rectPX_Disp , GraphicsUnit.Pixel) ;															// 表示用フォーム形成

				} else {																																		// フォームのリサイズ不要の場合
					
					if( m_GraphicsDisp == null) m_GraphicsDisp = this.CreateGraphics() ;
					nErrKbn = 11 ;
					// Both branches end by drawing the m_rectPX_Disp area of m_BitmapFull at the
					// control's origin.
					m_GraphicsDisp.DrawImage( m_BitmapFull , 0 , 0 , m_rectPX_Disp , GraphicsUnit.Pixel) ;															// 表示用フォーム形成
				}

			} catch ( System.Exception e ) {
				bRet		= false ;
				System.Windows.Forms.MessageBox.Show( "FcGridSub表示ERR [ " + nErrKbn.ToString() + " ]" + e.Message) ;
				bRet		= false ;
				ErrLog( "FcGridSub表示ERR [ " + nErrKbn.ToString() + " ]" + e.Message) ;
			}
			m_bDispFlg	=		true ;
		}
		#endregion

		#endregion

		#endregion

		#region Control Dispメソッド

		#region Control 表示配置
		/// <summary>
		/// 表示中セルのコントロールを表示
		/// </summary>
		/// <param name="nScroll">スクロール位置</param>
		private void ControlMove_ControlDisp( DorvoZa.Control.FcGrid.eScrollInner	nScroll) {

			// Places and fills the editing control for the edit cell, but only while
			// m_bControlDispOneFlg is set. A successful run clears the flag, so repeated
			// GraphicsDisp_Main calls do not redo the work. All five editors are first disabled
			// and hidden, so none stays visible outside Edit mode. An exception leaves the flag
			// set, so the next call tries again.
			Rectangle				rectCell ;
			int						nErrKbn ;
			System.String			strErrMsg ;
			System.Boolean			bRet ;

			nErrKbn					=		0 ;
			strErrMsg				=		"" ;

			try {

				if( m_bControlDispOneFlg == false) return ;

				// コントロールを使用不可にして、見えないようにする。

				CtrlTextBox.Enabled				=		false ;
				((System.Windows.Forms.Control)CtrlNumber).Enabled				=		false ;
				((System.Windows.Forms.Control)CtrlDate).Enabled				=		false ;
				CtrlCheckBox.Enabled			=		false ;
				CtrlComboBox.Enabled			=		false ;

				CtrlTextBox.Visible				=		false ;
				((System.Windows.Forms.Control)CtrlNumber).Visible				=		false ;
				((System.Windows.Forms.Control)CtrlDate).Visible				=		false ;
				CtrlCheckBox.Visible			=		false ;
				CtrlComboBox.Visible			=		false ;

				nErrKbn							=		100 ;

				// Edit モードでなければ抜ける
				if( m_eSelectMode != DorvoZa.Control.FcGrid.eSelectMode.Edit) {
					// Outside Edit mode the flag is cleared with every editor left hidden.
					m_bControlDispOneFlg		=		false ;
					return ;
				}

				bRet							=		true ;																	// 正処理

				nErrKbn							=		101 ;
				#region 表示セル
				// fuc_GetPosXY_to_CellRect is called with the row m_nEditPosY first, then the
				// column.
				nErrKbn							=		102 ;
				// 表示セルの矩形取得
				fuc_GetPosXY_to_CellRect( m_nEditPosY , m_nEditPosX , out rectCell) ;

				// Insets the cell so the editor sits inside the borders. The width loses one line
				// width plus both of this column's margins, and the height loses one line width
				// plus both vertical margins.
				nErrKbn							=		103 ;
				rectCell.X						+=		m_cGridData.nLineWidth + m_cGridData.lstMarginLeft[ m_nEditPosX] ;
				rectCell.Y						+=		m_cGridData.nLineWidth + m_cGridData.pdMargin.Top ;
				rectCell.Width					-=		m_cGridData.nLineWidth + m_cGridData.lstMarginLeft[ m_nEditPosX] + m_cGridData.lstMarginRight[ m_nEditPosX] ;
				rectCell.Height					-=		m_cGridData.nLineWidth +
														m_cGridData.pdMargin.Top +
														m_cGridData.pdMargin.Bottom;

				// A further 1 px comes off the height when the bottom margin is 0, and one more
				// for each step down to -3. For a 24 px cell with nLineWidth 1, top margin 2 and
				// bottom margin -1: 24-(1+2-1) = 22, then 22-2 = 20. Other bottom-margin values
				// get no extra cut.
				switch( m_cGridData.pdMargin.Bottom) {
					case 0 :
						rectCell.Height			-=		 1 ;
						break ;
					case -1 :
						rectCell.Height			-=		 2 ;
						break ;
					case -2 :
						rectCell.Height			-=		 3 ;
						break ;
					case -3 :
						rectCell.Height			-=		 4 ;
						break ;
				}

				nErrKbn							=		104 ;
				// The cell data comes from lstGyo indexed by row, then lstCell indexed by column,
				// and is passed with the rectangle to SetControlFull.
				SetControlFull( rectCell , m_cGridData.lstGyo[ m_nEditPosY].lstCell[ m_nEditPosX]) ;					// 作成対象値

				m_bControlDispOneFlg	=		false ;
				#endregion
			} catch ( System.Exception ex ) {
				bRet		= false ;
				System.Windows.Forms.MessageBox.Show( "コントロール表示ERR(ControlMove_ControlDisp) [ " + nErrKbn.ToString() + " ]" + ex.Message) ;
				bRet		= false ;
				ErrLog( "コントロール表示ERR(ControlMove_ControlDisp) [ " + nErrKbn.ToString() + " ]" + ex.Message) ;
			}

		}
		#endregion

		#endregion

	}
}
