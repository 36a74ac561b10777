/*
 * Builds and posts messages, dialogs and log entries to the host model through static helpers, so
 * callers pass only an id and parameters. Every call goes through the static krcModel field, which
 * must be assigned before first use; the plug-in assigns it when it connects. The Create methods
 * only build the object, tagging it with source SCFG, the module name, the id as a number and the
 * id's name as text key. The Send, Show and Write methods build the object and then add it to the
 * model.
 */
using System;
using BelneVel.PlugIn;
using BelneVel.KRCModel;
using BelneVel.KRCModel.Commands;
using BelneVel.KRCModel.LogBook;
using BelneVel.KRCModel.Messages;

namespace BelneVel.SchedulerConfiguration
{
	/// <summary>
	/// Helperklasse zur Anzeige detailierter Nachrichten am Hauptfenster
	/// ohne komplizierte, lange Parameterliste
	/// </summary>
	sealed class MessageHelper
	{
		/// <summary>
		/// Shared by every helper here and by the plug-in's translation lookup; null until the
		/// plug-in connects.
		/// </summary>
		internal static IKRCModel krcModel;

		// Message source
		internal static readonly string thisSource = "SCFG";

		// Modulname
		internal static readonly string thisModule = Constants.ModuleName;

		internal static MessageData CreateInfo(Messages id, string[] parameter, bool[] toTranslate)
		{
			return krcModel.Messages.CreateMessage(MessageData.MessageTypes.MSGTYPE_INFO,
				thisSource, (int) id, thisModule, id.ToString(), parameter, toTranslate, DateTime.Now);
		}

		internal static MessageData CreateState(Messages id, string[] parameter, bool[] toTranslate)
		{
			return krcModel.Messages.CreateMessage(MessageData.MessageTypes.MSGTYPE_STATE,
				thisSource, (int) id, thisModule, id.ToString(), parameter, toTranslate, DateTime.Now);
		}

		internal static MessageData CreateQuitt(Messages id, string[] parameter, bool[] toTranslate)
		{
			return krcModel.Messages.CreateMessage(MessageData.MessageTypes.MSGTYPE_QUITTABLE,
				thisSource, (int) id, thisModule, id.ToString(), parameter, toTranslate, DateTime.Now);
		}

		internal static DialogData CreateDialog(Messages id, params string[] answers)
		{
			return krcModel.Messages.CreateDialog(thisSource, (int) id, thisModule, id.ToString(), answers);
		}

		internal static LogData CreateLog(LogMessages id, params string[] parameter)
		{
			return krcModel.LogBook.CreateLog(LogData.LogClasses.LOGCLASS_PLUGIN, LogData.LogTypes.LOGTYPE_DOT_SYS, 
				thisSource, (uint) id, thisModule, id.ToString(), parameter);
		}

		internal static DialogData ShowDialog(Messages id, params string[] answers)
		{
			// The cast requires that Add hand back the added object as a DialogData.
			return (DialogData) krcModel.Messages.Add(CreateDialog(id, answers));
		}

		internal static void SendInfo(Messages id, string[] parameter, bool[] toTranslate)
		{
			krcModel.Messages.Add(CreateInfo(id,parameter,toTranslate));
		}

		/// <summary>
		/// Returns the result of Add to the caller, whereas SendInfo discards it.
		/// </summary>
		internal static MessageData SendState(Messages id, string[] parameter, bool[] toTranslate) 
		{
			return krcModel.Messages.Add(CreateState(id,parameter,toTranslate));
		}

		internal static void WriteLog(LogMessages id, params string[] parameter)
		{
			krcModel.LogBook.Add(CreateLog(id, parameter));
		}

	}
}
