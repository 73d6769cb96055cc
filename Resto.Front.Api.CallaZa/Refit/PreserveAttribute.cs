using System;

namespace Resto.Front.Api.CallaZaRefitInternalGenerated
{
    /// <summary>
    /// Marks the generated Refit client so that linkers keep it.
    /// </summary>
    internal sealed class PreserveAttribute : Attribute
    {
    }
}
