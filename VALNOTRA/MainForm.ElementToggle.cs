/*
 * Menu handlers that turn a top-level script tree node off or on by writing its ImageIndex
 * attribute through setAttribute. The handlers update the node's icons only when that write
 * succeeds, so the tree follows what was stored. Re-enabling picks the icon from the stored
 * NodeType and NodeSubType. A timer minimizes the form once on its first tick.
 */
using System;
using System.Windows.Forms;
using System.Xml.Schema;
using System.Resources;
using System.Security.Permissions;
using System.Data.SqlClient;
using FirebirdSql.Data.FirebirdClient;
using VALNOTRA.Properties;

namespace VALNOTRA
{
    public partial class MainForm : System.Windows.Forms.Form
    {
        private void disableElementToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            if (currentDocName == "")
            {
                MessageBox.Show(Resources.ScriptMustBeLoaded, "Info", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            if (tvScript.Nodes.Count == 0)
            {
                MessageBox.Show(Resources.MustBeNodes, "Info", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // Only root-level nodes (Level 0) are toggled; a child selection is ignored without a
            // message.
            if (tvScript.SelectedNode == null) return;
            if (tvScript.SelectedNode.Level > 0) return;
            // The node's Tag carries the id that getAttribute and setAttribute use to find the
            // element.
            int idNode = Convert.ToInt32(tvScript.SelectedNode.Tag);
            // Icon fields change only after setAttribute reports success, so a failed write leaves
            // the tree as it was.
            if (setAttribute(idNode, "ImageIndex", imageIndexDisable.ToString()))
            {
                tvScript.SelectedNode.ImageIndex = imageIndexDisable;
                tvScript.SelectedNode.SelectedImageIndex = imageIndexDisable;
            }
        }

        private void enableElementToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            if (currentDocName == "")
            {
                MessageBox.Show(Resources.ScriptMustBeLoaded, "Info", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            if (tvScript.Nodes.Count == 0)
            {
                MessageBox.Show(Resources.MustBeNodes, "Info", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            if (tvScript.SelectedNode == null) return;
            if (tvScript.SelectedNode.Level > 0) return;
            int idNode = Convert.ToInt32(tvScript.SelectedNode.Tag);
            // The enabled icon is chosen by stored type: an event with NodeSubType "4" gets 6, any
            // other event gets 5, and a command gets imageIndexCommand. Any other type leaves the
            // node as it is.
            if (getAttribute(idNode, "NodeType").ToLower() == "event")
            {
                if (getAttribute(idNode, "NodeSubType").ToLower() == "4")
                {
                    if (setAttribute(idNode, "ImageIndex", 6.ToString()))
                    {
                        tvScript.SelectedNode.ImageIndex = 6;
                        tvScript.SelectedNode.SelectedImageIndex = 6;
                    }
                }
                else
                {
                    if (setAttribute(idNode, "ImageIndex", 5.ToString()))
                    {
                        tvScript.SelectedNode.ImageIndex = 5;
                        tvScript.SelectedNode.SelectedImageIndex = 5;
                    }
                }
            }
            else if (getAttribute(idNode, "NodeType").ToLower() == "command")
            {
                if (setAttribute(idNode, "ImageIndex", imageIndexCommand.ToString()))
                {
                    tvScript.SelectedNode.ImageIndex = imageIndexCommand;
                    tvScript.SelectedNode.SelectedImageIndex = imageIndexCommand;
                }
            }
        }

        private void timerMinimized_Tick(object sender, System.EventArgs e)
        {
            WindowState = FormWindowState.Minimized;
            // Turning the timer off in its own tick means the minimize runs only once each time
            // the timer is enabled.
            timerMinimize.Enabled = false;
        }
    }
}
