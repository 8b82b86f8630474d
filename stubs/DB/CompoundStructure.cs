// Stand-in of the Revit API (compound structures): a host type's layers, exterior first, with a core range.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
  public class CompoundStructureLayer
  {
    public CompoundStructureLayer() { }
    public CompoundStructureLayer(double width, MaterialFunctionAssignment function, ElementId materialId)
    {
      Width = width;
      Function = function;
      MaterialId = materialId;
    }

    public double Width { get; set; }
    public MaterialFunctionAssignment Function { get; set; }
    public ElementId MaterialId { get; set; } = ElementId.InvalidElementId;
    public int LayerId { get; internal set; }

    internal CompoundStructureLayer Copy() { return (CompoundStructureLayer)MemberwiseClone(); }
  }

  /// <summary>
  /// Layers side by side, not split vertically: each layer has one region, whose id is the layer's
  /// index, and there are no segments. Layers from the first to the last core layer are the core.
  /// </summary>
  public class CompoundStructure
  {
    private List<CompoundStructureLayer> layers = new List<CompoundStructureLayer>();
    private int firstCore = -1, lastCore = -1;

    internal CompoundStructure(IEnumerable<CompoundStructureLayer> layers, int firstCoreLayer, int lastCoreLayer)
    {
      SetLayers(layers.ToList());
      firstCore = firstCoreLayer;
      lastCore = lastCoreLayer;
    }

    /// <summary>A structure of one layer, which is its core.</summary>
    public static CompoundStructure CreateSingleLayerCompoundStructure(MaterialFunctionAssignment layerFunction, double width, ElementId materialId)
    {
      return new CompoundStructure(new[] { new CompoundStructureLayer(width, layerFunction, materialId) }, 0, 0);
    }

    internal CompoundStructure Copy() { return new CompoundStructure(layers.Select(l => l.Copy()), firstCore, lastCore); }


    /// <summary>Copies of the layers, exterior first.</summary>
    public IList<CompoundStructureLayer> GetLayers() { return layers.Select(l => l.Copy()).ToList(); }

    public void SetLayers(IList<CompoundStructureLayer> layers)
    {
      this.layers = layers.Select(l => l.Copy()).ToList();
      for (int i = 0; i < this.layers.Count; i++) this.layers[i].LayerId = i;
    }

    public double GetWidth() { return layers.Sum(l => l.Width); }
    public bool IsCoreLayer(int layerIdx) { return CheckIndex(layerIdx) >= firstCore && layerIdx <= lastCore; }

    public IList<int> GetRegionsAssociatedToLayer(int layerIdx) { return new List<int> { CheckIndex(layerIdx) }; }
    public IList<int> GetSegmentIds() { return new List<int>(); }
    public RectangularGridSegmentOrientation GetSegmentOrientation(int segmentId) { throw new ArgumentException("The structure has no segment " + segmentId + "."); }
    public IList<int> GetAdjacentRegions(int segmentId) { throw new ArgumentException("The structure has no segment " + segmentId + "."); }

    /// <summary>The stand-in's structures carry no sweeps or reveals, so there is nothing to clear.</summary>
    public void ClearWallSweeps(WallSweepType wallSweepType)
    {
    }

    private int CheckIndex(int layerIdx)
    {
      if (layerIdx < 0 || layerIdx >= layers.Count) throw new ArgumentOutOfRangeException(nameof(layerIdx));
      return layerIdx;
    }
  }
}
