/*
 * Builds an encoded input by hand and checks that DecodeStream returns just the payload rewound to
 * position zero, and that MapCode returns a listed value or -1.
 */
using System;
using System.IO;
using Xunit;


namespace App.Streams
{
    public class StreamDecoderTests
    {
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void DecodeStreamReturnsPayload(bool useCopier)
        {
            byte[] key = { 1, 2, 3, 4 };
            MemoryStream pad = new MemoryStream();
            // BinaryWriter writes "name" with a one-byte length prefix, so padContent is 5 bytes,
            // and byte 4 wraps around to key[0].
            new BinaryWriter(pad).Write("name");
            byte[] padContent = pad.ToArray();
            for (int i = 0; i < padContent.Length; i++)
            {
                padContent[i] ^= key[i % key.Length];
            }

            byte[] payload = new byte[5000];
            new Random(1).NextBytes(payload);
            MemoryStream input = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(input);
            writer.Write(true);
            writer.Write(useCopier);
            // The layout is two booleans, a ushort padding length, the masked padding, the 4-byte
            // key, then the payload.
            writer.Write((ushort)padContent.Length);
            writer.Write(padContent);
            writer.Write(key);
            writer.Write(payload);
            input.Position = 0L;

            MemoryStream output = StreamDecoder.DecodeStream(input);

            Assert.Equal(0L, output.Position);
            Assert.Equal(payload, output.ToArray());
        }

        [Fact]
        public void MapCodeGivesListedValueElseMinusOne()
        {
            Assert.Equal(-244, StreamDecoder.MapCode(120));
            Assert.Equal(-1, StreamDecoder.MapCode(130));
        }
    }
}
