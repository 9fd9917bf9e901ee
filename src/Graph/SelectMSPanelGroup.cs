/*
 * Renders the SelectMS chromatogram panel on top of BpcTicPanelGroup and handles its mouse input.
 * SetData fills values, colors, labels and scales from the shared bpcTicCoords, restoring ranges
 * saved in AnaResult.SelectMSPanelGroupStatus when allowed. DrawValues and DrawSelectedPeak then
 * paint vertical lines from that data. pb_MouseUp turns a left drag into a zoom and a plain click
 * into a peak jump or an intensity step, each saved through SaveXYCoords for the next SetData.
 * defaultButton_Click clears that saved state.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;


namespace Jp.Go.Renlemex.Glyfin.Graph
{
	/// <summary>
	/// SelectMSのBPCとTICを描画
	/// </summary>
	class SelectMSPanelGroup : BpcTicPanelGroup
	{
		#region コンストラクタ
        /// <summary>
        /// Only forwards to the base constructor; the panel's state lives in inherited fields such
        /// as bpcTicCoords, values and colors.
        /// </summary>
        internal SelectMSPanelGroup(GraphView graphView, int id) : base(graphView, id){}
		#endregion

		#region メソッド
		#region パブリックメソッド
		#region DrawValues
		/// <summary>
		/// ピーク描画
		/// </summary>
		/// <param name="g">インスタンス</param>
		internal override void DrawValues(Graphics g)
		{
			// values stays null until SetData has run, so nothing is drawn before the first data
			// load.
			if(values != null)
			{
                for(int i = 0; i < values.Count; i++)
                {
                    // Each peak is a vertical stick: p1 is the data point clamped into the frame,
                    // and p2 keeps its X at the frame top plus DotSize.Height, also clamped.
                    Point p1 = SetInFrame(values[i]);
                    Point p2 = SetInFrame(new Point(p1.X, graphView.GetSettings().GetTop() + this.bpcTicCoords.DotSize.Height));

                    // The peak at index IndexPrecursorMz is drawn blue; the others use colors,
                    // which SetData fills in parallel with values, so both lists must keep the
                    // same order and count.
                    if(this.bpcTicCoords.IndexPrecursorMz == i)
                        SetPen(Color.Blue, 1, DashStyle.Solid);
                    else
                        SetPen(colors[i], 1, DashStyle.Solid);

                    DrawLine(g, p1, p2);
                }
			}
		}
		#endregion

		#region DrawSelectedPeak
		/// <summary>
		/// 現在表示中のSpectra描画位置の表示
		/// </summary>
		/// <param name="g">インスタンス</param>
		internal override void DrawSelectedPeak(Graphics g)
		{
            // The marker follows the scan the graph view currently shows: its retention time is
            // mapped to a data point, then to a pixel.
            float rt = this.graphView.GetSelectedSelectMSScanRetentionTime();
            Point p1 = FromCoords(this.bpcTicCoords.GetPoint(rt));
			
			// A retention time outside the zoomed X range skips the dotted marker instead of
			// clamping it.
			if(IsInFrame(p1))
			{
				SetPen(Color.Red, 1, DashStyle.Dot);
				Point p2 = new Point(p1.X, graphView.GetSettings().GetTop());

				DrawLine(g, p1, p2);
			}
		}
		#endregion
		#endregion

		#region プロテクテッドメソッド
		#region pb_MouseUp
		/// <summary>
		/// マウスアップ対応
		/// </summary>
		/// <param name="sender">送信元</param>
		/// <param name="e">イベント</param>
		protected override void pb_MouseUp(Object sender, MouseEventArgs e)
		{
			// isLeftMouseDown ensures a release only counts when the press was recorded by this
			// panel.
			if(e.Button == MouseButtons.Left && this.isLeftMouseDown)
			{
                // Storing this panel's id in OldId lets the right-button branch tell whether a
                // later drag stayed inside this panel.
                this.graphView.OldId = this.id;
				pLeftU = SetInFrame(new Point(e.X, e.Y));
				isLeftMouseDown = false;

				// Zero width and zero height mean press and release hit the same pixel, which is
				// handled as a click below.
				Rectangle r = GetRectangle(pLeftD, pLeftU);

				// 縦方向の拡大
				if(r.Height != 0)
				{
					// Each axis zooms on its own, so a purely horizontal drag (height 0) changes
					// only X.
					this.bpcTicCoords.SetY(ToCoords(pLeftD), ToCoords(pLeftU));
				}
				
				// 横方向の拡大
				if(r.Width != 0)
				{
					this.bpcTicCoords.SetX(ToCoords(pLeftD), ToCoords(pLeftU));
				}

				// 拡大
				if(r.Height != 0 || r.Width != 0)
				{
					// resize用
					SaveXYCoords();

					// 描画
					Draw();
				}
				// 表示中のSpectraの変更(上下カーソル)
				else
				{
					SelectMSCoords selectMsCoords = (SelectMSCoords) this.bpcTicCoords;
					this.clickedID = selectMsCoords.GetClickedPeak(ToCoords(pLeftD));

					if(this.clickedID > 0)
					{
						Model.Scan scan = selectMsCoords.SelectMS.PeakSearchResults[this.clickedID].Scan;
					}

					// Unless difference mode is on, the clicked peak becomes the representative
					// used for difference labels in the next SetData.
					if(!this.isUseDifferent) this.diffRepresentativeID = this.clickedID;

					// A jump needs a hit peak and a click at a new X; a repeat click at the same X
					// falls through to the intensity step instead.
					if(this.clickedID != -1 && this.pLeftU.X != this.pOldLeftU.X)
					{
						// The Y maxima are kept across UpdateIndex and InitializeScanIndexes and
						// written back, so moving to another scan leaves the vertical scale
						// unchanged.
						var oldYU = this.bpcTicCoords.YU.Max;    // for indifference
						var oldYR = this.bpcTicCoords.YR.Max;    // for indifference
						
                        this.graphView.UpdateIndex(this.clickedID);

						// 上下にクリックされたSpectraの位置に移動
						this.isUpDown = true;
                        this.bpcTicCoords.YU = new Range(this.bpcTicCoords.YU.Min, oldYU); // for indifference
                        this.bpcTicCoords.YR = new Range(this.bpcTicCoords.YR.Min, oldYR); // for indifference
						// isUpDown is true only during this Draw, so SetData skips restoring the
						// saved ranges and keeps the ones just set; SaveXYCoords then stores them.
						Draw();
						this.isUpDown = false;

						// resize用
						SaveXYCoords();
					}

					// デフォルトサイズ
					if(this.pLeftU.X == this.pOldLeftU.X)
					{
						// A repeat click at the same X steps the intensity level down with Ctrl
						// held, otherwise up.
						if(System.Windows.Forms.Control.ModifierKeys == Keys.Control)
						{
							DownIntensity();
						}
						else
						{
							UpIntensity();
						}
					}
					else
					{
						// Remembering the release X makes the next click at that X count as a
						// repeat.
						this.pOldLeftU = this.pLeftU;
					}
				}
			}
			// 右ボタンアップ時
			else if(e.Button == MouseButtons.Right)
			{
				// 窓内でのドラッグの場合、メニュー表示
				if(this.graphView.OldId == this.id)
				{
					pRightU = e.Location;
				}
				// 窓外でのドラッグ時、DropMenuが残らないようにする
				else
				{
					// MenuStrip消去
					this.graphView.OldId = this.id;  
					// A right drag that started in another panel closes the menu already shown, so
					// no drop-down menu stays open (Mono does not close it on an escape key).
					this.parentPanel.ContextMenuStrip.Close();
				}
			}
		}
		#endregion
		#region SaveXYCoords
		/// <summary>
		/// XとYの範囲の最大値・最小値の保存
		/// </summary>
		protected override void SaveXYCoords()
		{
			// The status object is created on the first save and kept on AnaResult, so the ranges
			// survive later redraws.
			if(this.graphView.AnaResult.SelectMSPanelGroupStatus == null)
				this.graphView.AnaResult.SelectMSPanelGroupStatus = new Control.SelectMSPanelGroupStatus();

			// 座標情報の保存
			this.graphView.AnaResult.SelectMSPanelGroupStatus.XR = this.bpcTicCoords.XR;
			this.graphView.AnaResult.SelectMSPanelGroupStatus.YR = this.bpcTicCoords.YR;
			this.graphView.AnaResult.SelectMSPanelGroupStatus.XU = this.bpcTicCoords.XU;
			this.graphView.AnaResult.SelectMSPanelGroupStatus.YU = this.bpcTicCoords.YU;
			this.graphView.AnaResult.SelectMSPanelGroupStatus.IntensityLevel = this.intensityLevel;
		}
		#endregion
		#region SetData
		/// <summary>
		/// データの設定
		/// </summary>
		protected override void SetData()
		{
			// 描画サイズの設定
			this.bpcTicCoords.DotSize = GetCoordsSize();

			// レンジの設定
			Range oldXR = null;
			Range oldYR = null;
			Range oldXU = null;
			Range oldYU = null;
			int oldIntensityLevel = 0;

			if(this.graphView.AnaResult.SelectMSPanelGroupStatus != null)
			{
				oldXR = this.graphView.AnaResult.SelectMSPanelGroupStatus.XR;
				oldYR = this.graphView.AnaResult.SelectMSPanelGroupStatus.YR;
				oldXU = this.graphView.AnaResult.SelectMSPanelGroupStatus.XU;
				oldYU = this.graphView.AnaResult.SelectMSPanelGroupStatus.YU;
				oldIntensityLevel = this.graphView.AnaResult.SelectMSPanelGroupStatus.IntensityLevel;
			}
            // Saved ranges apply only when all four exist and neither a peak jump nor a focus
            // change is under way; otherwise bpcTicCoords keeps its current ranges.
            if(oldXR != null && oldYR != null && oldXU != null && oldYU != null && !this.isUpDown && !this.graphView.IsChangeFocus)
			{
                this.bpcTicCoords.XR = oldXR;
                this.bpcTicCoords.YR = oldYR;
                this.bpcTicCoords.XU = oldXU;
                this.bpcTicCoords.YU = oldYU;
				this.intensityLevel = oldIntensityLevel;
			}

			// データ取得
			this.values = GetFromCoords(this.bpcTicCoords.GetInDotValues());
            this.colors = this.bpcTicCoords.GetInDotColors();
            this.polarities = this.bpcTicCoords.GetInDotPolarities();
		
			// Difference labels need a representative peak; with diffRepresentativeID at -1 the
			// normal labels are used.
			if(this.isUseDifferent && this.diffRepresentativeID != -1)
			{
				this.labels = GetFromCoords(this.bpcTicCoords.GetDiffLabels(this.diffRepresentativeID));
			}
			else
			{
				this.labels = GetFromCoords(this.bpcTicCoords.GetLabels(0, true));
			}

            this.xScales = GetFromCoords(this.bpcTicCoords.GetXScales());
            this.xScaleTexts = GetFromCoords(this.bpcTicCoords.GetXScaleTexts());
            this.yScales = GetFromCoords(this.bpcTicCoords.GetYScales());
            this.yScaleTexts = GetFromCoords(this.bpcTicCoords.GetYScaleTexts());
		}
		#endregion

        #region defaultButton_Click
        /// <summary>
        /// デフォルトウインドウに戻る
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベント</param>
        internal override void defaultButton_Click(Object sender, EventArgs e)
        {
            // ドラッグ時の情報を編集しない
            this.graphView.IsResize = false;

            // 座標初期位置に設定
            this.bpcTicCoords.SetDefault();

            // resize用
            if(this.graphView.AnaResult.SelectMSPanelGroupStatus != null)
            {
                // Nulling the stored ranges makes the next SetData skip restoring them, so the
                // SetDefault ranges stay after the redraw.
                this.graphView.AnaResult.SelectMSPanelGroupStatus.XR = null;
                this.graphView.AnaResult.SelectMSPanelGroupStatus.YR = null;
                this.graphView.AnaResult.SelectMSPanelGroupStatus.XU = null;
                this.graphView.AnaResult.SelectMSPanelGroupStatus.YU = null;
                this.graphView.AnaResult.SelectMSPanelGroupStatus.IntensityLevel = 0;
            }

            // チェック用Intensityレベル
            this.intensityLevel = 0;

            // 描画
            Draw();

            // ドラッグ時の情報を編集する
            this.graphView.IsResize = true;
        }
        #endregion
		#endregion
		#endregion
	}
}
