/*
 * Shows per-branch counts of rows in four Firebird tables (rpl_iu, rpl_iu_person, rpl_iu_sch,
 * rpl_del), and lets the user reset or set one branch's flag column in those tables. Each checked
 * entry in checkedListBoxFilial becomes one row in each of the four list views, and that row's
 * text is used to build a column name such as rpl_iu_f3. The count and reload work is started on a
 * background thread, but both thread methods post themselves back to the UI thread with
 * BeginInvoke, so every query and control update runs on the UI thread. All queries go through the
 * shared connection MainForm.fbcon_main.
 */
using System;
using System.Windows.Forms;

using System.Threading;

namespace RPM
{
    public partial class Stat : Form
    {
        /// <summary>
        /// Holds the most recently started thread that posts the count work; each refresh
        /// overwrites it.
        /// </summary>
        public static Thread calcThread;
        /// <summary>
        /// Holds the most recently started thread that posts the reload work; each reload,
        /// reload-with-journal or check button overwrites it.
        /// </summary>
        public static Thread reloadThread;

        /// <summary>
        /// Set by ItemCheck whenever the user changes a branch checkbox; it tells calcThreadExecute
        /// to rebuild the list rows from the current checked items before counting.
        /// </summary>
        bool isFilialChecked = false;

        public Stat()
        {
            InitializeComponent();
        }
       
        /// <summary>
        /// Opens the form modally, so the call returns only after the form is closed.
        /// </summary>
        public void FormShow()
        {
            this.ShowDialog();
        }

        /// <summary>
        /// Rebuilds the rows if the checked branches changed, then fills both count columns of all
        /// four list views. When called from the background thread it only queues itself on the UI
        /// thread and returns, so that thread ends at once and the queries run on the UI thread.
        /// </summary>
        public void calcThreadExecute()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(calcThreadExecute));
                return;
            }
            try
            {
                try
                {
                    // The refresh and all three reload buttons are disabled for the whole run so
                    // that a second run cannot start while this one is working.
                    buttonRefresh.Enabled = false;
                    bbReloadWithOutJournal.Enabled = false;
                    bbReloadWithJournal.Enabled = false;
                    bbCheckJournal.Enabled = false;

                    // The init and calc steps run in a fixed order, and each step shows its own
                    // error and returns false. The first false stops the chain, so list views
                    // later in the order keep their old or zero counts.
                    if (isFilialChecked)
                    {
                        if (!initStatistic()) return;
                        if (!initStatisticPerson()) return;
                        if (!initStatisticSch()) return;
                        if (!initStatisticDel()) return;
                    }
                    if (!calcStatistic()) return;
                    if (!calcStatisticPerson()) return;
                    if (!calcStatisticSch()) return;
                    if (!calcStatisticDel()) return;
                }
                finally
                {
                    buttonRefresh.Enabled = true;
                    bbReloadWithOutJournal.Enabled = true;
                    bbReloadWithJournal.Enabled = true;
                    bbCheckJournal.Enabled = true;

                    // Cleared in finally, even after an early return, so the next refresh reuses
                    // the rows unless the user changes a checkbox again.
                    isFilialChecked = false;
                }
            }
            catch
            {
                // Reached only if an exception escapes the inner block, which the init and calc
                // steps already catch. The exception is swallowed and the buttons are enabled
                // again.
                buttonRefresh.Enabled = true;
                bbReloadWithOutJournal.Enabled = true;
                bbReloadWithJournal.Enabled = true;
                bbCheckJournal.Enabled = true;
            }
        }
        
        private void button1_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void Stat_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Saves the column widths of all four list views and the checked branches, so that
            // Stat_Shown can restore them the next time the form opens.
            RPM.Global.SaveListViewSize(this, lvReplInsUpd);
            RPM.Global.SaveListViewSize(this, lvReplInsUpdPerson);
            RPM.Global.SaveListViewSize(this, lvReplInsUpdSch);
            RPM.Global.SaveListViewSize(this, lvReplDel);
            RPM.Global.SavecheckedListBoxValues(this, checkedListBoxFilial);
        }
        
        /// <summary>
        /// Restores the saved layout and checked branches, then builds the rows from the restored
        /// checks and starts the first count. If any init step fails, no count thread is started.
        /// </summary>
        private void Stat_Shown(object sender, EventArgs e)
        {
            isFilialChecked = false;

            RPM.Global.LoadListViewSize(this, lvReplInsUpd);
            RPM.Global.LoadListViewSize(this, lvReplInsUpdPerson);
            RPM.Global.LoadListViewSize(this, lvReplInsUpdSch);
            RPM.Global.LoadListViewSize(this, lvReplDel);
            RPM.Global.LoadcheckedListBoxValues(this, checkedListBoxFilial);

            if (!initStatistic()) return;
            if (!initStatisticPerson()) return;
            if (!initStatisticSch()) return;
            if (!initStatisticDel()) return;

            calcThread = new Thread(() =>
            {
                calcThreadExecute();
            });
            calcThread.IsBackground = true;
            calcThread.Start();
        }

        /// <summary>
        /// Builds one row in lvReplInsUpd for each checked branch, with the branch text as both
        /// Text and Tag and "0" in both count columns. For example, checked items "2" and "5" give
        /// the rows ("2","0","0") and ("5","0","0"). With nothing checked the list stays empty, and
        /// calcStatistic then runs no queries.
        /// </summary>
        private bool initStatistic()
        {
            try
            {
                lvReplInsUpd.Items.Clear();
                for (int i = 0; i < checkedListBoxFilial.CheckedItems.Count; i++)
                {
                    ListViewItem item = new ListViewItem();
                    lvReplInsUpd.Items.Add(item);

                    item.Tag = checkedListBoxFilial.CheckedItems[i].ToString();
                    item.Text = checkedListBoxFilial.CheckedItems[i].ToString();
                    item.SubItems.Add("0");
                    item.SubItems.Add("0");
                }
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show("initStatistic error: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// Same row building as initStatistic, for lvReplInsUpdPerson.
        /// </summary>
        private bool initStatisticPerson()
        {
            try
            {
                lvReplInsUpdPerson.Items.Clear();
                for (int i = 0; i < checkedListBoxFilial.CheckedItems.Count; i++)
                {
                    ListViewItem item = new ListViewItem();
                    lvReplInsUpdPerson.Items.Add(item);

                    item.Tag = checkedListBoxFilial.CheckedItems[i].ToString();
                    item.Text = checkedListBoxFilial.CheckedItems[i].ToString();
                    item.SubItems.Add("0");
                    item.SubItems.Add("0");
                }
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show("initStatisticPerson error: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// Same row building as initStatistic, for lvReplInsUpdSch.
        /// </summary>
        private bool initStatisticSch()
        {
            try
            {
                lvReplInsUpdSch.Items.Clear();
                for (int i = 0; i < checkedListBoxFilial.CheckedItems.Count; i++)
                {
                    ListViewItem item = new ListViewItem();
                    lvReplInsUpdSch.Items.Add(item);

                    item.Tag = checkedListBoxFilial.CheckedItems[i].ToString();
                    item.Text = checkedListBoxFilial.CheckedItems[i].ToString();
                    item.SubItems.Add("0");
                    item.SubItems.Add("0");
                }
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show("initStatisticSch error: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// Same row building as initStatistic, for lvReplDel.
        /// </summary>
        private bool initStatisticDel()
        {
            try
            {
                lvReplDel.Items.Clear();
                for (int i = 0; i < checkedListBoxFilial.CheckedItems.Count; i++)
                {
                    ListViewItem item = new ListViewItem();
                    lvReplDel.Items.Add(item);

                    item.Tag = checkedListBoxFilial.CheckedItems[i].ToString();
                    item.Text = checkedListBoxFilial.CheckedItems[i].ToString();
                    item.SubItems.Add("0");
                    item.SubItems.Add("0");
                }
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show("initStatisticDel error: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// For each row, one query returns two counts from rpl_iu: the rows whose flag column for
        /// that branch is 1, then the rows where it is 0. Rows with any other value, including
        /// NULL, are in neither count.
        /// </summary>
        private bool calcStatistic()
        {
            try
            {
                for (int i = 0; i < lvReplInsUpd.Items.Count; i++)
                {
                    // The column name is built from the row text, so a row "5" queries rpl_iu_f5.
                    // Selecting the two subqueries from rdb$database, which has a single row,
                    // gives both counts in one result row.
                    FirebirdSql.Data.FirebirdClient.FbCommand dcQ = new FirebirdSql.Data.FirebirdClient.FbCommand(" select (select count(*) from rpl_iu where rpl_iu.rpl_iu_f" + lvReplInsUpd.Items[i].Text + " = 1) as cnt1,  " + 
                                                                                                                  "        (select count(*) from rpl_iu where rpl_iu.rpl_iu_f" + lvReplInsUpd.Items[i].Text + " = 0) as cnt2 "+
                                                                                                                  "   from rdb$database ", MainForm.fbcon_main);
                    FirebirdSql.Data.FirebirdClient.FbDataReader dc = dcQ.ExecuteReader();
                    // Read is called once because the query always returns exactly one row. dc[0]
                    // is the count for flag 1 and goes in column 1; dc[1] is the count for flag 0
                    // and goes in column 2.
                    dc.Read();
                    lvReplInsUpd.Items[i].SubItems[1].Text = dc[0].ToString();
                    lvReplInsUpd.Items[i].SubItems[2].Text = dc[1].ToString();
                    dc.Close();
                    dc.Dispose();
                    dcQ.Dispose();
                }
                return true;
            }
            catch (Exception ex)
            {
                // On the first failure, rows already processed keep their new counts and the rest
                // keep their previous values.
                MessageBox.Show("CalcStatistic error: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// Same two counts as calcStatistic, taken from rpl_iu_person.
        /// </summary>
        private bool calcStatisticPerson()
        {
            try
            {
                for (int i = 0; i < lvReplInsUpdPerson.Items.Count; i++)
                {
                    FirebirdSql.Data.FirebirdClient.FbCommand dcQ = new FirebirdSql.Data.FirebirdClient.FbCommand(" select (select count(*) from rpl_iu_person where rpl_iu_f" + lvReplInsUpdPerson.Items[i].Text + " = 1) as cnt1,  " +
                                                                                                                  "        (select count(*) from rpl_iu_person where rpl_iu_f" + lvReplInsUpdPerson.Items[i].Text + " = 0) as cnt2 " +
                                                                                                                  "   from rdb$database ", MainForm.fbcon_main);
                    FirebirdSql.Data.FirebirdClient.FbDataReader dc = dcQ.ExecuteReader();
                    dc.Read();
                    lvReplInsUpdPerson.Items[i].SubItems[1].Text = dc[0].ToString();
                    lvReplInsUpdPerson.Items[i].SubItems[2].Text = dc[1].ToString();
                    dc.Close();
                    dc.Dispose();
                    dcQ.Dispose();
                }
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show("CalcStatisticPerson error: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// Same two counts as calcStatistic, taken from rpl_iu_sch.
        /// </summary>
        private bool calcStatisticSch()
        {
            try
            {
                for (int i = 0; i < lvReplInsUpdSch.Items.Count; i++)
                {
                    FirebirdSql.Data.FirebirdClient.FbCommand dcQ = new FirebirdSql.Data.FirebirdClient.FbCommand(" select (select count(*) from rpl_iu_sch where rpl_iu_f" + lvReplInsUpdSch.Items[i].Text + " = 1) as cnt1,  " +
                                                                                                                  "        (select count(*) from rpl_iu_sch where rpl_iu_f" + lvReplInsUpdSch.Items[i].Text + " = 0) as cnt2 " +
                                                                                                                  "   from rdb$database ", MainForm.fbcon_main);
                    FirebirdSql.Data.FirebirdClient.FbDataReader dc = dcQ.ExecuteReader();
                    dc.Read();
                    lvReplInsUpdSch.Items[i].SubItems[1].Text = dc[0].ToString();
                    lvReplInsUpdSch.Items[i].SubItems[2].Text = dc[1].ToString();
                    dc.Close();
                    dc.Dispose();
                    dcQ.Dispose();
                }
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show("CalcStatisticSch error: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// Same two counts as calcStatistic, taken from rpl_del. It uses the same rpl_iu_f column
        /// prefix as the other tables.
        /// </summary>
        private bool calcStatisticDel()
        {
            try
            {
                for (int i = 0; i < lvReplDel.Items.Count; i++)
                {
                    FirebirdSql.Data.FirebirdClient.FbCommand dcQ = new FirebirdSql.Data.FirebirdClient.FbCommand(" select (select count(*) from rpl_del where rpl_iu_f" + lvReplDel.Items[i].Text + " = 1) as cnt1,  " +
                                                                                                                  "        (select count(*) from rpl_del where rpl_iu_f" + lvReplDel.Items[i].Text + " = 0) as cnt2 " +
                                                                                                                  "   from rdb$database ", MainForm.fbcon_main);
                    FirebirdSql.Data.FirebirdClient.FbDataReader dc = dcQ.ExecuteReader();
                    dc.Read();
                    lvReplDel.Items[i].SubItems[1].Text = dc[0].ToString();
                    lvReplDel.Items[i].SubItems[2].Text = dc[1].ToString();
                    dc.Close();
                    dc.Dispose();
                    dcQ.Dispose();
                }
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show("CalcStatisticDel error: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// Starts a new count run. The rows are rebuilt first only if a branch checkbox changed
        /// since the last run.
        /// </summary>
        private void buttonRefresh_Click(object sender, EventArgs e)
        {
            calcThread = new Thread(() =>
            {
                calcThreadExecute();
            });
            calcThread.IsBackground = true;
            calcThread.Start();
        }

        private void button2_Click(object sender, EventArgs e)
        {
            checkedListBoxFilial.SetItemChecked(5, true);
        }

        /// <summary>
        /// Fires for any check change, including programmatic ones, and only marks that the rows
        /// must be rebuilt before the next count.
        /// </summary>
        private void checkedListBoxFilial_ItemCheck(object sender, ItemCheckEventArgs e)
        {
           isFilialChecked = true;
        }

        /// <summary>
        /// Runs one of two reload modes for the branch number in cbFilialNum. With _action true it
        /// sets that branch's flag to 0 in rpl_iu_person and rpl_iu_sch, and also in rpl_iu if
        /// _reloadJournal is true. With _action false it only sets the rpl_iu flag to 1 and ignores
        /// _reloadJournal. Like calcThreadExecute, it re-queues itself on the UI thread.
        /// </summary>
        public void reloadThreadExecute(bool _reloadJournal, bool _action)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(() => reloadThreadExecute(_reloadJournal, _action)));
                return;
            }
            try
            {
                try
                {
                    buttonRefresh.Enabled = false;
                    bbReloadWithOutJournal.Enabled = false;
                    bbReloadWithJournal.Enabled = false;
                    bbCheckJournal.Enabled = false;
                                    
                    if (_action)
                    {
                        // The boolean results are not checked, so a failure in one update, which
                        // that method reports itself, does not stop the ones after it.
                        reloadPerson();
                        reloadSch();            

                        if (_reloadJournal)
                            reloadJournal();
                    }
                    else
                    {
                        reloadJournal2();
                    }
                }
                finally
                {
                    buttonRefresh.Enabled = true;
                    bbReloadWithOutJournal.Enabled = true;
                    bbReloadWithJournal.Enabled = true;
                    bbCheckJournal.Enabled = true;
                }
            }
            catch
            {
                buttonRefresh.Enabled = true;
                bbReloadWithOutJournal.Enabled = true;
                bbReloadWithJournal.Enabled = true;
                bbCheckJournal.Enabled = true;
            }
        }

        /// <summary>
        /// Sets the selected branch's flag column to 0 on every row of rpl_iu. For example, "7" in
        /// cbFilialNum gives "update rpl_iu set rpl_iu_f7 = 0". The list views are not refreshed
        /// afterwards.
        /// </summary>
        private bool reloadJournal()
        {
            try
            {
                FirebirdSql.Data.FirebirdClient.FbCommand fbcQ = new FirebirdSql.Data.FirebirdClient.FbCommand(" update rpl_iu set rpl_iu_f" + cbFilialNum.Text + " = 0  ", MainForm.fbcon_main);
                fbcQ.ExecuteNonQuery();
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Reload journal error: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }
        /// <summary>
        /// Sets the selected branch's flag column to 0 on every row of rpl_iu_person.
        /// </summary>
        private bool reloadPerson()
        {
            try
            {
                FirebirdSql.Data.FirebirdClient.FbCommand fbcQ = new FirebirdSql.Data.FirebirdClient.FbCommand(" update rpl_iu_person set rpl_iu_f" + cbFilialNum.Text + " = 0  ", MainForm.fbcon_main);
                fbcQ.ExecuteNonQuery();
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Reload person error: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }
        /// <summary>
        /// Sets the selected branch's flag column to 0 on every row of rpl_iu_sch.
        /// </summary>
        private bool reloadSch()
        {
            try
            {
                FirebirdSql.Data.FirebirdClient.FbCommand fbcQ = new FirebirdSql.Data.FirebirdClient.FbCommand(" update rpl_iu_sch set rpl_iu_f" + cbFilialNum.Text + " = 0  ", MainForm.fbcon_main);
                fbcQ.ExecuteNonQuery();
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Reload sch error: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }
        /// <summary>
        /// The inverse of reloadJournal: it sets the selected branch's flag column to 1 on every
        /// row of rpl_iu.
        /// </summary>
        private bool reloadJournal2()
        {
            try
            {
                FirebirdSql.Data.FirebirdClient.FbCommand fbcQ = new FirebirdSql.Data.FirebirdClient.FbCommand(" update rpl_iu set rpl_iu_f" + cbFilialNum.Text + " = 1  ", MainForm.fbcon_main);
                fbcQ.ExecuteNonQuery();
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Reload journal error: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// Resets the person and sch flags for the selected branch but leaves rpl_iu unchanged,
        /// after the user confirms.
        /// </summary>
        private void bbReloadWithOutJournal_Click(object sender, EventArgs e)
        {
            try
            {
                // Used only as a check: text that does not parse as an integer throws, and the
                // handler then moves focus to the combo box and returns without starting anything.
                Convert.ToInt32(cbFilialNum.Text);
            }
            catch
            {
                cbFilialNum.Focus();
                return;
            }

            if (MessageBox.Show(RPM.Properties.Resources.QuestionAreYouSure, "Info", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                reloadThread = new Thread(() =>
                {
                    reloadThreadExecute(false, true);
                });
                reloadThread.IsBackground = true;
                reloadThread.Start();
            }
        }
        /// <summary>
        /// Resets the person, sch and rpl_iu flags for the selected branch, after the same integer
        /// check and confirmation.
        /// </summary>
        private void bbReloadWithJournal_Click(object sender, EventArgs e)
        {
            try
            {
                Convert.ToInt32(cbFilialNum.Text);
            }
            catch
            {
                cbFilialNum.Focus();
                return;
            }

            if (MessageBox.Show(RPM.Properties.Resources.QuestionAreYouSure, "Info", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                reloadThread = new Thread(() =>
                {
                    reloadThreadExecute(true, true);
                });
                reloadThread.IsBackground = true;
                reloadThread.Start();
            }
        }

        /// <summary>
        /// Sets every rpl_iu flag for the selected branch to 1 through reloadJournal2. The first
        /// argument, true, has no effect when _action is false.
        /// </summary>
        private void bbCheckJournal_Click(object sender, EventArgs e)
        {
            try
            {
                Convert.ToInt32(cbFilialNum.Text);
            }
            catch
            {
                cbFilialNum.Focus();
                return;
            }

            if (MessageBox.Show(RPM.Properties.Resources.QuestionAreYouSure, "Info", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                reloadThread = new Thread(() =>
                {
                    reloadThreadExecute(true, false);
                });
                reloadThread.IsBackground = true;
                reloadThread.Start();
            }
        }

    }
}
