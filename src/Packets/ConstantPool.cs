using System;
using System.Collections.Generic;

namespace Packets
{
    /// <summary>
    /// The program's table of numbers and byte arrays, keyed by the id its call sites pass.
    /// The Get methods read a number; the Fill methods copy an array into the destination.
    /// Each value was worked out from the call site named beside it.
    /// </summary>
    static class ConstantPool
    {
        static readonly Dictionary<int, object> Table = new Dictionary<int, object>
        {
            // ValdaRioConfig: one default admin QQ (none set), SSL on, black-list mode,
            // warn at 5 and black-list at 10 commands a minute, 3 unpaid orders, query
            // every 5 seconds for 5 minutes (the values the descriptions recommend).
            { 2626, 1 }, { 2630, 0 }, { 2634, 0 }, { 2638, 1 }, { 2642, 1 },
            { 2646, 5 }, { 2650, 10 }, { 2654, 3 }, { 2658, 5 }, { 2662, 5 },
        };

        internal static int Get(int id) { return (int)Table[id]; }
        internal static int GetInt(int id) { return Get(id); }
        internal static int GetInt32(int id) { return Get(id); }
        internal static int GetValue(int id) { return Get(id); }

        internal static void Fill(byte[] dst, int id)
        {
            var src = (byte[])Table[id];
            Array.Copy(src, dst, Math.Min(src.Length, dst.Length));
        }
        internal static void FillArray(byte[] dst, int id) { Fill(dst, id); }
        internal static void FillBytes(byte[] dst, int id) { Fill(dst, id); }
        internal static void InitializeArray(byte[] dst, int id) { Fill(dst, id); }
    }
}
