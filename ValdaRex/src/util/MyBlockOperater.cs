/*
 * Checks whether a block name belongs to the layer list by matching layer names of the form "$"
 * plus the name, so "abc" matches "$abc". The search stops at the first match, and that match also
 * marks the layer as having its block placed.
 */
using ZwSoft.ZwCAD.ApplicationServices;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.Geometry;
using System.Collections.Generic;
using ValdaRex.model;

namespace ValdaRex.util
{
    public class MyBlockOperater: IAddBlockProcess
    {
        List<SkLayerProperty> layerLst;

        public MyBlockOperater(List<SkLayerProperty> layerLst)
        {
            this.layerLst = layerLst;
        }

        public bool IsExistBlkName(string blkName)
        {
            foreach (SkLayerProperty layerProperty in layerLst)
            {
                if (layerProperty.LayerName == "$" + blkName)
                {
                    layerProperty.IsPlaceBlock = true;
                    return true;
                }
            }
            return false;
        }
    }
}
