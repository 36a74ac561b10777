/*
 * Runs the configuration plug-in end to end inside the HMI form against an in-process scheduler
 * service. Each test's constructor loads actions.txt into the service, serves it over a remoting
 * channel named "scheduler", then opens the form on the plug-in assembly. Helpers find the
 * plug-in's controls by name, press softkeys, raise protected control events and read back what
 * the scheduler stored and which messages the model received. StopScheduler can be called partway
 * through a test to take the scheduler away, and Dispose calls it again. Tests run one at a time
 * because they share the process's channel registration, current directory and forms.
 */
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Windows.Forms;
using BelneVel.HMI;
using BelneVel.WNS_SchedulerRemoting;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BelneVel.SchedulerConfiguration.Tests
{
	/// <summary>
	/// Each test runs the plug-in in the HMI stand-in against the scheduler stand-in, which serves
	/// the example actions in this process on a channel of its own.
	/// </summary>
	public class PlugInTests : IDisposable
	{
		readonly SchedulerService scheduler;
		/// <summary>
		/// Not readonly: StopScheduler sets it to null to mark the channel as already removed.
		/// </summary>
		IChannel channel;
		readonly HmiForm hmi;

		public PlugInTests()
		{
			// Relative paths for actions.txt, the remoting config, the plug-in assembly and the
			// Language text files all resolve against the current directory, so it is set to the
			// test assembly's folder first.
			Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
			scheduler = new SchedulerService(SchedulerService.Load("actions.txt"));
			// Serve takes the port and object name from the client entry of the same config file,
			// so the plug-in connects to this service.
			channel = scheduler.Serve("SchedulerRemotingConfiguration.config", "scheduler");
			hmi = new HmiForm("SchedulerConfiguration.dll");
			hmi.Show();
			// Lets queued window messages run before any assertion reads the plug-in's controls.
			Application.DoEvents();
		}

		public void Dispose()
		{
			StopScheduler();
			hmi.Dispose();
		}

		void StopScheduler()
		{
			// Makes a second call do nothing, so a test that already stopped the scheduler can
			// still be disposed.
			if (channel != null)
			{
				// After the object is disconnected and the channel removed, the plug-in's next
				// remoting call fails, which the "no scheduler" assertions depend on.
				RemotingServices.Disconnect(scheduler);
				ChannelServices.UnregisterChannel(channel);
				channel = null;
			}
		}

		/// <summary>
		/// Searches all nested controls; Single throws if the name is missing or appears twice, so
		/// a renamed control fails here.
		/// </summary>
		TreeView Tree { get { return (TreeView) hmi.PlugIn.Controls.Find("treeViewActions", true).Single(); } }

		ListView List { get { return (ListView) hmi.PlugIn.Controls.Find("descriptionList", true).Single(); } }

		// The page in front of the configuration container
		Control Page { get { return hmi.PlugIn.Controls.Find("configContainer", true).Single().Controls[0]; } }

		/// <summary>
		/// Looks only at the page's direct children; a missing name gives null from the indexer, so
		/// the test fails when the result is used.
		/// </summary>
		T Get<T>(string name) where T : Control
		{
			return (T) Page.Controls[name];
		}

		/// <summary>
		/// Depth-first over the whole tree; a later match overwrites an earlier one, and null is
		/// returned if no node has the text. The lambda is declared as null first so that it can
		/// call itself.
		/// </summary>
		TreeNode Node(string text)
		{
			TreeNode found = null;
			Action<TreeNodeCollection> search = null;
			search = nodes => { foreach (TreeNode node in nodes) { if (node.Text == text) found = node; search(node.Nodes); } };
			search(Tree.Nodes);
			return found;
		}

		/// <summary>
		/// Takes IEnumerable because TreeNodeCollection is not generic.
		/// </summary>
		static string[] Texts(IEnumerable nodes)
		{
			return nodes.Cast<TreeNode>().Select(node => node.Text).ToArray();
		}

		/// <summary>
		/// One string per row, with cells joined by '|', e.g. "ToolWear|Conditional actions|Counts
		/// the tool's cycles after each program".
		/// </summary>
		string[] Rows()
		{
			return List.Items.Cast<ListViewItem>()
				.Select(item => string.Join("|", item.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(cell => cell.Text))).ToArray();
		}

		/// <summary>
		/// Key, then the parameters joined by commas; a message without parameters keeps the space,
		/// as in "MsgErrorNoActions ".
		/// </summary>
		string[] Messages()
		{
			return hmi.Model.Messages.Items.Select(message => message.Key + " " + string.Join(",", message.Parameters)).ToArray();
		}

		/// <summary>
		/// Softkey texts are the command names, "Apply", "Accept" and "Language" as HmiForm adds
		/// them; Single throws on an unknown text.
		/// </summary>
		void Press(string softkey)
		{
			hmi.Softkeys.Items.Cast<ToolStripItem>().Single(item => item.Text == softkey).PerformClick();
		}

		// Raises a control's event the way its own input handling does
		static void Raise(Control control, string onEvent, EventArgs args)
		{
			// The On* methods are protected, so they are found with NonPublic | Instance and
			// invoked to notify the event's subscribers without real input.
			typeof(Control).GetMethod(onEvent, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { args });
		}

		/// <summary>
		/// Reads the service directly rather than through the channel, so it still works after
		/// StopScheduler.
		/// </summary>
		SchedulerActionConfigurationData Stored(string name)
		{
			return scheduler.GetActions().Single(action => action.ActionName == name);
		}

		[Fact]
		public void Start_ShowsBaseAndConditionalActions_AndListsTheRootsChildren()
		{
			Assert.Equal(new[] { "Actions" }, Texts(Tree.Nodes));
			Assert.Equal(new[] { "Scheduled actions", "Conditional actions" }, Texts(Tree.Nodes[0].Nodes));
			Assert.Equal(new[] { "Backup", "LogCleanup" }, Texts(Node("Scheduled actions").Nodes));
			// Heartbeat, an Internal action, is left out.
			Assert.Equal(new[] { "GripperCheck", "ToolWear" }, Texts(Node("Conditional actions").Nodes));
			// The root is selected at start, so the list shows its children; the second cell is
			// the parent node, and for a category the description repeats its name.
			Assert.Equal(new[] { "Scheduled actions|Actions|Scheduled actions", "Conditional actions|Actions|Conditional actions" }, Rows());
			Assert.Equal("Scheduler configuration", hmi.Text);
			Assert.Empty(Messages());
		}

		[Fact]
		public void Refresh_RebuildsTheTree_AndReportsNoActionsWithoutAScheduler()
		{
			SchedulerActionConfigurationData toolWear = Stored("ToolWear");
			// Changing the type in the scheduler moves ToolWear from the conditional branch to the
			// scheduled one on the next Refresh.
			toolWear.ActionType = SchedulerActionType.Base;
			scheduler.ChangeAction(toolWear);
			Press("Refresh");
			Assert.Equal(new[] { "Backup", "LogCleanup", "ToolWear" }, Texts(Node("Scheduled actions").Nodes));
			// Refresh selects the root again.
			Assert.Same(Node("Actions"), Tree.SelectedNode);
			Assert.Empty(Messages());

			StopScheduler();
			Press("Refresh");
			// Without a scheduler, Refresh adds one message without parameters and empties both
			// categories but keeps the categories themselves.
			Assert.Equal(new[] { "MsgErrorNoActions " }, Messages());
			Assert.Empty(Node("Scheduled actions").Nodes);
			Assert.Empty(Node("Conditional actions").Nodes);
		}

		[Fact]
		public void Browse_ACategoryListsItsActions_AndDoubleClickingARowSelectsItsNode()
		{
			Tree.SelectedNode = Node("Conditional actions");
			Assert.Equal(new[] {
				"GripperCheck|Conditional actions|Tests the gripper when the cell is idle",
				"ToolWear|Conditional actions|Counts the tool's cycles after each program" }, Rows());
			// Selecting the second row and double-clicking it selects that action's node in the
			// tree.
			List.Items[1].Selected = true;
			Raise(List, "OnDoubleClick", EventArgs.Empty);
			Assert.Same(Node("ToolWear"), Tree.SelectedNode);

			StopScheduler();
			Press("Refresh");
			Tree.SelectedNode = Node("Scheduled actions");
			// An empty category shows a single placeholder row.
			Assert.Equal(new[] { "No actions defined" }, Rows());
		}

		[Fact]
		public void ActionPage_ShowsTheActionsTiming_AndEnablesWhatDependsOnTheCheckBoxes()
		{
			Tree.SelectedNode = Node("Backup");
			Assert.IsType<TimeActionConfiguration>(Page);
			Assert.Equal("Backup", Get<TextBox>("textBoxActionName").Text);
			Assert.Equal(new DateTime(2026, 12, 14, 2, 0, 0), Get<DateTimePicker>("dtStartAt").Value);
			Assert.Equal(new DateTime(2026, 12, 13, 2, 0, 0), Get<DateTimePicker>("dtLastRun").Value);
			Assert.True(Get<RadioButton>("radioButtonDay").Checked);
			// The custom value box is disabled while a fixed period such as day is chosen.
			Assert.False(Get<NumericUpDown>("numericUpDownCustomTime").Enabled);

			// Never run, no start time, every 90 seconds, at least every 10 seconds
			DateTime before = DateTime.Now;
			Tree.SelectedNode = Node("LogCleanup");
			// An action with no start time shows the current time, so the check allows a range up
			// to now.
			Assert.InRange(Get<DateTimePicker>("dtStartAt").Value, before.AddSeconds(-1), DateTime.Now);
			Assert.Equal(DateTimePicker.MinDateTime, Get<DateTimePicker>("dtLastRun").Value);
			Assert.True(Get<RadioButton>("radioButtonCustom").Checked);
			// 90 seconds are shown as 90 with unit index 0; LogCleanup's minimum of 10 seconds
			// becomes the box's Minimum of 10.
			Assert.Equal(90, Get<NumericUpDown>("numericUpDownCustomTime").Value);
			Assert.Equal(0, Get<ComboBox>("comboBoxMH").SelectedIndex);
			Assert.Equal(10, Get<NumericUpDown>("numericUpDownCustomTime").Minimum);
			Get<ComboBox>("comboBoxMH").SelectedIndex = 1;
			// In unit 1 the same minimum shows as 1.
			Assert.Equal(1, Get<NumericUpDown>("numericUpDownCustomTime").Minimum);

			Get<CheckBox>("checkBoxCyclic").Checked = false;
			// Unticking cyclic disables the period choices; unticking enable also disables the
			// start time and the cyclic box.
			Assert.False(Get<RadioButton>("radioButtonDay").Enabled);
			Assert.False(Get<NumericUpDown>("numericUpDownCustomTime").Enabled);
			Get<CheckBox>("checkBoxCyclic").Checked = true;
			Assert.True(Get<NumericUpDown>("numericUpDownCustomTime").Enabled);
			Get<CheckBox>("checkBoxEnable").Checked = false;
			Assert.False(Get<DateTimePicker>("dtStartAt").Enabled);
			Assert.False(Get<CheckBox>("checkBoxCyclic").Enabled);
			Assert.False(Get<RadioButton>("radioButtonCustom").Enabled);

			// Every 2 hours
			Tree.SelectedNode = Node("ToolWear");
			// Two hours are shown as 2 with unit index 2.
			Assert.Equal(2, Get<NumericUpDown>("numericUpDownCustomTime").Value);
			Assert.Equal(2, Get<ComboBox>("comboBoxMH").SelectedIndex);

			// Disabled, every week
			SchedulerActionConfigurationData backup = Stored("Backup");
			backup.IsActionEnabled = false;
			backup.RepeatInterval = TimeSpan.FromDays(7);
			scheduler.ChangeAction(backup);
			Press("Refresh");
			Tree.SelectedNode = Node("Backup");
			// A repeat interval of 7 days is shown with the week option after a Refresh.
			Assert.True(Get<RadioButton>("radioButtonWeek").Checked);
		}

		[Fact]
		public void ActionsOwnPage_IsShownAndApplied_AndAMissingAssemblyGetsTheTimePage()
		{
			Tree.SelectedNode = Node("GripperCheck");
			// GripperCheck names the example action, so the plug-in shows that action's own page,
			// and Apply stores what the page's Accept wrote.
			ExampleActionPage page = Assert.IsType<ExampleActionPage>(Page);
			Assert.True(page.EnabledBox.Checked);
			page.EnabledBox.Checked = false;
			Press("Apply");
			Assert.False(Stored("GripperCheck").IsActionEnabled);

			Tree.SelectedNode = Node("ToolWear");
			// ToolWear gets the standard time page instead of a page of its own.
			Assert.IsType<TimeActionConfiguration>(Page);
		}

		[Fact]
		public void Apply_SendsTheAcceptedDataToTheScheduler()
		{
			Tree.SelectedNode = Node("Backup");
			Get<RadioButton>("radioButtonWeek").Checked = true;
			Press("Apply");
			Assert.Equal(TimeSpan.FromDays(7), Stored("Backup").RepeatInterval);
			// A successful Apply adds MsgActionConfigured with the action's name.
			Assert.Equal(new[] { "MsgActionConfigured Backup" }, Messages());

			Press("Refresh");
			Tree.SelectedNode = Node("Backup");
			// Refresh reads the stored data back, showing that the weekly interval reached the
			// scheduler.
			Assert.True(Get<RadioButton>("radioButtonWeek").Checked);
		}

		[Fact]
		public void Apply_ReportsInvalidDataAndAMissingScheduler_AndSendsNothingForACategory()
		{
			Tree.SelectedNode = Node("Scheduled actions");
			Press("Apply");
			// Apply on a category sends nothing and reports nothing.
			Assert.Empty(Messages());

			// 5 seconds where the minimum is 1 minute
			Tree.SelectedNode = Node("Backup");
			Get<RadioButton>("radioButtonCustom").Checked = true;
			Get<ComboBox>("comboBoxMH").SelectedIndex = 0;
			Get<NumericUpDown>("numericUpDownCustomTime").Value = 5;
			Press("Apply");
			// The scheduler keeps Backup's interval of one day, and MsgErrorInConfigData is
			// reported.
			Assert.Equal(TimeSpan.FromDays(1), Stored("Backup").RepeatInterval);
			Assert.Equal(new[] { "MsgErrorInConfigData Backup" }, Messages());

			StopScheduler();
			Get<RadioButton>("radioButtonWeek").Checked = true;
			Press("Apply");
			// Without a scheduler, Apply reports MsgErrorUnkByConfig.
			Assert.Equal("MsgErrorUnkByConfig Backup", Messages().Last());
		}

		[Fact]
		public void Keys_TabForwardMovesFocusOn_RightArrowOnALeafEntersThePage_LeftArrowLeavesTheList()
		{
			Tree.SelectedNode = Node("Actions");
			Tree.Focus();
			Raise(Tree, "OnKeyDown", new KeyEventArgs(Keys.Right));
			// Right on a node that has children leaves focus in the tree; on a leaf it moves focus
			// into the page.
			Assert.True(Tree.Focused);
			Tree.SelectedNode = Node("Backup");
			Raise(Tree, "OnKeyDown", new KeyEventArgs(Keys.Right));
			Assert.True(Page.ContainsFocus);

			Tree.SelectedNode = Node("Scheduled actions");
			List.Focus();
			Raise(List, "OnKeyDown", new KeyEventArgs(Keys.Left));
			// Left in the list sends focus back to the tree.
			Assert.True(Tree.Focused);

			// The softkey sends Tab to the active window (which takes a window manager); it goes
			// through the message loop.
			bool listFocusedAfterTab = false;
			int tick = 0;
			Timer timer = new Timer { Interval = 200 };
			// The first tick focuses the tree and presses TabForward; the second reads where focus
			// went and closes the form, which ends Application.Run.
			timer.Tick += delegate
			{
				if (++tick == 1)
				{
					Tree.Focus();
					Press("TabForward");
					return;
				}
				timer.Stop();
				listFocusedAfterTab = List.Focused;
				hmi.Close();
			};
			timer.Start();
			Application.Run(hmi);
			Assert.True(listFocusedAfterTab);
		}

		[Fact]
		public void Language_SwitchRetranslatesHeadersTitleAndTree()
		{
			// The first press switches the language from "en" to "de", so texts come from the
			// module's .de.txt files in the working folder.
			Press("Language");
			Assert.Equal("Scheduler-Konfiguration", hmi.Text);
			Assert.Equal(new[] { "Name", "Typ", "Beschreibung" }, List.Columns.Cast<ColumnHeader>().Select(column => column.Text));
			Assert.Equal(new[] { "Zeitgesteuerte Aktionen", "Bedingte Aktionen" }, Texts(Node("Aktionen").Nodes));
		}
	}
}
