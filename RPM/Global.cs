using System;
using System.Windows.Forms;

namespace RPM
{
    // The registry, password and list helpers are VALNOTRA's (Global); only the members RPM
    // alone calls are added here.
    public class Global : VALNOTRA.Global
    {
        public static void DebugOut(string Mess)
        {
            System.Diagnostics.Debug.WriteLine(Mess);
        }

        // A replication profile "1".."40" is the registry subkey Profiles\<name>; "" when missing.
        public static string Profiles_getParamValue(string ProfileName, string ParamName)
        {
            return ReadFromReg(ParamName, "", "Profiles\\" + ProfileName);
        }

        public static string Profiles_getCryptParamValue(string ProfileName, string ParamName)
        {
            string Value = "";
            DeCryptData(Profiles_getParamValue(ProfileName, ParamName), ref Value);
            return Value;
        }

        public static void SavecheckedListBoxValues(Form currForm, CheckedListBox currList)
        {
            for (int i = 0; i < currList.Items.Count; i++)
            {
                WriteToReg(currList.Items[i].ToString(), currList.GetItemChecked(i) ? "1" : "0",
                            currForm.Name + ":" + currList.Name);
            }
        }

        public static void LoadcheckedListBoxValues(Form currForm, CheckedListBox currList)
        {
            for (int i = 0; i < currList.Items.Count; i++)
            {
                currList.SetItemChecked(i, ReadFromReg(currList.Items[i].ToString(), "0",
                            currForm.Name + ":" + currList.Name) == "1");
            }
        }
    }
}
