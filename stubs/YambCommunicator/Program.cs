// Starts the stand-in for the game's server: YambCommunicator.exe PORT name:password ...
using System;
using System.Linq;
using System.Threading;

namespace YambCommunicator
{
    static class Program
    {
        static void Main(string[] args)
        {
            Communicator communicator = new Communicator(Convert.ToInt32(args[0]), args.Skip(1));
            communicator.Start();
            Console.WriteLine("YambCommunicator stand-in listening on port " + args[0]);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
