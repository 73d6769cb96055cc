namespace Refit.HttpClientFactory.Internals
{
    /// <summary>
    /// Context shared by the per-type client factories; no member of it is read.
    /// </summary>
    internal class ClientFactoryContext
    {
    }
}
