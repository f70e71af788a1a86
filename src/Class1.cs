/*
 * Prints the number of files and then the number of folders reported by Utilities.Count for the
 * path given as the first command-line argument, which must be present.
 */
using System;
using System.Linq;
using CommonUtils;

public class Class1 {
    static void Main(string[] args) {
        Console.WriteLine("# Files in " + args[0] + @": {0}", Utilities.Count(args[0],CommonUtils.TYPE.FILE));
        Console.WriteLine("# Folders in " + args[0] + @": {0}", Utilities.Count(args[0],CommonUtils.TYPE.DIRECTORY));
    }
}
