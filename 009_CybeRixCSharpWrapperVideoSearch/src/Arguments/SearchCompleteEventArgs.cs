/*
 * Tells a completion handler which search id has finished.
 */
using System;

namespace CybeRix.CSharpWrapper.VideoSearch.Arguments
{
    public class SearchCompleteEventArgs : EventArgs
    {
        public int SearchId { get; private set; }
        
        public SearchCompleteEventArgs(int searchId)
        {
            this.SearchId = searchId;
        }
    }
}
