/*
 * Fixed binary layout of a recording file header, marshaled field by field in declaration order
 * with 2-byte packing. A start and an end sync byte bracket the fields: version, recorder and file
 * identity, time range, encoding, timeline and source data, entry counts and reserved space.
 */
using System;
using System.Runtime.InteropServices;
using JALNOBEX.Common.Types;

namespace JALNOBEX.Recording.Common.Files
{
    /// <summary>
    /// Pack = 2 caps alignment at two bytes, so one padding byte follows SyncStart before
    /// FileVersion, and reordering or resizing any field shifts the offsets of all later fields.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    public struct FileHeader
    {
        public byte SyncStart;                                                              //1

        public Int32 FileVersion;                                                           //4
        /// <summary>
        /// Marshaled as an inline 36-character buffer; with the default Ansi character set that is
        /// 36 bytes, and because the terminator takes one slot, longer strings are cut to 35
        /// characters.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 36)]
        public String NVRId;                                                                //4 + 36
        public Int32 FileId;                                                                //4

        public DateTime startTime;                                                          //8 ticks - from 1/1/0001 12:00:00 AM 
        public DateTime endTime;                                                            //8 , 

        public Int64 EncodingType;                                                          //8

        public Int32 timeOffset;                                                            //4
        public UInt64 timeLineSequence;                                                     //8

        public Int32 sourceId;                                                              //4
        public MediaType sourceType;                                                        //4

        public Int32 entityCount;                                                           //4

        public Int32 entrySize;                                                             //4

        //Reserved
        public Int64 reserve1;                                                              //8
        public Int64 reserve2;                                                              //8
        public Int64 reserve3;                                                              //8
        public Int64 reserve4;                                                              //8
        public Int64 reserve5;                                                              //8

        /// <summary>
        /// SyncEnd comes after the 40 reserved bytes, so its offset depends on every field above
        /// it.
        /// </summary>
        public byte SyncEnd;                                                                //1
    };
}
