// Stand-in for VelvaNex.exe, the separate fill editor that the add-in shells out to as
// VelvaNex.exe "<transfer file>" <switches>. It acts as an editor whose user saved without
// changes: the transfer file's text is written back as VelvaNexXfer.pat in the same folder.
using System;
using System.IO;

namespace VelvaNexStandIn
{
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length == 0) return 1;
            string transfer = args[0];
            File.WriteAllText(Path.Combine(Path.GetDirectoryName(transfer), "VelvaNexXfer.pat"), File.ReadAllText(transfer));
            return 0;
        }
    }
}
