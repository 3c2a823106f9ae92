/*
 * Keeps a window of samples, newest at index 0, and stores runs compactly. A repeat of the latest
 * value only increments m_offset, and the next different value writes those repeats out.
 * ReconstructFullWindow expands the result to WindowSize entries, padding the tail with the oldest
 * value.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DeltaWindow<T> where T : IEquatable<T>
{
	T[] m_storage;
	int m_storedCount;
	int m_offset;

	public DeltaWindow(int windowSize, T initialSample = default(T))
	{
		m_storage = new T[windowSize];
		m_storage[0] = initialSample;
		m_storedCount = 1;
		m_offset = 0;
	}

	public T Latest { get { return m_storage[0]; } }

	public void Push(T value)
	{
		// Stored values plus pending repeats fill the window, so the oldest is dropped first.
		if (m_storedCount + m_offset == WindowSize)
		{
			DropOldest();
		}
		if (m_storedCount > 0 && value.Equals(m_storage[0]))
		{
			// Repeats count only once two values are stored, capped at WindowSize - 1.
			if (m_storedCount > 1)
				m_offset = Math.Min(m_offset + 1, WindowSize - 1);
		}
		else
		{
			// Example: storage [5,0] with offset 1, then Push(7): the copy gives [5,0,5,0], the
			// fill gives [5,5,5,0], and the result is [7,5,5,0] with count 4.
			Array.Copy(m_storage, 0, m_storage, m_offset + 1, m_storedCount);
			var copyValue = m_storage[m_offset + 1];
			for(int i = 1; i < m_offset + 1; ++i)
				m_storage[i] = copyValue;

			m_storage[0] = value;
			m_storedCount += m_offset + 1;
			m_offset = 0;
		}
	}

	void DropOldest()
	{
		if (m_storedCount == 1)
			throw new Exception("Cannot drop last value from DeltaWindow");
		--m_storedCount;
		// Trailing equal values go too, since reconstruction pads the tail with the last value.
		for (int i = m_storedCount - 1; i > 0 && m_storage[i].Equals(m_storage[i - 1]); --i)
			--m_storedCount;
		if (m_storedCount == 1)
			m_offset = 0;
	}

	public ArraySegment<T> Data
	{
		get
		{
			return new ArraySegment<T>(m_storage, 0, m_storedCount);
		}
	}
	public IEnumerable<T> DataRange
	{
		get
		{
			for (int i = 0; i < m_storedCount; ++i)
				yield return m_storage[i];
		}
	}

	public int Offset { get { return m_offset; } }
	public int WindowSize { get { return m_storage.Length; } }

	public T[] ReconstructFullWindow()
	{
		var res = new T[WindowSize];
		if (m_storedCount == 0)
			return res;

		// first m_offset values repeat the latest value
		var latestValue = m_storage[0];
		for (int i = 0; i < m_offset; ++i)
			res[i] = latestValue;

		for (int i = 0; i < m_storedCount; ++i)
			res[m_offset + i] = m_storage[i];

		var lastValue = m_storage[m_storedCount - 1];
		for (int i = m_offset + m_storedCount; i < WindowSize; ++i)
			res[i] = lastValue;

		return res;
	}
}
