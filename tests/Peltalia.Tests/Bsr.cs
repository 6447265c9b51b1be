using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DeviceLib;

namespace Peltalia.Tests
{
    /// <summary>
    /// Builds result files (.bsr) block by block in the layout ResultFileParser reads: type (1
    /// byte), seconds since start (4), block length (4), payload, checksum (4), little endian.
    /// </summary>
    public static class Bsr
    {
        public static byte[] Block(int type, uint time, byte[] payload)
        {
            return new[] { (byte)type }.Concat(BitConverter.GetBytes(time))
                .Concat(BitConverter.GetBytes((uint)payload.Length + 13)).Concat(payload).Concat(new byte[4]).ToArray();
        }

        public static byte[] Header(Protocol p, Guid result, string serial, DateTime startUtc)
        {
            byte[] data = new byte[164];
            byte[] g = result.ToByteArray();
            Array.Reverse(g, 0, 4); Array.Reverse(g, 4, 2); Array.Reverse(g, 6, 2);
            g.CopyTo(data, 12);
            Encoding.UTF8.GetBytes(serial).CopyTo(data, 28);
            BitConverter.GetBytes((ulong)(startUtc - new DateTime(1970, 1, 1)).TotalSeconds).CopyTo(data, 124);
            return Block(0, 0, data.Concat(Encoding.UTF8.GetBytes(p.GetJsonExport())).ToArray());
        }

        /// <summary>
        /// Filter id, then (well, absorbance) pairs; absorbance is stored in millionths.
        /// </summary>
        public static byte[] Measurement(uint time, byte filter, params (ushort well, double value)[] wells)
        {
            IEnumerable<byte> data = BitConverter.GetBytes(0u).Concat(new[] { filter });
            foreach (var w in wells)
                data = data.Concat(BitConverter.GetBytes(w.well)).Concat(BitConverter.GetBytes((uint)Math.Round(w.value * 1e6)));
            return Block(1, time, data.ToArray());
        }

        public static byte[] Sensors(uint time, params (Protocol.SensorId id, uint value)[] readings)
        {
            return Block(2, time, readings.SelectMany(r => BitConverter.GetBytes((ushort)r.id).Concat(BitConverter.GetBytes(r.value))).ToArray());
        }

        /// <summary>
        /// Log (3) and filter (10) blocks hold text; error (4) and warning (8) blocks a code and text.
        /// </summary>
        public static byte[] Text(int type, uint time, string text, int? code = null)
        {
            byte[] t = Encoding.UTF8.GetBytes(text);
            return Block(type, time, code == null ? t : BitConverter.GetBytes(code.Value).Concat(t).ToArray());
        }

        /// <summary>
        /// A whole run: filters 1 "405" and 2 "600", two measurements of wells 1 and 5, sensors, a
        /// log line, an error, a warning and the end block.
        /// </summary>
        public static byte[] Run(Protocol p, Guid result, DateTime startUtc)
        {
            return new[]
            {
                Header(p, result, "SN-100", startUtc),
                Text(10, 0, "[{\"id\":1,\"name\":\"405\"},{\"id\":2,\"name\":\"600\"}]"),
                Sensors(30, (Protocol.SensorId.Plate, 29815), (Protocol.SensorId.ChamberHumidity, 45)),
                Measurement(60, 1, (1, 0.5), (5, 1.25)),
                Text(3, 70, "shaking"),
                Measurement(120, 1, (1, 0.75), (5, 1.5)),
                Text(4, 130, "lamp", 0x21),
                Text(8, 140, "door", 0x8),
                Block(5, 150, new byte[4]),
            }.SelectMany(b => b).ToArray();
        }
    }
}
