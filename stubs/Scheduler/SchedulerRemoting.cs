// Stand-in for the scheduler's remoting contract (BelneVel.WNS_SchedulerRemoting): the service
// interface, an action's configuration data and the interfaces of an action's own page.
using System;
using System.Windows.Forms;

namespace BelneVel.WNS_SchedulerRemoting
{
	public enum SchedulerActionType { Base, Conditional, Internal }

	[Serializable]
	public class SchedulerActionConfigurationData
	{
		public string ActionName;
		public string ActionDescription;
		public SchedulerActionType ActionType;
		public string ActionAssemblyName;
		public string ActionTypeName;
		public DateTime FirstTimeToExecute;
		public DateTime LastExecutionTime;
		public bool IsActionEnabled;
		public TimeSpan RepeatInterval;
		public TimeSpan MinRepeatInterval;

		// The page that edits this action lives on the client only.
		[NonSerialized]
		public ISchedulerActionConfigurationInterface ConfigurationInterface;
	}

	public interface ISchedulerService
	{
		SchedulerActionConfigurationData[] GetActions();

		void ChangeAction(SchedulerActionConfigurationData data);
	}

	/// <summary>
	/// A page that edits an action's configuration data.
	/// </summary>
	public interface ISchedulerActionConfigurationInterface
	{
		bool Accept(ref SchedulerActionConfigurationData data);

		Control GetNextPage(bool firstPage, ref SchedulerActionConfigurationData data);
	}

	/// <summary>
	/// An action that brings its own configuration page.
	/// </summary>
	public interface ISchedulerActionInterface
	{
		ISchedulerActionConfigurationInterface GetConfigurationInterface();
	}
}
