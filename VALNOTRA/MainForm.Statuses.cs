/*
 * Loads object subtypes and object status types from the Firebird database into in-memory arrays,
 * and answers lookups by scanning those arrays linearly. It also handles the script-tree search
 * box. The loaders need an open connection and must run before the lookups, because the lookups
 * read the arrays they fill. The status checks combine an object's current state flag with a
 * status's flag to decide whether an event has occurred. Searching either jumps to a node by name
 * or cycles through the nodes whose text matches, keeping the matches between clicks.
 */
using System;
using System.Windows.Forms;
using System.Data;
using FirebirdSql.Data.FirebirdClient;
//Иконки для MessageBox
using static System.Windows.Forms.MessageBoxIcon;
#pragma warning disable 67
namespace VALNOTRA
{
    public partial class MainForm : System.Windows.Forms.Form
    {
        bool fillObjectSubType()
        {
            // With no connection, it returns false at once and leaves both the array and
            // ObjectSubTypeRecsFilled untouched.
            if (!isDBConection || fbcon.State != ConnectionState.Open) return false;
            FbCommand Cmd = null;
            FbDataReader reader = null;
            int iCount = 0;
            int i = 0;
            try
            {
                Cmd = new FbCommand(" select object_subtype.object_subtype_id, "
                   + "        object_subtype.object_subtype_name "
                   + "   from object_subtype ", fbcon);
                // The first pass only counts rows so the array can be sized exactly. The same
                // command is then run a second time to read the values.
                reader = Cmd.ExecuteReader();
                while (reader.Read())
                {
                    iCount++;
                }
                reader.Close();
                // Rows go in the order the database returns them, because the query has no ORDER
                // BY.
                ObjectSubTypeRecs = new ObjectSubTypeRec[iCount];
                reader = Cmd.ExecuteReader();
                while (reader.Read())
                {
                    ObjectSubTypeRecs[i].ObjectSubTypeID = reader[0].ToString();
                    ObjectSubTypeRecs[i].ObjectSubTypeName = reader[1].ToString();
                    i++;
                }
                ObjectSubTypeRecsFilled = true;
                return true;
            }
            catch (Exception err)
            {
                // The filled flag is set even on failure, so callers can tell a load was
                // attempted. The array may then be missing or only partly filled.
                ObjectSubTypeRecsFilled = true;
                ToLog("fillObjectSubType error: " + err.Message, "e");
                return false;
            }
            finally
            {
                if (reader != null) reader.Close();
                if (reader != null) reader.Dispose();
                if (Cmd != null) Cmd.Dispose();
            }
        }
        public string getObjectSubTypeName(string _id)
        {
            // This is a linear search by exact string match. The first entry with the id wins, and
            // the result is "" when no entry matches.
            for (int i = 0; i < ObjectSubTypeRecs.Length; i++)
            {
                if (ObjectSubTypeRecs[i].ObjectSubTypeID == _id)
                {
                    return ObjectSubTypeRecs[i].ObjectSubTypeName;
                }
            }
            return "";
        }

        public int getObjRecsTypeNum(string _id)
        {
            // This returns the type number of the first object whose ObjID matches, or 0 when none
            // matches.
            for (int i = 0; i < ObjRecs.Length; i++)
            {
                if (ObjRecs[i].ObjID == _id)
                {
                    return ObjRecs[i].ObjTypeNumCode;
                }
            }
            return 0;
        }
        bool fillStatus()
        {
            if (!isDBConection || fbcon.State != ConnectionState.Open) return false;
            FbCommand Cmd = null;
            FbDataReader reader = null;
            int iCount = 0;
            int i = 0;
            try
            {
                // The inner join keeps only statuses linked to an existing object type. The ORDER
                // BY on the status code fixes the array order, and the lookups below depend on
                // that order.
                Cmd = new FbCommand(" select OBJ_STATUS_TYPE.Obj_Status_Type_Id, "
                        + "        OBJ_STATUS_TYPE.Obj_Status_Type_Nm, "
                        + "        OBJ_STATUS_TYPE.Obj_Status_Type_Code, "
                        + "        OBJECT_TYPE.Object_Type_Numcode, "
                        + "        obj_status_type.obj_status_type_stflag "
                        + "   from OBJ_STATUS_TYPE, OBJECT_TYPE "
                        + "  where OBJ_STATUS_TYPE.OBJECT_TYPE_ID = OBJECT_TYPE.OBJECT_TYPE_ID "
                        + "  order by OBJ_STATUS_TYPE.Obj_Status_Type_Code", fbcon);
                // This is the same count-then-read pattern as fillObjectSubType. The second
                // ExecuteReader reads the rows into the sized array.
                reader = Cmd.ExecuteReader();
                while (reader.Read())
                {
                    iCount++;
                }
                reader.Close();
                StatusRecs = new StatusRec[iCount];
                reader = Cmd.ExecuteReader();
                while (reader.Read())
                {
                    // ID is the record's index in the code-ordered array, not a database key.
                    StatusRecs[i].ID = i;
                    // Each numeric column goes through ToString and Convert.ToInt32. A NULL value
                    // becomes "" and throws a FormatException, which the catch below logs and
                    // returns false for.
                    StatusRecs[i].ObjTypeNumCode = Convert.ToInt32(reader[3].ToString());
                    StatusRecs[i].StatusID = reader[0].ToString();
                    StatusRecs[i].StatusName = reader[1].ToString();
                    StatusRecs[i].StatusTypeNumCode = Convert.ToInt32(reader[2].ToString());
                    StatusRecs[i].StFlag = Convert.ToInt32(reader[4].ToString());
                    i++;
                }
                StatusRecsFilled = true;
                return true;
            }
            catch (Exception err)
            {
                StatusRecsFilled = true;
                ToLog("fillStatus error: " + err.Message, "e");
                return false;
            }
            finally
            {
                if (reader != null) reader.Close();
                if (reader != null) reader.Dispose();
                if (Cmd != null) Cmd.Dispose();
            }
        }
        /// <summary>
        /// выдать признак блокирующего статуса - что статус ЗАДАЧЕН - задача не выполняется
        /// </summary>
        /// <param name="_objectTypeNumCode">номер типа объекта</param>
        /// <returns>код статуса блокирующего задачу</returns>
        public int getStatusDisabled(int _objectTypeNumCode)
        {
            // Because the records are sorted by status code, the first match with StFlag 0 has the
            // lowest such code for that object type. For example, if type 5 has codes 10, 20 and
            // 30 with StFlag 1, 0 and 0, the result is 20. When no such status exists, the result
            // is 1.
            for (int i = 0; i < StatusRecs.Length; i++)
            {
                if (StatusRecs[i].ObjTypeNumCode == _objectTypeNumCode)
                {
                    if (StatusRecs[i].StFlag == 0)
                    {
                        return StatusRecs[i].StatusTypeNumCode;
                    }
                }
            }
            return 1;
        }
        public int getStatusStFlag(int _objStatusTypeCode)
        {
            // This returns the flag of the first record with that status code in code order, or -1
            // when the code is unknown.
            for (int i = 0; i < StatusRecs.Length; i++)
            {
                if (StatusRecs[i].StatusTypeNumCode == _objStatusTypeCode)
                {
                    return StatusRecs[i].StFlag;
                }
            }
            return -1;
        }
        /// <summary>
        /// проверка признака состояния у текущего статуса объекта
        /// </summary>
        /// <param name="_objID">код объекта</param>
        /// <param name="_stFlag">признак состояния для проверки, 
        /// напоиер: 0 - не ок, 1 - Ок, 2 - Готов к приемке</param>
        /// <returns>признак есть="true"/нет="false" </returns>
        public bool checkObjRecElementStFlag(string _objID, string _stFlag)
        {
            // Only the first object with a matching ObjID is checked. Its flag is compared as
            // text, so CurrStFlag 2 matches "2". An unknown object gives false.
            for (int i = 0; i < ObjRecs.Length; i++)
            {
                if (ObjRecs[i].ObjID == _objID)
                {
                    if (ObjRecs[i].CurrStFlag.ToString() == _stFlag)
                    {
                        return true;
                    }
                    return false;
                }
            }
            return false;
        }
        /// <summary>
        /// проверка наступления события
        /// </summary>
        /// <param name="_checkEventEnabled">если событие в задаче - то проверка наступления,
        /// в противоположном случае - событие наступило</param>
        /// <param name="_checkEventObjID">код объекта, по которому идет проверка</param>
        /// <param name="_checkEventStFlag">признак состояния объекта -
        /// по этому признаку определяется наступление события</param>
        /// <returns></returns>
        public bool checkEvent(bool _checkEventEnabled, string _checkEventObjID, string _checkEventStFlag, string _checkEventObjName, string _checkEventStFlagName)
        {
            // An event that is not set up in the task counts as already occurred and returns true
            // without writing a log entry.
            if (_checkEventEnabled)
            {
                // The log entry is written only when the event is found to have occurred. Waiting
                // cases return false silently.
                if (checkObjRecElementStFlag(_checkEventObjID, _checkEventStFlag))
                {
                    ToLog(Properties.Resources.CheckEvent + ": " + _checkEventObjName + " -  " + _checkEventStFlagName, "I");
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else //не определен - объект передачи
            {
                return true;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The designer's components container is disposed only on an explicit Dispose, not
            // during finalization.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void buttonFind_Click(object sender, EventArgs e)
        {
            bool isNodeScript = false;

            // The typed text is trimmed first, so an input of only spaces does nothing.
            string strFind = textBoxFind.Text.Trim();
            if (strFind == "") return;
            // A leading "#" switches to a search by node name, and the "#" is removed before
            // searching. A lone "#" therefore searches for an empty string.
            if (strFind.Substring(0, 1) == "#") //нужно определить - поиск по имени ноды всего дерева скрипта
            {
                isNodeScript = true;
                strFind = strFind.Substring(1, strFind.Length - 1);
            }
            // The tree is checked for emptiness before Nodes[0] is read. Both search modes start
            // only from this first root node.
            if (tvScript.Nodes.Count == 0) return;
            if (isNodeScript) //поиск по ноде всего дерева скрипта
            {
                // Previous search marks are cleared before the name search, and only the single
                // node returned is selected.
                Global.clearSearchNodes(tvScript.Nodes[0]);
                TreeNode nodeFinded = Global.SearchNode2(strFind, tvScript.Nodes[0]);
                if (nodeFinded != null)
                {
                    tvScript.SelectedNode = nodeFinded;
                    tvScript.SelectedNode.Expand();
                    tvScript.Select();
                }
            }
            else //поиск по тексту всего дерева скрипта
            {
                // New text rebuilds the match list. Repeating the same text moves to the next
                // match instead.
                if (findedText != strFind)
                {
                    // The count sizes the array first. The fill then writes into it through
                    // findedPos, which is why findedPos is reset to 0 again afterward.
                    int count = Global.countSearchNodes(strFind, tvScript.Nodes[0]);
                    findedNodes = new TreeNode[count];
                    findedPos = 0;
                    Global.fillSearchNodes(strFind, tvScript.Nodes[0], ref findedNodes, ref findedPos);
                    // The text is remembered even when nothing matches. Repeated clicks with that
                    // text then take the else branch and return at the empty check.
                    findedText = strFind;
                    findedPos = 0;
                    if (findedNodes.Length == 0)
                    {
                        return;
                    }
                    else
                    {
                        tvScript.SelectedNode = findedNodes[findedPos];
                        tvScript.SelectedNode.Expand();
                        tvScript.Select();
                    }
                }
                else
                {
                    if (findedNodes.Length == 0)
                    {
                        return;
                    }
                    // The position wraps around. With 3 matches, successive clicks select 0, 1, 2,
                    // then 0 again.
                    findedPos++;
                    if (findedPos >= findedNodes.Length) findedPos = 0;
                    tvScript.SelectedNode = findedNodes[findedPos];
                    tvScript.SelectedNode.Expand();
                    tvScript.Select();
                }
            }
        }

        private void textBoxFind_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Enter in the search box repeats the Find button, so pressing Enter again with the
            // same text cycles through matches.
            if (e.KeyCode == System.Windows.Forms.Keys.Enter)
            {
                buttonFind.PerformClick();
            }
        }

        private void tvScript_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Enter in the tree also repeats the search. This lets the user keep cycling after
            // focus moves to the selected node.
            if (e.KeyCode == System.Windows.Forms.Keys.Enter)
            {
                buttonFind.PerformClick();
            }
        }

        private void tLogFile_Tick(object sender, EventArgs e)
        {

        }


    }
}
