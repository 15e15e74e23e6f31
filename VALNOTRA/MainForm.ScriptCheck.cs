/*
 * Edits the script tree and checks the IDs stored in script parameters against a Firebird
 * database, as part of the main form. The tree edits (move up, move down, delete) each load the
 * XML file named by currentDocName, change the matching /Scripts/Node element, save the file, and
 * only then apply the same change to tvScript, whose top-level node Tags hold the node IDs.
 * checkScript walks every /Scripts/Node and reads its numbered parameters through
 * getParamAttribute. It splits each value into IDs with checkForCorrectID, resolves each ID with
 * checkIDinDB, and writes the rebuilt ID list and names back with setAttribute. The form state
 * shared with other handlers includes isRuningScript, stopCheck, isDBConection, isRegInSCS,
 * runScriptThread and the fbcon connection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml.XPath;
using System.Xml;

using FirebirdSql.Data.FirebirdClient;

namespace VALNOTRA
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Builds a SQL fragment from the current node's InSQL attribute plus one clause per
        /// descendant element that has non-blank SQL, Type and Value attributes; an element missing
        /// any of the three adds nothing. Type is matched case-insensitively but written as given,
        /// so SQL="a.id", Type="IN", Value="1,2" appends " a.id IN (1,2) ".
        /// </summary>
        public string makeNodeSQLString(XPathNodeIterator iter)
        {
            string strRes = "";
            // GetAttribute returns an empty string when InSQL is absent, so the fragment then
            // starts with the first clause.
            strRes = iter.Current.GetAttribute("InSQL", "");

            // Descendants at every depth are visited in document order, and matchSelf is false so
            // the current node's own attributes are not treated as a clause.
            XPathNodeIterator iterCachSelect = iter.Current.SelectDescendants(XPathNodeType.Element, false);
            while (iterCachSelect.MoveNext())
            {
                if (iterCachSelect.Current.GetAttribute("SQL", "").Trim() != "")
                {
                    if (iterCachSelect.Current.GetAttribute("Type", "").Trim() != "")
                    {
                        if (iterCachSelect.Current.GetAttribute("Value", "").Trim() != "")
                        {
                            switch (iterCachSelect.Current.GetAttribute("Type", "").ToLower())
                            {
                                case "in":
                                    strRes += " " + iterCachSelect.Current.GetAttribute("SQL", "") + " " + iterCachSelect.Current.GetAttribute("Type", "") + " (" + iterCachSelect.Current.GetAttribute("Value", "") + ") ";
                                    break;
                                case "like":
                                    // The value is quoted with a trailing percent sign, giving a
                                    // prefix match: Value "ab" becomes 'ab%'.
                                    strRes += " " + iterCachSelect.Current.GetAttribute("SQL", "") + " " + iterCachSelect.Current.GetAttribute("Type", "") + " '" + iterCachSelect.Current.GetAttribute("Value", "") + "%' ";
                                    break;
                                
                                // This type is not written as an operator. It emits " and ( X in
                                // (V)  or Y in (V) )", with X from SQL, Y from SQL2 and the same
                                // Value list used for both columns.
                                case "and(in_or_in)":
                                    strRes += " and ( " + iterCachSelect.Current.GetAttribute("SQL", "") + 
                                        " in ( " + iterCachSelect.Current.GetAttribute("Value", "") + ")" + 
                                            "  or " + iterCachSelect.Current.GetAttribute("SQL2", "") +
                                        " in ( " + iterCachSelect.Current.GetAttribute("Value", "") + ") )";
                                    break;
                               
                                default:
                                    // The Type text is used as the operator and Value is written
                                    // unquoted with no trailing space, e.g. SQL "a.x", Type "=",
                                    // Value "5" gives " a.x = 5"; the next clause starts with its
                                    // own space.
                                    strRes += " " + iterCachSelect.Current.GetAttribute("SQL", "") + " " + iterCachSelect.Current.GetAttribute("Type", "") + " " + iterCachSelect.Current.GetAttribute("Value", "");
                                    break;
                            }
                        }
                    }
                }
            }

            return strRes;
        }

        void button2_Click_1(object sender, EventArgs e)
        {
            // Only shows a message while a script runs and does nothing otherwise.
            if (isRuningScript) MessageBox.Show("Working!!!");
        }

        void paramsToolStripMenuItem_Click(object sender, EventArgs e)
        {

            Param fParam = new Param();
            fParam.ShowDialog(); 
        }
        

        void nAbout_Click(object sender, EventArgs e)
        {
            About fAbout = new About();
            fAbout.ShowDialog();            
        }

        void tPingSocket_Tick(object sender, EventArgs e)
        {
            // The timer keeps ticking, but a ping is sent only while the form is registered with
            // SCS.
            if (isRegInSCS)
            {
                SendPingSCS();
            }
        }
        
       
        void testToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Moves the selected top-level script node one place up, in the XML file first and then in
        /// the tree. When a child (parameter) node is selected, the selection first moves to its
        /// parent, so the parent is what gets moved.
        /// </summary>
        public void treeNodeUp()
        {
            if (currentDocName == "") return;
            if (tvScript.Nodes.Count == 0) return;
            if (tvScript.SelectedNode == null) return;

            if (tvScript.SelectedNode.Level > 0)
            {
                tvScript.SelectedNode = tvScript.SelectedNode.Parent;
            }
            // After the selection moves to the parent, index 0 means there is nothing above the
            // node, and both the file and the tree stay unchanged.
            if (tvScript.SelectedNode.Index == 0) return;

            int prevPos;
            TreeNode curNode;
            int realID;

            XmlDocument xdoc = new XmlDocument();

             try
            {
                prevPos = tvScript.SelectedNode.Index;
                // Tag must convert to an integer. A conversion, load or save failure lands in the
                // catch, which logs ErrorMoveNode and leaves the tree as it was.
                realID = Convert.ToInt32(tvScript.SelectedNode.Tag);
                curNode = tvScript.SelectedNode;

                // The file is reloaded from disk on every move, so the file on disk, not the tree,
                // decides the element order.
                xdoc.Load(currentDocName);

                XmlNode curNodeXML;
                // Matches only Node elements that are direct children of the root Scripts element.
                // If no element has this ID, nothing changes.
                XmlNode curNodeXML2 = xdoc.SelectSingleNode("Scripts/Node [@ID='" + realID.ToString() + "']");
                if (curNodeXML2 != null)
                {
                    // If the element has no previous sibling in the file, the method returns
                    // silently even though the tree node was not at index 0.
                    curNodeXML = curNodeXML2.PreviousSibling;
                    if (curNodeXML != null)
                    {
                        XmlNode xNodeParent = curNodeXML2.ParentNode;
                        if (xNodeParent != null)
                        {
                            xNodeParent.RemoveChild(curNodeXML2);
                            // Removing the element and reinserting it before its former previous
                            // sibling swaps the two elements.
                            xNodeParent.InsertBefore(curNodeXML2, curNodeXML);

                            // The save happens before the tree is touched, so a failed save leaves
                            // the tree matching the unchanged file.
                            xdoc.Save(currentDocName);

                            tvScript.SelectedNode.Remove();
                            // The same TreeNode object is reinserted, so its Tag and child
                            // parameter nodes move with it. For example, a node at index 3 goes to
                            // index 2, which assumes the tree order matches the element order in
                            // the file.
                            tvScript.Nodes.Insert(prevPos - 1, curNode);
                            tvScript.SelectedNode = curNode;
                        }
                    }
                }

            }
            catch
            {
                ToLog(Properties.Resources.ErrorMoveNode, "E");
            }
        }

        /// <summary>
        /// Moves the selected top-level script node one place down; this mirrors treeNodeUp,
        /// including the jump from a selected child to its parent.
        /// </summary>
        public void treeNodeDown()
        {
            if (currentDocName == "") return;
            if (tvScript.Nodes.Count == 0) return;
            if (tvScript.SelectedNode == null) return;

            if (tvScript.SelectedNode.Level > 0)
            {
                tvScript.SelectedNode = tvScript.SelectedNode.Parent;
            }
            // The last top-level node cannot move down, so the method returns before loading the
            // file.
            if (tvScript.SelectedNode.Index == tvScript.Nodes.Count - 1) return;

            int prevPos;
            TreeNode curNode;
            int realID;

            XmlDocument xdoc = new XmlDocument();

            try
            {
                prevPos = tvScript.SelectedNode.Index;
                realID = Convert.ToInt32(tvScript.SelectedNode.Tag);
                curNode = tvScript.SelectedNode;

                xdoc.Load(currentDocName);

                XmlNode curNodeXML;
                XmlNode curNodeXML2 = xdoc.SelectSingleNode("Scripts/Node [@ID='" + realID.ToString() + "']");
                if (curNodeXML2 != null)
                {
                    curNodeXML = curNodeXML2.NextSibling;
                    if (curNodeXML != null)
                    {
                        XmlNode xNodeParent = curNodeXML2.ParentNode;
                        if (xNodeParent != null)
                        {
                            xNodeParent.RemoveChild(curNodeXML2);
                            // Inserting after the former next sibling swaps the two elements in
                            // the file.
                            xNodeParent.InsertAfter(curNodeXML2, curNodeXML);

                            xdoc.Save(currentDocName);

                            tvScript.SelectedNode.Remove();
                            // Once the node is removed, the nodes below it shift up one place.
                            // Inserting at prevPos + 1 therefore places it right after its former
                            // neighbour: a node at index 2 of 5 ends up at index 3.
                            tvScript.Nodes.Insert(prevPos + 1, curNode);
                            tvScript.SelectedNode = curNode;
                        }
                    }
                }

            }
            catch
            {
                ToLog(Properties.Resources.ErrorMoveNode, "E");
            }
        }

        void toolStripButton1_Click(object sender, EventArgs e)
        {
            treeNodeUp();
            
        }

        void toolStripButton2_Click(object sender, EventArgs e)
        {
            
            treeNodeDown();
        }

        /// <summary>
        /// Deletes the selected top-level script node, with its parameters, from the XML file and
        /// the tree after the user confirms. Unlike the move methods, it does nothing when a child
        /// node is selected.
        /// </summary>
        public void treeNodeDelete()
        {
            if (currentDocName == "") return;
            if (tvScript.Nodes.Count == 0) return;
            if (tvScript.SelectedNode == null) return;
            if (tvScript.SelectedNode.Level > 0) return;

            if (MessageBox.Show(Properties.Resources.QuestionDeleteRecord, "Info", System.Windows.Forms.MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
            {
                return;
            }

            int prevPos;
            TreeNode curNode;
            int realID;

            XmlDocument xdoc = new XmlDocument();

            try
            {
                prevPos = tvScript.SelectedNode.Index;
                realID = Convert.ToInt32(tvScript.SelectedNode.Tag);
                curNode = tvScript.SelectedNode;

                xdoc.Load(currentDocName);

                XmlNode curNodeXML2 = xdoc.SelectSingleNode("Scripts/Node [@ID='" + realID.ToString() + "']");
                if (curNodeXML2 != null)
                {
                    XmlNode xNodeParent = curNodeXML2.ParentNode;
                    if (xNodeParent != null)
                    {
                        xNodeParent.RemoveChild(curNodeXML2);

                        xdoc.Save(currentDocName);

                        tvScript.SelectedNode.Remove();
                        // Selects the node that was just above the deleted one. When the first
                        // node was deleted, or fewer than two nodes remain, the selection is left
                        // to the TreeView.
                        if (tvScript.Nodes.Count > 1 && prevPos > 0)
                        {
                            tvScript.SelectedNode = tvScript.Nodes[prevPos - 1];
                        }
                    }
                }
            }
            catch
            {
                // Any failure, including one during deletion, is logged with the ErrorMoveNode
                // resource text.
                ToLog(Properties.Resources.ErrorMoveNode, "E");
            }
        }

        void toolStripButtonDelete_Click(object sender, EventArgs e)
        {
            treeNodeDelete();
        }

        void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            treeNodeDelete();
        }

        void moveUpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            treeNodeUp();
        }

        void moveDownToolStripMenuItem_Click(object sender, EventArgs e)
        {
            treeNodeDown();
        }

        void resetStatusToolStripMenuItem_Click(object sender, EventArgs e)
        {

            // Only the two counters are zeroed; nothing else is refreshed here.
            globalErrorsCount = 0;
            globalWarningsCount = 0;
        }
        
        void tvScript_DoubleClick(object sender, EventArgs e)
        {
            // Double-clicks are ignored while a script runs, and only child (parameter) nodes open
            // an editor.
            if (isRuningScript) return;
            if (tvScript.SelectedNode == null) return;
            if (tvScript.SelectedNode.Level > 0)
            {
                bbSelectClick();
            }
        }

        /// <summary>
        /// Opens an editor dialog chosen by the parameter's RefType attribute. On confirmation it
        /// writes Value and CaptionValue through setAttribute, using the node's Tag as the ID, and
        /// relabels the tree node as "Name: caption". A cancelled dialog changes nothing.
        /// </summary>
        void bbSelectClick()
        {
            if (tvScript.SelectedNode == null) return;
            if (tvScript.SelectedNode.Level == 0) return;

            string strParamID;
            string strParamValue;
            string strParamValueCaption;
            string strParamValueType;

            strParamID = getAttribute(Convert.ToInt32(tvScript.SelectedNode.Tag), "Name");

            string retValue = "";
            string retValueCaption = "";

            strParamValue = getAttribute(Convert.ToInt32(tvScript.SelectedNode.Tag), "Value");
            strParamValueCaption = getAttribute(Convert.ToInt32(tvScript.SelectedNode.Tag), "CaptionValue");
            // RefType is upper-cased and trimmed, so the type matching below does not depend on
            // case or surrounding spaces.
            strParamValueType = getAttribute(Convert.ToInt32(tvScript.SelectedNode.Tag), "RefType").ToUpper().Trim();


            if (strParamValueType == "INTEGER")
            {
                selInt fSelInt = new selInt();
                if (fSelInt.EditFormShow(strParamValue, ref retValue, lPropertiesCaption.Text))
                {

                    // For plain integers and strings the entered text serves as both the stored
                    // value and the caption.
                    tbPropertiesValue.Text = retValue;

                    setAttribute(Convert.ToInt32(tvScript.SelectedNode.Tag), "Value", retValue);
                    setAttribute(Convert.ToInt32(tvScript.SelectedNode.Tag), "CaptionValue", retValue);
                    tvScript.SelectedNode.Text = strParamID + ": " + retValue;
                }
            }
            else if (strParamValueType == "STRING")
            {
                SelString fSelString = new SelString();

                if (fSelString.EditFormShow(strParamValue, ref retValue, 14, lPropertiesCaption.Text))
                {
                    tbPropertiesValue.Text = retValue;

                    setAttribute(Convert.ToInt32(tvScript.SelectedNode.Tag), "Value", retValue);
                    setAttribute(Convert.ToInt32(tvScript.SelectedNode.Tag), "CaptionValue", retValue);
                    tvScript.SelectedNode.Text = strParamID + ": " + retValue;
                }
            }
            else if (strParamValueType == "ON_OFF" || 
                strParamValueType == "NOAUTO_AUTO" || 
                strParamValueType == "OFF_ON_ON2" || 
                strParamValueType == "CANCEL_ON_OFF" ||
                strParamValueType == "GUARD_NOGUARD" || 
                strParamValueType == "OFFCTRL_ONCTRL_INITCTRL" ||
                strParamValueType == "OFF_ON_UNBLOCK")
            {
                // These RefTypes all use the check-list dialog with its last argument false.
                // retValue is stored as Value, while the readable text idsOut becomes the caption
                // and the label.
                selCheck fSelCheck = new selCheck();
                string idsOut = "";

                if (fSelCheck.EditFormShow(strParamValue, ref retValue, ref idsOut, strParamValueType, lPropertiesCaption.Text, false))
                {
                    tbPropertiesValue.Text = idsOut;

                    setAttribute(Convert.ToInt32(tvScript.SelectedNode.Tag), "Value", retValue);
                    setAttribute(Convert.ToInt32(tvScript.SelectedNode.Tag), "CaptionValue", idsOut);
                    tvScript.SelectedNode.Text = strParamID + ": " + idsOut;
                }
            }
            else if (strParamValueType == "DAYS_OF_WEEK")
            {
                selCheck fSelCheck = new selCheck();
                string idsOut = "";

                // DAYS_OF_WEEK uses the same check-list dialog as the group above but passes true
                // as the last argument.
                if (fSelCheck.EditFormShow(strParamValue, ref retValue, ref idsOut, strParamValueType, lPropertiesCaption.Text, true))
                {
                    tbPropertiesValue.Text = idsOut;

                    setAttribute(Convert.ToInt32(tvScript.SelectedNode.Tag), "Value", retValue);
                    setAttribute(Convert.ToInt32(tvScript.SelectedNode.Tag), "CaptionValue", idsOut);
                    tvScript.SelectedNode.Text = strParamID + ": " + idsOut;

                }
            }
            else if (strParamValueType == "TIME")
            {
                selDateTime fSDT = new selDateTime();
                string idsOut = "";

                if (fSDT.EditFormShow(strParamValue, ref retValue, ref idsOut, strParamValueType, lPropertiesCaption.Text))
                {
                    tbPropertiesValue.Text = idsOut;

                    setAttribute(Convert.ToInt32(tvScript.SelectedNode.Tag), "Value", retValue);
                    setAttribute(Convert.ToInt32(tvScript.SelectedNode.Tag), "CaptionValue", idsOut);

                    // The parent is the script node that owns this TIME parameter; it exists
                    // because the method returned early for top-level nodes.
                    int idParentNode = Convert.ToInt32(tvScript.SelectedNode.Parent.Tag);
                    string sParName = "LastRunValue"; 
                    DateTime dVal = DateTime.Now;
                    dVal = dVal.AddDays(-1);
                    // After a TIME change, the parent's LastRunValue is set to the current local
                    // time minus one day, formatted by DateTime.ToString with the current culture.
                    setAttribute(idParentNode, sParName, dVal.ToString());

                    tvScript.SelectedNode.Text = strParamID + ": " + idsOut;
                }
            }
            else
            {
                // Every RefType not matched above falls through to the reference dialog, which
                // receives both the old value and the old caption.
                selRef fSelRef = new selRef();
                
                if (fSelRef.EditFormShow(strParamValue, strParamValueCaption, ref retValue, ref retValueCaption, strParamValueType, lPropertiesCaption.Text))
                {
                    // Only the displayed caption is shortened by strSubstring; the CaptionValue
                    // attribute stores the full text.
                    tbPropertiesValue.Text = strSubstring(retValueCaption);

                    setAttribute(Convert.ToInt32(tvScript.SelectedNode.Tag), "Value", retValue);
                    setAttribute(Convert.ToInt32(tvScript.SelectedNode.Tag), "CaptionValue", retValueCaption);
                    
                    // The whole "Name: caption" label is passed through strSubstring, so a caption
                    // over 1000 characters ends with " .....".
                    tvScript.SelectedNode.Text = strSubstring(strParamID + ": " + retValueCaption);
                }
                

            }
        }

        void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }
        void nRefreshScriptFile_Click(object sender, EventArgs e)
        {
            refreshScriptFile();
            showPropertyValue();
            
        }

        /// <summary>
        /// Runs at most once per enable, because the timer switches itself off first. It reads the
        /// ScriptAutoRun path from the registry and, if the file loads, shows its properties and
        /// presses the start button. An empty path or a failed load does nothing else.
        /// </summary>
        void tAutoLaunchScript_Tick(object sender, EventArgs e)
        {
            string strTmp = "";
            tAutoLaunchScript.Enabled = false;
            strTmp = Global.ReadFromReg("ScriptAutoRun", "", "");
            strTmp = strTmp.Trim();
            if (strTmp != "")
            {
                if (loadScriptFile(strTmp))
                {
                    showPropertyValue();
                    tsbStartRunScript.PerformClick();
                }
            }
        }

        /// <summary>
        /// Задать текущей распорядительной программе признак запуска
        /// </summary>
        /// <param name="_code">Код  режима автоматического запуска (DEFAULT_RUN)</param>
        /// <returns>успех/не успех</returns>
        public bool setNodeSubtype3RunFl(byte _code)
        {
            // Checks top-level nodes in document order, and the first EVENT node with NodeSubType
            // 3 whose parameter "1" Value equals _code decides the result. If that node's
            // LastRunValue is empty, it is set to "1" and the method returns true; otherwise it
            // returns false. Matching nodes after the first are never examined.
            try
            {
                int intNodeId = 0;
                string strNodeId = "";
                string strNodeType = "";
                int intNodeSubtype = 0;

                // XPathDocument is a read-only snapshot of the file, so the change goes through
                // setAttribute, and the navigator keeps seeing the file as loaded.
                XPathDocument xdoc = new XPathDocument(currentDocName);
                XPathNavigator xNav = xdoc.CreateNavigator();

                XPathNodeIterator iter = xNav.Select("/Scripts/Node");
                while (iter.MoveNext())
                {

                    // A missing or non-numeric ID or NodeSubType makes Convert.ToInt32 throw. The
                    // catch then logs the error and the method returns false for the whole scan.
                    intNodeId = Convert.ToInt32(iter.Current.GetAttribute("ID", ""));
                    strNodeId = iter.Current.GetAttribute("ID", "");
                    strNodeType = iter.Current.GetAttribute("NodeType", "").Trim().ToUpper();
                    intNodeSubtype = Convert.ToInt32(iter.Current.GetAttribute("NodeSubType", ""));
                    if (strNodeType == "EVENT")
                    {
                        if (intNodeSubtype == 3)
                        {
                         
                            // _code is compared as its decimal text, so code 2 matches a Value of
                            // exactly "2".
                            if(getParamAttribute(strNodeId, "1", "Value") == _code.ToString())
                            {
                                if (iter.Current.GetAttribute("LastRunValue", "") == "")
                                {
                                    setAttribute(intNodeId, "LastRunValue", "1");
                                    return true;
                                }
                                else
                                {
                                    return false;
                                }
                            }
                            
                        }
                    }

                }
                return false;
            }
            catch (Exception e1)
            {
                ToLog(Properties.Resources.setNodeSubtype3RunFl + ": " + e1.Message,"e");
                return false;
            }
        }

        void nHomePageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Opens a web page with the system's default handler; any failure to start it is
                // ignored.
                Process.Start("http://vendor.example/production/complex.html");
            }
            catch
            {
                
            }
        }

        void nSupportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Same as the home page item: starts the default handler for a web page and
                // ignores any failure.
                Process.Start("http://vendorsoft.example/forum/");
            }
            catch
            {

            }
        }

        void test2ToolStripMenuItem_Click(object sender, EventArgs e)
        {
         

            // Logs the RefType attribute of one fixed node ID.
            string strTmp = getAttribute(705, "RefType");

            ToLog(strTmp, "");
        }

        void testToolStripMenuItem1_Click(object sender, EventArgs e)
        {
                        
            checkScript();

        }

        #region CHECK SCRIPT
        /// <summary>
        /// Checks that a database connection exists, a script is loaded, the tree has nodes and no
        /// script is running, showing a message and stopping at the first check that fails. It then
        /// asks whether to proceed, and whether the user wants to be offered a stop after each
        /// unresolved ID.
        /// </summary>
        public void checkScript()
        { 
            if (!isDBConection)
            {
                MessageBox.Show(Properties.Resources.DBConnectError, "Info", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else if (MainForm.currentDocName == "")
            {

                MessageBox.Show(Properties.Resources.ScriptMustBeLoaded, "Info", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else if (tvScript.Nodes.Count == 0)
            {

                MessageBox.Show(Properties.Resources.MustBeNodes, "Info", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else if (isRuningScript)
            {
                MessageBox.Show(Properties.Resources.ScriptThreadStarted, "Info", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                if (MessageBox.Show(Properties.Resources.CheckBeginQ, "Info", System.Windows.Forms.MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
                {
                    return;
                }

                bool stopOffer = false;
                if (MessageBox.Show(Properties.Resources.OfferStopCheckQ, "Info", System.Windows.Forms.MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                {
                    stopOffer = true;
                }

                // Records whether any parameter was rewritten, so that the finally block reloads
                // the tree only when the file changed.
                bool boolChangeIDs = false;

                try
                {
                    // stopCheck is cleared so a stop pressed during an earlier check cannot end
                    // this one at once. runScriptControls(2) switches the controls for checking,
                    // and finally restores them with 0.
                    stopCheck = false;
                    runScriptControls(2);

                    string strNodeId = "";

                    // The navigator reads the file once at the start, so attribute writes made
                    // during the pass are not seen by this loop.
                    XPathDocument xdoc = new XPathDocument(currentDocName);
                    XPathNavigator xNav = xdoc.CreateNavigator();

                    XPathNodeIterator iter = xNav.Select("/Scripts/Node");
                    while (iter.MoveNext())
                    {
                        // Selects the matching tree node so the user can follow which script node
                        // is being checked.
                        setCursorToNodeTree(iter.Current.GetAttribute("ID", ""));

                        strNodeId = iter.Current.GetAttribute("ID", "");
                        
                        bool boolHaveParam = true;
                            
                        int intParamPos = 1;
                        // Parameters are read by position starting at 1, and the loop ends at the
                        // first position where getParamAttribute reports no parameter. A gap in
                        // the numbering therefore ends the scan of that node.
                        while (boolHaveParam)
                        {
                            string strParam = getParamAttribute(strNodeId, intParamPos.ToString(), "Value", ref boolHaveParam);


                            if (boolHaveParam)
                            {
                                // The parameter element's own ID is the target of the setAttribute
                                // calls below.
                                int curParameterID = Convert.ToInt32(getParamAttribute(strNodeId, intParamPos.ToString(), "ID"));

                                // Holds up to 255 IDs. If checkForCorrectID finds more, its write
                                // past the end is caught inside it, it returns false, and the
                                // parameter is left unchanged.
                                string[] tmpIDs = new string[255];
                                int tmpIDsPos = 0;

                                if (checkForCorrectID(strParam, ref tmpIDs, ref tmpIDsPos))
                                {
                                    string curID = "";
                                    string newID = "";
                                    string curName = "";
                                    string newName = "";
                                    bool boolChangeID = false;
                                    // Rebuilds the ID list. Results 1 and -1 keep the old ID, and
                                    // 2 puts the replacement in its place. Results 0 and 3 leave
                                    // the ID out but still mark the value as changed. For example,
                                    // "1000000000001,1000000000002", where the second ID returns 2
                                    // with replacement X, becomes "1000000000001,X".
                                    for (int i = 0; i < tmpIDsPos; i++)
                                    {
                                        int checkIDinDBres = checkIDinDB(tmpIDs[i], ref newID, ref newName);
                                        if (checkIDinDBres == 0 || checkIDinDBres == 3)
                                        {
                                            // When the user chose to be offered a stop, an
                                            // unresolved or declined ID prompts for whether to
                                            // continue. Answering No returns at once, and the
                                            // finally block still runs.
                                            if (stopOffer)
                                            {
                                                if (MessageBox.Show(Properties.Resources.ContinueCheckQ, "Info", System.Windows.Forms.MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
                                                {
                                                    return;
                                                }
                                            }
                                            boolChangeID = true;
                                            boolChangeIDs = true;
                                        }
                                        else if (checkIDinDBres == 2)
                                        {
                                            boolChangeID = true;
                                            boolChangeIDs = true;
                                            if (curID != "") curID += ",";
                                            curID += newID;
                                        }
                                        else if (checkIDinDBres == 1 || checkIDinDBres == -1)
                                        {
                                            if (curID != "") curID += ",";
                                            curID += tmpIDs[i];
                                        }
                                    }

                                    // The rewritten Value holds only the IDs collected above, so
                                    // any token that checkForCorrectID did not accept as an ID is
                                    // dropped from it.
                                    if (boolChangeID)
                                    {
                                        // CaptionValue is updated only when the name lookup
                                        // succeeds, while Value is written in either case.
                                        if (getNamesFromID(curID, ref curName))
                                        {
                                            setAttribute(curParameterID, "CaptionValue", curName);
                                        }
                                        setAttribute(curParameterID, "Value", curID);

                                    }

                                }

                                // An empty value yields no IDs, so it only triggers this prompt,
                                // and answering Yes ends the whole check.
                                if (strParam == "")
                                {
                                    if (MessageBox.Show(Properties.Resources.NullValueDetect, "Info", System.Windows.Forms.MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                                    {
                                        return;
                                    }
                                }
                            }

                            intParamPos++;
                            // The check runs on the UI thread. DoEvents lets the stop buttons'
                            // click handlers run, and stopCheck is tested after each parameter and
                            // each node.
                            if (stopCheck) return;
                            System.Windows.Forms.Application.DoEvents();
                        }
                        if (stopCheck) return;
                        System.Windows.Forms.Application.DoEvents();
                    }

                    // The completion message appears only when every node was processed without an
                    // early return or an exception.
                    MessageBox.Show(Properties.Resources.CheckComplete, "Info", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                catch (Exception e1)
                {
                    ToLog("Script check error: " + e1.Message, "e");
                }
                finally
                {
                    // The finally block runs on every exit, including the early returns, so the
                    // controls are always restored and the tree is reloaded whenever any parameter
                    // was rewritten.
                    runScriptControls(0);
                    if (boolChangeIDs)
                    {
                        refreshScriptFile();
                        showPropertyValue();
                    }
                }
            }
        }
        
        

        /// <summary>
        /// Проверить содержимое строки на корректность ID
        /// и заполнить массив с правильными ID
        /// </summary>
        /// <param name="_paramValue">строка для проверки</param>
        /// <param name="_outids">исправленные ID</param>
        /// <param name="_outidsCount">количество правильных ID</param>
        /// <returns>успех/не успех</returns>
        public bool checkForCorrectID(string _paramValue, ref string[] _outids, ref int _outidsCount)
        {
            // Splits the value on commas by hand and keeps a token only if it parses as an
            // unsigned 64-bit number greater than 1,000,000,000,000. For "5,1000000000001,abc",
            // only the second token is kept and the count is 1. Tokens that fail to parse are
            // skipped silently by the inner catch.
            string curID = "";
            _outidsCount = 0;

            try
            {
                for (int i = 0; i < _paramValue.Length; i++)
                {
                    if (_paramValue[i].ToString() == ",")
                    {
                        try
                        {
                            if (Convert.ToUInt64(curID) > 1000000000000)
                            {
                                _outids[_outidsCount] = curID;
                                _outidsCount++;
                            }
                        }
                        catch
                        {

                        }

                        curID = "";
                    }
                    else
                    {
                        curID = curID + _paramValue[i].ToString();
                    }
                }

                // The token after the last comma is handled here. A trailing comma leaves an empty
                // token, which fails to parse and is skipped.
                try
                {
                    if (Convert.ToUInt64(curID) > 1000000000000)
                    {
                        _outids[_outidsCount] = curID;
                        _outidsCount++;
                    }
                }
                catch
                {

                }

                curID = "";

                // The result is true only when at least one ID was accepted, so an empty or
                // ID-free value returns false.
                if (_outidsCount > 0) return true;
                else return false;

            }
            catch(Exception e1)
            {
                ToLog("checkForCorrectID error:" +  e1.Message, "e");
                return false;
            }

        }

        /// <summary>
        /// Позиционирует курсор по TreeView.
        /// по ID ноды
        /// </summary>
        /// <param name="_nodeID">ID ноды для позиционирования</param>
        public void setCursorToNodeTree(string _nodeID)
        {
            // Searches only the top-level nodes by comparing each Tag's text with _nodeID. If
            // several nodes match, the last one stays selected, and if none matches the selection
            // is unchanged.
            for (int i = 0; i < tvScript.Nodes.Count; i++)
            {
              
                if (tvScript.Nodes[i].Tag.ToString() == _nodeID)
                {
                    tvScript.SelectedNode = tvScript.Nodes[i];
                    tvScript.Focus();
                }
            }
        }


        /// <summary>
        /// Проверить правильность ID в БД
        /// </summary>
        /// <param name="_id">ID для проверки</param>
        /// <param name="_newid">новый ID</param>
        /// <param name="_newname">новое имя</param>
        /// <returns>-1 - ошибка,0 - OFF,1 - OK,2 - заменить на новый ,3 - пропустить</returns>
        public int checkIDinDB(string _id, ref string _newid, ref string _newname)
        {
            // Looks the ID up in elog_type, then el_object, then zone, stopping at the first table
            // that has it. A deleted el_object or zone row triggers a search for a live row with
            // the same equipment_code and tcp_code, which the user may accept as a replacement.
            _newid = "";
            _newname = "";

            FbCommand FBCmd = null;
            FbDataReader FBReader = null;
            string old_equipment_code = "";
            string old_el_object_tcp_code = "";
            string old_el_object_name = "";


            try
            {
                // Any matching elog_type row counts as valid straight away; these rows are not
                // checked for a deleted flag.
                FBCmd = new FbCommand(" select elog_type_id from elog_type where elog_type_id = @id", fbcon);
                FBCmd.Parameters.AddWithValue("@id", _id);
                FBReader = FBCmd.ExecuteReader();
                if (FBReader.Read())
                {                                        
                    return 1;
                }
                FBReader.Close();
           

                FBCmd = new FbCommand(" select el_object.el_object_id, " +
                " el_object.equipment_code, " +
                " el_object.el_object_tcp_code, " +
                " el_object.el_object_del_fl, " +
                " el_object.el_object_name " +                
                
               " from el_object"  +
               "  where el_object.el_object_id = @id", fbcon);
                FBCmd.Parameters.AddWithValue("@id", _id);
                FBReader = FBCmd.ExecuteReader();
                if (FBReader.Read())
                {
                    // An el_object row whose delete flag is empty or "0" is valid. Any other flag
                    // value means deleted, and a replacement is sought.
                    if (FBReader.GetString(3) == "" || FBReader.GetString(3) == "0")
                    {
                        return 1;
                    }
                    else
                    {
                        old_equipment_code = FBReader.GetString(1);
                        old_el_object_tcp_code = FBReader.GetString(2);
                        old_el_object_name = FBReader.GetString(4);                                                
                        FBReader.Close();

                        FBCmd = new FbCommand("" +
                    "    select el_object.el_object_id,  " +
                    "         el_object.equipment_code,  " +
                    "         el_object.el_object_tcp_code,  " +
                    "         el_object.el_object_del_fl,  " +
                    "         el_object.el_object_name,  " +
                    "         object_Type.object_type_name " +                    
                    "    from el_object, object_type" +
                    "   where el_object.object_type_id = object_type.object_type_id and " +
                    "         el_object.equipment_code = @equipment_code and  " +
                    "         el_object.el_object_tcp_code = @tcp_code and " +
                    "         el_object.el_object_del_fl is null ", fbcon);
                        FBCmd.Parameters.AddWithValue("@equipment_code", old_equipment_code);
                        FBCmd.Parameters.AddWithValue("@tcp_code", old_el_object_tcp_code);
                        FBReader = FBCmd.ExecuteReader();
                        // Only the first live row with the same equipment and TCP codes is
                        // offered; any further matches are not shown.
                        if (FBReader.Read())
                        {
                            // The candidate's ID and name are set before the question, so they are
                            // also filled when the user declines (result 3); checkScript ignores
                            // them in that case.
                            _newid = FBReader.GetString(0);
                            _newname = FBReader.GetString(4);                            
                            if (MessageBox.Show(Properties.Resources.ElementMissingFindOther + ": \n \n"
                                + FBReader.GetString(0) + " \n "
                                + FBReader.GetString(4) + " \n "
                                + FBReader.GetString(5) + " \n "
                                + FBReader.GetString(1) + " \n "

                                + FBReader.GetString(2) + " \n " +

                                "\n" + Properties.Resources.ReplaceQ, "Info", System.Windows.Forms.MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                            {
                                return 2;
                            }
                            else
                            {
                                return 3;
                            }
                        }
                        else
                        {
                            // A deleted element with no live counterpart is reported with its old
                            // name and codes, and 0 tells checkScript to drop the ID.
                            MessageBox.Show(Properties.Resources.ElementNotFound + ": \n "
                                + old_el_object_name + " \n "
                                + old_equipment_code + " \n "
                                + old_el_object_tcp_code + " \n ", "Info", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return 0;
                        }
                    }
                     
                }
                FBReader.Close();

                FBCmd = new FbCommand(" select zone.zone_id, " +
                    " zone.equipment_code, " +
                    " zone.zone_tcp_code, " +
                    " zone.zone_del_fl, " +
                    " zone.zone_name" +

                   " from zone" +
                       "      where zone.zone_id = @id", fbcon);
                FBCmd.Parameters.AddWithValue("@id", _id);
                FBReader = FBCmd.ExecuteReader();
                if (FBReader.Read())
                {
                    // The zone branch repeats the el_object logic on the zone columns and reuses
                    // the old_el_object_* variables to hold the zone's values.
                    if (FBReader.GetString(3) == "" || FBReader.GetString(3) == "0")
                    {
                        return 1;
                    }
                    else
                    {
                        old_equipment_code = FBReader.GetString(1);
                        old_el_object_tcp_code = FBReader.GetString(2);
                        old_el_object_name = FBReader.GetString(4);
                        FBReader.Close();

                        FBCmd = new FbCommand("" +
                    "    select zone.zone_id,  " +
                    "         zone.equipment_code,  " +
                    "         zone.zone_tcp_code,  " +
                    "         zone.zone_del_fl,  " +
                    "         zone.zone_name,  " +
                    "         object_Type.object_type_name " +
                    "    from zone, object_type" +
                    "   where zone.object_type_id = object_type.object_type_id and " +
                    "         zone.equipment_code = @equipment_code and  " +
                    "         zone.zone_tcp_code = @tcp_code and " +
                    "         zone.zone_del_fl is null ", fbcon);
                        FBCmd.Parameters.AddWithValue("@equipment_code", old_equipment_code);
                        FBCmd.Parameters.AddWithValue("@tcp_code", old_el_object_tcp_code);
                        FBReader = FBCmd.ExecuteReader();
                        if (FBReader.Read())
                        {
                            _newid = FBReader.GetString(0);
                            _newname = FBReader.GetString(4);
                            if (MessageBox.Show(Properties.Resources.ElementMissingFindOther + ": \n \n"
                                + FBReader.GetString(0) + " \n "
                                + FBReader.GetString(4) + " \n "
                                + FBReader.GetString(5) + " \n "
                                + FBReader.GetString(1) + " \n "

                                + FBReader.GetString(2) + " \n " +

                                "\n" + Properties.Resources.ReplaceQ, "Info", System.Windows.Forms.MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                            {
                                return 2;
                            }
                            else
                            {
                                return 3;
                            }
                        }
                        else
                        {
                            MessageBox.Show(Properties.Resources.ElementNotFound + ": \n "
                                + old_el_object_name + " \n "
                                + old_equipment_code + " \n "
                                + old_el_object_tcp_code + " \n ", "Info", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return 0;
                        }
                    }
                    
                }
            }
            catch(Exception e1)
            {
                ToLog("checkIDinDB error: " + e1.Message, "e");
                // A database error returns -1, which checkScript treats like a valid ID, so the ID
                // is kept unchanged.
                return -1; 
            }
            finally
            {
                // Closes and disposes the reader and command last assigned, including on the early
                // returns from inside the try block.
                if (FBReader != null)
                {
                    FBReader.Close();
                    FBReader.Dispose();
                }
                if (FBCmd != null)FBCmd.Dispose();                
            }

            // Reached only when the ID is in none of the three tables. The user is told, and 0
            // makes checkScript drop the ID.
            MessageBox.Show(Properties.Resources.ElementNotFound, "Info", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            return 0;
        }


        /// <summary>
        /// Получить идентификаторы объекта
        /// </summary>
        /// <param name="_ids">Список объектов для поиска 1,2,3</param>
        /// <param name="_names">возрат: Описание объекта</param>        
        /// <returns>успех/не успех</returns>
        public bool getNamesFromID(string _ids, ref string _names)
        {
            // Collects the names for a comma-separated ID list from elog_type, then el_object,
            // then zone, joined with commas. Names follow table order and then the order rows come
            // back, not the input order. Any error clears the result and returns false.
            FbCommand FBCmd = null;
            FbDataReader FBReader = null;             
            _names = "";
            
            try
            {
                FBCmd = new FbCommand("", fbcon);
                // Each query gets a fresh command whose parameters @id0..@idN are added by
                // addIdParameters, so "7,9" produces "in (@id0,@id1)".
                FBCmd.CommandText = " select elog_type_name from elog_type where elog_type_id in (" + addIdParameters(FBCmd, _ids) + ")";
                FBReader = FBCmd.ExecuteReader();
                while (FBReader.Read())
                {
                    if (_names != "") _names = _names + ",";
                    _names = _names + FBReader.GetString(0);
                }
                FBReader.Close();

                FBCmd = new FbCommand("", fbcon);
                FBCmd.CommandText = " select el_object_name from el_object where el_object_id in (" + addIdParameters(FBCmd, _ids) + ")";
                FBReader = FBCmd.ExecuteReader();
                while (FBReader.Read())
                {
                    if (_names != "") _names = _names + ",";
                    _names = _names + FBReader.GetString(0);
                }
                FBReader.Close();

                FBCmd = new FbCommand("", fbcon);
                FBCmd.CommandText = " select zone_name from zone where zone_id in (" + addIdParameters(FBCmd, _ids) + ")";
                FBReader = FBCmd.ExecuteReader();
                while (FBReader.Read())
                {
                    if (_names != "") _names = _names + ",";
                    _names = _names + FBReader.GetString(0);
                }               
            }
            catch(Exception e1)
            {
                ToLog("getNamesFromID error: " + e1.Message, "e");
                _names = "";
                return false;
            }
            finally
            {
                if (FBReader != null)
                {
                    FBReader.Close();
                    FBReader.Dispose();
                }
                if (FBCmd != null)FBCmd.Dispose();                
            }

            return true;
        }

        /// <summary>
        /// Добавляет в команду параметры для списка ID
        /// </summary>
        /// <param name="_cmd">команда</param>
        /// <param name="_ids">Список ID через запятую</param>
        /// <returns>имена параметров через запятую</returns>
        string addIdParameters(FbCommand _cmd, string _ids)
        {
            // Adds one parameter per comma-separated part, trimming each value, and returns the
            // matching placeholder list. An empty string still gives one part, so it yields "@id0"
            // bound to an empty value.
            string paramNames = "";
            string[] idParts = _ids.Split(',');
            for (int i = 0; i < idParts.Length; i++)
            {
                if (paramNames != "") paramNames += ",";
                paramNames += "@id" + i.ToString();
                _cmd.Parameters.AddWithValue("@id" + i.ToString(), idParts[i].Trim());
            }
            return paramNames;
        }

        #endregion

        void toolStripCheck_Click(object sender, EventArgs e)
        {
            checkScript();
        }

        void ChecktoolStripMenuItem_Click(object sender, EventArgs e)
        {
            checkScript();
        }

        void toolStripCheckStop_Click(object sender, EventArgs e)
        {
                        
            // Only sets the flag; checkScript sees it after its next DoEvents call and returns.
            stopCheck = true;
        }

        void checkStopToolStripMenuItem_Click(object sender, EventArgs e)
        {
            
            // Same as the toolbar stop button: sets the flag that checkScript tests.
            stopCheck = true;
        }

        void tvScript_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
        }

        /// <summary>
        /// Укорачивает строку, если необходимо
        /// </summary>
        /// <param name="_str">входная строка</param>
        /// <returns>выходная строка</returns>
        public string strSubstring(string _str)
        {
            // Strings over 1000 characters are cut and marked, so 1500 characters become the first
            // 1000 followed by " .....", 1006 in total. Shorter strings are returned unchanged.
            int maxStrLength = 1000;
            if (_str.Length > maxStrLength)
            {
                return _str.Substring(0,maxStrLength) + " .....";
            }
            else return _str;
        }

        /// <summary>
        /// Runs the selected top-level script node on its own thread. It first requires a loaded
        /// script with nodes and a registration with SCS, and shows a message when any of these is
        /// missing.
        /// </summary>
        void runEventToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (currentDocName == "") {
                MessageBox.Show(Properties.Resources.ScriptMustBeLoaded, "Info", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else if (tvScript.Nodes.Count == 0) {
                MessageBox.Show(Properties.Resources.MustBeNodes, "Info", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }                    
            else if (!isRegInSCS) {
                MessageBox.Show(Properties.Resources.SCSNotConnected, "Info", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                if (tvScript.SelectedNode == null) return;
                // Only a top-level script node can be run. With nothing or a child selected, the
                // method returns before the controls are switched.
                if (tvScript.SelectedNode.Level > 0) return;

                int curTreeNodeID = Convert.ToInt32(tvScript.SelectedNode.Tag);
                
                // The controls are switched and the script is reloaded from the file before the
                // worker thread starts, so the thread works on current data.
                runScriptControls(1);
                refreshScriptFile();
                showPropertyValue();

                // A new thread is created only when runScriptThread is null; otherwise no new
                // thread is started.
                if (runScriptThread == null)
                {
                    // The node ID is read on the UI thread and captured by the lambda, so the
                    // worker does not need to read tvScript.
                    runScriptThread = new Thread(() => { runScriptThreadExecute(this, curTreeNodeID); });
                    runScriptThread.Start();
                }

            }
        }


    }
}
