// Stand-in for the scheduler service: holds the actions read from a text file (one a line,
// fields split by '|' in the order of SchedulerActionConfigurationData) and serves them over
// .NET Remoting at the URL that the plug-in's SchedulerRemotingConfiguration.config names.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Threading;
using System.Xml;

namespace BelneVel.WNS_SchedulerRemoting
{
	public class SchedulerService : MarshalByRefObject, ISchedulerService
	{
		readonly List<SchedulerActionConfigurationData> actions;

		public SchedulerService(IEnumerable<SchedulerActionConfigurationData> actions)
		{
			this.actions = actions.ToList();
		}

		public SchedulerActionConfigurationData[] GetActions()
		{
			lock (actions)
			{
				return actions.ToArray();
			}
		}

		public void ChangeAction(SchedulerActionConfigurationData data)
		{
			lock (actions)
			{
				actions[actions.FindIndex(action => action.ActionName == data.ActionName)] = data;
			}
			Console.WriteLine("Changed: " + ToLine(data));
		}

		public override object InitializeLifetimeService()
		{
			return null;
		}

		public static SchedulerActionConfigurationData Parse(string line)
		{
			string[] fields = line.Split('|');
			return new SchedulerActionConfigurationData
			{
				ActionName = fields[0],
				ActionDescription = fields[1],
				ActionType = (SchedulerActionType) Enum.Parse(typeof(SchedulerActionType), fields[2]),
				ActionAssemblyName = fields[3],
				ActionTypeName = fields[4],
				FirstTimeToExecute = DateTime.Parse(fields[5], CultureInfo.InvariantCulture),
				LastExecutionTime = DateTime.Parse(fields[6], CultureInfo.InvariantCulture),
				IsActionEnabled = bool.Parse(fields[7]),
				RepeatInterval = TimeSpan.Parse(fields[8], CultureInfo.InvariantCulture),
				MinRepeatInterval = TimeSpan.Parse(fields[9], CultureInfo.InvariantCulture),
			};
		}

		public static string ToLine(SchedulerActionConfigurationData data)
		{
			return string.Join("|", data.ActionName, data.ActionDescription, data.ActionType, data.ActionAssemblyName,
				data.ActionTypeName, data.FirstTimeToExecute.ToString("s"), data.LastExecutionTime.ToString("s"),
				data.IsActionEnabled, data.RepeatInterval, data.MinRepeatInterval);
		}

		/// <summary>
		/// Serves this service on a tcp channel of the given name, at the port and object name of
		/// the well-known client entry in the remoting config file.
		/// </summary>
		public IChannel Serve(string configFile, string channelName)
		{
			XmlDocument config = new XmlDocument();
			config.Load(configFile);
			Uri url = new Uri(config.SelectSingleNode("//client/wellknown/@url").Value);
			TcpChannel channel = new TcpChannel(new Hashtable { { "name", channelName }, { "port", url.Port } }, null, null);
			ChannelServices.RegisterChannel(channel, false);
			RemotingServices.Marshal(this, url.AbsolutePath.Substring(1), typeof(ISchedulerService));
			return channel;
		}

		/// <summary>
		/// Reads the actions of a file; blank lines and lines that start with '#' are skipped.
		/// </summary>
		public static IEnumerable<SchedulerActionConfigurationData> Load(string file)
		{
			return File.ReadAllLines(file).Where(line => line.Trim().Length > 0 && !line.StartsWith("#")).Select(Parse);
		}

		static void Main(string[] args)
		{
			SchedulerService service = new SchedulerService(Load(args[0]));
			service.Serve("SchedulerRemotingConfiguration.config", "tcp");
			Console.WriteLine("Serving " + service.actions.Count + " actions");
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
