using System.IO;


namespace App.Streams
{
    internal static class StreamCopier
    {
        public static void aaq(Stream input, Stream output)
        {
            input.CopyTo(output);
        }
    }
}
