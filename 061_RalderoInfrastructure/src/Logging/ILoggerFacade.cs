/*
 * Logging abstraction with category and priority enums; AddSqlAppender takes a SQL connection
 * string for an extra log target. Normal is declared after High, so its numeric value is 3.
 */
using System;

namespace Raldero.Infrastructure.Logging
{
    public interface ILoggerFacade
    {
        void Log(string message, Categories category, Priorities priority);
        void Error(string message, Exception exception);
        void AddSqlAppender(string SqlConnectionString);
    }

    public enum Priorities
    {
        Low,
        Medium,
        High,
        Normal
    }

    public enum Categories
    {
        Debug,
        Exception,
        Info,
        Warn,
        UiMessages
    }
}
