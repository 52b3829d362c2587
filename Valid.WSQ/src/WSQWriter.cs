/*
 * Serializes a filled-in WSQImage into the WSQ byte layout. The output is a start marker, an
 * optional comment, transform, quantization and frame segments, three compressed blocks and an end
 * marker. Every segment opens with a 16-bit marker, and most with a 16-bit length, both written
 * high byte first by WriteUShort. Each Huffman.GenerateHuffmanTable call fills pcode, len and
 * valptr by ref. Those arrays then feed WriteHuffmanTable and CompressBlock. Block 0 uses table 0,
 * and blocks 1 and 2 share table 1. The image's size, quantization values, midpoint, rescale and
 * block sizes must be set before Write.
 */
namespace Valid.WSQ
{
    using Valid.WSQ.Infrastructure.Models;
    using Valid.WSQ.Infrastructure.Models.Enums;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Text;

    [ComVisible(false)]
    internal class WSQWriter
    {
        private WSQImage _wsq;

        public WSQWriter(WSQImage wsq)
        {
            this._wsq = wsq;
        }

        /// <summary>
        /// Encoding happens fully in memory first, so the file is written only after encoding
        /// succeeds, overwriting any existing file.
        /// </summary>
        public void Write(string path)
        {
            byte[] output = null;
            this.Write(ref output);
            File.WriteAllBytes(path, output);
        }

        public void Write(ref byte[] output)
        {
            int blockZeroCounter = 0;
            int zeroCounter = 0;
            // Width times height is only the starting capacity; the stream grows if the output is
            // larger.
            MemoryStream stream = new MemoryStream(this._wsq._size.Width * this._wsq._size.Height);
            this.WriteUShort((ushort) MarkerType.SOI, stream);
            // An empty comment writes no comment segment at all.
            if (this._wsq.Comment.Length > 0)
            {
                this.WriteUShort((ushort) MarkerType.COM, stream);
                byte[] bytes = Encoding.GetEncoding(1252).GetBytes(this._wsq.Comment);
                // The length counts its own two bytes, so a 10-byte comment is written with length
                // 12.
                this.WriteUShort((ushort) (bytes.Length + 2), stream);
                stream.Write(bytes, 0, bytes.Length);
            }
            this.WriteTransformTable(stream);
            this.WriteQuantizationTable(stream);
            this.WriteFrameHeader(stream);
            byte[] len = null;
            byte[] valptr = null;
            SHuffmanCode[] pcode = null;
            // Table 0 is generated with start 0 and the single size _qsize1, the same range block
            // 0 compresses below.
            Huffman.GenerateHuffmanTable(ref this._wsq, ref pcode, ref len, ref valptr, this._wsq._sip, 0, new int[] { this._wsq._qsize1 });
            this.WriteHuffmanTable(stream, MarkerType.DHT, 0, ref len, ref valptr);
            this.WriteBlockHeader(stream, 0);
            byte[] block = Huffman.CompressBlock(ref this._wsq, ref pcode, ref zeroCounter, 0, this._wsq._qsize1);
            stream.Write(block, 0, block.Length);
            // Table 1 is generated once over both later ranges, starting at _qsize1 with sizes
            // _qsize2 and _qsize3, so pcode now serves blocks 1 and 2.
            Huffman.GenerateHuffmanTable(ref this._wsq, ref pcode, ref len, ref valptr, this._wsq._sip, this._wsq._qsize1, new int[] { this._wsq._qsize2, this._wsq._qsize3 });
            this.WriteHuffmanTable(stream, MarkerType.DHT, 1, ref len, ref valptr);
            this.WriteBlockHeader(stream, 1);
            // Each block counts its zero runs afresh, so blockZeroCounter is reset before block 2.
            block = Huffman.CompressBlock(ref this._wsq, ref pcode, ref blockZeroCounter, this._wsq._qsize1, this._wsq._qsize2);
            stream.Write(block, 0, block.Length);
            blockZeroCounter = 0;
            // Block 2 repeats table id 1 because it reuses table 1 rather than getting its own DHT
            // segment.
            this.WriteBlockHeader(stream, 1);
            // The ranges are adjacent: with sizes 100, 200 and 300 they start at 0, 100 and 300.
            block = Huffman.CompressBlock(ref this._wsq, ref pcode, ref blockZeroCounter, this._wsq._qsize1 + this._wsq._qsize2, this._wsq._qsize3);
            stream.Write(block, 0, block.Length);
            this.WriteUShort((ushort) MarkerType.EOI, stream);
            output = stream.ToArray();
            stream.Dispose();
            stream = null;
        }

        /// <summary>
        /// Reverses in place and returns the same array; the middle byte of an odd-length array
        /// stays put.
        /// </summary>
        private static byte[] ReverseBytes(byte[] inArray)
        {
            int index = inArray.Length - 1;
            for (int i = 0; i < (inArray.Length / 2); i++)
            {
                byte temp = inArray[i];
                inArray[i] = inArray[index];
                inArray[index] = temp;
                index--;
            }
            return inArray;
        }

        private void WriteUShort(ushort s, MemoryStream m)
        {
            // BitConverter emits host byte order. On a little-endian host, reversing gives high
            // byte first, so 0xffa0 is written as ff a0.
            m.Write(ReverseBytes(System.BitConverter.GetBytes(s)), 0, 2);
        }

        private void WriteTransformTable(MemoryStream m)
        {
            this.WriteUShort((ushort) MarkerType.DTT, m);
            // 0x3a is 58: the two-byte length, two single bytes and nine six-byte entries.
            this.WriteUShort(0x3a, m);
            m.WriteByte(9);
            m.WriteByte(7);
            m.Write(new byte[] { 0, 9, 50, 0xd3, 0x26, 60 }, 0, 6);
            m.Write(new byte[] { 0, 10, 0xe0, 0xf3, 0x1a, 0x84 }, 0, 6);
            m.Write(new byte[] { 1, 10, 0x41, 0xef, 0xf1, 0xbc }, 0, 6);
            m.Write(new byte[] { 1, 11, 0x8e, 0x27, 0x65, 0x3f }, 0, 6);
            m.Write(new byte[] { 0, 11, 0xe1, 0x79, 0xa4, 0xdd }, 0, 6);
            m.Write(new byte[] { 0, 9, 0x2e, 0xff, 0x55, 0xd3 }, 0, 6);
            m.Write(new byte[] { 1, 10, 0xf9, 0x33, 0xd1, 0xb6 }, 0, 6);
            m.Write(new byte[] { 1, 11, 0xf2, 0x87, 0x1f, 0x37 }, 0, 6);
            m.Write(new byte[] { 0, 10, 0x26, 0x77, 0xda, 12 }, 0, 6);
        }

        private unsafe void WriteQuantizationTable(MemoryStream m)
        {
            byte qbssPower;
            byte qzbsPower;
            ushort qbssMantissa = 0;
            ushort qzbsMantissa = 0;
            this.WriteUShort((ushort) MarkerType.DQT, m);
            // 0x185 is 389: two length bytes, one byte, one ushort and 64 six-byte entries.
            this.WriteUShort(0x185, m);
            m.WriteByte(2);
            this.WriteUShort(0x2c, m);
            // Pins the two 64-float inline arrays so they can be read through pointers within the
            // loop bound of 64.
            fixed (float* qbss = this._wsq._qvalues.qbss, qzbs = this._wsq._qvalues.qzbs)
            {
                for (int i = 0; i < 64; i++)
                {
                    // Entries 60 to 63 are always zeros, which keeps the segment at 64 entries.
                    if ((i < 0) || (i >= 60))
                    {
                        qbssPower = 0;
                        qzbsPower = 0;
                        qbssMantissa = 0;
                        qzbsMantissa = 0;
                    }
                    else if (qbss[i] != 0f)
                    {
                        // A nonzero value is stored as a decimal exponent plus a 16-bit mantissa:
                        // multiply by 10 until it reaches 65535, then back off one step. For 12.5
                        // this gives 125, 1250, 12500, 125000 at power 4, so power 3 and mantissa
                        // 12500, read back as 12500 / 10^3.
                        float value = qbss[i];
                        qbssPower = 0;
                        if (value < 65535f)
                        {
                            while (value < 65535f)
                            {
                                qbssPower++;
                                value *= 10f;
                            }
                            qbssPower--;
                            qbssMantissa = (ushort) this.sround(value / 10f);
                        }
                        else
                        {
                            value = qbss[i];
                        }
                        // qzbs uses the same encoding, but only when the matching qbss entry is
                        // nonzero.
                        value = qzbs[i];
                        qzbsPower = 0;
                        if (value < 65535f)
                        {
                            while (value < 65535f)
                            {
                                qzbsPower++;
                                value *= 10f;
                            }
                            qzbsPower--;
                            qzbsMantissa = (ushort) this.sround(value / 10f);
                        }
                        else
                        {
                            value = qzbs[i];
                        }
                    }
                    else
                    {
                        // A zero qbss entry writes zeros for both values, whatever qzbs holds.
                        qbssPower = 0;
                        qzbsPower = 0;
                        qbssMantissa = 0;
                        qzbsMantissa = 0;
                    }
                    // Entry layout: qbss exponent, qbss mantissa, qzbs exponent, qzbs mantissa.
                    m.WriteByte(qbssPower);
                    this.WriteUShort(qbssMantissa, m);
                    m.WriteByte(qzbsPower);
                    this.WriteUShort(qzbsMantissa, m);
                }
            }
        }

        private void WriteFrameHeader(MemoryStream m)
        {
            this.WriteUShort((ushort) MarkerType.SOF, m);
            // 0x11 is 17: the length field, two bytes, height, width, two exponent-and-mantissa
            // pairs, one byte and a final ushort.
            this.WriteUShort(0x11, m);
            m.WriteByte(0);
            m.WriteByte(0xff);
            // Height is written before width, and both are truncated to 16 bits.
            this.WriteUShort((ushort) this._wsq._size.Height, m);
            this.WriteUShort((ushort) this._wsq._size.Width, m);
            float value = this._wsq._midpoint;
            byte power = 0;
            ushort mantissa;
            // The zero check is needed because zero times 10 never reaches 65535. For a midpoint
            // of 127.5 the loop gives 1275, 12750, 127500 at power 3, so power 2 and mantissa
            // 12750.
            if (value != 0f)
            {
                while (value < 65535f)
                {
                    power++;
                    value *= 10f;
                }
                power--;
                mantissa = (ushort) this.sround(value / 10f);
            }
            else
            {
                mantissa = 0;
            }
            m.WriteByte(power);
            this.WriteUShort(mantissa, m);
            // rescale is encoded the same way as midpoint.
            value = this._wsq._rescale;
            power = 0;
            if (value != 0f)
            {
                while (value < 65535f)
                {
                    power++;
                    value *= 10f;
                }
                power--;
                mantissa = (ushort) this.sround(value / 10f);
            }
            else
            {
                mantissa = 0;
            }
            m.WriteByte(power);
            this.WriteUShort(mantissa, m);
            m.WriteByte(1);
            this.WriteUShort(0, m);
        }

        private void WriteHuffmanTable(MemoryStream m, MarkerType marker, byte table_id, ref byte[] huffbits, ref byte[] huffvalues)
        {
            this.WriteUShort((ushort) marker, m);
            // 19 covers the length field, the table id byte and the 16 count bytes.
            ushort headerLength = 0x13;
            ushort length = headerLength;
            for (int i = 0; i < 16; i++)
            {
                length = (ushort) (length + huffbits[i]);
            }
            this.WriteUShort(length, m);
            m.WriteByte(table_id);
            for (int j = 0; j < 16; j++)
            {
                m.WriteByte(huffbits[j]);
            }
            // length - 19 is the sum of the counts, so huffvalues needs at least that many bytes:
            // counts summing to 12 give length 31 and 12 values.
            for (int k = 0; k < (length - headerLength); k++)
            {
                m.WriteByte(huffvalues[k]);
            }
        }

        private void WriteBlockHeader(MemoryStream m, int table)
        {
            this.WriteUShort((ushort) MarkerType.SOB, m);
            // Length 3 covers the length field plus the table id byte, which selects the Huffman
            // table for the block that follows.
            this.WriteUShort(3, m);
            m.WriteByte((byte) table);
        }

        /// <summary>
        /// Rounds half away from zero in double arithmetic: 2.5 becomes 3 and -2.5 becomes -3.
        /// </summary>
        private int sround(float x) => 
            (int) ((x < 0f) ? (x - 0.5) : (x + 0.5));
    }
}
