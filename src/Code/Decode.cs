/*
 * Converts between a stream of fixed-size binary racer records and Racer_Load values using interop
 * marshaling, so the byte layout declared on Racer_Load is the file format. ReadRecords and Encode
 * use the same record size, so a list that is read and then encoded is written back as plain
 * back-to-back records with no header.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.IO;


namespace SprintTool.Code
{
    class Decode
    {
        public IEnumerable<Racer_Load> ReadRecords( Stream stream)
        {
            List<Racer_Load> rl = new List<Racer_Load>();

            int RecSize = Marshal.SizeOf(typeof(Racer_Load));

            // Trailing bytes that do not make up a full record are never read, and the stream must
            // support Length.
            long totalRacers = stream.Length / RecSize;
            byte[] data = new byte[RecSize + 1];
            for (long i = 0; i < totalRacers; i++)
            {
                stream.Read(data, 0, RecSize);
                GCHandle handle = GCHandle.Alloc(data, GCHandleType.Pinned);
                Racer_Load newRacer = (Racer_Load)Marshal.PtrToStructure(
                handle.AddrOfPinnedObject(),
                typeof(Racer_Load));
                handle.Free();

                // Records whose decoded name contains DELETED RECORD are dropped here, so they are
                // absent from anything encoded later.
                if (!newRacer.Name.Contains("DELETED RECORD"))
                    {
                    rl.Add(newRacer);
                }
            }

            return rl;
        }

        public void Encode(Stream stream, IEnumerable<Racer_Load> load)
        {
            int RecSize = Marshal.SizeOf(typeof(Racer_Load));

            foreach (Racer_Load item in load)
            {
                byte[] data = new byte[RecSize];

                IntPtr ptrNewRecord = Marshal.AllocHGlobal(RecSize);
                try
                {
                    Marshal.StructureToPtr(item, ptrNewRecord, false);
                    Marshal.Copy(ptrNewRecord, data, 0, RecSize);
                }
                finally
                {
                    Marshal.FreeHGlobal(ptrNewRecord);
                }

                stream.Write(data, 0, RecSize);
            }
        }
    }
}
