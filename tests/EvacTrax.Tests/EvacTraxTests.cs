using System;
using System.Data.SqlServerCe;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Elledor.App.evacTRAX;
using Elledor.App.evacTRAX.Controls;
using Elledor.App.evacTRAX.Forms;
using Xunit;

namespace EvacTrax.Tests
{
    /// <summary>
    /// evacTRAX's jobs as a user runs them from the main window, which the tests get from the program's startup
    /// method (the licence check of ApplicationStartup.Go stays in front of it). Modal dialogs are answered by
    /// <see cref="OnDialog{T}"/>.
    /// </summary>
    public class EvacTraxTests
    {
        private static bool _countries;

        private static MainForm Start()
        {
            Database.Init();
            // The address tab needs the country "United States" and its states, which the shipped script lacks.
            if (!_countries)
            {
                _countries = true;
                Scalar("INSERT INTO Reference (ReferenceID, ReferenceCategoryID, ParentReferenceID, Code, Description, SortOrder, RowID, RowCreated, RowVersion, RowStatus) "
                    + "VALUES (9001, 1, NULL, 'US', 'United States', 1, '00000000-0000-0000-0000-00000000f001', '2000-01-01', '2000-01-01', 'R'), "
                    + "(9002, 2, 9001, 'NY', 'New York', 1, '00000000-0000-0000-0000-00000000f002', '2000-01-01', '2000-01-01', 'R')");
            }
            Form[] forms = Program.StartupMethod(null, new object[0]);
            if (Program.Config.OrgID < 1)
            {
                Program.Config.OrgCode = "EV1"; Program.Config.OrgName = "Evac Org"; Program.Config.OrgType = "F";
                Program.Config.Save();
            }
            var main = (MainForm)forms[0];
            main.Show();
            Application.DoEvents();
            // One database serves all tests: an incident left open by an earlier test is ended first.
            var info = Field<IncidentInfoControl>(main, "_ctrlIncidentInfo");
            if (Field<bool>(info, "_isStarted"))
            {
                OnDialog<Elledor.UIControls.Windows.Forms.MessageForm>(f => f.DialogResult = DialogResult.Yes);
                info.ClickButton();
            }
            return main;
        }

        private static T Field<T>(object o, string name)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic);
                if (f != null) return (T)f.GetValue(o);
            }
            throw new MissingFieldException(o.GetType().Name, name);
        }

        /// <summary>Runs <paramref name="answer"/> on the next form of type T that opens (e.g. a modal dialog).</summary>
        private static void OnDialog<T>(Action<T> answer, string title = null) where T : Form
        {
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && (title == null || f.Text == title));
                if (form == null) return;
                timer.Stop();
                timer.Dispose();
                answer(form);
            };
            timer.Start();
        }

        private static object Scalar(string sql)
        {
            using (var c = new SqlCeConnection("Data Source=" + Path.Combine(Database.Dir, "Incident.sdf")))
            using (var cmd = new SqlCeCommand(sql, c))
            {
                c.Open();
                return cmd.ExecuteScalar();
            }
        }

        private static void Click(Control root, string name)
        {
            ((Button)root.Controls.Find(name, true)[0]).PerformClick();
        }

        private static void StartIncident(MainForm main, string name)
        {
            OnDialog<EditIncidentForm>(f => { f.Controls.Find("_txtName", true)[0].Text = name; Click(f, "_btnOk"); });
            Field<IncidentInfoControl>(main, "_ctrlIncidentInfo").ClickButton();
        }

        [Fact]
        public void StartupMethodReturnsMainForm()
        {
            Database.Init();
            Form[] forms = Program.StartupMethod(null, new object[0]);
            Assert.IsType<MainForm>(Assert.Single(forms));
            forms[0].Dispose();
        }

        [Fact]
        public void IncidentStartedEditedAndEnded()
        {
            using (MainForm main = Start())
            {
                StartIncident(main, "Flood North");
                int id = Convert.ToInt32(Scalar("SELECT IncidentID FROM Incident WHERE Name = 'Flood North'"));
                Assert.True(Convert.ToBoolean(Scalar("SELECT InProgress FROM Incident WHERE IncidentID = " + id)));
                Assert.Equal("E", Scalar("SELECT ApplicationCode FROM Incident WHERE IncidentID = " + id));
                Assert.Equal(1L, Convert.ToInt64(Scalar("SELECT COUNT(*) FROM IncidentAssignment WHERE IncidentID = " + id)));

                // Edit: a click on the incident name opens the edit dialog.
                var info = Field<IncidentInfoControl>(main, "_ctrlIncidentInfo");
                OnDialog<EditIncidentForm>(f => { f.Controls.Find("_txtName", true)[0].Text = "Flood South"; Click(f, "_btnOk"); });
                info.GetType().GetMethod("IncidentInfo_Click", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(info, new object[] { Field<TextBox>(info, "_txtName"), EventArgs.Empty });
                Assert.Equal("Flood South", Scalar("SELECT Name FROM Incident WHERE IncidentID = " + id));

                // End: confirmed with Yes.
                OnDialog<Elledor.UIControls.Windows.Forms.MessageForm>(f => f.DialogResult = DialogResult.Yes);
                info.ClickButton();
                Assert.False(Convert.ToBoolean(Scalar("SELECT InProgress FROM Incident WHERE IncidentID = " + id)));
                Assert.NotEqual(DBNull.Value, Scalar("SELECT EndDate FROM Incident WHERE IncidentID = " + id));
            }
        }
    
        private static void Type(Control root, string name, string text)
        {
            root.Controls.Find(name, true)[0].Text = text;
        }

        private static long Count(string sql)
        {
            return Convert.ToInt64(Scalar(sql));
        }

        /// <summary>Registers an evacuee from the Register button: names typed, then <paramref name="more"/>, then Finish.</summary>
        private static void Register(MainForm main, string first, string last, Action<EvacueeForm> more = null)
        {
            OnDialog<EvacueeForm>(f =>
            {
                Type(f, "_txtFName", first);
                Type(f, "_txtLName", last);
                if (more != null) more(f);
                Click(f, "_btnFinish");
            });
            Click(main, "_btnRegister");
        }

        [Fact]
        public void EvacueeRegisteredWithFamilyMemberThenEdited()
        {
            using (MainForm main = Start())
            {
                StartIncident(main, "Fire West");
                Register(main, "Anna", "Berg", f =>
                {
                    // Family tab: Add New switches the form to a blank member.
                    ((FamilyMembershipControl)f.Controls.Find("_ctrlFamily", true)[0]).AddFamilyMember(false);
                    Type(f, "_txtFName", "Ben");
                    Type(f, "_txtLName", "Berg");
                });
                int anna = Convert.ToInt32(Scalar("SELECT TraxID FROM TraxPerson WHERE FirstName = 'Anna'"));
                int ben = Convert.ToInt32(Scalar("SELECT TraxID FROM TraxPerson WHERE FirstName = 'Ben'"));
                Assert.Equal(1L, Count("SELECT COUNT(*) FROM TraxLink WHERE TraxID = " + ben + " AND ParentTraxID = " + anna));
                Assert.Equal(2L, Count("SELECT COUNT(*) FROM IncidentTrax WHERE TraxID IN (" + anna + "," + ben + ")"));
                Assert.Equal(2L, Count("SELECT COUNT(*) FROM TraxPII WHERE TraxID IN (" + anna + "," + ben + ")"));

                // Edit: select Anna in the list and press Edit.
                var list = Field<ListView>(main, "_lvwEvac");
                list.Items.Cast<ListViewItem>().First(i => (int)i.Tag == anna).Selected = true;
                OnDialog<EvacueeForm>(f => { Type(f, "_txtFName", "Annika"); Click(f, "_btnFinish"); });
                Click(main, "_btnUpdate");
                Assert.Equal("Annika", Scalar("SELECT FirstName FROM TraxPerson WHERE TraxID = " + anna));
            }
        }

        [Fact]
        public void EvacueeWithoutNameOrWithUsedIdentityCodeIsNotSaved()
        {
            using (MainForm main = Start())
            {
                StartIncident(main, "Storm East");
                long before = Count("SELECT COUNT(*) FROM TraxPerson");
                bool finishEnabled = true;
                OnDialog<EvacueeForm>(f =>
                {
                    Type(f, "_txtLName", "Nameless");
                    finishEnabled = f.Controls.Find("_btnFinish", true)[0].Enabled;
                    Click(f, "_btnCancel");
                });
                Click(main, "_btnRegister");
                Assert.False(finishEnabled);
                Assert.Equal(before, Count("SELECT COUNT(*) FROM TraxPerson"));

                // A second evacuee given the first one's identity code: the duplicates are listed and nothing is saved.
                Register(main, "Carl", "Dahl", f => Type(f, "_txtID", "DUP-1"));
                bool listed = false;
                Register(main, "Dora", "Dahl", f =>
                {
                    Type(f, "_txtID", "DUP-1");
                    OnDialog<Form>(d =>
                    {
                        listed = true;
                        d.Close();
                        OnDialog<EvacueeForm>(e => Click(e, "_btnCancel"));
                    }, "Duplicate Identity Codes");
                });
                Assert.True(listed);
                Assert.Equal(1L, Count("SELECT COUNT(*) FROM TraxPerson WHERE IdentityCode = 'DUP-1'"));
            }
        }
    }
}
