/*
 * Reads a header from a stream, unmasks a length-prefixed block with a repeating four-byte XOR
 * key, parses a string from it, then copies the rest of the input into a new memory stream rewound
 * to its start. The second header flag chooses whether the copy goes through StreamCopier.Copy or
 * the local buffered loop. MapCode is a separate fixed lookup from integer codes to negative
 * values.
 */
using System.IO;


namespace App.Streams
{
    internal partial class StreamDecoder
    {
        public static MemoryStream DecodeStream(Stream input)
        {
            BinaryReader binaryReader = new BinaryReader(input);

            // The first flag is read only to move past it; its value is discarded.
            binaryReader.ReadBoolean();
            bool useCopier = binaryReader.ReadBoolean();
            // The length is an unsigned 16-bit value, so the block holds 0 to 65535 bytes.
            int padContentLength = binaryReader.ReadUInt16();

            byte[] padContent = new byte[padContentLength];
            binaryReader.Read(padContent, 0, padContentLength);

            byte[] key = new byte[4];
            binaryReader.Read(key, 0, key.Length);

            for (int i = 0; i < padContentLength; i++)
            {
                // The key index wraps, so byte 5 is XORed with key[1].
                padContent[i] = (byte)(padContent[i] ^ key[i % key.Length]);
            }

            // The string is parsed from a separate stream and then discarded, so the input stays
            // positioned just after the key, where the copied body begins.
            new BinaryReader(new MemoryStream(padContent, false)).ReadString();

            MemoryStream decryptedStream = new MemoryStream();
            if (useCopier)
            {
                StreamCopier.Copy(binaryReader.BaseStream, decryptedStream);
            }
            else
            {
                CopyStream(binaryReader.BaseStream, decryptedStream);
            }

            // The stream is rewound so callers read from the first copied byte.
            decryptedStream.Position = 0L;
            return decryptedStream;
        }

        private static void CopyStream(Stream input, Stream output)
        {
            byte[] buffer = new byte[4096];
            while (true)
            {
                int bytesRead = input.Read(buffer, 0, buffer.Length);
                // A read of zero bytes means end of input and stops the loop.
                if (bytesRead > 0)
                {
                    output.Write(buffer, 0, bytesRead);
                    continue;
                }
                break;
            }
        }

        public StreamDecoder()
        {

        }

        internal static int MapCode(int code)
        {
            switch (code)
            {
                case 120:
                    return -244;
                case 121:
                    return -241;
                case 122:
                    return -238;
                case 123:
                    return -255;
                case 124:
                    return -256;
                case 125:
                    return -245;
                case 126:
                    return -252;
                case 127:
                    return -251;
                case 128:
                    return -253;
                case 129:
                    return -243;
                case 133:
                    return -246;
                case 138:
                    return -250;
                default:
                    // Codes not listed above map to -1.
                    return -1;
            }
        }
    }
}
