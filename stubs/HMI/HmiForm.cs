// Stand-in for the operator panel (HMI): loads a plug-in assembly, builds the class marked with
// [PlugInPlacement], connects the model, sets the language and shows the plug-in in a window with
// a softkey for each of its commands plus Apply, Accept and a language switch, and a message list
// that also goes to standard output.
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using BelneVel.KRCModel;
using BelneVel.KRCModel.Messages;
using BelneVel.PlugIn;

namespace BelneVel.HMI
{
	public class HmiForm : Form
	{
		public readonly Model Model = new Model();
		public readonly PlugInBase PlugIn;
		public readonly ToolStrip Softkeys = new ToolStrip();
		readonly ListBox messageList = new ListBox();

		public HmiForm(string plugInPath)
		{
			PlugIn = LoadPlugIn(plugInPath);
			PlugIn.Dock = DockStyle.Fill;
			messageList.Dock = DockStyle.Bottom;
			messageList.Height = 80;
			Softkeys.Dock = DockStyle.Bottom;
			Controls.AddRange(new Control[] { PlugIn, messageList, Softkeys });
			Size = new Size(800, 520);

			foreach (CommandItem command in PlugIn.CommandMap)
			{
				CommandItem.CommandDelegate handler = command.Handler;
				Softkeys.Items.Add(command.Command.ToString(), null, delegate { handler(new object[0]); });
			}
			Softkeys.Items.Add("Apply", null, delegate { PlugIn.Apply(); });
			Softkeys.Items.Add("Accept", null, delegate { PlugIn.Accept(); });
			Softkeys.Items.Add("Language", null, delegate { SwitchLanguage(); });
			FormClosed += delegate { PlugIn.Disconnect(); };

			Model.Messages.Added += ShowMessage;
			PlugIn.Connect(Model);
			PlugIn.NewLanguage();
			Text = PlugIn.Text;
			PlugIn.Show(null);
		}

		static PlugInBase LoadPlugIn(string plugInPath)
		{
			foreach (Type type in Assembly.LoadFrom(plugInPath).GetTypes())
			{
				PlugInPlacementAttribute placement = (PlugInPlacementAttribute) Attribute.GetCustomAttribute(type, typeof(PlugInPlacementAttribute));
				if (placement != null)
				{
					return (PlugInBase) Activator.CreateInstance(type, placement.DisplayMode, placement.CommandBarMode);
				}
			}
			throw new ArgumentException("No class marked [PlugInPlacement] in " + plugInPath);
		}

		void SwitchLanguage()
		{
			Model.Language.Current = Model.Language.Current == "en" ? "de" : "en";
			PlugIn.NewLanguage();
			Text = PlugIn.Text;
		}

		void ShowMessage(MessageData message)
		{
			object[] parameters = new object[message.Parameters.Length];
			for (int i = 0; i < parameters.Length; i++)
			{
				bool translate = i < message.ToTranslate.Length && message.ToTranslate[i];
				parameters[i] = translate ? Model.Language.GetLanguageString(message.Module, message.Parameters[i]) : message.Parameters[i];
			}
			string line = string.Format("{0} {1} {2} [{3}] {4}", message.Type, message.Number, message.Key,
				string.Join(", ", message.Parameters), string.Format(Model.Language.GetLanguageString(message.Module, message.Key), parameters));
			messageList.Items.Add(line);
			Console.WriteLine(line);
		}

		[STAThread]
		static void Main(string[] args)
		{
			Application.Run(new HmiForm(args.Length > 0 ? args[0] : "SchedulerConfiguration.dll"));
		}
	}
}
