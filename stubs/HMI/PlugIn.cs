// Stand-in for the HMI's plug-in interface (BelneVel.PlugIn): the members that the
// SchedulerConfiguration plug-in uses, and the host-facing calls through which HmiForm drives it.
using System;
using System.Windows.Forms;
using BelneVel.KRCModel;
using BelneVel.KRCModel.Commands;

namespace BelneVel.PlugIn
{
	public enum DispPlacement { Root }

	public enum DispMode { FullScreen }

	public enum CmdBarMode { HMIOnly }

	/// <summary>
	/// Marks the class that the HMI creates from a plug-in assembly, and the modes it is built with.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class PlugInPlacementAttribute : Attribute
	{
		public PlugInPlacementAttribute(DispPlacement placement)
		{
		}

		public DispMode DisplayMode { get; set; }

		public CmdBarMode CommandBarMode { get; set; }
	}

	public interface IPlugIn
	{
	}

	/// <summary>
	/// A softkey command and the plug-in's handler for it.
	/// </summary>
	public class CommandItem
	{
		public delegate void CommandDelegate(object[] args);

		public CommandItem(Commands command, CommandDelegate handler)
		{
			Command = command;
			Handler = handler;
		}

		public Commands Command { get; private set; }

		public CommandDelegate Handler { get; private set; }
	}

	public class PlugInBase : UserControl
	{
		protected IKRCModel krcModel;

		public PlugInBase(DispMode displayMode, CmdBarMode commandBarMode)
		{
		}

		public CommandItem[] CommandMap { get; private set; }

		protected void SetCommandMap(CommandItem[] commandMap)
		{
			CommandMap = commandMap;
		}

		// Called by the HMI
		public void Connect(IKRCModel model)
		{
			krcModel = model;
			OnConnection();
		}

		public void Disconnect()
		{
			OnDisconnection();
		}

		public void NewLanguage()
		{
			OnNewLanguage();
		}

		public void Apply()
		{
			OnApply();
		}

		public void Accept()
		{
			OnAccept();
		}

		protected virtual void OnConnection()
		{
		}

		protected virtual void OnDisconnection()
		{
		}

		protected virtual void OnApply()
		{
		}

		protected virtual void OnAccept()
		{
		}

		protected virtual void OnNewLanguage()
		{
		}

		public virtual void Show(object[] parameter)
		{
		}
	}
}
