/*
 * Generic per-type holder that keeps the ClientFactoryContext given at construction and returns
 * that same reference from Context.
 */
using System;

namespace Refit.HttpClientFactory.Internals
{
    internal class PerTypeClientFactory<T> : IPerTypeClientFactory
    {
        /// <summary>
        /// Set once in the constructor with no null check, so a null context is stored and returned
        /// as is.
        /// </summary>
        private readonly ClientFactoryContext _context;

        [NonSerialized]
        private string _defaultClientName;

        public PerTypeClientFactory(ClientFactoryContext context)
        {
            _context = context;
        }

        public ClientFactoryContext Context
        {
            get
            {
                return _context;
            }
        }
    }
}
