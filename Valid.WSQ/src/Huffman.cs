/*
 * The entropy layer of the WSQ codec. Quantized coefficients become symbols: 1 to 100 are runs of
 * that many zeros, 101/102 a positive/negative value in the next 8 bits, 103/104 the same in 16
 * bits, 105/106 a zero run in 8/16 bits, and 107 to 254 the values -73 to 74 as 180 + value.
 * GenerateHuffmanTable counts the symbols of one or more blocks and builds a code of at most 16
 * bits (counts per length in huffbits, symbols in huffvalues, code per symbol in pcode);
 * CompressBlock writes one block with it, high bit first, an 0xff byte followed by a stuffed 0x00.
 * DecompressBlock reads a block back up to the next marker.
 */
namespace Valid.WSQ
{
    using Valid.WSQ.Infrastructure.Models;
    using System;
    using System.Collections.Generic;
    using System.IO;

    internal static class Huffman
    {
        private const int MaxCoeff = 74;
        private const int MinCoeff = -73;

        public static void GenerateHuffmanTable(ref WSQImage wsq, ref SHuffmanCode[] pcode, ref byte[] huffbits, ref byte[] huffvalues, short[] sip, int start, int[] sizes)
        {
            // Symbol 256 is reserved with the smallest count so that no code is all ones.
            int[] freq = new int[257];
            freq[256] = 1;
            foreach (int size in sizes)
            {
                int zeros = 0;
                Symbols(sip, start, size, ref zeros, (sym, extra, bits) => freq[sym]++);
                start += size;
            }
            // Code lengths by merging the two lightest groups until one is left.
            int[] codeSize = new int[257];
            List<List<int>> groups = new List<List<int>>();
            List<long> weights = new List<long>();
            for (int i = 0; i < 257; i++)
            {
                if (freq[i] > 0)
                {
                    groups.Add(new List<int> { i });
                    weights.Add(freq[i]);
                }
            }
            if (groups.Count == 1)
                codeSize[256] = 1;
            while (groups.Count > 1)
            {
                int a = Lightest(weights, -1);
                int b = Lightest(weights, a);
                foreach (int s in groups[a]) codeSize[s]++;
                foreach (int s in groups[b]) codeSize[s]++;
                groups[a].AddRange(groups[b]);
                weights[a] += weights[b];
                groups.RemoveAt(b);
                weights.RemoveAt(b);
            }
            int[] bits = new int[33];
            for (int i = 0; i < 257; i++)
                if (codeSize[i] > 0) bits[codeSize[i]]++;
            // Lengths over 16 are folded back: two codes of length i become one of i - 1 and
            // the longest shorter code gives way to two.
            for (int i = 32; i > 16; i--)
            {
                while (bits[i] > 0)
                {
                    int j = i - 2;
                    while (bits[j] == 0) j--;
                    bits[i] -= 2;
                    bits[i - 1]++;
                    bits[j + 1] += 2;
                    bits[j]--;
                }
            }
            int last = 16;
            while (bits[last] == 0) last--;
            bits[last]--;
            huffbits = new byte[16];
            for (int i = 0; i < 16; i++) huffbits[i] = (byte) bits[i + 1];
            List<int> order = new List<int>();
            for (int len = 1; len <= 32; len++)
                for (int i = 0; i < 256; i++)
                    if (codeSize[i] == len) order.Add(i);
            huffvalues = new byte[order.Count];
            for (int i = 0; i < order.Count; i++) huffvalues[i] = (byte) order[i];
            pcode = new SHuffmanCode[256];
            uint code = 0;
            int k = 0;
            for (int len = 1; len <= 16; len++)
            {
                for (int i = 0; i < huffbits[len - 1]; i++, k++, code++)
                {
                    pcode[huffvalues[k]].size = (short) len;
                    pcode[huffvalues[k]].code = code;
                }
                code <<= 1;
            }
        }

        public static byte[] CompressBlock(ref WSQImage wsq, ref SHuffmanCode[] pcode, ref int zeroCounter, int start, int size)
        {
            SHuffmanCode[] table = pcode;
            MemoryStream output = new MemoryStream();
            int acc = 0;
            int count = 0;
            Action<uint, int> put = (value, n) =>
            {
                for (int i = n - 1; i >= 0; i--)
                {
                    acc = (acc << 1) | (int) ((value >> i) & 1);
                    if (++count == 8)
                    {
                        output.WriteByte((byte) acc);
                        if (acc == 0xff) output.WriteByte(0);
                        acc = 0;
                        count = 0;
                    }
                }
            };
            Symbols(wsq._sip, start, size, ref zeroCounter, (sym, extra, bits) =>
            {
                put(table[sym].code, table[sym].size);
                put((uint) extra, bits);
            });
            // The last byte is padded with ones, which start no code.
            if (count > 0) put(0xff, 8 - count);
            return output.ToArray();
        }

        /// <summary>
        /// Reads coefficients from data at pos until a marker (0xff and a nonzero byte) or the end,
        /// leaving pos on the marker. Table is huffbits and huffvalues as in the DHT segment.
        /// </summary>
        public static List<short> DecompressBlock(byte[] data, ref int pos, STableDHT table)
        {
            List<short> result = new List<short>();
            int[] maxCode = new int[17];
            int[] minCode = new int[17];
            int[] first = new int[17];
            int code = 0, k = 0;
            for (int len = 1; len <= 16; len++)
            {
                first[len] = k;
                minCode[len] = code;
                code += table.huffbits[len - 1];
                k += table.huffbits[len - 1];
                maxCode[len] = table.huffbits[len - 1] > 0 ? code - 1 : -1;
                code <<= 1;
            }
            int p = pos, acc = 0, count = 0;
            bool end = false;
            Func<int> bit = () =>
            {
                if (count == 0)
                {
                    if (p >= data.Length || (data[p] == 0xff && p + 1 < data.Length && data[p + 1] != 0))
                    {
                        end = true;
                        return 1;
                    }
                    acc = data[p];
                    p += data[p] == 0xff ? 2 : 1;
                    count = 8;
                }
                count--;
                return (acc >> count) & 1;
            };
            Func<int, int> read = n =>
            {
                int v = 0;
                for (int i = 0; i < n; i++) v = (v << 1) | bit();
                return v;
            };
            while (true)
            {
                int c = bit(), len = 1;
                while (len <= 16 && c > maxCode[len])
                {
                    c = (c << 1) | bit();
                    len++;
                }
                if (end || len > 16) break;
                int sym = table.huffvalues[first[len] + c - minCode[len]];
                int zeros = 0;
                if (sym <= 100) zeros = sym;
                else if (sym == 105) zeros = read(8);
                else if (sym == 106) zeros = read(16);
                else if (sym == 101) result.Add((short) read(8));
                else if (sym == 102) result.Add((short) -read(8));
                else if (sym == 103) result.Add((short) read(16));
                else if (sym == 104) result.Add((short) -read(16));
                else result.Add((short) (sym - 180));
                if (end) break;
                for (int i = 0; i < zeros; i++) result.Add(0);
            }
            pos = p;
            return result;
        }

        /// <summary>
        /// Turns size coefficients from start into symbols, each with its extra bits; zeros is the
        /// run still pending, and the run is closed at the end of the block.
        /// </summary>
        private static void Symbols(short[] sip, int start, int size, ref int zeros, Action<int, int, int> emit)
        {
            for (int i = start; i <= start + size; i++)
            {
                if (i < start + size && sip[i] == 0)
                {
                    zeros++;
                    continue;
                }
                while (zeros > 0)
                {
                    int run = Math.Min(zeros, 0xffff);
                    if (run <= 100) emit(run, 0, 0);
                    else if (run <= 0xff) emit(105, run, 8);
                    else emit(106, run, 16);
                    zeros -= run;
                }
                if (i == start + size)
                    break;
                int v = sip[i];
                if (v >= MinCoeff && v <= MaxCoeff) emit(180 + v, 0, 0);
                else if (v > 0) emit(v <= 0xff ? 101 : 103, v, v <= 0xff ? 8 : 16);
                else emit(-v <= 0xff ? 102 : 104, -v, -v <= 0xff ? 8 : 16);
            }
        }

        private static int Lightest(List<long> weights, int skip)
        {
            int best = -1;
            for (int i = 0; i < weights.Count; i++)
                if (i != skip && (best < 0 || weights[i] <= weights[best])) best = i;
            return best;
        }
    }
}
