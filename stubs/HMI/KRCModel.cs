// Stand-in for the HMI's model (BelneVel.KRCModel) as a plug-in sees it: the message list,
// the log book, the language and the softkey commands. The HMI stand-in (HmiForm) creates it.
using System;
using System.Collections.Generic;
using System.IO;
using BelneVel.KRCModel.LogBook;
using BelneVel.KRCModel.Messages;

namespace BelneVel.KRCModel
{
	public interface IKRCModel
	{
		MessageList Messages { get; }

		LogList LogBook { get; }

		Language Language { get; }
	}

	public class Model : IKRCModel
	{
		readonly MessageList messages = new MessageList();
		readonly LogList logBook = new LogList();
		readonly Language language = new Language();

		public MessageList Messages { get { return messages; } }

		public LogList LogBook { get { return logBook; } }

		public Language Language { get { return language; } }
	}

	/// <summary>
	/// Texts of a module in the current language, read from "module.language.txt" (lines of
	/// key=text) in the working folder; a key without text is its own text.
	/// </summary>
	public class Language
	{
		readonly Dictionary<string, Dictionary<string, string>> tables = new Dictionary<string, Dictionary<string, string>>();

		public string Current = "en";

		public string GetLanguageString(string module, string key)
		{
			string file = module + "." + Current + ".txt";
			Dictionary<string, string> table;
			if (!tables.TryGetValue(file, out table))
			{
				table = new Dictionary<string, string>();
				if (File.Exists(file))
				{
					foreach (string line in File.ReadAllLines(file))
					{
						int separator = line.IndexOf('=');
						if (separator > 0)
						{
							table[line.Substring(0, separator)] = line.Substring(separator + 1);
						}
					}
				}
				tables[file] = table;
			}
			string text;
			return table.TryGetValue(key, out text) ? text : key;
		}
	}
}

namespace BelneVel.KRCModel.Commands
{
	public enum Commands { Refresh, TabForward }
}

namespace BelneVel.KRCModel.Messages
{
	public class MessageData
	{
		public enum MessageTypes { MSGTYPE_INFO, MSGTYPE_STATE, MSGTYPE_QUITTABLE }

		public MessageTypes Type;
		public string Source;
		public int Number;
		public string Module;
		public string Key;
		public string[] Parameters;
		public bool[] ToTranslate;
		public DateTime Time;
	}

	public class DialogData : MessageData
	{
		public string[] Answers;
	}

	public class MessageList
	{
		public readonly List<MessageData> Items = new List<MessageData>();

		public event Action<MessageData> Added;

		public MessageData CreateMessage(MessageData.MessageTypes type, string source, int number, string module, string key,
			string[] parameters, bool[] toTranslate, DateTime time)
		{
			return new MessageData { Type = type, Source = source, Number = number, Module = module, Key = key,
				Parameters = parameters, ToTranslate = toTranslate, Time = time };
		}

		public DialogData CreateDialog(string source, int number, string module, string key, string[] answers)
		{
			return new DialogData { Source = source, Number = number, Module = module, Key = key,
				Parameters = new string[0], ToTranslate = new bool[0], Time = DateTime.Now, Answers = answers };
		}

		public MessageData Add(MessageData message)
		{
			Items.Add(message);
			if (Added != null)
			{
				Added(message);
			}
			return message;
		}
	}
}

namespace BelneVel.KRCModel.LogBook
{
	public class LogData
	{
		public enum LogClasses { LOGCLASS_PLUGIN }

		public enum LogTypes { LOGTYPE_DOT_SYS }

		public LogClasses LogClass;
		public LogTypes LogType;
		public string Source;
		public uint Number;
		public string Module;
		public string Key;
		public string[] Parameters;
	}

	public class LogList
	{
		public readonly List<LogData> Items = new List<LogData>();

		public LogData CreateLog(LogData.LogClasses logClass, LogData.LogTypes logType, string source, uint number,
			string module, string key, string[] parameters)
		{
			return new LogData { LogClass = logClass, LogType = logType, Source = source, Number = number,
				Module = module, Key = key, Parameters = parameters };
		}

		public void Add(LogData log)
		{
			Items.Add(log);
		}
	}
}
