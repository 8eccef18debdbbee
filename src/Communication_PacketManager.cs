/*
 * Cuts one packet at a time out of the bytes received from the application and queues what the
 * printer should get. Each pass copies readFromApp_List and scans it for a begin marker followed
 * by an end marker. If no begin marker has been seen, it looks instead for one of four standalone
 * sequences. A packet the parser accepts is replaced by parser.GetParsePacket_B(), preceded by any
 * raw bytes in front of it; a rejected packet is logged and dropped. The bytes up to the packet's
 * end are then removed, while an incomplete packet stays in the list and is rescanned on later
 * passes.
 */
using System;
using System.Threading;
using System.Linq;
using System.Collections.Generic;

namespace BravoZo
{
    partial class Communication
    {
        public void Packet_Manager_Thrd()
        {
            // The _P and _D begin and end markers are alternatives. Both end markers are nine
            // bytes long, which is why endIdx uses endPacket_P.Length whichever one matched.
            Byte[] beginPacket_P = { 0x3c, 0x70, 0x61, 0x6b, 0x69, 0x65, 0x74, 0x3e };
            Byte[] endPacket_P = { 0x3c, 0x2f, 0x70, 0x61, 0x6b, 0x69, 0x65, 0x74, 0x3e };

            Byte[] beginPacket_D = { 0x3c, 0x70, 0x61, 0x63, 0x6b, 0x65, 0x74, 0x3e};
            Byte[] endPacket_D = { 0x3c, 0x2f, 0x70, 0x61, 0x63, 0x6b, 0x65, 0x74, 0x3e };
            
            // Standalone sequences that form a packet by themselves. They are matched only while
            // isUTF8 is false.
            Byte[] dlePacket_P = { 0x3c, 0x64, 0x6c, 0x65, 0x5f, 0x70, 0x6c, 0x2f, 0x3e };
            Byte[] dlePacket_P_2 = { 0x3c, 0x64, 0x6c, 0x65, 0x2f, 0x3e };
            
            Byte[] dlePacket_D = { 0x3c, 0x64, 0x6c, 0x65, 0x32, 0x5f, 0x70, 0x6c, 0x2f, 0x3e };
            Byte[] dlePacket_D_2 = { 0x3c, 0x64, 0x6c, 0x65, 0x32, 0x2f, 0x3e };

            Byte[] buffPacketComp;
            Byte[] buffApp;
            Byte[] buffPrn;

            //working variables
            int beginIdx = 0;
            int endIdx = 0;
            // Set once a begin marker is seen, and kept across passes until a packet is taken out.
            // While it is set, standalone sequences inside a started packet are not treated as
            // packets.
            bool isUTF8 = false;

            while (ThreadSettings.ThreadActive)
            {
                if (readFromApp_List.Count > 0)
                {
                    lock (readFromApp_List_Sync)
                    {
                        buffApp = readFromApp_List.ToArray();
                    }

                    // Scanning continues past a begin marker, and a later begin marker moves
                    // beginIdx. The packet therefore starts at the last begin marker found before
                    // the end marker.
                    for (int i = 0; i < buffApp.Length; i++)
                    {
                        if (buffApp.Skip(i).Take(beginPacket_P.Length).SequenceEqual(beginPacket_P) || buffApp.Skip(i).Take(beginPacket_D.Length).SequenceEqual(beginPacket_D))
                        {
                            beginIdx = i;
                            isUTF8 = true;
                        }
                        else if (buffApp.Skip(i).Take(endPacket_P.Length).SequenceEqual(endPacket_P) || buffApp.Skip(i).Take(endPacket_D.Length).SequenceEqual(endPacket_D))
                        {
                            endIdx = i + endPacket_P.Length;
                            break;
                        }
                        else if (!isUTF8 && (buffApp.Skip(i).Take(dlePacket_P.Length).SequenceEqual(dlePacket_P)))
                        {
                            beginIdx = i;
                            endIdx = beginIdx + dlePacket_P.Length;
                            break;
                        }
                        else if (!isUTF8 && (buffApp.Skip(i).Take(dlePacket_P_2.Length).SequenceEqual(dlePacket_P_2)))
                        {
                            beginIdx = i;
                            endIdx = beginIdx + dlePacket_P_2.Length;
                            break;
                        }
                        else if (!isUTF8 && (buffApp.Skip(i).Take(dlePacket_D.Length).SequenceEqual(dlePacket_D)))
                        {
                            beginIdx = i;
                            endIdx = beginIdx + dlePacket_D.Length;
                            break;
                        }
                        else if (!isUTF8 && (buffApp.Skip(i).Take(dlePacket_D_2.Length).SequenceEqual(dlePacket_D_2)))
                        {
                            beginIdx = i;
                            endIdx = beginIdx + dlePacket_D_2.Length;
                            break;
                        }
                    }

                    lock (readFromApp_List_Sync)
                    {
                        // Only the packet's own length is removed here; the bytes in front of it
                        // are removed further down.
                        if (endIdx > beginIdx)
                        {
                            readFromApp_List.RemoveRange(0, (endIdx - beginIdx));
                        }
                    }

                    // endIdx stays 0 until an end marker or a standalone sequence is found. An
                    // incomplete packet therefore changes nothing, and the same bytes are scanned
                    // again on the next pass.
                    if (endIdx > beginIdx)
                    {
                        buffPacketComp = new Byte[endIdx - beginIdx];
                        Array.Copy(buffApp, beginIdx, buffPacketComp, 0, endIdx - beginIdx);
                        PacketParser parser = new PacketParser();

                        if (parser.Parse(buffPacketComp) == true)
                        {
                            lock (writeToPrn_List_Sync)
                            {
                                // Bytes in front of the packet are forwarded unchanged ahead of
                                // the parsed result. Both are added inside the same lock, so
                                // nothing else can be queued between them.
                                if (beginIdx > 0)
                                {
                                    //pakiet orginalny nie jets kopiowany. Tylko tekst poza nim
                                    buffPrn = new Byte[beginIdx];
                                    Array.Copy(buffApp, buffPrn, beginIdx);
                                    writeToPrn_List.AddRange(buffPrn);
                                }

                                writeToPrn_List.AddRange(parser.GetParsePacket_B());
                            }
                        }
                        else
                        {
                            // A rejected packet is only logged, and the bytes in front of it are
                            // removed below just as for an accepted one.
                            lock (loggerWriteSync)
                            {
                                logger.AddLog("Podany pakiet jest niepoprawny. Wysyłanie anulowane.");
                            }
                        }

                        // Together with the earlier removal, this drops endIdx bytes from the
                        // front. For example, beginIdx 4 and endIdx 30 remove 26 bytes and then 4,
                        // 30 in all.
                        if (beginIdx > 0)
                        {
                            lock (readFromApp_List_Sync)
                            {
                                readFromApp_List.RemoveRange(0, beginIdx);
                            }
                        }

                        // Resetting lets the next pass match standalone sequences again and start
                        // a fresh scan.
                        isUTF8 = false;
                        beginIdx = 0;
                        endIdx = 0;
                    }
                }

                Thread.Sleep(1);
            }
        }
    }
}
