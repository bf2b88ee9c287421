using UnityEngine;

namespace Leap.Unity.Graphing {
  /// <summary>
  /// This data structure keeps track of the maximum values inserted in a sliding window.
  /// This data structure should take O(k) memory, where k is the width of the window
  /// given by history. This data structure allows you to add items in amortized O(1) time.
  /// </summary>
  public class SlidingMax {
    /// <summary>
    /// index is the insertion count at the time of adding, and it is used to expire old entries.
    /// </summary>
    private struct IndexValuePair {
      public int index;
      public float value;

      public IndexValuePair(int index, float value) {
        this.index = index;
        this.value = value;
      }
    }

    private int _history;
    private int _count;
    /// <summary>
    /// Values strictly decrease from back to front, and the back holds the window maximum. For
    /// example, adding 3, 1, 2 leaves 3 then 2.
    /// </summary>
    private RingBuffer<IndexValuePair> _buffer = new RingBuffer<IndexValuePair>(8);

    public SlidingMax(int history) {
      _history = history;
      _count = 0;
    }

    /// <summary>
    /// This function adds a new value to the data structure and pops off old data points.
    /// </summary>
    public void AddValue(float value) {
      //Remove any values less than the new value, because they will never have been max values.
      while (_buffer.Count != 0 && _buffer.Front.value <= value) {
        _buffer.PopFront();
      }
      //Insert the new value.
      _buffer.PushFront(new IndexValuePair(_count, value));
      _count++;

      //Pop any expired max values.
      while (_buffer.Back.index < _count - _history) {
        _buffer.PopBack();
      }
    }

    /// <summary>
    /// Returns the maximum value in the sliding window. This function is guaranteed O(1).
    /// </summary>
    public float Max { get { return _buffer.Back.value; } }
  }
}
