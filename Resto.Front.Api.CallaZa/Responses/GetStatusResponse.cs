/*
 * Reply holding a terminal status, a timestamp and a message, mapped by property name.
 */
using System;

namespace Resto.Front.Api.CallaZa.Responses
{
    public class GetStatusResponse
    {
        public TerminalStatus Status { get; set; }
        public DateTime Timestamp { get; set; }
        public string Message { get; set; }
    }
}
