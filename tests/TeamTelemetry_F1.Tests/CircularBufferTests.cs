using TeamTelemetry_F1;
using Xunit;

namespace TeamTelemetry_F1.Tests;

// The g-force trail of DashboardOne keeps its last points in this ring.
public class CircularBufferTests
{
    [Fact]
    public void Add_past_capacity_overwrites_the_oldest_slot()
    {
        var buffer = new CircularBuffer<int>(3);
        foreach (var i in new[] { 1, 2, 3, 4 }) buffer.Add(i);

        Assert.Equal(new[] { 4, 2, 3 }, buffer.GetItems());
    }

    [Fact]
    public void Unfilled_slots_hold_the_default()
    {
        var buffer = new CircularBuffer<int>(3);
        buffer.Add(1);

        Assert.Equal(new[] { 1, 0, 0 }, buffer.GetItems());
    }
}
