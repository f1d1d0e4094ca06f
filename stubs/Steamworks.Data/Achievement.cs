// Stand-in for Steamworks.Data.Achievement: an achievement by id keeps its state in memory; Trigger sets it, Clear resets it.
using System.Collections.Generic;

namespace Steamworks.Data
{
    public struct Achievement
    {
        internal static readonly HashSet<string> states = new HashSet<string>();
        public string Identifier { get; }
        public Achievement(string name) { Identifier = name; }
        public bool State { get { return states.Contains(Identifier); } }
        public bool Trigger(bool apply = true) { return states.Add(Identifier) || true; }
        public bool Clear() { states.Remove(Identifier); return true; }
    }
}
