/*
 * Copies the rest of input into output, starting at each stream's current position.
 */
using System.IO;


namespace App.Streams
{
    internal static class StreamCopier
    {
        public static void Copy(Stream input, Stream output)
        {
            input.CopyTo(output);
        }
    }
}
