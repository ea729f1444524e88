using System;
using System.Text;

namespace TeamTelemetry_F1
{
    /// <summary>
    /// The 24-byte header that starts every UDP packet of the 2020 layout:
    /// packetFormat (uint16, 0), gameMajorVersion (2), gameMinorVersion (3), packetVersion (4),
    /// packetId (5), sessionUID (uint64, 6), sessionTime (float, 14), frameIdentifier (uint32, 18),
    /// playerCarIndex (22), secondaryPlayerCarIndex (23). All values are little endian.
    /// </summary>
    public readonly struct UdpPacketHeader
    {
        public const int Size = 24;
        public const ushort Format2020 = 2020;

        public ushort PacketFormat { get; init; }
        public byte GameMajorVersion { get; init; }
        public byte GameMinorVersion { get; init; }
        public byte PacketVersion { get; init; }
        public byte PacketId { get; init; }
        public ulong SessionUID { get; init; }
        public float SessionTime { get; init; }
        public uint FrameIdentifier { get; init; }
        public byte PlayerCarIndex { get; init; }
        public byte SecondaryPlayerCarIndex { get; init; }

        /// <summary>
        /// Reads the header from the first <see cref="Size"/> bytes of a datagram. Returns false
        /// when the datagram is shorter than a header.
        /// </summary>
        public static bool TryRead(byte[] data, int length, out UdpPacketHeader header)
        {
            header = default;
            if (data == null || length < Size || data.Length < Size)
                return false;
            header = new UdpPacketHeader
            {
                PacketFormat = BitConverter.ToUInt16(data, 0),
                GameMajorVersion = data[2],
                GameMinorVersion = data[3],
                PacketVersion = data[4],
                PacketId = data[5],
                SessionUID = BitConverter.ToUInt64(data, 6),
                SessionTime = BitConverter.ToSingle(data, 14),
                FrameIdentifier = BitConverter.ToUInt32(data, 18),
                PlayerCarIndex = data[22],
                SecondaryPlayerCarIndex = data[23],
            };
            return true;
        }

        /// <summary>
        /// Length of each packet of the 2020 layout by packet id (0 motion ... 8 final
        /// classification, 9 lobby info), header included; 0 for ids the layout does not have.
        /// The parser reads fixed offsets up to these lengths, so a shorter datagram is not parsed.
        /// </summary>
        public static int PacketLength2020(byte packetId)
        {
            switch (packetId)
            {
                case 0: return 1464; // motion: 22 x 60 + player extras
                case 1: return 251;  // session
                case 2: return 1190; // lap data: 22 x 53
                case 3: return 35;   // event
                case 4: return 1213; // participants: 1 + 22 x 54
                case 5: return 1102; // car setups: 22 x 49
                case 6: return 1307; // car telemetry: 22 x 58 + buttons, MFD panels, suggested gear
                case 7: return 1344; // car status: 22 x 60
                case 8: return 839;  // final classification: 1 + 22 x 37
                case 9: return 1169; // lobby info: 1 + 22 x 52
                default: return 0;
            }
        }
    }

    /// <summary>Text helpers of the UDP parser.</summary>
    public static class UdpText
    {
        /// <summary>
        /// Reads a name that the game sends as a zero-terminated UTF-8 string in a fixed field of
        /// <paramref name="length"/> bytes. The name ends at the first zero byte (or the end of
        /// the field or of the data). Unless <paramref name="keepWhitespace"/> is set, blanks
        /// around the name are removed.
        /// </summary>
        public static string ReadUtf8Name(byte[] data, int offset, int length, bool keepWhitespace)
        {
            if (data == null || offset < 0 || offset >= data.Length || length <= 0)
                return string.Empty;
            int end = Math.Min(offset + length, data.Length);
            int stop = Array.IndexOf(data, (byte)0, offset, end - offset);
            if (stop < 0) stop = end;
            string name = Encoding.UTF8.GetString(data, offset, stop - offset);
            return keepWhitespace ? name : name.Trim();
        }

        /// <summary>
        /// Returns the part of <paramref name="source"/> that stands between
        /// <paramref name="marker"/> and the end of the string, e.g. ("[TT]Max", "[TT]") gives "Max".
        /// When the marker occurs twice, the text between the two occurrences is returned,
        /// e.g. ("|Max|Team", "|") gives "Max". Empty when the marker is not found.
        /// </summary>
        public static string Between(string source, string marker)
        {
            if (string.IsNullOrEmpty(source) || string.IsNullOrEmpty(marker))
                return string.Empty;
            int start = source.IndexOf(marker, StringComparison.Ordinal);
            if (start < 0)
                return string.Empty;
            start += marker.Length;
            int end = source.IndexOf(marker, start, StringComparison.Ordinal);
            if (end < 0) end = source.Length;
            return source.Substring(start, end - start);
        }

        /// <summary>
        /// Formats a (total race) time in seconds as h:mm:ss.fff, or m:ss.fff below one hour;
        /// e.g. 5025.5 gives "1:23:45.500" and 90.25 gives "1:30.250". Zero, negative and
        /// non-finite values give "".
        /// </summary>
        public static string FormatRaceTime(double seconds)
        {
            if (double.IsNaN(seconds) || double.IsInfinity(seconds) || seconds <= 0)
                return string.Empty;
            return TimeFormats.Clock(seconds, false);
        }
    }
}
