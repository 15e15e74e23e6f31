/*
 * Shows a modal picker that moves reference records from a checkable tree of available items
 * (tvUnSel) into a list of chosen items (listViewSel), then returns the chosen IDs and names.
 * EditFormShow stores the caller's values and opens the dialog. selRef_Shown cleans the incoming
 * ID list with safeInList and branches on REF_TYPE. Each branch loads the already chosen rows into
 * the list through PrintDBDataReaderSel and fills the tree, either from MainForm.ObjRecs via
 * showElementsTree or from a query via showRef, and sets onlyOneRecord and mustBeSeparators for
 * the later steps. Checked nodes reach the list through procTreeNodeCheckBoxes, and bbOK_Click
 * joins the list into out_IDs and out_NAMEs. selRef_FormClosing remembers the selected tree tag in
 * MainForm.lastSelRefID, and the next Shown uses it to reselect that node.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using System.Xml.Serialization;
using FirebirdSql.Data.FirebirdClient;

namespace VALNOTRA
{
    public partial class selRef : Form
   {
       /// <summary>
       /// Comma-separated IDs of records chosen earlier. selRef_Shown rewrites the value through
       /// safeInList before splicing it into the IN clauses of the preload queries.
       /// </summary>
       public string in_IDs = "";
       public string in_NAMEs = "";
       /// <summary>
       /// Filled only by bbOK_Click, as a ", "-joined list of list-item tags. They keep their
       /// initial "" when the dialog is cancelled on a fresh instance.
       /// </summary>
       public string out_IDs = "";
       public string out_NAMEs = "";
       /// <summary>
       /// Becomes true only in bbOK_Click. EditFormShow returns it, so callers can tell OK from
       /// Cancel or an error close.
       /// </summary>
       public bool must_SAVE = false;

       /// <summary>
       /// Upper-cased by EditFormShow and compared against upper-case literals in selRef_Shown. A
       /// value matching no branch shows UnknownRef and closes the form.
       /// </summary>
       public string REF_TYPE = "";
       public string FORM_CAPTION = "";

       /// <summary>
       /// When true, bbOK_Click wraps every ID in single quotes. Of the branches in selRef_Shown,
       /// only DEVICES sets it.
       /// </summary>
       public bool mustBeSeparators = false;
       /// <summary>
       /// When true, procTreeNodeCheckBoxes adds nothing once the list already holds an item, which
       /// limits the result to one record.
       /// </summary>
       public bool onlyOneRecord = false;

       /// <summary>
       /// Search state shared by the calls of buttonFind_Click. findedNodes holds every match for
       /// findedText, and findedPos is the index of the match currently selected.
       /// </summary>
       TreeNode[] findedNodes = new TreeNode[] { };
       string findedText = "";
       int findedPos = 0;

       /// <summary>
       /// Nodes whose type checkAllowType rejects get this colour, and procTreeNodeCheckBoxes
       /// compares against the same value to refuse them. The colour therefore also works as the
       /// "not selectable" flag.
       /// </summary>
       Color disabledColor = Color.Gray;
      
       public selRef()
       {
           InitializeComponent();
       }

       /// <summary>
       /// ShowDialog blocks until the form closes, and all loading happens in the Shown handler
       /// meanwhile. The out parameters are copied only afterwards. The return value is the
       /// reliable signal, since the outputs are also copied on Cancel.
       /// </summary>
       public bool EditFormShow(string inIDs, string inNames, ref string outIDs, ref string outNames, string RefType, string formCaption)
       {
           this.in_IDs = inIDs;
           this.in_NAMEs = inNames;
           // Upper-casing here lets callers pass the type in any letter case.
           this.REF_TYPE = RefType.ToUpper();
           this.FORM_CAPTION = formCaption;

           this.ShowDialog();

           outIDs = this.out_IDs;
           outNames = this.out_NAMEs;

           return must_SAVE;
       }

       private void bbCancel_Click(object sender, EventArgs e)
       {
           this.Close();
       }

       /// <summary>
       /// Joins the list items, in list order, with ", ". For example, tags 5 and 7 with texts A
       /// and B give out_IDs "5, 7" and out_NAMEs "A, B". With mustBeSeparators set, out_IDs
       /// becomes "'5', '7'". An empty list gives out_IDs "" and the NotSet resource text as the
       /// name.
       /// </summary>
       private void bbOK_Click(object sender, EventArgs e)
       {
            out_IDs = "";
            out_NAMEs = "";

            if (listViewSel.Items.Count > 0)
            {
                for (int i = 0; i < listViewSel.Items.Count; i++)
                {
                    if (mustBeSeparators)
                    {
                        // The separator goes before every item except the first, and it is decided
                        // by whether out_IDs already has text. Both strings get it together, so
                        // IDs and names stay aligned.
                        if (out_IDs != "")
                        {
                            out_IDs += ", ";
                            out_NAMEs += ", ";
                        }
                        out_IDs = out_IDs + "'" + listViewSel.Items[i].Tag.ToString() + "'";
                    }
                    else
                    {
                        if (out_IDs != "")
                        {
                            out_IDs += ", ";
                            out_NAMEs += ", ";
                        }
                        out_IDs += listViewSel.Items[i].Tag.ToString();
                    }

                    // The name is appended in both modes, after the separator that was added
                    // above.
                    out_NAMEs += listViewSel.Items[i].Text;
                }
            }
            else
            {
                out_IDs = "";
                out_NAMEs = Properties.Resources.NotSet;
            }

           // Set even when the list is empty, so pressing OK with nothing chosen still reports a
           // save, with the NotSet name.
           must_SAVE = true;
           this.Close();
       }

       /// <summary>
       /// Turns a comma-separated ID string into a form usable inside an SQL IN (...) list. Each
       /// part is trimmed and empty parts are dropped. Parts that parse as long stay unquoted. Any
       /// other part loses one pair of surrounding quotes, has its inner quotes doubled and is
       /// wrapped in quotes again. Example: "12, 'ab', x'y" becomes "12, 'ab', 'x''y'". Commas
       /// always split, even inside quotes.
       /// </summary>
       private static string safeInList(string _ids)
       {
           // Null or "" is returned unchanged, without building a list.
           if (string.IsNullOrEmpty(_ids))
               return _ids;

           List<string> parts = new List<string>();
           foreach (string part in _ids.Split(','))
           {
               string value = part.Trim();
               if (value == "")
                   continue;

               long number;
               // long.TryParse accepts a leading sign, so "-3" also stays unquoted.
               if (long.TryParse(value, out number))
               {
                   parts.Add(value);
               }
               else
               {
                   // Only one outer pair is stripped, and only when the part has at least two
                   // characters. A lone "'" is not stripped and ends up as "''''".
                   if (value.Length >= 2 && value.StartsWith("'") && value.EndsWith("'"))
                       value = value.Substring(1, value.Length - 2);
                   parts.Add("'" + value.Replace("'", "''") + "'");
               }
           }
           // Input made only of commas and spaces, such as " , ", yields "". The preload queries
           // in selRef_Shown are then skipped.
           return string.Join(", ", parts);
       }
      
       /// <summary>
       /// Runs when the dialog first appears. It restores the saved form and column sizes, then
       /// fills both controls for REF_TYPE. Any exception thrown inside the try shows ErrorOpenRef
       /// with the message and closes the form, so EditFormShow returns false.
       /// </summary>
       private void selRef_Shown(object sender, EventArgs e)
       {
            string sql_txt = "";
            Global.LoadFormSize(this);
            Global.LoadListViewSize(this, listViewSel);

            this.Text = FORM_CAPTION;
            // Must run before any branch below puts in_IDs into an IN clause.
            in_IDs = safeInList(in_IDs);

            try
            {
                // The label shows the raw upper-cased type code.
                label3.Text = REF_TYPE;

                if (REF_TYPE == "EL_OBJECTS_1")
                {
                    // Every branch follows the same order. It first loads the rows for the
                    // preselected IDs into listViewSel, then fills the tree of available items.
                    // The preload is skipped when in_IDs is empty.
                    if (in_IDs != "")
                    {
                        sql_txt += " select el_object.el_object_id, el_object.el_object_name || ' [' || object_type.object_type_name || ']', (select out_device_name from GET_DEVICE_NAME2 (EQUIPMENT_CODE, EL_OBJECT_TCP_CODE))    from el_object, object_type   where el_object.object_type_id = object_type.object_type_id and         el_object.el_object_del_fl is null ";
                        sql_txt += " and el_object.el_object_id in ( " + in_IDs + " ) ";
                        sql_txt += " order by 3, object_type.object_type_name, el_object.el_object_name asc ";
                        // Passing "0" as RID makes PrintDBDataReaderSel select and focus the first
                        // loaded row.
                        PrintDBDataReaderSel(new FbCommand(sql_txt, MainForm.fbcon).ExecuteReader(), "0");
                    }

                    sql_txt = "";

                    sql_txt += " select el_object.el_object_id, el_object.el_object_name || ' [' || object_type.object_type_name || ']', (select out_device_name from GET_DEVICE_NAME2 (EQUIPMENT_CODE, EL_OBJECT_TCP_CODE))    from el_object, object_type   where el_object.object_type_id = object_type.object_type_id and         el_object.el_object_del_fl is null ";
                    sql_txt += " order by 3, object_type.object_type_name, el_object.el_object_name asc ";
             
                    // With _allow false this list is a deny list: nodes of these types are greyed,
                    // and every other type is bold and selectable.
                    byte[] _types = { 3, 12, 31, 1, 2} ;
                    bool _allow = false;

                    // Tag mode 0 tags every tree node with its ObjID, which matches the IDs
                    // returned by the preload query.
                    showElementsTree(tvUnSel, _types, _allow, 0);
                    onlyOneRecord = false;
                    mustBeSeparators = false;
                }
                else if (REF_TYPE == "ELOG_TYPE")
                {
                    if (in_IDs != "")
                    {
                        // Preloaded rows show the name with the numeric code in brackets. The
                        // third column becomes a sub-item in the list.
                        sql_txt += " select elog_type.elog_type_id, elog_type.elog_type_name || ' [' || elog_type.elog_type_numcode || ']', elog_type.elog_type_numcode    from elog_type ";
                        sql_txt += " where elog_type.elog_type_id in ( " + in_IDs + " ) ";
                        sql_txt += " order by elog_type.elog_type_name asc ";
                        PrintDBDataReaderSel(new FbCommand(sql_txt, MainForm.fbcon).ExecuteReader(), "0");
                    }

                    sql_txt = "";


                    sql_txt += " select elog_type.elog_type_id, elog_type.elog_type_name || ' [' || elog_type.elog_type_numcode || ']', elog_type.elog_type_numcode    from elog_type ";
                    sql_txt += " order by elog_type.elog_type_name asc ";
                    // A flat list: showRef adds one root node per row, with column 0 as the tag.
                    // No node is greyed, so every checked row can be added.
                    showRef(sql_txt, tvUnSel);
                    onlyOneRecord = false;
                    mustBeSeparators = false;
                }
                else if (REF_TYPE == "DIRECTION")
                {
                    if(in_IDs != "")
                    {
                        sql_txt += " select zone.zone_id, zone.zone_name|| ' [' || object_type.object_type_name || ']', (select out_device_name from GET_DEVICE_NAME2 (EQUIPMENT_CODE, ZONE_TCP_CODE))    from zone, object_type   where zone.object_type_id = object_type.object_type_id and         zone.zone_del_fl is null ";
                        sql_txt += " and zone.zone_id in ( " + in_IDs + " ) ";
                        sql_txt += " order by 3, object_type.object_type_name, zone.zone_name asc ";
                        PrintDBDataReaderSel(new FbCommand(sql_txt, MainForm.fbcon).ExecuteReader(), "0");
                    }

                    sql_txt = "";

                    sql_txt += " select zone.zone_id, zone.zone_name|| ' [' || object_type.object_type_name || ']', (select out_device_name from GET_DEVICE_NAME2 (EQUIPMENT_CODE, ZONE_TCP_CODE))    from zone, object_type   where zone.object_type_id = object_type.object_type_id and         zone.zone_del_fl is null and         object_type.object_type_numcode = 31 ";
                    sql_txt += " order by 3, object_type.object_type_name, zone.zone_name asc ";

                    byte[] _types = { 31 };
                    // With _allow true this list is an allow list: only these types are bold and
                    // selectable, and all others are greyed.
                    bool _allow = true;

                    showElementsTree(tvUnSel, _types, _allow, 0);
                    // Limits the result to one record, and the IDs stay unquoted.
                    onlyOneRecord = true;
                    mustBeSeparators = false;
                 }
                else if (REF_TYPE == "ZONES_DIRECTIONS_BIRUZA")
                {
                    if(in_IDs != "")
                    {
                        sql_txt += " select zone.zone_id, zone.zone_name|| ' [' || object_type.object_type_name || ']', (select out_device_name from GET_DEVICE_NAME2 (EQUIPMENT_CODE, ZONE_TCP_CODE))    from zone, object_type   where zone.object_type_id = object_type.object_type_id and         zone.zone_del_fl is null ";
                        sql_txt += " and zone.zone_id in ( " + in_IDs + " ) ";
                        sql_txt += " order by 3, object_type.object_type_name, zone.zone_name asc ";
                        PrintDBDataReaderSel(new FbCommand(sql_txt, MainForm.fbcon).ExecuteReader(), "0");
                    }

                    sql_txt = "";

                    sql_txt += " select zone.zone_id, zone.zone_name|| ' [' || object_type.object_type_name || ']', (select out_device_name from GET_DEVICE_NAME2 (EQUIPMENT_CODE, ZONE_TCP_CODE))    from zone, object_type   where zone.object_type_id = object_type.object_type_id and         zone.zone_del_fl is null and         object_type.object_type_numcode in (12, 31) ";
                    sql_txt += " order by 3, object_type.object_type_name, zone.zone_name asc ";


                    byte[] _types = { 12, 31 };
                    bool _allow = true;

                    showElementsTree(tvUnSel, _types, _allow, 0);
                    onlyOneRecord = false;
                    mustBeSeparators = false;
                }

                else if (REF_TYPE == "DEVICES")
                {
                    if(in_IDs != "")
                    {
                        // The IDs are the tree's tags: object IDs or equipment-code prefixes (tag mode 1
                        // below), so each row comes back under the tag it matched.
                        sql_txt += " select iif(cast(el_object.el_object_id as varchar(20)) in ( " + in_IDs + " ), el_object.el_object_id, substring(el_object.equipment_code from 1 for 8)) id, el_object.el_object_name, object_type.object_type_name  from el_object, object_type  where el_object.object_type_id = object_type.object_type_id and       object_type.object_type_isobj = 1 and       el_object.el_object_del_fl is null ";
                        sql_txt += " and (cast(el_object.el_object_id as varchar(20)) in ( " + in_IDs + " ) or substring(el_object.equipment_code from 1 for 8) in ( " + in_IDs + " )) ";
                        sql_txt += " order by object_type.object_type_name, el_object.el_object_name asc ";
                        PrintDBDataReaderSel(new FbCommand(sql_txt, MainForm.fbcon).ExecuteReader(), "0");
                    }

                    sql_txt = "";

                    sql_txt += " select el_object.el_object_id id id, el_object.el_object_name, object_type.object_type_name  from el_object, object_type  where el_object.object_type_id = object_type.object_type_id and       object_type.object_type_isobj = 1 and       el_object.el_object_del_fl is null ";
                    sql_txt += " order by object_type.object_type_name, el_object.el_object_name asc ";
                    

                    // Allow list for the device tree. Other types still appear as greyed structure
                    // around these nodes.
                    byte[] _types = { 5, 8, 9, 10, 33, 34,35, 37, 42, 59, 58 };
                    bool _allow = true;

                    // Tag mode 1 tags most nodes with the first 8 characters of EquipmentCode
                    // instead of ObjID. This is why the preload query above matches either form.
                    showElementsTree(tvUnSel, _types, _allow, 1);
                    onlyOneRecord = false;
                    // The tags here are strings compared against a varchar cast in the preload
                    // query, and the output wraps each one in quotes.
                    mustBeSeparators = true;
                }

                else if (REF_TYPE == "ZONES_DIRECTIONS")
                {
                    if(in_IDs != "")
                    {
                        sql_txt += " select zone.zone_id, zone.zone_name|| ' [' || object_type.object_type_name || ']', (select out_device_name from GET_DEVICE_NAME2 (EQUIPMENT_CODE, ZONE_TCP_CODE))    from zone, object_type   where zone.object_type_id = object_type.object_type_id and         zone.zone_del_fl is null ";
                        sql_txt += " and zone.zone_id in ( " + in_IDs + " ) ";
                        sql_txt += " order by 3, object_type.object_type_name, zone.zone_name asc ";
                        PrintDBDataReaderSel(new FbCommand(sql_txt, MainForm.fbcon).ExecuteReader(), "0");
                    }

                    sql_txt = "";

                    sql_txt += " select zone.zone_id, zone.zone_name|| ' [' || object_type.object_type_name || ']', (select out_device_name from GET_DEVICE_NAME2 (EQUIPMENT_CODE, ZONE_TCP_CODE))    from zone, object_type   where zone.object_type_id = object_type.object_type_id and         zone.zone_del_fl is null ";
                    sql_txt += " order by 3, object_type.object_type_name, zone.zone_name asc ";

                    byte[] _types = { 3, 12, 31 };
                    // Allow list with multiple selection, unlike the single-record zone branches.
                    bool _allow = true;

                    showElementsTree(tvUnSel, _types, _allow, 0);
                    onlyOneRecord = false;
                    mustBeSeparators = false;
                }

                else if (REF_TYPE == "ELOG_TYPE_GR")
                {
                    if (in_IDs != "")
                    {
                        // Group rows keep their numeric code as the list sub-item. The tree below
                        // is the flat showRef list.
                        sql_txt += " select elog_type_gr.elog_type_gr_id, elog_type_gr.elog_type_gr_name, elog_type_gr.elog_type_gr_numcode    from elog_type_gr ";
                        sql_txt += " where elog_type_gr.elog_type_gr_id in ( " + in_IDs + " ) ";
                        sql_txt += " order by elog_type_gr.elog_type_gr_name asc ";
                        PrintDBDataReaderSel(new FbCommand(sql_txt, MainForm.fbcon).ExecuteReader(), "0");
                    }

                    sql_txt = "";


                    sql_txt += " select elog_type_gr.elog_type_gr_id, elog_type_gr.elog_type_gr_name, elog_type_gr.elog_type_gr_numcode    from elog_type_gr ";
                    sql_txt += " order by elog_type_gr.elog_type_gr_name asc ";
                    showRef(sql_txt, tvUnSel);
                    onlyOneRecord = false;
                    mustBeSeparators = false;

                }

                else if (REF_TYPE == "DEV_KSO_BIRUZA")
                {
                    if (in_IDs != "")
                    {
                        // The preload query is not limited by type, so any preselected object ID
                        // appears in the list even when its type is greyed in the tree.
                        sql_txt += " select el_object.el_object_id, el_object.el_object_name, object_type.object_type_name    from el_object, object_type   where el_object.object_type_id = object_type.object_type_id and         el_object.el_object_del_fl is null ";
                        sql_txt += " and el_object.el_object_id in ( " + in_IDs + " ) ";
                        sql_txt += " order by object_type.object_type_name, el_object.el_object_name asc ";
                        PrintDBDataReaderSel(new FbCommand(sql_txt, MainForm.fbcon).ExecuteReader(), "0");
                    }

                    sql_txt = "";

                    sql_txt += " select el_object.el_object_id, el_object.el_object_name, object_type.object_type_name    from el_object, object_type   where el_object.object_type_id = object_type.object_type_id and         el_object.el_object_del_fl is null and         object_type.object_type_numcode in (9, 10) ";
                    sql_txt += " order by object_type.object_type_name, el_object.el_object_name asc ";

                    // The allowed tree types include two that the query text also lists, plus
                    // others. Only the tree is shown to the user.
                    byte[] _types = { 9, 10, 58, 59};
                    bool _allow = true;

                    showElementsTree(tvUnSel, _types, _allow, 0);
                    onlyOneRecord = true;
                    mustBeSeparators = false;
                }

                else if (REF_TYPE == "DEV_VPIU")
                {
                    if (in_IDs != "")
                    {
                        sql_txt += " select el_object.el_object_id, el_object.el_object_name, object_type.object_type_name    from el_object, object_type   where el_object.object_type_id = object_type.object_type_id and         el_object.el_object_del_fl is null ";
                        sql_txt += " and el_object.el_object_id in ( " + in_IDs + " ) ";
                        sql_txt += " order by object_type.object_type_name, el_object.el_object_name asc ";
                        PrintDBDataReaderSel(new FbCommand(sql_txt, MainForm.fbcon).ExecuteReader(), "0");
                    }

                    sql_txt = "";

                    sql_txt += " select el_object.el_object_id, el_object.el_object_name, object_type.object_type_name    from el_object, object_type   where el_object.object_type_id = object_type.object_type_id and         el_object.el_object_del_fl is null and         object_type.object_type_numcode in (33) ";
                    sql_txt += " order by object_type.object_type_name, el_object.el_object_name asc ";

                    byte[] _types = { 33 };
                    bool _allow = true;

                    showElementsTree(tvUnSel, _types, _allow, 0);
                    onlyOneRecord = true;
                    mustBeSeparators = false;
                }
                else if (REF_TYPE == "DEV_BIRUZA")
                {
                    if (in_IDs != "")
                    {
                        sql_txt += " select el_object.el_object_id, el_object.el_object_name, object_type.object_type_name    from el_object, object_type   where el_object.object_type_id = object_type.object_type_id and         el_object.el_object_del_fl is null ";
                        sql_txt += " and el_object.el_object_id in ( " + in_IDs + " ) ";
                        sql_txt += " order by object_type.object_type_name, el_object.el_object_name asc ";
                        PrintDBDataReaderSel(new FbCommand(sql_txt, MainForm.fbcon).ExecuteReader(), "0");
                    }

                    sql_txt = "";

                    sql_txt += " select el_object.el_object_id, el_object.el_object_name, object_type.object_type_name    from el_object, object_type   where el_object.object_type_id = object_type.object_type_id and         el_object.el_object_del_fl is null and         object_type.object_type_numcode in (10) ";
                    sql_txt += " order by object_type.object_type_name, el_object.el_object_name asc ";

                    byte[] _types = { 10, 58};
                    bool _allow = true;

                    showElementsTree(tvUnSel, _types, _allow, 0);
                    onlyOneRecord = true;
                    mustBeSeparators = false;
                }

                else if (REF_TYPE == "RELAY_NETA")
                {
                    if (in_IDs != "")
                    {
                        sql_txt += " select el_object.el_object_id, el_object.el_object_name || ' [' || object_type.object_type_name || ']', (select out_device_name from GET_DEVICE_NAME2 (EQUIPMENT_CODE, EL_OBJECT_TCP_CODE))    from el_object, object_type   where el_object.object_type_id = object_type.object_type_id and         el_object.el_object_del_fl is null ";
                        sql_txt += " and el_object.el_object_id in ( " + in_IDs + " ) ";
                        sql_txt += " order by 3, object_type.object_type_name, el_object.el_object_name asc ";
                        PrintDBDataReaderSel(new FbCommand(sql_txt, MainForm.fbcon).ExecuteReader(), "0");
                    }

                    sql_txt = "";

                    sql_txt += " select el_object.el_object_id, el_object.el_object_name || ' [' || object_type.object_type_name || ']', (select out_device_name from GET_DEVICE_NAME2 (EQUIPMENT_CODE, EL_OBJECT_TCP_CODE))    from el_object, object_type   where el_object.object_type_id = object_type.object_type_id and         el_object.el_object_del_fl is null and         object_type.object_type_numcode in (4) ";
                    sql_txt += " order by 3, object_type.object_type_name, el_object.el_object_name asc ";


                    byte[] _types = { 4 };
                    bool _allow = true;

                    // Single selection from the allow list { 4 }.
                    showElementsTree(tvUnSel, _types, _allow, 0);
                    onlyOneRecord = true;
                    mustBeSeparators = false;
                }

                else if (REF_TYPE == "ZONES_NETA")
                {
                    if (in_IDs != "")
                    {
                        sql_txt += " select zone.zone_id, zone.zone_name|| ' [' || object_type.object_type_name || ']', (select out_device_name from GET_DEVICE_NAME2 (EQUIPMENT_CODE, ZONE_TCP_CODE))    from zone, object_type   where zone.object_type_id = object_type.object_type_id and         zone.zone_del_fl is null ";
                        sql_txt += " and zone.zone_id in ( " + in_IDs + " ) ";
                        sql_txt += " order by 3, object_type.object_type_name, zone.zone_name asc ";
                        PrintDBDataReaderSel(new FbCommand(sql_txt, MainForm.fbcon).ExecuteReader(), "0");
                    }

                    sql_txt = "";

                    sql_txt += " select zone.zone_id, zone.zone_name|| ' [' || object_type.object_type_name || ']', (select out_device_name from GET_DEVICE_NAME2 (EQUIPMENT_CODE, ZONE_TCP_CODE))    from zone, object_type   where zone.object_type_id = object_type.object_type_id and         zone.zone_del_fl is null and         object_type.object_type_numcode in (3) ";
                    sql_txt += " order by 3, object_type.object_type_name, zone.zone_name asc ";                    

                    byte[] _types = { 3 };
                    bool _allow = true;

                    showElementsTree(tvUnSel, _types, _allow, 0);
                    onlyOneRecord = true;
                    mustBeSeparators = false;
                }

                else if (REF_TYPE == "ZONES_777")
                {
                    if (in_IDs != "")
                    {
                        sql_txt += " select zone.zone_id, zone.zone_name|| ' [' || object_type.object_type_name || ']', (select out_device_name from GET_DEVICE_NAME2 (EQUIPMENT_CODE, ZONE_TCP_CODE))    from zone, object_type   where zone.object_type_id = object_type.object_type_id and         zone.zone_del_fl is null ";
                        sql_txt += " and zone.zone_id in ( " + in_IDs + " ) ";
                        sql_txt += " order by 3, object_type.object_type_name, zone.zone_name asc ";
                        PrintDBDataReaderSel(new FbCommand(sql_txt, MainForm.fbcon).ExecuteReader(), "0");
                    }

                    sql_txt = "";

                    sql_txt += " select zone.zone_id, zone.zone_name|| ' [' || object_type.object_type_name || ']', (select out_device_name from GET_DEVICE_NAME2 (EQUIPMENT_CODE, ZONE_TCP_CODE))    from zone, object_type   where zone.object_type_id = object_type.object_type_id and         zone.zone_del_fl is null and         object_type.object_type_numcode in (12) ";
                    sql_txt += " order by 3, object_type.object_type_name, zone.zone_name asc ";

                    byte[] _types = { 12 };
                    bool _allow = true;

                    showElementsTree(tvUnSel, _types, _allow, 0);
                    onlyOneRecord = true;
                    mustBeSeparators = false;
                }

                else if (REF_TYPE == "DEV_KSD_KSO")
                {
                    if (in_IDs != "")
                    {
                        sql_txt += " select el_object.el_object_id, el_object.el_object_name, object_type.object_type_name    from el_object, object_type   where el_object.object_type_id = object_type.object_type_id and         el_object.el_object_del_fl is null ";
                        sql_txt += " and el_object.el_object_id in ( " + in_IDs + " ) ";
                        sql_txt += " order by object_type.object_type_name, el_object.el_object_name asc ";
                        PrintDBDataReaderSel(new FbCommand(sql_txt, MainForm.fbcon).ExecuteReader(), "0");
                    }

                    sql_txt = "";

                    sql_txt += " select el_object.el_object_id, el_object.el_object_name, object_type.object_type_name    from el_object, object_type   where el_object.object_type_id = object_type.object_type_id and         el_object.el_object_del_fl is null and         object_type.object_type_numcode in (8, 9) ";
                    sql_txt += " order by object_type.object_type_name, el_object.el_object_name asc ";

                    byte[] _types = { 8, 9, 59};
                    bool _allow = true;

                    showElementsTree(tvUnSel, _types, _allow, 0);
                    onlyOneRecord = true;
                    mustBeSeparators = false;
                }

                else if (REF_TYPE == "DEV_KSD")
                {
                    if (in_IDs != "")
                    {
                        sql_txt += " select el_object.el_object_id, el_object.el_object_name, object_type.object_type_name    from el_object, object_type   where el_object.object_type_id = object_type.object_type_id and         el_object.el_object_del_fl is null ";
                        sql_txt += " and el_object.el_object_id in ( " + in_IDs + " ) ";
                        sql_txt += " order by object_type.object_type_name, el_object.el_object_name asc ";
                        PrintDBDataReaderSel(new FbCommand(sql_txt, MainForm.fbcon).ExecuteReader(), "0");
                    }

                    sql_txt = "";

                    sql_txt += " select el_object.el_object_id, el_object.el_object_name, object_type.object_type_name    from el_object, object_type   where el_object.object_type_id = object_type.object_type_id and         el_object.el_object_del_fl is null and         object_type.object_type_numcode in (8) ";
                    sql_txt += " order by object_type.object_type_name, el_object.el_object_name asc ";

                    byte[] _types = { 8 };
                    bool _allow = true;

                    showElementsTree(tvUnSel, _types, _allow, 0);
                    onlyOneRecord = true;
                    mustBeSeparators = false;
                }

                else if (REF_TYPE == "RELAY_AB4_SZU")
                {
                    if (in_IDs != "")
                    {
                        sql_txt += " select el_object.el_object_id, el_object.el_object_name || ' [' || object_type.object_type_name || ']', (select out_device_name from GET_DEVICE_NAME2 (EQUIPMENT_CODE, EL_OBJECT_TCP_CODE))    from el_object, object_type   where el_object.object_type_id = object_type.object_type_id and         el_object.el_object_del_fl is null ";
                        sql_txt += " and el_object.el_object_id in ( " + in_IDs + " ) ";
                        sql_txt += " order by 3, object_type.object_type_name, el_object.el_object_name asc ";
                        PrintDBDataReaderSel(new FbCommand(sql_txt, MainForm.fbcon).ExecuteReader(), "0");
                    }
               
                    sql_txt = "";
               
                    sql_txt += " select el_object.el_object_id, el_object.el_object_name || ' [' || object_type.object_type_name || ']', (select out_device_name from GET_DEVICE_NAME2 (EQUIPMENT_CODE, EL_OBJECT_TCP_CODE))    from el_object, object_type   where el_object.object_type_id = object_type.object_type_id and         el_object.el_object_del_fl is null and         object_type.object_type_numcode in (13, 18, 20, 19) ";
                    sql_txt += " order by 3, object_type.object_type_name, el_object.el_object_name asc ";
               
                    byte[] _types = { 13, 18, 20, 19 };
                    bool _allow = true;

                    showElementsTree(tvUnSel, _types, _allow, 0);
                    onlyOneRecord = true;
                    mustBeSeparators = false;
                }
                else if (REF_TYPE == "RELAY_AIU")
                {
                    if (in_IDs != "")
                    {
                        // For this type the device name goes into the brackets of the display
                        // text, and the type name becomes the sub-item.
                        sql_txt += " select el_object.el_object_id, el_object.el_object_name|| ' [' || (select out_device_name from GET_DEVICE_NAME2 (EQUIPMENT_CODE, EL_OBJECT_TCP_CODE)) || ']', object_type.object_type_name    from el_object, object_type   where el_object.object_type_id = object_type.object_type_id and         el_object.el_object_del_fl is null ";
                        sql_txt += " and el_object.el_object_id in ( " + in_IDs + " ) ";
                        sql_txt += " order by object_type.object_type_name, el_object.el_object_name asc ";
                        PrintDBDataReaderSel(new FbCommand(sql_txt, MainForm.fbcon).ExecuteReader(), "0");
                    }

                    sql_txt = "";

                    sql_txt += " select el_object.el_object_id, el_object.el_object_name|| ' [' || (select out_device_name from GET_DEVICE_NAME2 (EQUIPMENT_CODE, EL_OBJECT_TCP_CODE)) || ']', object_type.object_type_name    from el_object, object_type, object_subtype   where el_object.object_type_id = object_type.object_type_id and         el_object.object_subtype_id = object_subtype.object_subtype_id and         el_object.el_object_del_fl is null and         object_type.object_type_numcode in (20) and         object_subtype.object_subtype_numcode = 2 ";
                    sql_txt += " order by object_type.object_type_name, el_object.el_object_name asc ";

                    byte[] _types = { 20 };
                    bool _allow = true;

                    // Only type 20 nodes are selectable. showElementsTree places type 20 records
                    // under different parents according to their subtype.
                    showElementsTree(tvUnSel, _types, _allow, 0);
                    onlyOneRecord = true;
                    mustBeSeparators = false;
                }

                else if (REF_TYPE == "ALL_ELEMENTS")
                {
                    if (in_IDs != "")
                    {
                        // The preload combines object rows and zone rows for the same ID list.
                        // Rows are ordered by type name, then by display text.
                        sql_txt += " select el_object.el_object_id, el_object.el_object_name|| ' [' || object_type.object_type_name || ']', object_type.object_type_name    from el_object, object_type   where el_object.object_type_id = object_type.object_type_id and         el_object.el_object_del_fl is null ";
                        sql_txt += " and el_object.el_object_id in ( " + in_IDs + " ) ";

                        sql_txt += " union all  ";

                        sql_txt += " select zone.zone_id, zone.zone_name|| ' [' || object_type.object_type_name || ']', object_type.object_type_name    from zone, object_type   where zone.object_type_id = object_type.object_type_id and         zone.zone_del_fl is null ";
                        sql_txt += " and zone.zone_id in ( " + in_IDs + " ) ";
                        sql_txt += " order by 3, 2 asc ";

                        PrintDBDataReaderSel(new FbCommand(sql_txt, MainForm.fbcon).ExecuteReader(), "0");
                    }

                    // Deny list: types 1 and 2 are greyed, and every other node in the tree can be
                    // picked.
                    byte[] _types = { 1, 2 };
                    bool _allow = false;

                    showElementsTree(tvUnSel, _types, _allow, 0);
                    onlyOneRecord = true;
                    mustBeSeparators = false;
                }
                else if (REF_TYPE == "OBJ_STATUS_TYPE")
                {
                    if (in_IDs != "")
                    {
                        // One row per distinct status flag. The shown name is the smallest
                        // obj_status_type_nm among rows with that flag and a code above 50. The
                        // flag itself becomes the tag.
                        sql_txt += " select distinct(obj_status_type.obj_status_type_stflag), " ;
                        sql_txt += "        (select min(ost.obj_status_type_nm) from obj_status_type ost " ;
			            sql_txt += "          where ost.obj_status_type_stflag = obj_status_type.obj_status_type_stflag and " ;
			            sql_txt += "          ost.obj_status_type_code > 50) as name ";
                        sql_txt += "   from obj_status_type obj_status_type ";
                        sql_txt += " where obj_status_type.obj_status_type_stflag in ( " + in_IDs + " ) ";
                        sql_txt += " order by 1 asc ";
                        PrintDBDataReaderSel(new FbCommand(sql_txt, MainForm.fbcon).ExecuteReader(), "0");
                    }

                    sql_txt = "";

                    sql_txt += " select distinct(obj_status_type.obj_status_type_stflag), ";
                    sql_txt += "        (select min(ost.obj_status_type_nm) from obj_status_type ost ";
                    sql_txt += "          where ost.obj_status_type_stflag = obj_status_type.obj_status_type_stflag and ";
                    sql_txt += "          ost.obj_status_type_code > 50) as name ";
                    sql_txt += "   from obj_status_type obj_status_type ";
                    sql_txt += " order by 1 asc ";

                    // The tree is the flat list of all status flags in ascending order.
                    showRef(sql_txt, tvUnSel);
                    onlyOneRecord = true;
                    mustBeSeparators = false;

                }
                else
                {
                    // Unknown types leave both controls empty before the form closes.
                    MessageBox.Show(Properties.Resources.UnknownRef, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    this.Close();
                }

                // Restores the selection from the previous opening. Global.SearchNode2 is given
                // the tag saved by selRef_FormClosing and the first root node. When it returns a
                // node, that node is selected, expanded and focused.
                if (tvUnSel.Nodes.Count > 0)
                {
                    TreeNode selNode = Global.SearchNode2(MainForm.lastSelRefID, tvUnSel.Nodes[0]);
                    if (selNode != null)
                    {
                        tvUnSel.SelectedNode = selNode;
                        tvUnSel.SelectedNode.Expand();
                        tvUnSel.Select();
                    }
                }
            }
            catch (System.Exception exMessage)
            {
                MessageBox.Show(Properties.Resources.ErrorOpenRef + ": \n" + exMessage.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Close();
            }
        }

        /// <summary>
        /// Adds one list item per row: column 0 becomes the Tag as a string, column 1 the Text, and
        /// every further column a sub-item. A row whose tag equals RID is selected. When RID is "0"
        /// or "", the first item is selected as well. The reader is closed after the last row.
        /// </summary>
        public void PrintDBDataReaderSel(FbDataReader reader, string RID)
        {
            while (reader.Read())
            {
                ListViewItem item = new ListViewItem();

                listViewSel.Items.Add(item);

                // Tags are stored as strings, so checkExists and bbOK_Click compare them as text.
                item.Tag = reader[0].ToString();
                item.Text = reader[1].ToString();

                for (int i = 2; i < reader.FieldCount; i++)
                {
                    item.SubItems.Add(reader[i].ToString());
                }

                if (item.Tag.ToString() ==  RID)
                {
                    item.Selected = true;
                    item.Focused = true;
                }
            }

            if (listViewSel.Items.Count > 0 &&(RID == "0" || RID == ""))
            {
                listViewSel.Items[0].Selected = true;
                listViewSel.Items[0].Focused = true;
            }

            reader.Close();
        }

        /// <summary>
        /// Walks every root node of the tree. procTreeNodeCheckBoxes handles all levels below each
        /// one.
        /// </summary>
        private void bbSel_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < tvUnSel.Nodes.Count; i++)
            {
                procTreeNodeCheckBoxes(tvUnSel.Nodes[i], listViewSel);
            }
        }

        /// <summary>
        /// Moves checked nodes from _node's subtree into _lview. It first handles _node itself,
        /// then each direct child, and recurses into children that have children. A child cleared
        /// in the loop is already unchecked when the recursion sees it as _node, so it is never
        /// added twice.
        /// </summary>
        private void procTreeNodeCheckBoxes(TreeNode _node, ListView _lview)
        {
            if (_node.Checked == true)
            {
                // With onlyOneRecord and a non-empty list the whole walk stops at once, and the
                // remaining checks stay set. Example: two nodes checked on a single-record form.
                // The first is added and unchecked, and the second stays checked.
                if (onlyOneRecord && _lview.Items.Count > 0)
                    return;

                // Duplicates are matched by tag text, so a node whose tag is already in the list
                // is skipped.
                if (checkExists(_node.Tag.ToString(), _lview) == false)
                {
                    // Greyed nodes are never added, but their check is still cleared below.
                    if (_node.ForeColor != disabledColor)
                    {
                        ListViewItem item = new ListViewItem();
                        item.Text = _node.Text;
                        item.Tag = _node.Tag;
                        _lview.Items.Add(item);
                    }
                }

                // Clearing the check, whether or not the node was added, leaves the tree unchecked
                // after a move.
                _node.Checked = false;
            }

            for (int i = 0; i < _node.Nodes.Count; i++)
            {
                if (_node.Nodes[i].Checked == true)
                {
                    if (onlyOneRecord && _lview.Items.Count > 0)
                        return;

                    if (checkExists(_node.Nodes[i].Tag.ToString(), _lview) == false)
                    {
                        if (_node.Nodes[i].ForeColor != disabledColor)
                        {
                            ListViewItem item = new ListViewItem();
                            item.Text = _node.Nodes[i].Text;
                            item.Tag = _node.Nodes[i].Tag;
                            _lview.Items.Add(item);
                        }
                    }

                    _node.Nodes[i].Checked = false;
                }

                if (_node.Nodes[i].GetNodeCount(false) > 0)
                {
                    procTreeNodeCheckBoxes(_node.Nodes[i], _lview);
                }
            }
        }

        /// <summary>
        /// Linear scan of the list comparing Tag text. It returns true on the first match.
        /// </summary>
        private bool checkExists(string _id, ListView _lview)
        {
            for (int i = 0; i < _lview.Items.Count; i++)
            {
                if (_lview.Items[i].Tag.ToString() == _id)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Removes every selected list item. Index 0 is used because each Remove shrinks
        /// SelectedItems. The designer also wires this handler to the list's DoubleClick.
        /// </summary>
        private void bbUnSel_Click(object sender, EventArgs e)
        {
            while (listViewSel.SelectedItems.Count > 0)
            {
                listViewSel.SelectedItems[0].Remove();
            }          
        }

        /// <summary>
        /// Runs on every close, including OK, Cancel and the error paths. The selected tree node's
        /// tag goes into MainForm.lastSelRefID for the next opening, and the form and column sizes
        /// are saved.
        /// </summary>
        private void selRef_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (tvUnSel.SelectedNode != null)
            {
                MainForm.lastSelRefID = tvUnSel.SelectedNode.Tag.ToString();
            }

            Global.SaveFormSize(this);
            Global.SaveListViewSize(this, listViewSel);
        }

        /// <summary>
        /// Builds the object hierarchy from MainForm.ObjRecs. At each level it scans the whole
        /// array for records of that level's types whose ParentObjID equals the current record's
        /// ObjID. Roots are records of type 1. Under each root come two kinds of children, each
        /// with its own deeper levels. Each node shows "ObjName [ObjTypeName]", takes its tag from
        /// _tagValue, and is greyed or bolded by checkAllowType.
        /// </summary>
        private void showElementsTree(TreeView _tview, byte[] _objtypes, bool _isallow, byte _tagValue)
        {
            // Clearing happens before BeginUpdate, so the old tree disappears even if building
            // fails.
            _tview.Nodes.Clear();

            try
            {
                // Paired with EndUpdate in the finally block, so repainting resumes after an error
                // too.
                _tview.BeginUpdate();

                for (int i = 0; i < MainForm.ObjRecs.Length; i++)
                    if (MainForm.ObjRecs[i].ObjTypeNumCode == 1) //Level 1
                {
                    int j, k, m, n, o, p, q;
                    TreeNode node0;

                    // Every root is added first and removed at the end if no children were
                    // attached.
                    node0 = _tview.Nodes.Add(MainForm.ObjRecs[i].ObjName + " [" + MainForm.ObjRecs[i].ObjTypeName + "]");


                    // In tag mode 1 a record's EquipmentCode must have at least 8 characters.
                    // Otherwise Substring throws, the catch shows ObjRecsError, and the tree keeps
                    // the nodes built so far.
                    if (_tagValue == 1)
                        node0.Tag = MainForm.ObjRecs[i].EquipmentCode.Substring(0, 8);
                    else
                        node0.Tag = MainForm.ObjRecs[i].ObjID;


                    if (checkAllowType(MainForm.ObjRecs[i].ObjTypeNumCode, _objtypes, _isallow) == false)
                        node0.ForeColor = disabledColor; 
                    else
                        node0.NodeFont = new Font(_tview.Font, FontStyle.Bold);

                    // The first kind of root child. Only records of the listed types whose parent
                    // is this root are included.
                    for (o = 0; o < MainForm.ObjRecs.Length; o++)
                        //Level 2 ndk
                        if ((MainForm.ObjRecs[o].ObjTypeNumCode == 9 || //Level 2 ndk
                            MainForm.ObjRecs[o].ObjTypeNumCode == 8 || //Level 2 ndk
                            MainForm.ObjRecs[o].ObjTypeNumCode == 59 || //Level 2 ndk
                            MainForm.ObjRecs[o].ObjTypeNumCode == 58 || //Level 2 ndk
                            MainForm.ObjRecs[o].ObjTypeNumCode == 35 || //Level 2 ndk
                            MainForm.ObjRecs[o].ObjTypeNumCode == 10 || //Level 2 ndk
                            MainForm.ObjRecs[o].ObjTypeNumCode == 42 || //Level 2 ndk
                            MainForm.ObjRecs[o].ObjTypeNumCode == 37 ||
                            MainForm.ObjRecs[o].ObjTypeNumCode == 34 ||
                            MainForm.ObjRecs[o].ObjTypeNumCode == 33
                            ) && MainForm.ObjRecs[o].ParentObjID == MainForm.ObjRecs[i].ObjID) //Level 2 ndk
                        {
                            TreeNode node1;

                            node1 = node0.Nodes.Add(MainForm.ObjRecs[o].ObjName + " [" + MainForm.ObjRecs[o].ObjTypeName + "]");
                            // Both arms give ObjID, so in tag mode 1 these nodes carry IDs while
                            // the nodes at every other level carry code prefixes.
                            if (_tagValue == 1)
                                node1.Tag = MainForm.ObjRecs[o].ObjID;
                            else
                                node1.Tag = MainForm.ObjRecs[o].ObjID;  // т. к. нет изделия для всех наименований



                            if (checkAllowType(MainForm.ObjRecs[o].ObjTypeNumCode, _objtypes, _isallow) == false)
                                node1.ForeColor = disabledColor; 
                            else
                                node1.NodeFont = new Font(_tview.Font, FontStyle.Bold);


                            // Grandchildren under the first kind of child are only type 20 records
                            // with subtype 2.
                            for (p = 0; p < MainForm.ObjRecs.Length; p++)
                                if (MainForm.ObjRecs[p].ObjTypeNumCode == 20 &&
                                    MainForm.ObjRecs[p].ObjSubTypeNumCode == 2 && //АБНК осн.семейства
                                    MainForm.ObjRecs[p].ParentObjID == MainForm.ObjRecs[o].ObjID)

                                {
                                    TreeNode node6;

                                    node6 = node1.Nodes.Add(MainForm.ObjRecs[p].ObjName + " [" + MainForm.ObjRecs[p].ObjTypeName + "]");


                                    if (_tagValue == 1)
                                        node6.Tag = MainForm.ObjRecs[p].EquipmentCode.Substring(0, 8);
                                    else
                                        node6.Tag = MainForm.ObjRecs[p].ObjID;


                                    if (checkAllowType(MainForm.ObjRecs[p].ObjTypeNumCode, _objtypes, _isallow) == false)
                                        node6.ForeColor = disabledColor; 
                                    else
                                        node6.NodeFont = new Font(_tview.Font, FontStyle.Bold);
                                }
                        }
                    //end Level 2  ndk


                    for (k = 0; k < MainForm.ObjRecs.Length; k++)
                        //Level 3 не рек
                        if ((MainForm.ObjRecs[k].ObjTypeNumCode == 2 || //Level 3 не рек
                        MainForm.ObjRecs[k].ObjTypeNumCode == 43)

                         && MainForm.ObjRecs[k].ParentObjID == MainForm.ObjRecs[i].ObjID) //Level 3 не рек
                        {
                            TreeNode node1;

                            node1 = node0.Nodes.Add(MainForm.ObjRecs[k].ObjName + " [" + MainForm.ObjRecs[k].ObjTypeName + "]");


                            if (_tagValue == 1)
                                node1.Tag = MainForm.ObjRecs[k].EquipmentCode.Substring(0, 8);
                            else
                                node1.Tag = MainForm.ObjRecs[k].ObjID;



                            if (checkAllowType(MainForm.ObjRecs[k].ObjTypeNumCode, _objtypes, _isallow) == false)
                                node1.ForeColor = disabledColor; 
                            else
                                node1.NodeFont = new Font(_tview.Font, FontStyle.Bold);


                            // First group under a type 2 or 43 node, with one further level built
                            // by the inner loop.
                            for (m = 0; m < MainForm.ObjRecs.Length; m++)
                                if ((MainForm.ObjRecs[m].ObjTypeNumCode == 5 ||
                                    MainForm.ObjRecs[m].ObjTypeNumCode == 13 ||
                                    MainForm.ObjRecs[m].ObjTypeNumCode == 14 ||
                                    MainForm.ObjRecs[m].ObjTypeNumCode == 15 ||
                                    MainForm.ObjRecs[m].ObjTypeNumCode == 16 ||
                                    MainForm.ObjRecs[m].ObjTypeNumCode == 38 ||
                                    MainForm.ObjRecs[m].ObjTypeNumCode == 39 ||
                                    MainForm.ObjRecs[m].ObjTypeNumCode == 40 ||
                                    MainForm.ObjRecs[m].ObjTypeNumCode == 23 ||
                                    MainForm.ObjRecs[m].ObjTypeNumCode == 45 ||
                                    MainForm.ObjRecs[m].ObjTypeNumCode == 17 ||
                                    MainForm.ObjRecs[m].ObjTypeNumCode == 29 ||
                                    MainForm.ObjRecs[m].ObjTypeNumCode == 30 ||
                                    MainForm.ObjRecs[m].ObjTypeNumCode == 32
                                     ) && MainForm.ObjRecs[m].ParentObjID == MainForm.ObjRecs[k].ObjID)
                                {
                                    TreeNode node2;

                                    node2 = node1.Nodes.Add(MainForm.ObjRecs[m].ObjName + " [" + MainForm.ObjRecs[m].ObjTypeName + "]");

                                    if (_tagValue == 1)
                                        node2.Tag = MainForm.ObjRecs[m].EquipmentCode.Substring(0, 8);
                                    else
                                        node2.Tag = MainForm.ObjRecs[m].ObjID;



                                    if (checkAllowType(MainForm.ObjRecs[m].ObjTypeNumCode, _objtypes, _isallow) == false)
                                        node2.ForeColor = disabledColor; 
                                    else
                                        node2.NodeFont = new Font(_tview.Font, FontStyle.Bold);


                                    for (q = 0; q < MainForm.ObjRecs.Length; q++)
                                        if ((MainForm.ObjRecs[q].ObjTypeNumCode == 19 && MainForm.ObjRecs[q].ObjSubTypeNumCode == 4 || //Segment
                                            (MainForm.ObjRecs[q].ObjTypeNumCode == 41 && MainForm.ObjRecs[q].ObjSubTypeNumCode == 1) || //Section

                                            (MainForm.ObjRecs[q].ObjTypeNumCode == 20 && MainForm.ObjRecs[q].ObjSubTypeNumCode == 3)) //сообш

                                                && MainForm.ObjRecs[q].ParentObjID == MainForm.ObjRecs[m].ObjID)
                                        {
                                            TreeNode node3;

                                            node3 = node2.Nodes.Add(MainForm.ObjRecs[q].ObjName + " [" + MainForm.ObjRecs[q].ObjTypeName + "]");
                                            if (_tagValue == 1)
                                                node3.Tag = MainForm.ObjRecs[q].EquipmentCode.Substring(0, 8);
                                            else
                                                node3.Tag = MainForm.ObjRecs[q].ObjID;

                                            if (checkAllowType(MainForm.ObjRecs[q].ObjTypeNumCode, _objtypes, _isallow) == false)
                                                node3.ForeColor = disabledColor;
                                            else
                                                node3.NodeFont = new Font(_tview.Font, FontStyle.Bold);
                                        }
                                }


                            // Second group under the same type 2 or 43 node: types 3, 12, 44 and
                            // 31, each with one further level.
                            for (j = 0; j < MainForm.ObjRecs.Length; j++)

                                //Level 3
                                if ((MainForm.ObjRecs[j].ObjTypeNumCode == 3 ||
                                MainForm.ObjRecs[j].ObjTypeNumCode == 12 ||
                                MainForm.ObjRecs[j].ObjTypeNumCode == 44 ||
                                MainForm.ObjRecs[j].ObjTypeNumCode == 31
                                ) && MainForm.ObjRecs[j].ParentObjID == MainForm.ObjRecs[k].ObjID)
                                {
                                    TreeNode node2;

                                    node2 = node1.Nodes.Add(MainForm.ObjRecs[j].ObjName + " [" + MainForm.ObjRecs[j].ObjTypeName + "]");


                                    if (_tagValue == 1)
                                        node2.Tag = MainForm.ObjRecs[j].EquipmentCode.Substring(0, 8);
                                    else
                                        node2.Tag = MainForm.ObjRecs[j].ObjID;

                                    if (checkAllowType(MainForm.ObjRecs[j].ObjTypeNumCode, _objtypes, _isallow) == false)
                                        node2.ForeColor = disabledColor;
                                    else
                                        node2.NodeFont = new Font(_tview.Font, FontStyle.Bold);

                                    for (n = 0; n < MainForm.ObjRecs.Length; n++)
                                        if ((MainForm.ObjRecs[n].ObjTypeNumCode == 4 ||//НЕТА 
                                            MainForm.ObjRecs[n].ObjTypeNumCode == 18 || //НЕТА СФ
                                            (MainForm.ObjRecs[n].ObjTypeNumCode == 19 && MainForm.ObjRecs[n].ObjSubTypeNumCode != 4) || //Segment
                                            (MainForm.ObjRecs[n].ObjTypeNumCode == 20 && MainForm.ObjRecs[n].ObjSubTypeNumCode != 2 && MainForm.ObjRecs[n].ObjSubTypeNumCode != 3) ||// АБЛК с не %АБНК% и не сообш ndk
                                            MainForm.ObjRecs[n].ObjTypeNumCode == 21 ||
                                            MainForm.ObjRecs[n].ObjTypeNumCode == 22 ||
                                            MainForm.ObjRecs[n].ObjTypeNumCode == 24 ||
                                    MainForm.ObjRecs[n].ObjTypeNumCode == 46 ||
                                    MainForm.ObjRecs[n].ObjTypeNumCode == 47 ||
                                    MainForm.ObjRecs[n].ObjTypeNumCode == 25 ||
                                    MainForm.ObjRecs[n].ObjTypeNumCode == 26 ||
                                    MainForm.ObjRecs[n].ObjTypeNumCode == 27 ||
                                    MainForm.ObjRecs[n].ObjTypeNumCode == 28 ||
                                    MainForm.ObjRecs[n].ObjTypeNumCode == 36 ||
                                    MainForm.ObjRecs[n].ObjTypeNumCode == 7
                                            ) && MainForm.ObjRecs[n].ParentObjID == MainForm.ObjRecs[j].ObjID)

                                        {
                                            TreeNode node3;

                                    node3 = node2.Nodes.Add(MainForm.ObjRecs[n].ObjName + " [" + MainForm.ObjRecs[n].ObjTypeName + "]");


                                    if (_tagValue == 1)
                                        node3.Tag = MainForm.ObjRecs[n].EquipmentCode.Substring(0, 8);
                                    else
                                        node3.Tag = MainForm.ObjRecs[n].ObjID;

                                    if (checkAllowType(MainForm.ObjRecs[n].ObjTypeNumCode, _objtypes, _isallow) == false)
                                        node3.ForeColor = disabledColor;
                                    else
                                        node3.NodeFont = new Font(_tview.Font, FontStyle.Bold);
                                }
                                } // end of level 4

                            // GetNodeCount(true) counts all descendants. A type 2 node with none
                            // is dropped, while an empty type 43 node stays.
                            if (node1.GetNodeCount(true) == 0)
                            {
                                if (MainForm.ObjRecs[k].ObjTypeNumCode == 2)
                                {
                                    _tview.Nodes.Remove(node1);
                                }
                            }

                        }//end Level 3  не рек

                    // Roots without any descendants are removed, even when their own type is
                    // allowed. The rest are expanded.
                    if (node0.GetNodeCount(true) == 0)
                    {
                        _tview.Nodes.Remove(node0);
                    }
                    else
                    {
                        node0.Expand();
                    }
                }

            }
            catch (Exception exMessage)
            {
                MessageBox.Show(Properties.Resources.ObjRecsError + ":: \n" + exMessage.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                _tview.EndUpdate();
            }

        }

        /// <summary>
        /// Decides whether a type is selectable. An empty list allows every type. A listed type
        /// returns _isallow, and an unlisted type returns its opposite. Example: list { 1, 2 } with
        /// _isallow false gives type 1 → false (greyed) and type 5 → true (bold).
        /// </summary>
        private bool checkAllowType(int _ObjTypeNum, byte[] _objtypes, bool _isallow)
        {
            if (_objtypes.Length == 0)
                return true;
            else
            {
                for (int i = 0; i < _objtypes.Length; i++)
                {
                    if (_objtypes[i] == _ObjTypeNum)
                    {
                        if (_isallow)
                            return true;
                        else
                            return false;                   
                    }
                }

                if (_isallow)
                    return false;
                else
                    return true;
            }
        }

        /// <summary>
        /// Fills the tree with one root node per query row: column 1 is the text and column 0 the
        /// tag, stored as a string. It returns true once all rows are read. On any error it shows
        /// ErrorOpenRef and returns false, and the nodes read before the failure stay in the tree.
        /// The finally block ends the update and releases the reader and command.
        /// </summary>
        private bool showRef(string _sql, TreeView _tview)
        {
            TreeNode node1;
            FbCommand command = null;
            FbDataReader reader = null;

            // Clearing happens before the query runs, so a failed query leaves no rows from an
            // earlier fill.
            _tview.Nodes.Clear();

            try
            {
                _tview.BeginUpdate();

                command = new FbCommand(_sql, MainForm.fbcon);
                reader = command.ExecuteReader();

                while (reader.Read())
                {
                    node1 = _tview.Nodes.Add(reader[1].ToString());
                    node1.Tag = reader[0].ToString();
                }

                return true;
            }
            catch (System.Exception exMessage)
            {
                MessageBox.Show(Properties.Resources.ErrorOpenRef + ".: \n" + exMessage.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                _tview.EndUpdate();

                if (reader != null)
                {
                    reader.Close();
                }
                if (reader != null)
                {
                    reader.Dispose();
                }
                if (command != null)
                {
                    command.Dispose();
                }
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Checks the selected node, then moves it and any other checked nodes below it into the
        /// list. On a single-record form that already has an item, nothing is moved and the node
        /// stays checked.
        /// </summary>
        private void tvUnSel_DoubleClick(object sender, EventArgs e)
        {


            if (tvUnSel.SelectedNode != null)
            {
                tvUnSel.SelectedNode.Checked = true;
                procTreeNodeCheckBoxes(tvUnSel.SelectedNode, listViewSel);
            }
        }

        /// <summary>
        /// Wired to BeforeCheck but empty, so every check change is accepted.
        /// </summary>
        private void tvUnSel_BeforeCheck(object sender, TreeViewCancelEventArgs e)
        {
           
        }

        /// <summary>
        /// Wired to AfterCheck but empty, so a parent's check does not spread to its children. Each
        /// checked node is moved on its own.
        /// </summary>
        private void tvUnSel_AfterCheck(object sender, TreeViewEventArgs e)
        {
        }

        /// <summary>
        /// Searches the tree for the trimmed find text. New text rebuilds the match list and
        /// selects the first match. The same text again selects the next match and wraps around.
        /// Example: with 3 matches, repeated clicks select positions 0, 1, 2, 0. An empty tree or
        /// empty text does nothing.
        /// </summary>
        private void buttonFind_Click(object sender, EventArgs e)
        {
            string textForFind = "";

            textForFind = textBoxFind.Text.Trim();


            if (tvUnSel.Nodes.Count == 0)
            {
            }
            else
            {

                if (textForFind == "")
                {
                    return;
                }

                // The tree is built once per opening, so cached matches stay valid until the text
                // changes.
                if (findedText != textForFind)
                {
                    int _cnt = 0;
                    // Global.countSearchNodes and Global.fillSearchNodes both start from the first
                    // root node. The array is sized by the count before being filled.
                    _cnt = Global.countSearchNodes(textForFind, tvUnSel.Nodes[0]);

                    findedNodes = new TreeNode[_cnt];
                    findedPos = 0;
                    // The fill uses findedPos as its write index, so it starts at 0 here.
                    Global.fillSearchNodes(textForFind, tvUnSel.Nodes[0], ref findedNodes, ref findedPos);

                    findedText = textForFind;
                    // The position is reset because the fill advanced it past the last match.
                    findedPos = 0;

                    // With no matches the selection stays where it was. Clicking again with the
                    // same text then does nothing.
                    if (findedNodes.Length != 0)
                    {

                        tvUnSel.SelectedNode = findedNodes[findedPos];
                        tvUnSel.SelectedNode.Expand();
                        tvUnSel.Select();
                    }
                }
                else
                {
                    if (findedNodes.Length != 0)
                    {
                        findedPos++;

                        // Wraps from the last match back to the first.
                        if (findedPos >= findedNodes.Length)
                            findedPos = 0;

                        tvUnSel.SelectedNode = findedNodes[findedPos];
                        tvUnSel.SelectedNode.Expand();
                        tvUnSel.Select();
                    }
                }
            }
        }

        /// <summary>
        /// Enter in the find box runs the same search as the button.
        /// </summary>
        private void textBoxFind_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                buttonFind.PerformClick();
            }
        }

        /// <summary>
        /// Enter in the tree also runs the search, so repeated Enter presses step through the
        /// matches for the text in the find box.
        /// </summary>
        private void tvUnSel_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                buttonFind.PerformClick();
            }
        }
    }
}
