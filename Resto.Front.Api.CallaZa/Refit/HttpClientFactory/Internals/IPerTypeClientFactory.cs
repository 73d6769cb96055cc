/*
 * Declares a contract that exposes a ClientFactoryContext through a read-only property.
 */
namespace Refit.HttpClientFactory.Internals
{
    internal interface IPerTypeClientFactory
    {
        ClientFactoryContext Context { get; }
    }
}
