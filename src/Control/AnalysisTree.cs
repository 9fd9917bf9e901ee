/*
 * Links a named analysis to its parent result and to the view settings used to show it, and stores
 * each panel group's graph ranges and preview state. All three classes only hold values set by
 * callers, with nothing computed or checked, so any reference left unassigned stays null.
 */
namespace Jp.Go.Renlemex.Glyfin.Control
{
  using Jp.Go.Renlemex.Glyfin.Model;
  using System;
  using System.Collections.Generic;
  using Jp.Go.Renlemex.Glyfin.Graph;

  internal class AnalysisTree
  {
    AnalysisResult parent;
    Analysis analysis;
    ViewData viewData;

    /// <summary>
    /// Name reads and writes through to the held Analysis, so Analysis must be set first or either
    /// accessor throws NullReferenceException.
    /// </summary>
    internal string Name
    {
      get 
      {
        return this.analysis.Name; 
      }
      set 
      {
        analysis.Name = value; 
      }
    }

    internal AnalysisResult Parent
    {
      get { return this.parent;}
      set { this.parent = value;}
    }

    internal Analysis Analysis
    {
      get { return analysis; }
      set { analysis = value; }
    }

    internal ViewData ViewData
    {
      get { return viewData; }
      set { viewData = value; }
    }
  }

  internal class ViewData
  {
    int indexOfMsLevel1;
    int specifiedMsLevel;
    int userPolarity;


    int width;
    int height;
    int heightOfBPCTICGraph;
    int typeOfBPCTICGraph;

    /// <summary>
    /// This starts as null and no list is created here, so callers must assign one before adding
    /// heights.
    /// </summary>
    List<int> heightOfMSGraphs;

    internal int IndexOfMsLevel1
    {
      get { return indexOfMsLevel1; }
      set { indexOfMsLevel1 = value; }
    }

    internal int SpecifiedMsLevel
    {
      get { return specifiedMsLevel; }
      set { specifiedMsLevel = value; }
    }

    internal int UserPolarity
    {
      get { return userPolarity; }
      set { userPolarity = value; }
    }

    internal int Width
    {
      get { return width; }
      set { width = value; }
    }

    internal int Height
    {
      get { return height; }
      set { height = value; }
    }

    internal int HeightOfBPCTICGraph
    {
      get { return heightOfBPCTICGraph; }
      set { heightOfBPCTICGraph = value; }
    }

    internal int TypeOfBPCTICGraph
    {
      get { return typeOfBPCTICGraph; }
      set { typeOfBPCTICGraph = value; }
    }

    internal List<int> HeightOfMSGraphs
    {
      get { return heightOfMSGraphs; }
      set { heightOfMSGraphs = value; }
    }

  }

  /// <summary>
  /// パネルのグループに関する状態を表すクラス
  /// 
  /// XR:元データの範囲
  /// YR:表示する範囲
  /// XU:ユーザが指定した状態
  /// YU:ユーザが指定した状態
  /// IntensityLevel:表示強度
  /// Height:パネルグループの高さ
  /// PercentSplitDistance:プレビューコントロールのズームレベル
  /// IsMinimized:プレビューコントロールをプロットエリアの下に出したかどうか
  /// </summary>
  class PanelGroupStatus
  {
    /// <summary>
    /// Each axis has a pair of ranges, so the user's zoom is kept apart from the data's own extent;
    /// a null user range means no choice has been recorded yet.
    /// </summary>
    private Graph.Range xR;
    private Graph.Range yR;
    private Graph.Range xU;
    private Graph.Range yU;
    private int intensityLevel;
    private int height;

    /// <summary>
    /// These default to 0.0 and false, so a new status starts with a zero split distance and the
    /// preview not minimized.
    /// </summary>
    private double percentSplitDistance;
    private bool isMinimized;

    public Graph.Range XR
    {
      get { return xR; }
      set { xR = value; }
    }
    public Graph.Range YR
    {
      get { return yR; }
      set { yR = value; }
    }
    public Graph.Range XU
    {
      get { return xU; }
      set { xU = value; }
    }
    public Graph.Range YU
    {
      get { return yU; }
      set { yU = value; }
    }
    public int IntensityLevel
    {
      get { return intensityLevel; }
      set { intensityLevel = value; }
    }

    public int Height
    {
      get { return height; }
      set { height = value; }
    }

    public double PercentSplitDistance
    {
      get { return percentSplitDistance; }
      set { percentSplitDistance = value; }
    }

    public bool IsMinimized
    {
      get { return isMinimized; }
      set { isMinimized = value; }
    }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public PanelGroupStatus()
    {
      // Reference fields already default to null, so this only makes the starting state explicit;
      // callers must check each range for null before using it.
      yU = xU = yR = xR = null;
    }

  }
}
