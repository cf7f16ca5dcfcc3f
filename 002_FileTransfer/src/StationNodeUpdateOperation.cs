/*
 * Tree-list operation that copies the image indexes from each visited node's bound StationItem
 * onto the node. Nodes bound to anything else are left as they are, and errors go to WithData with
 * the node and item, then are rethrown.
 */
using System;
using System.Net.Sockets;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Nodes.Operations;
using QuaroNor.Console;
using QuaroNor.Console.Forms.Params;
using QuaroNor.Dto;
using ServiceStack.OrmLite;
using ServiceStack.Text;

namespace FileTransfer
{
    public class StationNodeUpdateOperation : TreeListOperation
    {
        public StationNodeUpdateOperation()
        {
        }
        public override void Execute(TreeListNode node)
        {
            StationItem stationItem = null;
            try
            {
                stationItem = node.TreeList.GetDataRecordByNode(node) as StationItem;
                if (stationItem != null)
                {
                    node.ImageIndex = stationItem.ImageIndex;
                    // Using the same index for the selected image keeps the icon unchanged when
                    // the node is selected.
                    node.SelectImageIndex = node.ImageIndex;
                    node.StateImageIndex = stationItem.StateImageIndex;
                }
            }
            catch (Exception ex)
            {
                ex.WithData(this, node, stationItem);
                throw;
            }
        }
    }
}
