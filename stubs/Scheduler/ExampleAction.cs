// Stand-in for an action that brings its own configuration page: the plug-in finds it by the
// action's assembly and type name. Its page edits only whether the action is enabled.
using System.Windows.Forms;

namespace BelneVel.WNS_SchedulerRemoting
{
	public class ExampleAction : ISchedulerActionInterface
	{
		public ISchedulerActionConfigurationInterface GetConfigurationInterface()
		{
			return new ExampleActionPage();
		}
	}

	public class ExampleActionPage : UserControl, ISchedulerActionConfigurationInterface
	{
		public readonly CheckBox EnabledBox = new CheckBox { Text = "Example action enabled", AutoSize = true };

		public ExampleActionPage()
		{
			Controls.Add(EnabledBox);
		}

		public bool Accept(ref SchedulerActionConfigurationData data)
		{
			data.IsActionEnabled = EnabledBox.Checked;
			return true;
		}

		public Control GetNextPage(bool firstPage, ref SchedulerActionConfigurationData data)
		{
			EnabledBox.Checked = data.IsActionEnabled;
			return this;
		}
	}
}
