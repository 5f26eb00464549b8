// The host's start: loads the logo scene and carries out the commands on standard input.
using System;

namespace Player {
    public static class Program {
        public static void Main() {
            Host.Start();
            Host.Run(Console.In);
        }
    }
}
