/*
 * A fixed-size ring buffer in which Add overwrites the oldest slot once every slot has been
 * written.
 */
namespace TeamTelemetry_F1;

public class CircularBuffer<T>
{
    private readonly T[] _buffer;
    private int _index = 0;

    public CircularBuffer(int capacity) => _buffer = new T[capacity];

    public void Add(T item)
    {
        _buffer[_index] = item;
        _index = (_index + 1) % _buffer.Length;
    }

    /// <summary>
    /// Returns the backing array in slot order rather than insertion order, and slots not yet
    /// written hold default(T).
    /// </summary>
    public IEnumerable<T> GetItems() => _buffer;
}
