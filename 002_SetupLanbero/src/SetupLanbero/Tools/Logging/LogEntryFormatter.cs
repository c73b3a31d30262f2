using System.Collections.Generic;
using System.Linq;
using System.Text;
using SetupCore.Interfaces.Logging;

namespace SetupLanbero.Tools.Logging
{
    /// <summary>
    /// Builds one log line from the configured fields in the configured order.
    /// </summary>
    public class LogEntryFormatter : ILogEntryFormatter
    {
        private readonly string delimeter;
        private readonly string dateTimeFormat;
        private readonly LogOutputField[] outputFieldsAndOrder;
        public LogEntryFormatter(IEnumerable<LogOutputField> outputFieldsAndOrder,
                                   string dateTimeFormat = "yyyy/MM/dd HH:mm:ss", string delimeter = "|")
        {
            this.delimeter = delimeter;
            this.dateTimeFormat = dateTimeFormat;
            // Copied, so later changes to the source sequence do not alter the order.
            this.outputFieldsAndOrder = outputFieldsAndOrder.ToArray();
        }

        public string Format(string message, LogLevel level)
        {
            StringBuilder strbuilder = new StringBuilder();
            // Every field, including the last, ends with " | ". LEVEL then MESSAGE gives "<level>
            // | hi | ". Duplicated fields repeat, and an empty list gives "".
            for (int i = 0; i < outputFieldsAndOrder.Length; i++)
            {
                switch (outputFieldsAndOrder[i])
                {
                    case LogOutputField.LEVEL:
                        strbuilder.Append($"{System.Enum.GetName(typeof(LogLevel), level)} {delimeter} ");
                        break;
                    case LogOutputField.DATE_TIME:
                        // Local time, not UTC.
                        strbuilder.Append($"{System.DateTime.Now.ToString(dateTimeFormat)} {delimeter} ");
                        break;
                    case LogOutputField.MESSAGE:
                        strbuilder.Append($"{message} {delimeter} ");
                        break;
                    default://nothing added
                        break;
                }
            }
            return strbuilder.ToString();
        }
    }
}
