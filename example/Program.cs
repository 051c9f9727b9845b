/*
 * With no arguments, pipes standard input through StreamDecoder.DecodeStream to standard output;
 * otherwise prints StreamDecoder.MapCode for each argument.
 */
using System;
using System.IO;


namespace App.Streams
{
    internal static class Program
    {
        private static void Main(string[] args)
        {
            if (args.Length == 0)
            {
                using (Stream output = Console.OpenStandardOutput())
                {
                    StreamDecoder.DecodeStream(Console.OpenStandardInput()).CopyTo(output);
                }
                return;
            }

            foreach (string arg in args)
            {
                // int.Parse throws FormatException on a non-numeric argument, ending the run.
                Console.WriteLine(StreamDecoder.MapCode(int.Parse(arg)));
            }
        }
    }
}
