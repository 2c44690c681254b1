/*
 * Frames and XOR-masks text commands for the network. encode masks a string's UTF-8 bytes with a
 * repeating key behind a two-byte big-endian length. decode reads two length bytes from buffer and
 * then unmasks that many payload bytes into one command. A frame may span several decode calls,
 * because the length bytes, the remaining count, the partial text and the read key position
 * persist in fields. The key bytes are static, so the constructor's reset and a key change after
 * connect affect encoding and decoding alike.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Framework
{
    public class Codec
    {
        class KEY
        {
            static byte[] bkey;
            int i = 0;
            public KEY() { }
            public static void set(string k) { bkey = System.Text.Encoding.UTF8.GetBytes(k); }
            public void reset() { i = 0; }
            /// <summary>
            /// Repeats the key by taking the position modulo its length; each instance keeps its
            /// own position over the shared bytes.
            /// </summary>
            public byte nextByte() { return bkey[(i++) % bkey.Length]; }
        }


        public const int BufferSize = 256;
        int dCmdBytesLeft = 0;
        /// <summary>
        /// data buffer
        /// </summary>
        public byte[] buffer = new byte[BufferSize];

        /// <summary>
        /// command chars accumulator
        /// </summary>
        string strCmd = System.String.Empty;

        /// <summary>
        /// bytes used for encoding the Command length (2 bytes)
        /// </summary>
        int b1 = 65535;
        int b2 = 65535;

        /// <summary>
        /// decoding key
        /// </summary>
        KEY rkey = new KEY();



        public Codec()
        {
            KEY.set("fac");
        }



        public static byte[] encode(string str)
        {
            KEY ekey = new KEY();
            // The three-character prefix reserves room for the header, and the loop masks only
            // from index 3. Bytes 1 and 2 are then overwritten with the payload length, high byte
            // first. Example: a 300-byte payload writes 1 and 44.
            byte[] ret = System.Text.Encoding.UTF8.GetBytes("bXX" + str);
            for (int i = 3; i < ret.Length; i++)
            {
                ret[i] ^= ekey.nextByte();
            }
            int l = ret.Length - 3;
            ret[1] = (byte)((l >> 8) & 0xff);
            ret[2] = (byte)(l & 0xff);
            return ret;
        }



        public void decode(int bytesRead, List<CmdANetCmd> cmdz)
        {
            int bStart = 0;

            for (int i = 0; i < bytesRead; i++)
            {
                // 65535 can never be a byte value, so it marks a length byte not yet read.
                if (b1 == 65535)
                {
                    b1 = buffer[i];
                    bStart++;
                }
                else if (b2 == 65535)
                {
                    b2 = buffer[i];
                    bStart++;
                    dCmdBytesLeft = createInt(b1, b2);
                }
                else
                {
                    buffer[i] = (byte)(buffer[i] ^ rkey.nextByte());
                    dCmdBytesLeft--;
                    if (dCmdBytesLeft == 0 || i == bytesRead - 1)
                    {
                        // Start of this chunk's payload in buffer: the frame's first byte, or the
                        // start of this read when the frame began in an earlier call.
                        int start = Mathf.Max(bStart, i - createInt(b1, b2) + 1);
                        strCmd += System.Text.Encoding.UTF8.GetString(buffer, start, i - start + 1);
                        if (dCmdBytesLeft == 0)
                        {
                            CmdNNetCmdReceived cmd = new CmdNNetCmdReceived(strCmd);
                            cmdz.Add(cmd);
                            // update the key on a successful connect
                            if (cmd.getCmd().HasField("a") && "connect" == cmd.getCmd()["a"].str
                                && cmd.getCmd().HasField("r") && 1.0 == cmd.getCmd()["r"].n
                                && cmd.getCmd().HasField("sig"))
                            {
                                // Replaces the shared key for all later encoding and decoding.
                                KEY.set(cmd.getCmd()["sig"].str);
                            }

                            strCmd = System.String.Empty;
                            b1 = b2 = 65535;
                            bStart = i + 1;
                            rkey.reset();
                        }
                    }
                }
            }
        }



        private static int createInt(int highByte, int lowByte)
        {
            if (lowByte < 0)
            {
                lowByte += Codec.BufferSize;
            }
            if (highByte < 0)
            {
                highByte += Codec.BufferSize;
            }
            return (lowByte) + (highByte << 8);
        }
    }

}
