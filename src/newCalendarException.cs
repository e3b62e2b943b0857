/*
 * Exception carrying only a message, which is passed unchanged to Exception.
 */
using System;

namespace ChineseCalendar
{
    public class newCalendarException : Exception
    {
        public newCalendarException(string msg)
            : base(msg)
        {
        }
    }
}
