/*
 * Reports a search's progress as a type and value pair, passed unchanged from the native progress
 * callback along with the search id.
 */
using System;

namespace CybeRix.CSharpWrapper.VideoSearch.Arguments
{
    public class ProgressEventArgs : EventArgs
    {
        public int     Type { get; private set; }
        public int     Value { get; private set; }
        public int     SearchId { get; private set; }

        public ProgressEventArgs(int searchId, int type, int value)
        {
            this.SearchId   =   searchId;
            this.Type       =   type;
            this.Value      =   value;
        }
    }
}
