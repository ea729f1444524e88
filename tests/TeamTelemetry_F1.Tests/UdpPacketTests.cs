/*
 * Tests build synthetic telemetry datagrams and check that UdpPacketHeader.TryRead reads every
 * header field. They also check that packet lengths per id for format 2020 tell which datagrams to
 * drop, and how UdpText reads names, splits tagged text and formats race times.
 */
using System.Text;
using TeamTelemetry_F1;
using Xunit;

namespace TeamTelemetry_F1.Tests;

// Telemetry intake: the receive loop reads the 24-byte header of every datagram, keeps packets of
// format 2020 that are as long as their id requires, and the parser reads names and times with UdpText.
public class UdpPacketTests
{
    /// <summary>
    /// Fills the 24-byte header: the format at 0, three version bytes, the id at 5, the session id
    /// at 6–13, the time at 14–17, the frame at 18–21 and the two car indexes at 22–23. The
    /// remaining bytes stay zero, and length must be at least 24.
    /// </summary>
    private static byte[] Datagram(byte packetId, int length)
    {
        var data = new byte[length];
        BitConverter.GetBytes((ushort)2020).CopyTo(data, 0);
        data[2] = 1;                                        // game major version
        data[3] = 18;                                       // game minor version
        data[4] = 1;                                        // packet version
        data[5] = packetId;
        // Each byte of this value differs, so a wrong offset or byte order shows in the result.
        BitConverter.GetBytes(0x1122334455667788UL).CopyTo(data, 6);
        BitConverter.GetBytes(123.5f).CopyTo(data, 14);
        BitConverter.GetBytes(4567u).CopyTo(data, 18);
        data[22] = 19;                                      // player car
        data[23] = 255;                                     // no second player
        return data;
    }

    [Fact]
    public void A_lap_data_datagram_is_taken_with_every_header_field()
    {
        byte[] data = Datagram(2, UdpPacketHeader.PacketLength2020(2));

        Assert.True(UdpPacketHeader.TryRead(data, data.Length, out UdpPacketHeader h));
        Assert.Equal(UdpPacketHeader.Format2020, h.PacketFormat);
        Assert.Equal(new byte[] { 1, 18, 1, 2 }, new[] { h.GameMajorVersion, h.GameMinorVersion, h.PacketVersion, h.PacketId });
        Assert.Equal(0x1122334455667788UL, h.SessionUID);
        Assert.Equal(123.5f, h.SessionTime);
        Assert.Equal(4567u, h.FrameIdentifier);
        Assert.Equal(new byte[] { 19, 255 }, new[] { h.PlayerCarIndex, h.SecondaryPlayerCarIndex });
        // The datagram is exactly as long as id 2 requires, so the receive loop keeps it.
        Assert.True(data.Length >= UdpPacketHeader.PacketLength2020(h.PacketId));
    }

    [Fact]
    public void Datagrams_the_receive_loop_must_drop_are_recognised()
    {
        byte[] full = Datagram(2, 40);

        // The buffer holds 40 bytes, but a received length one short of Size is rejected. The next
        // line rejects a buffer shorter than the length it claims.
        Assert.False(UdpPacketHeader.TryRead(full, UdpPacketHeader.Size - 1, out _)); // received length counts, not the buffer
        Assert.False(UdpPacketHeader.TryRead(new byte[UdpPacketHeader.Size - 1], UdpPacketHeader.Size, out _));
        Assert.Equal(0, UdpPacketHeader.PacketLength2020(10));   // no such packet in 2020
        // The header of this 40-byte datagram is readable, yet it is shorter than a lap data
        // packet, so it must be dropped.
        Assert.True(full.Length < UdpPacketHeader.PacketLength2020(2));
    }

    [Fact]
    public void A_name_ends_at_its_zero_byte_or_at_the_end_of_its_field()
    {
        byte[] field = new byte[48];
        Encoding.UTF8.GetBytes(" Pérez ").CopyTo(field, 0);
        byte[] noZero = Encoding.UTF8.GetBytes("ABCDEFGH");

        // Reading stops at the first zero byte. The é takes two UTF-8 bytes, and the spaces are
        // trimmed unless the last argument is true.
        Assert.Equal("Pérez", UdpText.ReadUtf8Name(field, 0, 48, false));
        Assert.Equal(" Pérez ", UdpText.ReadUtf8Name(field, 0, 48, true));
        // With no zero byte, the length of 4 ends the name after ABCD.
        Assert.Equal("ABCD", UdpText.ReadUtf8Name(noZero, 0, 4, false));
        // A length running past the end of the array stops at the array's end, and an offset at
        // the end gives an empty string.
        Assert.Equal("GH", UdpText.ReadUtf8Name(noZero, 6, 48, false));
        Assert.Equal("", UdpText.ReadUtf8Name(noZero, 8, 4, false));
    }

    [Fact]
    public void Between_takes_the_text_after_the_tag_or_between_two_markers()
    {
        // A leading tag gives the rest of the text. A marker that appears twice gives the text
        // between its first two occurrences, and a missing tag gives an empty string.
        Assert.Equal("Max", UdpText.Between("[TT]Max", "[TT]"));
        Assert.Equal("Max", UdpText.Between("|Max|Team", "|"));
        Assert.Equal("", UdpText.Between("Max", "[TT]"));
    }

    [Fact]
    public void Race_time_shows_hours_only_from_one_hour_and_nothing_without_a_time()
    {
        // 5025.5 s is 1 h 23 min 45.5 s. Below an hour the hours field is left out, unlike
        // TimeFormats.RaceTime.
        Assert.Equal("1:23:45.500", UdpText.FormatRaceTime(5025.5));
        Assert.Equal("1:30.250", UdpText.FormatRaceTime(90.25));
        // 3599.9996 rounds up to a full hour, so the hours field appears.
        Assert.Equal("1:00:00.000", UdpText.FormatRaceTime(3599.9996));
        Assert.Equal("", UdpText.FormatRaceTime(0));
        Assert.Equal("", UdpText.FormatRaceTime(double.NaN));
    }
}
