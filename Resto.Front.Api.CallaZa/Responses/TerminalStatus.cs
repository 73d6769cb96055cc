/*
 * Terminal states: connected, inactive or error.
 */
namespace Resto.Front.Api.CallaZa.Responses
{
    public enum TerminalStatus
    {
        connected, inactive, error
    }
}
