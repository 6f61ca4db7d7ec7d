/*
 * Pairs a search id with an exception that the manager builds from the native error message text.
 */
using System;

namespace CybeRix.CSharpWrapper.VideoSearch.Arguments
{
    public class ErrorEventArgs : EventArgs
    {
        public int SearchId { get; private set; }
        public readonly Exception Exception;

        public ErrorEventArgs(int searchId, Exception exception)
        {
            this.SearchId = searchId;
            this.Exception = exception;
        }
    }
}
