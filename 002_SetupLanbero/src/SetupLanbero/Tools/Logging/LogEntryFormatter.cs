/*
 * Turns a message and a level into one text line whose fields, and their order, come from the list
 * given to the constructor. Format walks that list and appends each field's text followed by a
 * spaced delimiter, so the line also ends with a delimiter. The module field walks the call stack
 * to find the first caller outside the formatter and the logger types, and reports that caller's
 * assembly name.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using SetupCore.Interfaces.Logging;

namespace SetupLanbero.Tools.Logging
{
    public class LogEntryFormatter : ILogEntryFormatter
    {
        private readonly string delimeter;
        private readonly string dateTimeFormat;
        /// <summary>
        /// Copied to an array once so Format can index it by position; a field listed twice is
        /// written twice.
        /// </summary>
        private readonly LogOutputField[] outputFieldsAndOrder;
        /// <summary>
        /// Only the second constructor sets this. The UtcDateTime field reads it, so a field list
        /// that uses UtcDateTime needs that constructor.
        /// </summary>
        private readonly Domain.Interfaces.ITimeWrapper timeWrapper;
        public LogEntryFormatter(IEnumerable<LogOutputField> outputFieldsAndOrder,
                                   string dateTimeFormat = "yyyy/MM/dd HH:mm:ss", string delimeter = "|")
        {
            this.delimeter = delimeter;
            this.dateTimeFormat = dateTimeFormat;
            this.outputFieldsAndOrder = outputFieldsAndOrder.ToArray();
        }

        /// <summary>
        /// UtcDateTime takes its time from the time wrapper.
        /// </summary>
        public LogEntryFormatter(IEnumerable<LogOutputField> outputFieldsAndOrder, Domain.Interfaces.ITimeWrapper timeWrapper,
                                   string dateTimeFormat = "yyyy/MM/dd HH:mm:ss", string delimeter = "|")
            : this(outputFieldsAndOrder, dateTimeFormat, delimeter)
        {
            this.timeWrapper = timeWrapper;
        }

        /// <summary>
        /// Fields the switch does not know add nothing. With fields LEVEL then MESSAGE, the default
        /// "|" delimiter and a level named L, the message "Started" becomes "L | Started | ".
        /// </summary>
        public string Format(string message, LogLevel level)
        {
            StringBuilder strbuilder = new StringBuilder();
            for (int i = 0; i < outputFieldsAndOrder.Length; i++)
            {
                switch (outputFieldsAndOrder[i])
                {
                    case LogOutputField.LEVEL:
                        strbuilder.Append($"{System.Enum.GetName(typeof(LogLevel), level)} {delimeter} ");
                        break;
                    case LogOutputField.DATE_TIME:
                        // DATE_TIME reads the local clock directly, whereas UtcDateTime goes
                        // through the time wrapper.
                        strbuilder.Append($"{System.DateTime.Now.ToString(dateTimeFormat)} {delimeter} ");
                        break;
                    case LogOutputField.MESSAGE:
                        strbuilder.Append($"{message} {delimeter} ");
                        break;
                    case LogOutputField.UtcDateTime:
                        strbuilder.Append($"{timeWrapper.GetDateTimeNow().ToUniversalTime().ToString(dateTimeFormat)} {delimeter} ");
                        break;
                    case LogOutputField.Module:
                        strbuilder.Append($"{GetModuleName()} {delimeter} ");
                        break;
                    default://nothing added
                        break;
                }
            }
            return strbuilder.ToString();
        }

        /// <summary>
        /// The assembly of the first caller on the stack that is neither this formatter nor a logger
        /// (the logger itself, or a wrapper that hands entries on to it).
        /// </summary>
        private static string GetModuleName()
        {
            // StackTrace(1) skips GetModuleName's own frame. Frames are read from the innermost
            // caller outward, and any frame without a declaring type is passed over.
            foreach (StackFrame frame in new StackTrace(1).GetFrames())
            {
                Type type = frame.GetMethod()?.DeclaringType;
                if (type == null || type == typeof(LogEntryFormatter) || typeof(ILogger).IsAssignableFrom(type) || typeof(Domain.Interfaces.ILogger).IsAssignableFrom(type))
                    continue;

                return type.Assembly.GetName().Name;
            }

            return string.Empty;
        }
    }
}
